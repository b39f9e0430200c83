/*
 * Flattens a list of objects into parallel lists of tagged byte records that Unity can store, and
 * rebuilds the objects from them by reflection. Serialize clears every list, then records each
 * object's type name plus the start and count of its field records in objData. An array or nested
 * custom object becomes one record whose bytes hold an index into arrayDataNfo or customDataNfo,
 * which in turn points at a contiguous run of records in arrayData or customData. GameObject and
 * other UnityEngine.Object references are stored as indexes into gameObjects or unityObjects.
 * Deserialize reads these same lists back, and Cleanup empties them all.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

namespace cyveTra
{
	/// <summary>A class to serialize your custom objects.</summary>
	[Serializable]
	public class plySerializedData
	{
		/// <summary>Enumeration of all supported field data types.</summary>
		public enum FieldDataType
		{
			/// <summary>Unknown</summary>
			Unknown,
			
			/// <summary>Custom</summary>
			Custom,
			
			/// <summary>Array</summary>
			Array,
			
			/// <summary>Enum</summary>
			Enum,
			
			/// <summary>Boolean</summary>
			Bool,
			
			/// <summary>Char</summary>
			Char,
			
			/// <summary>Byte</summary>
			Byte,
			
			/// <summary>Int</summary>
			Int,
			
			/// <summary>Float</summary>
			Float,
			
			/// <summary>String</summary>
			String,
			
			/// <summary>GameObject</summary>
			GameObject,

			/// <summary>UnityObject</summary>
			UnityObject,
			
			/// <summary>Vector2</summary>
			Vector2,
			
			/// <summary>Vector3</summary>
			Vector3,

			/// <summary>Vector4</summary>
			Vector4,
			
			/// <summary>Color</summary>
			Color,
			
			/// <summary>Rect</summary>
			Rect,
		}

		#region data types
		/// <summary>Represents a single field of an objects data.</summary>
		[Serializable]
		public class FieldData
		{
			/// <summary>The type of data.</summary>
			public FieldDataType type;

			/// <summary>The field name that identifies it within an object.</summary>
			public string name;

			/// <summary>The data.</summary>
			public byte[] data = new byte[0];

			/// <summary>Creates a deep-copy of this FieldData object.</summary>
			/// <returns>A deep-copy clone of this object.</returns>
			public FieldData Copy()
			{
				// The byte array is copied element by element, so the clone never shares its
				// buffer with this record.
				FieldData clone = new FieldData();
				clone.type = type;
				clone.name = name;

				clone.data = new byte[data.Length];
				for(int i = 0; i < data.Length; ++i)
				{
					clone.data[i] = data[i];
				}

				return clone;
			}
		}

		/// <summary>Information about stored array data.</summary>
		[Serializable]
		public class ArrayNfo
		{
			/// <summary>The first index in the arrayData list.</summary>
			public int idx;

			/// <summary>The number of items in the arrayData list.</summary>
			public int size;

			/// <summary>Creates a deep-copy of this ArrayNfo object.</summary>
			/// <returns>A deep-copy clone of this object.</returns>
			public ArrayNfo Copy()
			{
				ArrayNfo clone = new ArrayNfo();
				clone.idx = idx;
				clone.size = size;

				return clone;
			}
		}

		/// <summary>Information about stored custom data.</summary>
		[Serializable]
		public class CustomDataNfo
		{
			/// <summary>The type of the custom data.</summary>
			public string typeName;

			/// <summary>The first index in the customData list.</summary>
			public int idx;

			/// <summary>The number of items in the customData list.</summary>
			public int size;

			/// <summary>Creates a deep-copy of this CustomDataNfo object.</summary>
			/// <returns>A deep-copy clone of this object.</returns>
			public CustomDataNfo Copy()
			{
				CustomDataNfo clone = new CustomDataNfo();
				clone.typeName = typeName;
				clone.idx = idx;
				clone.size = size;

				return clone;
			}
		}
		#endregion

		/// <summary>
		/// The four obj lists run in parallel, one entry per top-level object. For example, objects
		/// with 3 and 2 stored fields give objDataIdx [0, 3] and objDataCnt [3, 2].
		/// </summary>
		[SerializeField]
		private List<string> objTypes = new List<string>(0);
		[SerializeField]
		private List<int> objDataIdx = new List<int>(0);
		[SerializeField]
		private List<int> objDataCnt = new List<int>(0);
		[SerializeField]
		private List<FieldData> objData = new List<FieldData>(0);

		/// <summary>
		/// Each referenced object is stored once, and a record holds its position in the list, or
		/// -1 for null.
		/// </summary>
		[SerializeField]
		private List<GameObject> gameObjects = new List<GameObject>(0);
		[SerializeField]
		private List<UnityEngine.Object> unityObjects = new List<UnityEngine.Object>(0);

		/// <summary>
		/// Every array's elements are stored back to back in arrayData; the matching ArrayNfo gives
		/// where that array's run starts and how long it is.
		/// </summary>
		[SerializeField]
		private List<FieldData> arrayData = new List<FieldData>(0);
		[SerializeField]
		private List<ArrayNfo> arrayDataNfo = new List<ArrayNfo>(0);

		/// <summary>The raw, serialized, data. This is a list of all fields for every object.</summary>
		[SerializeField]
		private List<FieldData> customData = new List<FieldData>(0);
		/// <summary>Information describing the serialized customData list.</summary>
		[SerializeField]
		private List<CustomDataNfo> customDataNfo = new List<CustomDataNfo>(0);

		/// <summary>Serializes the given list of objects. Object must have a default constructor.</summary>
		/// <typeparam name="T">The type of object to serialize. This function is agnostic to this type.</typeparam>
		/// <param name="objects">The objects to serialize.</param>
		public void Serialize<T>(List<T> objects)
		{
			// Every list is replaced, not appended to, because the indexes written into records
			// count from the start of these lists.
			objTypes = new List<string>();
			objDataIdx = new List<int>();
			objDataCnt = new List<int>();
			objData = new List<FieldData>();

			gameObjects = new List<GameObject>();
			unityObjects = new List<UnityEngine.Object>();

			arrayData = new List<FieldData>();
			arrayDataNfo = new List<ArrayNfo>();

			customData = new List<FieldData>();
			customDataNfo = new List<CustomDataNfo>();

			for(int i = 0; i < objects.Count; ++i)
			{
				// The type name is later resolved back with plyReflectionUtil.FindType in
				// Deserialize.
				objTypes.Add(objects[i].GetType().ToString());
				// The start index is taken before SerializeObj appends anything, and the
				// placeholder count of 0 is then overwritten with the number of records actually
				// appended.
				objDataIdx.Add(objData.Count);
				objDataCnt.Add(0);

				objDataCnt[i] = SerializeObj(objects[i]);
			}
		}

		/// <summary>The number of fields that were added.</summary>
		private int fieldsAdded;
		/// <summary>
		/// Appends one record per storable public field of obj to objData and returns how many were
		/// appended. Fields whose record comes back null are dropped, so the count can be lower
		/// than the number of fields.
		/// </summary>
		private int SerializeObj(object obj)
		{
			FieldInfo[] fields = plyReflectionUtil.GetPublicFields(obj.GetType());
			
			if(fields.Length == 0)
			{
				return 0;
			}
			
			fieldsAdded = 0;
			for(int i = 0; i < fields.Length; ++i)
			{
				// A field marked [NonSerialized] is not written, so after loading it keeps
				// whatever the parameterless constructor gives it.
				if(fields[i].GetCustomAttributes(typeof(NonSerializedAttribute), false).Length != 0)
				{
					continue;
				}

				object value = fields[i].GetValue(obj);
				FieldData fd = SerializeField(fields[i], value);
				
				if(fd != null)
				{
					objData.Add(fd);
					++fieldsAdded;
				}
			}
			
			return fieldsAdded;
		}

		/// <summary>
		/// Arrays are routed to SerializeArray by element type. Any other field is tried as a known
		/// type first and only then, if its value is non-null, as a custom object. A null field of
		/// a custom type therefore yields no record and keeps its default on load.
		/// </summary>
		private FieldData SerializeField(FieldInfo field, object value)
		{
			FieldData fd = null;

			if(field.FieldType.IsArray)
			{
				Type t = field.FieldType.GetElementType();
				if(t != null)
				{
					fd = SerializeArray(t, field.Name, value);
				}
			}
			else
			{
				fd = SerializeTypeData(field.FieldType, field.Name, value);
				if(value != null && fd == null)
				{
					fd = SerializeCustomData(field.FieldType, field.Name, value);

					// Still unable to serialize field
					if(fd == null)
					{
						Debug.LogError(string.Format("Unsupported field type ({0})", field.FieldType));
					}
				}
			}

			return fd;
		}

		/// <summary>
		/// A null array is stored as an empty one, so it loads back as a zero-length array rather
		/// than null. Each element record is named by its position ("0", "1", ...). For example,
		/// with arrayData empty, a 3-element array gets ArrayNfo {idx 0, size 3} and record bytes
		/// for 0; a following 2-element array gets {idx 3, size 2} and bytes for 1.
		/// </summary>
		private FieldData SerializeArray(Type t, string fieldName, object value)
		{
			Array array;
			if(value != null)
			{
				array = (Array)value;
			}
			else
			{
				array = Array.CreateInstance(t, 0);
			}

			try
			{
				// Elements are gathered locally and added in one step, because an element that is
				// a custom object can contain array fields whose own elements are appended to
				// arrayData during this loop; adding afterwards keeps this array's run contiguous.
				List<FieldData> elements = new List<FieldData>();

				IEnumerator e = array.GetEnumerator();
				int idx = 0;
				while(e.MoveNext())
				{
					object el = e.Current;
					FieldData fd = SerializeTypeData(t, idx.ToString(), el);
					
					if(el != null && fd == null)
					{
						fd = SerializeCustomData(t, idx.ToString(), el);
						
						// Still unable to serialize field
						if(fd == null)
						{
							Debug.LogError(string.Format("Unsupported field type ({0})", t));
						}
					}
					
					++idx;
					// An element that could not be stored is still added as null, which keeps
					// later elements at their positions; DeserializeArray leaves that slot null.
					elements.Add(fd);
				}

				// The info index and arrayData.Count are read only after the loop, because nested
				// arrays inside elements have already taken earlier slots.
				int arrayNfoIdx = arrayDataNfo.Count;

				FieldData fdArray = new FieldData();

				fdArray.name = fieldName;				
				fdArray.type = FieldDataType.Array;
				fdArray.data = plyConversionUtil.GetBytes(arrayNfoIdx);

				arrayDataNfo.Add(new ArrayNfo{ idx = arrayData.Count, size = array.Length });
				arrayData.AddRange(elements);

				return fdArray;
			}
			catch(Exception e)
			{
				// On any exception the error is logged and null is returned, so the whole field is
				// left out of the stored data.
				Debug.LogError(e.ToString());
			}

			return null;
		}

		/// <summary>
		/// Stores an object of type t as a run of field records in customData, together with a
		/// CustomDataNfo holding its assembly-qualified type name, start and count. It returns null
		/// when t has no public fields or none of them could be stored, which the caller reports as
		/// unsupported.
		/// </summary>
		private FieldData SerializeCustomData(Type t, string name, object obj)
		{
			FieldInfo[] fields = plyReflectionUtil.GetPublicFields(t);
			
			if(fields.Length == 0)
			{
				return null;
			}
			
			int cnt = 0;

			// pass 1 - serialize all field data
			List<FieldData> fields_data = new List<FieldData>();
			for(int i = 0; i < fields.Length; ++i)
			{
				if(fields[i].GetCustomAttributes(typeof(NonSerializedAttribute), false).Length != 0)
				{
					continue;
				}

				object value = fields[i].GetValue(obj);
				FieldData fd = SerializeField(fields[i], value);
				
				if(fd != null)
				{
					fields_data.Add(fd);
					++cnt;
				}
			}

			if(cnt == 0)
			{
				return null;
			}

			// The start is read after pass 1 because nested custom fields append to customData
			// first. For example, an outer object whose only field holds a two-field object: the
			// inner records land at 0 and 1 with info index 0, and the outer run starts at 2 with
			// info index 1.
			int idx = customData.Count;

			customData.AddRange(fields_data);

			int nfoIdx = customDataNfo.Count;

			FieldData fdCustom = new FieldData ();
			fdCustom.name = name;
			fdCustom.type = FieldDataType.Custom;
			fdCustom.data = plyConversionUtil.GetBytes(nfoIdx);

			// The assembly-qualified name is stored so that Type.GetType in DeserializeCustomData
			// can resolve the type on load.
			customDataNfo.Add(new CustomDataNfo{ typeName = t.AssemblyQualifiedName, idx = idx, size = cnt });

			return fdCustom;
		}

		/// <summary>
		/// Returns a tagged record for a type it knows, or null for any other type, which tells the
		/// caller to try SerializeCustomData. The checks run in order: GameObject is tested before
		/// the general UnityEngine.Object case, so GameObjects go to their own list.
		/// </summary>
		private FieldData SerializeTypeData(Type t, string name, object value)
		{
			FieldData fd = new FieldData { name = name, type = FieldDataType.Unknown };
			
			if(t.IsEnum)
			{
				fd.type = FieldDataType.Enum;
				// An enum is stored as its Int32 value and turned back into the enum type by
				// Enum.ToObject in DeserializeField.
				fd.data = plyConversionUtil.GetBytes(Convert.ToInt32(value));
				
				return fd;
			}
			
			if(t == typeof(bool))
			{
				fd.type = FieldDataType.Bool;
				fd.data = plyConversionUtil.GetBytes((bool)value);
				
				return fd;
			}
			
			if(t == typeof(char))
			{
				fd.type = FieldDataType.Char;
				fd.data = plyConversionUtil.GetBytes((char)value);
				
				return fd;
			}
			
			if(t == typeof(byte))
			{
				fd.type = FieldDataType.Byte;
				fd.data = plyConversionUtil.GetBytes((byte)value);
				
				return fd;
			}
			
			if(t == typeof(int))
			{
				fd.type = FieldDataType.Int;
				fd.data = plyConversionUtil.GetBytes((int)value);
				
				return fd;
			}
			
			if(t == typeof(float))
			{
				fd.type = FieldDataType.Float;
				fd.data = plyConversionUtil.GetBytes((float)value);
				
				return fd;
			}
			
			if(t == typeof(string))
			{
				fd.type = FieldDataType.String;
				fd.data = plyConversionUtil.GetBytes((string)value);
				
				return fd;
			}
			
			if(t == typeof(Vector2))
			{
				fd.type = FieldDataType.Vector2;
				fd.data = plyConversionUtil.GetBytes((Vector2)value);
				
				return fd;
			}
			
			if(t == typeof(Vector3))
			{
				fd.type = FieldDataType.Vector3;
				fd.data = plyConversionUtil.GetBytes((Vector3)value);
				
				return fd;
			}
			
			if(t == typeof(Vector4))
			{
				fd.type = FieldDataType.Vector4;
				fd.data = plyConversionUtil.GetBytes((Vector4)value);
				
				return fd;
			}

			if(t == typeof(Color))
			{
				fd.type = FieldDataType.Color;
				fd.data = plyConversionUtil.GetBytes((Color)value);
				
				return fd;
			}

			if(t == typeof(Rect))
			{
				fd.type = FieldDataType.Rect;
				fd.data = plyConversionUtil.GetBytes((Rect)value);
				
				return fd;
			}

			if(t == typeof(GameObject))
			{
				fd.type = FieldDataType.GameObject;
				
				// The index stays -1 when the value is null. IndexOf before Add means the same
				// GameObject used by two fields is stored once, and both records hold the same
				// index.
				int idx = -1;
				if(value != null)
				{
					GameObject go = (GameObject)value;

					idx = gameObjects.IndexOf(go);
					if(idx == -1)
					{
						gameObjects.Add(go);
						idx = gameObjects.IndexOf(go);
					}
				}

				fd.data = plyConversionUtil.GetBytes(idx);

				return fd;
			}

			// This catches every other UnityEngine.Object-derived type, using the same
			// lookup-then-add step with unityObjects.
			if(typeof(UnityEngine.Object).IsAssignableFrom(t))
			{
				fd.type = FieldDataType.UnityObject;
				
				int idx = -1;
				if(value != null)
				{
					UnityEngine.Object o = (UnityEngine.Object)value;
					
					idx = unityObjects.IndexOf(o);
					if(idx == -1)
					{
						unityObjects.Add(o);
						idx = unityObjects.IndexOf(o);
					}
				}
				
				fd.data = plyConversionUtil.GetBytes(idx);
				
				return fd;
			}
			
			return null;
		}

		/// <summary>Attempts to deserialize in the current default appDomain.</summary>
		/// <typeparam name="T">The type of object in the list.</typeparam>
		/// <returns>A list of objects that were deserialized.</returns>
		public List<T> Deserialize<T>()
		{
			// Each recorded type is created with its parameterless constructor and filled from its
			// run of records. A type that cannot be found is logged and skipped, so the returned
			// list can be shorter than the stored one.
			List<T> list = new List<T>();
			
			for(int i = 0; i < objTypes.Count; ++i)
			{
				Type t = GetBObjType(objTypes[i]);
				if(t != null)
				{
					object bObj = Activator.CreateInstance(t);
					
					if(objDataCnt[i] > 0)
					{
						DeserializeObj(bObj, objDataIdx[i], objDataCnt[i]);
					}
					
					list.Add((T)bObj);
				}
				else
				{
					Debug.LogError("The Object Type could not be found: " + objTypes[i]);
				}
			}

			list.TrimExcess();

			return list;
		}
		
		private Type GetBObjType(string st)
		{
			Type t = plyReflectionUtil.FindType(st);
			if(t == null)
			{
				return null;
			}
			
			return t;
		}
		
		/// <summary>Calculates all public fields for the given type and deserializes the given data into them.</summary>
		/// <param name="b">The object.</param>
		/// <param name="dataIdx">The first index in the field data array.</param>
		/// <param name="dataCnt">The number of elements in the field data array.</param>
		private void DeserializeObj(object b, int dataIdx, int dataCnt)
		{
			// Records are matched to fields by name, not position, so reordering fields keeps
			// working. A record with no matching field is ignored, and a field with no record
			// keeps its constructor value.
			FieldInfo[] fields = plyReflectionUtil.GetPublicFields(b.GetType());
			
			if(fields.Length == 0)
			{
				return;
			}

			for(int fd_idx = dataIdx; fd_idx < (dataIdx + dataCnt); ++fd_idx)
			{
				FieldData fd = objData[fd_idx];

				// SerializeTypeData returns null instead of an Unknown record, so such a record is
				// only logged and skipped.
				if(fd.type == FieldDataType.Unknown)
				{
					Debug.LogError("Object field type was Unknown. This should not happen.");
					continue;
				}

				for(int i = 0; i < fields.Length; ++i)
				{
					if(fields[i].GetCustomAttributes(typeof(NonSerializedAttribute), false).Length != 0)
					{
						continue;
					}

					if(fields[i].Name.Equals(fd.name))
					{
						try
						{
							object val = DeserializeField(fields[i], fd);
							// SetValue throws ArgumentException when a stored value no longer fits
							// the field's current type; that case is caught and logged, and the
							// field keeps its default.
							fields[i].SetValue(b, val);
						}
						catch(ArgumentException)
						{
							Debug.LogError("The Type of Fields in " + b.GetType().ToString() + " has changed and differs from serialized data.");
						}
					}
				}
			}
		}

		/// <summary>
		/// Array records are rebuilt from the field's element type. Every other record is decoded
		/// by its tag, and enum fields, which come back as int, are converted with Enum.ToObject.
		/// </summary>
		private object DeserializeField(FieldInfo field, FieldData fd)
		{
			object val = null;

			if(fd.type == FieldDataType.Array)
			{
				val = DeserializeArray(field.FieldType.GetElementType(), fd);
			}
			else
			{
				val = DeserializeTypeData(fd);
				val = field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, val) : val;
			}

			return val;
		}

		/// <summary>
		/// The record's bytes give the ArrayNfo index. An array of element type t and the stored
		/// size is filled from that run of arrayData, and null entries stay null. A negative index
		/// returns null.
		/// </summary>
		private Array DeserializeArray(Type t, FieldData fd)
		{
			Array array = null;
			int arrayInfoIdx = plyConversionUtil.ToInt(fd.data);

			if(arrayInfoIdx >= 0)
			{
				ArrayNfo arrayInfo = arrayDataNfo[arrayInfoIdx];
				array = Array.CreateInstance(t, arrayInfo.size);

				int arrayIdx = 0;
				for(int i = arrayInfo.idx; i < (arrayInfo.idx + arrayInfo.size); ++i)
				{
					object element = arrayData[i] == null ? null : DeserializeTypeData(arrayData[i]);
					array.SetValue(t.IsEnum ? Enum.ToObject(t, element) : element, arrayIdx);
					++arrayIdx;
				}
			}

			return array;
		}

		/// <summary>
		/// Rebuilds a nested object from its CustomDataNfo. It returns null for a negative index, a
		/// type name Type.GetType cannot resolve, or a type with no public fields.
		/// </summary>
		private object DeserializeCustomData(byte[] idxData)
		{
			int nfoIdx = plyConversionUtil.ToInt(idxData);

			if(nfoIdx < 0)
			{
				return null;
			}

			CustomDataNfo nfo = customDataNfo[nfoIdx];

			Type t = Type.GetType(nfo.typeName);

			if(t == null)
			{
				return null;
			}

			object obj = Activator.CreateInstance(t);

			FieldInfo[] fields = plyReflectionUtil.GetPublicFields(t);
			
			// No public fields, return null
			if(fields.Length == 0)
			{
				return null;
			}

			// Only fields whose name matches a record in this object's run are set; the rest keep
			// their constructor values.
			for(int fd_idx = nfo.idx; fd_idx < (nfo.idx + nfo.size); ++fd_idx)
			{
				for(int i = 0; i < fields.Length; ++i)
				{
					if(fields[i].Name.Equals(customData[fd_idx].name))
					{
						object val = DeserializeField(fields[i], customData[fd_idx]);
						fields[i].SetValue(obj, val);
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// Turns one record back into a boxed value by its tag. Array is not handled here because
		/// DeserializeField routes arrays. Any exception, such as a stored index past the end of
		/// gameObjects, is logged and gives null.
		/// </summary>
		private object DeserializeTypeData(FieldData fd)
		{
			try
			{
				switch(fd.type)
				{
					case FieldDataType.Custom:
					{
						return DeserializeCustomData(fd.data);
					}

					case FieldDataType.Enum:
					{
						return plyConversionUtil.ToInt(fd.data);
					}

					case FieldDataType.Bool:
					{
						return plyConversionUtil.ToBool(fd.data);
					}
					
					case FieldDataType.Char:
					{
						return plyConversionUtil.ToChar(fd.data);
					}
					
					case FieldDataType.Byte:
					{
						return plyConversionUtil.ToByte(fd.data);
					}
					
					case FieldDataType.Int:
					{
						return plyConversionUtil.ToInt(fd.data);
					}
					
					case FieldDataType.Float:
					{
						return plyConversionUtil.ToFloat(fd.data);
					}
					
					case FieldDataType.String:
					{
						return plyConversionUtil.ToString(fd.data);
					}

					case FieldDataType.Rect:
					{
						return plyConversionUtil.ToRect(fd.data);
					}
					
					case FieldDataType.Vector2:
					{
						return plyConversionUtil.ToVector2(fd.data);
					}
					
					case FieldDataType.Vector3:
					{
						return plyConversionUtil.ToVector3(fd.data);
					}

					case FieldDataType.Vector4:
					{
						return plyConversionUtil.ToVector4(fd.data);
					}
					
					case FieldDataType.Color:
					{
						return plyConversionUtil.ToColor(fd.data);
					}

					case FieldDataType.GameObject:
					{
						int idx = plyConversionUtil.ToInt(fd.data);
						// An index of -1 marks a null reference, so it breaks out of the switch
						// and returns null.
						if(idx >= 0)
						{
							return gameObjects[idx];
						}

						break;
					}

					case FieldDataType.UnityObject:
					{
						int idx = plyConversionUtil.ToInt(fd.data);
						if(idx >= 0)
						{
							return unityObjects[idx];
						}
						
						break;
					}
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
			}			

			return null;
		}

		/// <summary>Frees references to data objects. This is usually called at runtime because we don't need the data. Calling Serialize will restore everything.</summary>
		public void Cleanup()
		{
			// After this, Deserialize returns an empty list, so this should run only once the
			// objects have been rebuilt.
			objTypes = new List<string>(0);
			objDataIdx = new List<int>(0);
			objDataCnt = new List<int>(0);
			objData = new List<FieldData>(0);
			
			gameObjects = new List<GameObject>(0);
			unityObjects = new List<UnityEngine.Object>(0);
			
			arrayData = new List<FieldData>(0);
			arrayDataNfo = new List<ArrayNfo>(0);
			
			customData = new List<FieldData>(0);
			customDataNfo = new List<CustomDataNfo>(0);
		}
		
		/// <summary>Gets all the used types.</summary>
		/// <returns>A list of serialized types.</returns>
		public List<string> GetUsedTypes()
		{
			// Collects the distinct non-empty type names in the order they are first seen; for
			// example, [A, B, A] gives [A, B].
			List<string> types = new List<string>();
			
			for(uint i = 0; i < objTypes.Count; ++i)
			{
				if(!string.IsNullOrEmpty(objTypes[(int)i]))
				{
					if(!types.Contains(objTypes[(int)i]))
					{
						types.Add(objTypes[(int)i]);
					}
				}
			}
			
			return types;
		}
	}
}
