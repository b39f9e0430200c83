// Stand-in for Photon's Hashtable (client library, not rebuilt): a dictionary of any keys whose missing
// keys read as null and whose enumeration yields DictionaryEntry, as the callers use it.
using System.Collections;
using System.Collections.Generic;

namespace ExitGames.Client.Photon {
	public class Hashtable : Dictionary<object, object> {
		public new object this[object key] {
			get {
				object value;
				TryGetValue(key, out value);
				return value;
			}
			set { base[key] = value; }
		}

		public new IEnumerator<DictionaryEntry> GetEnumerator() {
			foreach (KeyValuePair<object, object> p in (Dictionary<object, object>)this)
				yield return new DictionaryEntry(p.Key, p.Value);
		}
	}
}
