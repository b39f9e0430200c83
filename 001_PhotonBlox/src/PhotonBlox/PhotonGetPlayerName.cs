/*
 * Value block that resolves a PhotonPlayer and stores its nickname. With no from input it uses the
 * local player. Otherwise the input's value may be a PhotonPlayer, a GameObject whose PhotonView
 * owner is used, or a PhotonView whose owner is used. When no player is found it clears the value
 * and returns Error.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Player", "Name", BlockType.Value, ReturnValueType = typeof(String_Value), ShowName = "Get name", ReturnValueString = "Return Object", Description = "Returns the nickname of this player.")]
		public class PhotonGetPlayerName : String_Value
		{
				[plyBlockField("from", ShowName = true, ShowValue = true, EmptyValueName = "-Local-", Description = "The target PhotonPlayer.")]
				public plyValue_Block p;//not used if it null

				PhotonView pv;
				public override BlockReturn Run (BlockReturn param)
				{
						PhotonPlayer target = null;
						
						if (p == null) {
								target = PhotonNetwork.player; 
						} else {
								var v = p.RunAndGetValue ();

								if (v is PhotonPlayer) {
										target = v as PhotonPlayer;
								} else if (v is GameObject) {
										pv = (v as GameObject).GetPhotonView ();
										target = pv != null ? pv.owner : null;
								} else if (v is PhotonView) {
										target = (v as PhotonView).owner;
								}
						}
            
						// Any other value type, a GameObject without a PhotonView or a view without
						// an owner leaves target null: value is cleared and Error returned.
						if (target == null) {
								value = null;
								return BlockReturn.Error;
						}
						
						value = target.name;
						return param;
				}
		}
}
