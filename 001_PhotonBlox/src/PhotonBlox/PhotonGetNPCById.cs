/*
 * Declares a value block with an Int_Value id field labelled with Id. Run sets value to the
 * PhotonNPC registered under that id (null when there is none) and returns param unchanged.
 */
using UnityEngine;
using brimeNix;
using plyGame;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "plyGame", "Get NPC", BlockType.Value, ReturnValueType = typeof(SystemObject_Value), ShowName = "Get NPC", ReturnValueString = "Return PhotonNPC", Description = "Returns a NPC by its ID.")]
		public class PhotonGetNPCById : SystemObject_Value
		{
				[plyBlockField("with Id", ShowName = true, ShowValue = true, DefaultObject = typeof(Int_Value), EmptyValueName = "0", Description = "The NPC ID.")]
				public Int_Value id;
        
				public override BlockReturn Run (BlockReturn param)
				{
						value = PhotonObject.FindById(id == null ? 0 : id.RunAndGetInt()) as PhotonNPC;
						return param;
				}
		}
}
