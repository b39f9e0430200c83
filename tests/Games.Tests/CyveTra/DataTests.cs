/*
 * Checks the cyveTra data layer. plySerializedData rebuilds lists of plain objects by reflection.
 * plyConversionUtil turns primitives and Unity structs into bytes and back. plyReflectionUtil
 * finds types, reads and writes members, and converts or compares loosely typed values. Tests that
 * expect logging wrap the call in LogCapture, which redirects Console.Out, and check exactly which
 * Debug lines appear. Two tests overwrite the private objTypes list by reflection so that stored
 * data looks as if it had been saved under another type.
 */
using System.Collections.Generic;
using System.Reflection;
using cyveTra;
using UnityEngine;
using Xunit;
using C = cyveTra.plyConversionUtil;
using R = cyveTra.plyReflectionUtil;

namespace Games.Tests.CyveTra
{
	public class DataTests
	{
		[Fact]
		public void ReflectionBasedListSerialization()
		{
			// Resets StandIn before this test creates its GameObject.
			StandIn.Reset();
			GameObject owner = new GameObject("Owner");
			// cache is [NonSerialized], so the 4 set here is expected back as 0 in
			// back[0].inner.cache.
			Inner inner = new Inner { weight = 1.5f, at = Vector3.up, cache = 4 };
			// The second Loot keeps its default counts, inner and owner, which tests how null
			// fields come back.
			List<Loot> list = new List<Loot> {
				new Loot { item = "gem", counts = new[] { 1, 2 }, inner = inner, owner = owner, spot = owner.transform, cache = 9 },
				new Loot { item = "sword" } };
			plySerializedData data = new plySerializedData();
			data.Serialize(list);
			List<Loot> back = data.Deserialize<Loot>();
			// The GameObject and Transform references come back equal to the originals. Both cache
			// fields read 0 because they are not serialized.
			Assert.Equal(new object[] { "gem", 2, 1.5f, Vector3.up, owner, owner.transform, 0, 0 },
				new object[] { back[0].item, back[0].counts[1], back[0].inner.weight, back[0].inner.at, back[0].owner, back[0].spot, back[0].cache, back[0].inner.cache });
			// A null int[] comes back as an empty array (Length 0), while null object and
			// reference fields stay null.
			Assert.Equal(new object[] { "sword", 0, null, null }, new object[] { back[1].item, back[1].counts.Length, back[1].inner, back[1].owner });
			// There is one entry for Loot even though the list holds two elements, and the nested
			// Inner type is not listed.
			Assert.Equal(new[] { typeof(Loot).ToString() }, data.GetUsedTypes());
			data.Cleanup();
			// After Cleanup the stored data is gone, so deserializing yields an empty list rather
			// than throwing.
			Assert.Empty(data.Deserialize<Loot>());
		}

		[Fact]
		public void ListRoundTripKeepsEnumArraysAndNullElements()
		{
			plySerializedData data = new plySerializedData();
			// Covers an enum array and an array whose first element is null.
			data.Serialize(new List<Loot> { new Loot { kinds = new[] { LogType.Warning, LogType.Error }, parts = new[] { null, new Inner { weight = 2f } } } });
			using (LogCapture log = new LogCapture())
			{
				Loot back = data.Deserialize<Loot>()[0];
				Assert.Equal(new object[] { LogType.Warning, LogType.Error, null, 2f }, new object[] { back.kinds[0], back.kinds[1], back.parts[0], back.parts[1].weight });
				// A clean round trip must not log anything.
				Assert.Empty(log.Lines);
			}
		}

		[Fact]
		public void FieldNoLongerAnArrayIsLogged()
		{
			plySerializedData data = new plySerializedData();
			data.Serialize(new List<Loot> { new Loot { item = "gem", counts = new[] { 1 } } });
			// Renames the recorded type of the first object, so its stored int[] counts is read
			// into ChangedLoot, whose counts is a plain int.
			FieldInfo types = typeof(plySerializedData).GetField("objTypes", BindingFlags.Instance | BindingFlags.NonPublic);
			((List<string>)types.GetValue(data))[0] = typeof(ChangedLoot).ToString();
			using (LogCapture log = new LogCapture())
			{
				Assert.Equal("gem", data.Deserialize<ChangedLoot>()[0].item);
				// The mismatched field is reported once for the type, and the rest of the object
				// still loads.
				Assert.Equal(new[] { "Error: The Type of Fields in Games.Tests.CyveTra.ChangedLoot has changed and differs from serialized data." }, log.Lines);
			}
		}

		[Fact]
		public void ByteConversion()
		{
			// 257 is 256 + 1, so the four bytes come out low byte first as 1, 1, 0, 0.
			Assert.Equal(new byte[] { 1, 1, 0, 0 }, C.GetBytes(257));
			Assert.Equal(-7, C.ToInt(C.GetBytes(-7)));
			Assert.True(C.ToBool(C.GetBytes(true)));
			Assert.Equal('x', C.ToChar(C.GetBytes('x')));
			Assert.Equal((byte)200, C.ToByte(C.GetBytes((byte)200)));
			Assert.Equal(1.25f, C.ToFloat(C.GetBytes(1.25f)));
			// The string has 5 characters but gives 6 bytes, so é takes two bytes.
			Assert.Equal(6, C.GetBytes("héllo").Length);
			Assert.Equal("héllo", C.ToString(C.GetBytes("héllo")));
			// A null string is written in a form that reads back as "" rather than null.
			Assert.Equal("", C.ToString(C.GetBytes((string)null)));
			Assert.Equal(new Rect(1, 2, 3, 4), C.ToRect(C.GetBytes(new Rect(1, 2, 3, 4))));
			Assert.Equal(new Vector2(1, 2), C.ToVector2(C.GetBytes(new Vector2(1, 2))));
			Assert.Equal(new Vector3(1, 2, 3), C.ToVector3(C.GetBytes(new Vector3(1, 2, 3))));
			Assert.Equal(new Vector4(1, 2, 3, 4), C.ToVector4(C.GetBytes(new Vector4(1, 2, 3, 4))));
			Assert.Equal(new Color(.1f, .2f, .3f, .4f), C.ToColor(C.GetBytes(new Color(.1f, .2f, .3f, .4f))));
		}

		[Fact]
		public void TypeLookupAndMemberAccess()
		{
			// Vector3 is found by its short name, while the types in this namespace and in cyveTra
			// are found by their full names.
			Assert.Same(typeof(Vector3), R.FindType("Vector3"));
			Assert.Same(typeof(plyGraph), R.FindType("cyveTra.plyGraph"));
			Assert.Same(typeof(Target), R.FindType("Games.Tests.CyveTra.Target"));
			Assert.Null(R.FindType("NoSuchType"));

			Target t = new Target();
			List<MemberInfo> members = R.GetPublicFieldsAndProperties(typeof(Target));
			// Public fields come first, then properties, each in declaration order. Broken is
			// listed even though its getter throws.
			Assert.Equal(new[] { "hp", "Name", "Level", "Broken" }, members.ConvertAll(m => m.Name));
			// Level has only a getter, so it can be read but not set.
			Assert.Equal(new[] { true, true, false }, new[] { R.CanSetValue(members[0]), R.CanSetValue(members[1]), R.CanSetValue(members[2]) });
			Assert.True(R.CanGetValue(members[2]));
			Assert.Same(typeof(string), R.GetMemberType(members[1]));
			R.SetMemberValue(members[1], t, "orc");
			Assert.Equal("orc", R.GetMemberValue(members[1], t));
			Assert.Equal(3, R.GetFieldValue(t, "hp"));
			using (LogCapture log = new LogCapture())
			{
				// Broken's getter throws. GetMemberValue returns null and logs the exception as
				// the first line.
				Assert.Null(R.GetMemberValue(members[3], t));
				// ExecuteStatic calls a public static method that takes one string. An unknown
				// name logs the error checked below instead of throwing.
				R.ExecuteStatic(typeof(Target), "Greet", "bob");
				R.ExecuteStatic(typeof(Target), "Missing", "bob");
				Assert.StartsWith("Exception: ", log.Lines[0]);
				Assert.Equal("hi bob", log.Lines[1]);
				Assert.Equal("Error: Could not find public static method [Missing] (which takes one string argument) in [Target]", log.Lines[2]);
			}
		}

		[Fact]
		public void LooseValueConversionAndComparison()
		{
			Assert.True(R.TryGetBool("true", out bool b) && b);
			Assert.True(R.TryGetBool((byte)0, out b) && !b);
			Assert.False(R.TryGetBool("x", out b));
			// The float 2.9f becomes 2, so the value is truncated, not rounded.
			Assert.True(R.TryGetInt(2.9f, out int i) && i == 2);
			Assert.True(R.TryGetInt("12", out i) && i == 12);
			Assert.False(R.TryGetInt("a", out i));
			Assert.True(R.TryGetFloat(true, out float f) && f == 1);
			// Conversions between vector-like types copy components in order. Vector3 to Vector2
			// drops z, and Rect to Vector3 gives x, y, width.
			Assert.True(R.TryGetVector2(new Vector3(1, 2, 3), out Vector2 v2) && v2 == new Vector2(1, 2));
			Assert.True(R.TryGetVector3(new Rect(1, 2, 3, 4), out Vector3 v3) && v3 == new Vector3(1, 2, 3));
			Assert.True(R.TryGetVector4(new Color(1, 0, 0, 1), out Vector4 v4));
			Assert.Equal(new Vector4(1, 0, 0, 1), v4);
			// Going the other way fills missing components with 0: a Vector2 becomes a zero-size
			// Rect, and a Vector3 becomes a Color with alpha 0.
			Assert.True(R.TryGetRect(new Vector2(5, 6), out Rect r) && r == new Rect(5, 6, 0, 0));
			Assert.True(R.TryGetColor(new Vector3(1, 1, 1), out Color c) && c == new Color(1, 1, 1, 0));
			// A string is not parsed into a Vector3.
			Assert.False(R.TryGetVector3("up", out v3));

			// The bool out overload reports equality, while the int out overload reports order as
			// -1, 0 or 1.
			Assert.True(R.TryCompareTo(true, 1, out bool eq) && eq);
			// Comparing 3 with 3.7f gives equal, so the float is truncated to the int's type on
			// the left.
			Assert.True(R.TryCompareTo(3, 3.7f, out eq) && eq);
			Assert.True(R.TryCompareTo(3, "5", out int cmp) && cmp == -1);
			Assert.True(R.TryCompareTo(2f, "2", out eq) && eq);
			// With a float on the left the fraction is kept, so 2.5f is greater than 2.
			Assert.True(R.TryCompareTo(2.5f, 2, out cmp) && cmp == 1);
			// A char compares by its code, so 'a' equals 97 and 'b' is greater than "a".
			Assert.True(R.TryCompareTo('a', 97, out eq) && eq);
			Assert.True(R.TryCompareTo('b', "a", out cmp) && cmp == 1);
			Assert.False(R.TryCompareTo(1, "x", out cmp));
		}

		[Fact]
		public void BadMetadataStringIsLogged()
		{
			using (LogCapture log = new LogCapture())
			{
				// The string lacks the separators Decode expects, so it returns null and logs the
				// raw string.
				Assert.Null(plyMetaData.Decode("speed|2.5"));
				Assert.Equal(new[] { "Error: MetaData can't decode this string: speed|2.5" }, log.Lines);
			}
		}
	}
}
