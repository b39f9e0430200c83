/*
 * A plyBlox value block that yields the game object carrying the PhotonView of a target. With no
 * target set, the target is the owning blox's own object.
 */
using brimeNix;
using UnityEngine;

namespace PhotonBlox
{
	[plyBlock("Photon", "Photon View", "PhotonView 2", BlockType.Event, ReturnValueType=typeof(brimeNix.SystemObject_Value), ShowName = "PhotonView 2", Description = "PUN's NetworkView replacement class for networking. Use it like a NetworkView.", ReturnValueString = "Return Game Object")]
	public class PhotonViewGameObject : GameObject_Value
	{
		[plyBlockField("from", ShowValue=true, ShowName=true, SubName="Photon View - GameObject", EmptyValueName="-own-", Description = "The target object from where to get the photon view.")]
		public GameObject_Value from;

		public override BlockReturn Run(BlockReturn param)
		{
			// PhotonView.Get finds the view for the chosen object, and its gameObject becomes the
			// block value. The incoming param is passed back unchanged; an object without a view
			// clears the value and returns Error.
			PhotonView view = PhotonView.Get(from == null ? owningBlox.gameObject : from.RunAndGetGameObject());
			if (view == null)
			{
				value = null;
				return BlockReturn.Error;
			}
			value = view.gameObject;

			return param;
		}
	}
}
