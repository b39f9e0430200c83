// Stand-in for Photon PUN's Extensions (client library, not rebuilt): the view of a GameObject and a
// readable dump of a dictionary.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Extensions {
	public static PhotonView GetPhotonView(this GameObject go) {
		return go.GetComponent<PhotonView>();
	}

	public static string ToStringFull(this IDictionary origin) {
		if (origin == null) return "null";
		List<string> entries = new List<string>();
		foreach (DictionaryEntry e in origin) {
			object v = e.Value is IDictionary ? ToStringFull((IDictionary)e.Value) : e.Value;
			entries.Add(e.Key + "=" + (v ?? "null"));
		}
		return "{" + string.Join(", ", entries) + "}";
	}
}
