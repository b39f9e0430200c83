// Stand-in for Photon PUN's NetworkingPeer (client library, not rebuilt): only its prefab cache, by prefab name.
using System.Collections.Generic;
using UnityEngine;

public class NetworkingPeer {
	public static bool UsePrefabCache = true;
	public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();
}
