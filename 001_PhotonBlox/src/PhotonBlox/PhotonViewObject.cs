/*
 * A plyBlox value block that yields the PhotonView component itself, as a system object. It is
 * read from the target or from the owning blox's object.
 */
using brimeNix;
using UnityEngine;

namespace PhotonBlox
{
	[plyBlock("Photon", "Photon View", "PhotonView", BlockType.Event, ReturnValueType=typeof(brimeNix.SystemObject_Value), ShowName = "PhotonView", Description = "PUN's NetworkView replacement class for networking. Use it like a NetworkView.", ReturnValueString = "Return System Object")]
	public class PhotonViewObject : SystemObject_Value
	{
		[plyBlockField("from", ShowValue=true, ShowName=true, SubName="Photon View - GameObject", EmptyValueName="-own-", Description = "The target object from where to get the photon view.")]
		public GameObject_Value from;

		public override BlockReturn Run(BlockReturn param)
		{
			// An empty from field means the owning blox's object is used. The param is returned
			// unchanged, so a missing view shows up only as the stored value.
			value = PhotonView.Get(from == null ? owningBlox.gameObject : from.RunAndGetGameObject());
			return param;
		}
	}
}
