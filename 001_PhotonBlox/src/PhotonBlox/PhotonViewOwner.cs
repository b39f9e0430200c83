/*
 * A plyBlox value block that yields the owning PhotonPlayer of a target's PhotonView. Without a
 * target it uses the owning blox's object.
 */
using brimeNix;
using UnityEngine;

namespace PhotonBlox
{
	[plyBlock("Photon", "Photon View", "Owner", BlockType.Event, ReturnValueType=typeof(brimeNix.SystemObject_Value), ShowName = "PhotonView Owner", Description = "The owner(PhotonPlayer) of a PhotonView is the player who created the GameObject with that view. Objects in the scene don't have an owner.", ReturnValueString = "Return PhotonPlayer")]
	public class PhotonViewOwner : SystemObject_Value
	{
		[plyBlockField("from", ShowValue=true, ShowName=true, SubName="Photon View - GameObject", EmptyValueName="-own-", Description = "The target object from where to get the photon view.")]
		public GameObject_Value from;


		public override BlockReturn Run(BlockReturn param)
		{
			// The view's owner is stored as the block value, so for a scene object the result
			// carries no player. The param is returned unchanged; an object without a view clears
			// the value and returns Error.
			PhotonView view = PhotonView.Get(from == null ? owningBlox.gameObject : from.RunAndGetGameObject());
			if (view == null)
			{
				value = null;
				return BlockReturn.Error;
			}
			value = view.owner;
			return param;
		}
	}
}
