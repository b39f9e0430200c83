// Stand-in for Photon PUN's PhotonPlayer (client library, not rebuilt): a player of the one in-process
// room, equal by ID; setting custom properties tells every script at once.
using ExitGames.Client.Photon;

public class PhotonPlayer {
	internal int actorID;
	public readonly bool isLocal;
	public object TagObject;

	public PhotonPlayer(bool isLocal, int actorID, string name) {
		this.isLocal = isLocal;
		this.actorID = actorID;
		this.name = name;
		customProperties = new Hashtable();
	}

	public int ID {
		get { return actorID; }
	}

	public string name { get; set; }

	public Hashtable customProperties { get; internal set; }

	public void SetCustomProperties(Hashtable propertiesToSet) {
		PhotonStandIn.Merge(customProperties, propertiesToSet);
		if (PhotonNetwork.inRoom)
			PhotonStandIn.SendMonoMessage(PhotonNetworkingMessage.OnPhotonPlayerPropertiesChanged, new object[] { this, propertiesToSet });
	}

	public static PhotonPlayer Find(int ID) {
		foreach (PhotonPlayer p in PhotonStandIn.players)
			if (p.ID == ID) return p;
		PhotonPlayer local = PhotonNetwork.player;
		return local != null && local.ID == ID ? local : null;
	}

	public override bool Equals(object p) {
		PhotonPlayer other = p as PhotonPlayer;
		return other != null && other.ID == ID;
	}

	public override int GetHashCode() {
		return ID;
	}

	public override string ToString() {
		return string.Format("#{0:00} '{1}'", ID, name);
	}
}
