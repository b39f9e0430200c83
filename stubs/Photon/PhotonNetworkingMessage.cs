// Stand-in for Photon PUN's PhotonNetworkingMessage (client library, not rebuilt): the names of the
// callbacks sent to scripts as Unity messages (only those the project receives).
public enum PhotonNetworkingMessage {
	OnLeftRoom,
	OnMasterClientSwitched,
	OnJoinedRoom,
	OnPhotonPlayerConnected,
	OnPhotonPlayerDisconnected,
	OnPhotonCustomRoomPropertiesChanged,
	OnPhotonPlayerPropertiesChanged,
	OnPhotonSerializeView,
	OnPhotonInstantiate
}
