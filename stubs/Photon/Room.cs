// Stand-in for Photon PUN's Room (client library, not rebuilt): the one in-process room; setting custom
// properties tells every script at once.
using ExitGames.Client.Photon;

public class Room {
	internal Room(string roomName) {
		name = roomName;
	}

	public string name { get; internal set; }

	public int playerCount {
		get { return PhotonStandIn.players.Count; }
	}

	public void SetCustomProperties(Hashtable propertiesToSet) {
		PhotonStandIn.SendMonoMessage(PhotonNetworkingMessage.OnPhotonCustomRoomPropertiesChanged, propertiesToSet);
	}
}
