/*
 * Value block that stores PhotonNetwork.countOfRooms, the number of rooms in use as reported by
 * the master server, and then returns param unchanged.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Network", "Count of Rooms", BlockType.Value, ReturnValueType = typeof(Int_Value), ShowName = "Count of Rooms", ReturnValueString = "Return Int", Description = "The count of rooms currently in use (available on MasterServer in 5sec intervals).")]
		public class PhotonCountRooms : Int_Value
		{
				public override BlockReturn Run (BlockReturn param)
				{
						value = PhotonNetwork.countOfRooms;

						return param;
				}
		}
}
