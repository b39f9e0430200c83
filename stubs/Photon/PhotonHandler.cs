// Stand-in for Photon PUN's hidden PhotonHandler (client library, not rebuilt): one runner object that,
// each frame in a room, has the views this client owns write their observed components' streams.
using System.Reflection;
using UnityEngine;

public class PhotonHandler : MonoBehaviour {
	static PhotonHandler instance;

	internal static void Ensure() {
		if (instance != null) return;
		GameObject go = new GameObject("PhotonMono");
		DontDestroyOnLoad(go);
		instance = go.AddComponent<PhotonHandler>();
	}

	void Update() {
		if (!PhotonNetwork.inRoom) return;
		foreach (PhotonView view in PhotonView.views.ToArray()) {
			if (view == null || !view.enabled || !view.gameObject.activeInHierarchy) continue;
			if (view.synchronization == ViewSynchronization.Off || !view.isMine) continue;
			PhotonStream stream = new PhotonStream(true, null);
			PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, (int)(PhotonNetwork.time * 1000), view);
			foreach (Component c in view.ObservedComponents.ToArray())
				Serialize(c, stream, info);
		}
	}

	static void Serialize(Component c, PhotonStream stream, PhotonMessageInfo info) {
		if (c == null) return;
		if (c is IPunObservable) {
			((IPunObservable)c).OnPhotonSerializeView(stream, info);
			return;
		}
		MethodInfo m = c.GetType().GetMethod(PhotonNetworkingMessage.OnPhotonSerializeView.ToString(),
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(PhotonStream), typeof(PhotonMessageInfo) }, null);
		if (m != null) m.Invoke(c, new object[] { stream, info });
	}
}
