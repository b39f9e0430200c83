/*
 * Value block that, on each run, sets its string value to the current Photon room's name, or to
 * null when the client is not in a room.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Room", "Room Name", BlockType.Value, ReturnValueType = typeof(String_Value), ShowName = "Room Name", ReturnValueString = "Return SystemObject", Description = "Get the room we're currently in. Null if we aren't in any room.")]
		public class PhotonCurrentRoomObject : String_Value
		{
				public override BlockReturn Run (BlockReturn param)
				{
						if (PhotonNetwork.room != null)
								value = PhotonNetwork.room.name;
						else
								value = null;

						return param;
				}
		}
}
