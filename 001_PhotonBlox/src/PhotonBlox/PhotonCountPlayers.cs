/*
 * Value block that stores PhotonNetwork.countOfPlayers, the number of players using the
 * application as reported by the master server, and returns param unchanged.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Network", "Count of Players", BlockType.Value, ReturnValueType = typeof(Int_Value), ShowName = "Count of Players", ReturnValueString = "Return Int", Description = "The count of players currently using this application (available on MasterServer in 5sec intervals).")]
		public class PhotonCountPlayers : Int_Value
		{
				public override BlockReturn Run (BlockReturn param)
				{
						value = PhotonNetwork.countOfPlayers;

						return param;
				}
		}
}
