/*
 * Converts primitive values and Unity structs to and from byte arrays in a fixed little-endian
 * layout, so bytes written on one machine read back the same on another. The GetBytes overloads
 * produce the bytes and the To methods parse them. Each float-based struct is packed as
 * consecutive 4-byte floats in field order. Both directions share one UTF-8 encoder for strings,
 * created on first use. On big-endian hosts the readers reverse bytes inside the caller's array,
 * so the input buffer is changed by the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace cyveTra
{

	public class plyConversionUtil
	{
		// -- ToBytes --
		private static System.Text.UTF8Encoding textEncoder;

		/// <summary>
		/// BitConverter emits bytes in host order, and reversing them on a big-endian host makes
		/// the output little-endian in both branches. A bool gives one byte, so the reversal leaves
		/// it unchanged.
		/// </summary>
		public static byte[] GetBytes(bool v)
		{
			if (BitConverter.IsLittleEndian) {
				return BitConverter.GetBytes(v);
			}else {
				byte[] data = BitConverter.GetBytes(v);
				Array.Reverse(data);
				return data;
			}
		}

		/// <summary>
		/// A char yields two bytes, low byte first after the host check.
		/// </summary>
		public static byte[] GetBytes(char v)
		{
			if (BitConverter.IsLittleEndian) {
				return BitConverter.GetBytes(v);
			}else {
				byte[] data = BitConverter.GetBytes(v);
				Array.Reverse(data);
				return data;
			}
		}

		/// <summary>
		/// The value is widened to short, so the result is two bytes rather than one, returned in
		/// host order with no reversal. On a little-endian host 0x2A gives {0x2A, 0x00}, whose
		/// first byte is what ToByte reads back.
		/// </summary>
		public static byte[] GetBytes(byte v)
		{
			return BitConverter.GetBytes((short)v);
		}

		public static byte[] GetBytes(int v)
		{
			if (BitConverter.IsLittleEndian) {
				return BitConverter.GetBytes(v);
			}else {
				byte[] data = BitConverter.GetBytes(v);
				Array.Reverse(data);
				return data;
			}
		}

		public static byte[] GetBytes(float v)
		{
			if (BitConverter.IsLittleEndian) {
				return BitConverter.GetBytes(v);
			}else {
				byte[] data = BitConverter.GetBytes(v);
				Array.Reverse(data);
				return data;
			}
		}

		/// <summary>
		/// A null string is encoded as if it were empty, so it becomes an empty array, and ToString
		/// returns "" for that array. Null does not survive a round trip.
		/// </summary>
		public static byte[] GetBytes(string v)
		{
			if (textEncoder == null) {
				textEncoder = new System.Text.UTF8Encoding();
			}

			if (v == null) { // can't encode null
				v = "";
			}

			return textEncoder.GetBytes(v);
		}

		/// <summary>
		/// Each float is reversed on its own before the blocks are joined. This keeps the component
		/// order x then y while making each 4-byte block little-endian, for 8 bytes in total.
		/// </summary>
		public static byte[] GetBytes(Vector2 v)
		{
			byte[] bytes1 = BitConverter.GetBytes(v.x);
			byte[] bytes2 = BitConverter.GetBytes(v.y);

			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(bytes1);
				Array.Reverse(bytes2);
			}
			var bytes = new List<byte>();
			bytes.AddRange(bytes1);
			bytes.AddRange(bytes2);
			return bytes.ToArray();
		}

		/// <summary>
		/// 12 bytes: x at offset 0, y at 4 and z at 8, matching the offsets ToVector3 reads.
		/// </summary>
		public static byte[] GetBytes(Vector3 v)
		{
			byte[] bytes1 = BitConverter.GetBytes(v.x);
			byte[] bytes2 = BitConverter.GetBytes(v.y);
			byte[] bytes3 = BitConverter.GetBytes(v.z);

			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(bytes1);
				Array.Reverse(bytes2);
				Array.Reverse(bytes3);
			}
			var bytes = new List<byte>();
			bytes.AddRange(bytes1);
			bytes.AddRange(bytes2);
			bytes.AddRange(bytes3);
			return bytes.ToArray();
		}
		/// <summary>
		/// 16 bytes in x, y, z, w order.
		/// </summary>
		public static byte[] GetBytes(Vector4 v)
		{
			byte[] bytes1 = BitConverter.GetBytes(v.x);
			byte[] bytes2 = BitConverter.GetBytes(v.y);
			byte[] bytes3 = BitConverter.GetBytes(v.z);
			byte[] bytes4 = BitConverter.GetBytes(v.w);

			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(bytes1);
				Array.Reverse(bytes2);
				Array.Reverse(bytes3);
				Array.Reverse(bytes4);
			}
			var bytes = new List<byte>();
			bytes.AddRange(bytes1);
			bytes.AddRange(bytes2);
			bytes.AddRange(bytes3);
			bytes.AddRange(bytes4);
			return bytes.ToArray();
		}
		/// <summary>
		/// 16 bytes in r, g, b, a order, with each channel stored as a full float rather than a
		/// 0-255 byte.
		/// </summary>
		public static byte[] GetBytes(Color v)
		{
			byte[] bytes1 = BitConverter.GetBytes(v.r);
			byte[] bytes2 = BitConverter.GetBytes(v.g);
			byte[] bytes3 = BitConverter.GetBytes(v.b);
			byte[] bytes4 = BitConverter.GetBytes(v.a);

			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(bytes1);
				Array.Reverse(bytes2);
				Array.Reverse(bytes3);
				Array.Reverse(bytes4);
			}
			var bytes = new List<byte>();
			bytes.AddRange(bytes1);
			bytes.AddRange(bytes2);
			bytes.AddRange(bytes3);
			bytes.AddRange(bytes4);
			return bytes.ToArray();
		}
		/// <summary>
		/// 16 bytes as x, y, width, height, the layout ToRect expects.
		/// </summary>
		public static byte[] GetBytes(Rect v)
		{
			byte[] bytes1 = BitConverter.GetBytes(v.x);
			byte[] bytes2 = BitConverter.GetBytes(v.y);
			byte[] bytes3 = BitConverter.GetBytes(v.width);
			byte[] bytes4 = BitConverter.GetBytes(v.height);

			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(bytes1);
				Array.Reverse(bytes2);
				Array.Reverse(bytes3);
				Array.Reverse(bytes4);
			}
			var bytes = new List<byte>();
			bytes.AddRange(bytes1);
			bytes.AddRange(bytes2);
			bytes.AddRange(bytes3);
			bytes.AddRange(bytes4);
			return bytes.ToArray();
		}


		// -- BytesTo --

		public static bool ToBool(byte[] value)
		{
			// On big-endian hosts the caller's array is reversed in place before reading, so for a
			// one-byte array the result is the same either way.
			if (BitConverter.IsLittleEndian) {
				return BitConverter.ToBoolean(value, 0);
			}else {
				Array.Reverse(value);
				return BitConverter.ToBoolean(value, 0);
			}
		}

		public static char ToChar(byte[] value)
		{
			// The whole array is reversed on big-endian hosts, so it must hold exactly the two
			// bytes of one char; extra bytes would shift what is read at index 0.
			if (BitConverter.IsLittleEndian) {
				return BitConverter.ToChar(value, 0);
			}else {
				Array.Reverse(value);
				return BitConverter.ToChar(value, 0);
			}
		}

		public static byte ToByte(byte[] value)
		{
			// Returns the first byte without checking the length, so an empty array throws.
			return value[0];
		}

		public static int ToInt(byte[] value)
		{
			// Expects exactly four bytes, because on big-endian hosts the whole array is reversed
			// before the read at index 0.
			if (BitConverter.IsLittleEndian) {
				return BitConverter.ToInt32(value, 0);
			}else {
				Array.Reverse(value);
				return BitConverter.ToInt32(value, 0);
			}
		}

		public static float ToFloat(byte[] value)
		{
			// Same rule as ToInt: a four-byte array, reversed in place on big-endian hosts.
			if (BitConverter.IsLittleEndian) {
				return BitConverter.ToSingle(value, 0);
			}else {
				Array.Reverse(value);
				return BitConverter.ToSingle(value, 0);
			}
		}

		public static string ToString(byte[] value)
		{
			// Empty input returns early without creating the shared encoder.
			if (value.Length == 0) {
				return "";
			}

			if (textEncoder == null) {
				textEncoder = new System.Text.UTF8Encoding();
			}
			return textEncoder.GetString(value, 0, value.Length);
		}

		public static Rect ToRect(byte[] value)
		{
			// Unlike the scalar readers, each 4-byte block is reversed separately, so field order
			// is kept. The array needs at least 16 bytes, with x, y, width and height at offsets
			// 0, 4, 8 and 12.
			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(value, 0, 4);
				Array.Reverse(value, 4, 4);
				Array.Reverse(value, 8, 4);
				Array.Reverse(value, 12, 4);
			}
			float x = BitConverter.ToSingle(value, 0);
			float y = BitConverter.ToSingle(value, 4);
			float width = BitConverter.ToSingle(value, 8);
			float height = BitConverter.ToSingle(value, 12);
			return new Rect(x, y, width, height);
		}

		public static Vector2 ToVector2(byte[] value)
		{
			// Needs at least 8 bytes; on big-endian hosts each float block is byte-swapped in
			// place.
			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(value, 0, 4);
				Array.Reverse(value, 4, 4);
			}

			float x = BitConverter.ToSingle(value, 0);
			float y = BitConverter.ToSingle(value, 4);
			return new Vector2(x, y);
		}
		public static Vector3 ToVector3(byte[] value)
		{
			// Needs at least 12 bytes, read as x, y, z at offsets 0, 4, 8.
			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(value, 0, 4);
				Array.Reverse(value, 4, 4);
				Array.Reverse(value, 8, 4);
			}

			float x = BitConverter.ToSingle(value, 0);
			float y = BitConverter.ToSingle(value, 4);
			float z = BitConverter.ToSingle(value, 8);
			return new Vector3(x, y, z);
		}
		public static Vector4 ToVector4(byte[] value)
		{
			// Needs at least 16 bytes, in the order GetBytes(Vector4) writes them.
			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(value, 0, 4);
				Array.Reverse(value, 4, 4);
				Array.Reverse(value, 8, 4);
				Array.Reverse(value, 12, 4);
			}

			float x = BitConverter.ToSingle(value, 0);
			float y = BitConverter.ToSingle(value, 4);
			float z = BitConverter.ToSingle(value, 8);
			float w = BitConverter.ToSingle(value, 12);
			return new Vector4(x, y, z, w);
		}
		public static Color ToColor(byte[] value)
		{
			// Reads four float channels with no clamping, so bytes from GetBytes(Color) round-trip
			// exactly.
			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(value, 0, 4);
				Array.Reverse(value, 4, 4);
				Array.Reverse(value, 8, 4);
				Array.Reverse(value, 12, 4);
			}

			float r = BitConverter.ToSingle(value, 0);
			float g = BitConverter.ToSingle(value, 4);
			float b = BitConverter.ToSingle(value, 8);
			float a = BitConverter.ToSingle(value, 12);
			return new Color(r, g, b, a);
		}
	}
}
