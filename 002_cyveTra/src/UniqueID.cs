/*
 * Wraps an identifier string and compares by its text, so two separate UniqueIDs with the same
 * value are equal under Equals and ==; Create makes a fresh one from a new Guid.
 */
using System;

namespace cyveTra
{
	[Serializable]
	public class UniqueID
	{
		public string value = "";

		public UniqueID()
		{}

		public UniqueID(string id)
		{
			// A null id becomes empty, so the constructor never leaves value null.
			value = id == null ? "" : id;
		}

		public static UniqueID Empty
		{
			get { return new UniqueID(); }
		}

		public static UniqueID Create()
		{
			return new UniqueID(Guid.NewGuid().ToString());
		}

		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(value); }
		}

		public override string ToString()
		{
			return value;
		}

		public override bool Equals(object obj)
		{
			UniqueID other = obj as UniqueID;
			// value is a public field and can still be set to null, so null and empty count as
			// equal here.
			return !ReferenceEquals(other, null) && (value ?? "") == (other.value ?? "");
		}

		public override int GetHashCode()
		{
			return (value ?? "").GetHashCode();
		}

		public static bool operator ==(UniqueID a, UniqueID b)
		{
			if(ReferenceEquals(a, null))
			{
				return ReferenceEquals(b, null);
			}

			return a.Equals(b);
		}

		public static bool operator !=(UniqueID a, UniqueID b)
		{
			return !(a == b);
		}
	}
}
