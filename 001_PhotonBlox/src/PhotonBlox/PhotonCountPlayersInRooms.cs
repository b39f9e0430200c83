/*
 * Value block that stores PhotonNetwork.countOfPlayersInRooms, the master server's count of users
 * in any room rather than only the current one, and returns param unchanged.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Network", "Count of Players in Rooms", BlockType.Value, ReturnValueType = typeof(Int_Value), ShowName = "Players in Rooms", ReturnValueString = "Return Int", Description = "Count of users currently playing your app in some room (sent every 5sec by Master Server). Use playerList.Count to get the count of players in the room you're in!")]
		public class PhotonCountPlayersInRooms : Int_Value
		{
				public override BlockReturn Run (BlockReturn param)
				{
						value = PhotonNetwork.countOfPlayersInRooms;

						return param;
				}
		}
}
