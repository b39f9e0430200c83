/*
 * Value block that exposes PhotonNetwork.player, the local client's player, in three ways: Run
 * stores it in value, RunAndGetValue returns it as an object, and RunAndGetValuePlayer returns it
 * already typed as PhotonPlayer.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Network", "Photon Player", BlockType.Value, ReturnValueType = typeof(SystemObject_Value), ShowName = "Local Player", ReturnValueString = "Return PhotonPlayer", Description = "Returns the local player.")]
		public class PhotonGetLocalPlayer : SystemObject_Value
		{
				public override void Created ()
				{
						blockIsValid = true;
				}

				public override object RunAndGetValue ()
				{
						return PhotonNetwork.player;
				}

				public PhotonPlayer RunAndGetValuePlayer ()
				{
						return PhotonNetwork.player;
				}
		
				public override BlockReturn Run (BlockReturn param)
				{
						value = PhotonNetwork.player;
            
						return param;
				}
		}
}
