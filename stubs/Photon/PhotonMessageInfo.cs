// Stand-in for Photon PUN's PhotonMessageInfo (client library, not rebuilt): who sent a message, when
// (milliseconds in, seconds out) and through which view.
public struct PhotonMessageInfo {
	readonly int timeInt;
	public readonly PhotonPlayer sender;
	public readonly PhotonView photonView;

	public PhotonMessageInfo(PhotonPlayer player, int timestamp, PhotonView view) {
		sender = player;
		timeInt = timestamp;
		photonView = view;
	}

	public double timestamp {
		get { return (uint)timeInt / 1000.0; }
	}
}
