// Stand-in host entry for the Photon server (a remote service, not rebuilt): one local client in one
// room in-process. The host joins the room, adds or removes the other players and leaves; the callbacks
// go to every active script as Unity messages. RPCs are logged in sent (the buffered ones also kept in
// buffered) so a host can see what would go to the other players.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine;

public static class PhotonStandIn {
	public class Rpc {
		public PhotonView view;
		public string methodName;
		public PhotonTargets target;
		public PhotonPlayer targetPlayer;
		public object[] parameters;
	}

	internal static PhotonPlayer localPlayer;
	internal static Room room;
	internal static bool inRoom, connected;
	internal static readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	static int lastActorID;

	public static int ping;
	public static readonly List<Rpc> sent = new List<Rpc>();
	public static readonly List<Rpc> buffered = new List<Rpc>();

	// stand-in host entry: the local player joins (creating) the room after the named players already in it, the first of them master
	public static PhotonPlayer JoinRoom(string roomName, string nickName, params string[] playersAlreadyIn) {
		connected = true;
		room = new Room(roomName);
		players.Clear();
		foreach (string n in playersAlreadyIn) players.Add(new PhotonPlayer(false, ++lastActorID, n));
		if (localPlayer == null) localPlayer = new PhotonPlayer(true, -1, nickName);
		localPlayer.name = nickName;
		localPlayer.actorID = ++lastActorID;
		players.Add(localPlayer);
		inRoom = true;
		SendMonoMessage(PhotonNetworkingMessage.OnJoinedRoom, null);
		return localPlayer;
	}

	// stand-in host entry: another player joins the room
	public static PhotonPlayer AddPlayer(string nickName) {
		PhotonPlayer p = new PhotonPlayer(false, ++lastActorID, nickName);
		players.Add(p);
		SendMonoMessage(PhotonNetworkingMessage.OnPhotonPlayerConnected, p);
		return p;
	}

	// stand-in host entry: another player leaves the room; the lowest ID left becomes master if it was master
	public static void RemovePlayer(PhotonPlayer player) {
		PhotonPlayer master = PhotonNetwork.masterClient;
		players.Remove(player);
		SendMonoMessage(PhotonNetworkingMessage.OnPhotonPlayerDisconnected, player);
		if (player.Equals(master)) SendMonoMessage(PhotonNetworkingMessage.OnMasterClientSwitched, PhotonNetwork.masterClient);
	}

	// stand-in host entry: the local player leaves the room and stays connected
	public static void LeaveRoom() {
		inRoom = false;
		room = null;
		players.Clear();
		buffered.Clear();
		localPlayer.actorID = -1;
		SendMonoMessage(PhotonNetworkingMessage.OnLeftRoom, null);
	}

	// stand-in host entry: back to a fresh, disconnected client with empty caches (tests call it between cases)
	public static void Reset() {
		inRoom = connected = false;
		room = null;
		localPlayer = null;
		players.Clear();
		lastActorID = 0;
		ping = 0;
		sent.Clear();
		buffered.Clear();
		PhotonView.views.Clear();
		PhotonView.lastViewID = 0;
		PhotonNetwork.offlineMode = false;
		PhotonNetwork.UsePrefabCache = NetworkingPeer.UsePrefabCache = true;
		PhotonNetwork.PrefabCache.Clear();
		NetworkingPeer.PrefabCache.Clear();
	}

	internal static void SendMonoMessage(PhotonNetworkingMessage message, object parameter) {
		HashSet<GameObject> receivers = new HashSet<GameObject>();
		foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>()) {
			if (mb == null || !receivers.Add(mb.gameObject)) continue;
			if (parameter == null) mb.gameObject.SendMessage(message.ToString(), SendMessageOptions.DontRequireReceiver);
			else mb.gameObject.SendMessage(message.ToString(), parameter, SendMessageOptions.DontRequireReceiver);
		}
	}

	internal static void Merge(Hashtable target, Hashtable changes) {
		foreach (DictionaryEntry e in changes) {
			if (e.Value == null) target.Remove(e.Key);
			else target[e.Key] = e.Value;
		}
	}

	internal static void SendRpc(PhotonView view, string methodName, PhotonTargets target, PhotonPlayer targetPlayer, object[] parameters) {
		if (!inRoom && !PhotonNetwork.offlineMode) {
			Debug.LogWarning("RPC " + methodName + " is only sent inside a room.");
			return;
		}
		Rpc rpc = new Rpc { view = view, methodName = methodName, target = target, targetPlayer = targetPlayer, parameters = Snapshot(parameters) };
		sent.Add(rpc);
		if (targetPlayer == null && target == PhotonTargets.OthersBuffered)
			buffered.Add(rpc);
		bool local;
		if (targetPlayer != null) local = targetPlayer.isLocal;
		else if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) local = false;
		else local = true;
		if (local) ExecuteRpc(rpc);
	}

	// what is sent is what the parameters held when sent, as a serialized message would be
	static object[] Snapshot(object[] parameters) {
		object[] copy = parameters == null ? new object[0] : (object[])parameters.Clone();
		for (int i = 0; i < copy.Length; i++) {
			Hashtable h = copy[i] as Hashtable;
			if (h == null) continue;
			Hashtable c = new Hashtable();
			foreach (DictionaryEntry e in h) c[e.Key] = e.Value;
			copy[i] = c;
		}
		return copy;
	}

	static void ExecuteRpc(Rpc rpc) {
		bool found = false;
		foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>()) {
			if (mb == null || mb.gameObject != rpc.view.gameObject) continue;
			MethodInfo m = FindRpcMethod(mb.GetType(), rpc.methodName, rpc.parameters);
			if (m == null) continue;
			found = true;
			object result = m.Invoke(mb, rpc.parameters);
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
		}
		if (!found) Debug.LogError("PhotonView with ID " + rpc.view.viewID + " has no method \"" + rpc.methodName + "\" marked with [PunRPC] that takes these parameters.");
	}

	static MethodInfo FindRpcMethod(System.Type type, string methodName, object[] parameters) {
		for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true)) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != parameters.Length) continue;
				bool fits = true;
				for (int i = 0; i < ps.Length && fits; i++)
					fits = parameters[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(parameters[i]);
				if (fits) return m;
			}
		}
		return null;
	}
}
