/*
 * Value block that, on each run, sets its int value to the player count of the current Photon room
 * (0 outside a room) and then passes param through unchanged.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Room", "Count of Players in Room", BlockType.Value, ReturnValueType = typeof(Int_Value), ShowName = "Count of Players in Room", ReturnValueString = "Return Int", Description = "Get the room we're currently in. Null if we aren't in any room.")]
		public class PhotonCountOfPlayersInRoom : Int_Value
		{
				public override BlockReturn Run (BlockReturn param)
				{
						value = PhotonNetwork.room != null ? PhotonNetwork.room.playerCount : 0;

						return param;
				}
		}
}
