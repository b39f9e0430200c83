/*
 * Value block that runs its id input and stores the PhotonPlayer that PhotonPlayer.Find returns
 * for that player ID.
 */
using UnityEngine;
using brimeNix;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Photon Player", "Get Player by ID", BlockType.Value, ReturnValueType = typeof(SystemObject_Value), ShowName = "Get Player", ReturnValueString = "Return SystemObject", Description = "Returns a PhotonPlayer by its ID.")]
		public class PhotonGetPlayerById : SystemObject_Value
		{
				[plyBlockField("with Id", ShowName = true, ShowValue = true, DefaultObject = typeof(Int_Value), EmptyValueName = "0", Description = "The player ID.")]
				public Int_Value id;
        
				public override BlockReturn Run (BlockReturn param)
				{
						// id must be assigned, because its RunAndGetInt result is passed straight
						// to Find.
						value = PhotonPlayer.Find(id.RunAndGetInt());

						return param;
				}
		}
}
