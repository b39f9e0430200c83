/*
 * Value block that stores PhotonNetwork.GetPing, the round-trip time to the Photon server. It
 * first checks that the local player exists; if not, it logs a warning and returns Error.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Network", "Ping", BlockType.Value, ReturnValueType = typeof(Int_Value), ShowName = "Photon Network Ping", ReturnValueString = "Return Int", Description = "Returns the current roundtrip time to the photon server.")]
		public class PhotonGetPing : Int_Value
		{
				public override BlockReturn Run (BlockReturn param)
				{
						if (PhotonNetwork.player == null) {
								Debug.LogWarning ("PhotonNetwork.player is not yet defined");
								return BlockReturn.Error;
						}

						value = PhotonNetwork.GetPing ();

						return param;
				}
		}
}
