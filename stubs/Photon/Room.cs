// Stand-in for Photon PUN's Room (client library, not rebuilt): the one in-process room; setting custom
// properties tells every script at once.
using ExitGames.Client.Photon;

public class Room {
	internal Room(string roomName) {
		name = roomName;
		customProperties = new Hashtable();
	}

	public string name { get; internal set; }

	public int playerCount {
		get { return PhotonStandIn.players.Count; }
	}

	public Hashtable customProperties { get; internal set; }

	public void SetCustomProperties(Hashtable propertiesToSet) {
		PhotonStandIn.Merge(customProperties, propertiesToSet);
		PhotonStandIn.SendMonoMessage(PhotonNetworkingMessage.OnPhotonCustomRoomPropertiesChanged, propertiesToSet);
	}
}
