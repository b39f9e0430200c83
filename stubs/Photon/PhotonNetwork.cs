// Stand-in for Photon PUN's PhotonNetwork (client library, not rebuilt): this client's view of the one
// in-process room that PhotonStandIn holds (players, master client, counts, time, ping) and its prefab cache.
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork {
	public static bool offlineMode;
	public static bool UsePrefabCache = true;
	public static Dictionary<string, GameObject> PrefabCache = new Dictionary<string, GameObject>();

	public static PhotonPlayer player {
		get { return PhotonStandIn.localPlayer; }
	}

	public static PhotonPlayer masterClient {
		get {
			if (offlineMode) return player;
			PhotonPlayer master = null;
			if (PhotonStandIn.inRoom)
				foreach (PhotonPlayer p in PhotonStandIn.players)
					if (master == null || p.ID < master.ID) master = p;
			return master;
		}
	}

	public static bool isMasterClient {
		get { return offlineMode || (player != null && player.Equals(masterClient)); }
	}

	public static PhotonPlayer[] playerList {
		get { return PhotonStandIn.inRoom ? PhotonStandIn.players.ToArray() : new PhotonPlayer[0]; }
	}

	public static Room room {
		get { return PhotonStandIn.inRoom ? PhotonStandIn.room : null; }
	}

	public static bool inRoom {
		get { return PhotonStandIn.inRoom; }
	}

	public static int countOfRooms {
		get { return PhotonStandIn.inRoom ? 1 : 0; }
	}

	public static int countOfPlayersInRooms {
		get { return PhotonStandIn.inRoom ? PhotonStandIn.players.Count : 0; }
	}

	public static int countOfPlayers {
		get { return PhotonStandIn.inRoom ? PhotonStandIn.players.Count : (connected ? 1 : 0); }
	}

	public static ConnectionState connectionState {
		get { return offlineMode || PhotonStandIn.connected ? ConnectionState.Connected : ConnectionState.Disconnected; }
	}

	public static bool connected {
		get { return connectionState == ConnectionState.Connected; }
	}

	/// <summary>
	/// Local Unity time here, unlike PUN, whose time is the server's, shared by all clients.
	/// </summary>
	public static double time {
		get { return Time.time; }
	}

	public static int GetPing() {
		return PhotonStandIn.ping;
	}

	/// <summary>
	/// Checks no ownership here; PUN refuses unless this client owns the object or is master
	/// client.
	/// </summary>
	public static void Destroy(GameObject targetGo) {
		PhotonStandIn.buffered.RemoveAll(r => r.view != null && r.view.gameObject == targetGo);
		Object.Destroy(targetGo);
	}
}
