// Stand-in for Photon PUN's PhotonTargets (client library, not rebuilt): who an RPC goes to.
public enum PhotonTargets {
	All,
	Others,
	OthersBuffered,
	AllViaServer
}
