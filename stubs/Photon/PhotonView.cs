// Stand-in for Photon PUN's PhotonView (client library, not rebuilt): a networked object's identity,
// owner and observed components. RPCs reach this client's [PunRPC] methods at once when their targets
// include it; every RPC is also logged (and the buffered ones kept) in PhotonStandIn.
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : MonoBehaviour {
	internal static readonly List<PhotonView> views = new List<PhotonView>();
	internal static int lastViewID;

	public int ownerId;
	public ViewSynchronization synchronization;
	public List<Component> ObservedComponents = new List<Component>();

	public int viewID { get; set; }

	public object[] instantiationData { get; set; }

	public PhotonPlayer owner {
		get { return PhotonPlayer.Find(ownerId); }
	}

	public bool isMine {
		get {
			PhotonPlayer local = PhotonNetwork.player;
			return PhotonNetwork.offlineMode || (local != null && ownerId == local.ID) || (owner == null && PhotonNetwork.isMasterClient);
		}
	}

	void Awake() {
		viewID = ++lastViewID;
		views.Add(this);
		PhotonHandler.Ensure();
	}

	void OnDestroy() {
		views.Remove(this);
	}

	public static PhotonView Get(Component component) {
		return component.GetComponent<PhotonView>();
	}

	public static PhotonView Get(GameObject gameObj) {
		return gameObj.GetComponent<PhotonView>();
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		PhotonStandIn.SendRpc(this, methodName, target, null, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters) {
		PhotonStandIn.SendRpc(this, methodName, PhotonTargets.All, targetPlayer, parameters);
	}
}
