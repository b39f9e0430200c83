/*
 * Value block that walks the slots one per run and returns the Photon owner ID of the first child
 * object in the current slot. The counter persists between runs and wraps to 0 after the last
 * slot.
 */
using System;
using brimeNix;
using RuneArena;
using UnityEngine;


namespace RuneArena
{
	[plyBlockAttribute("Rune Arena", "Slots", "Get Player From Slot", BlockType.Value,
		ReturnValueType = typeof(SystemObject_Value),
		ShowName = "Get Player From Slot",
		ReturnValueString = "Return Int",
		Description = "Returns a PhotonPlayer by its ID.")]
	public class GetPlayerFromSlot : Int_Value
	{
		private int counter;
		
		public GetPlayerFromSlot ()
		{
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if(counter >= GameManager.Instance.slots.Count)
			{
				counter = 0;
			}
			
			// An empty slot stops the block without advancing the counter, so the next run tries
			// the same slot again.
			if(GameManager.Instance.slots[counter].transform.childCount == 0)
			{
				return BlockReturn.Stop;
			}
			
			GameObject obj = GameManager.Instance.slots[counter].transform.GetChild(0).gameObject;
			PhotonView photonView = obj.GetComponent<PhotonView>();
			value = photonView.owner.ID;
			counter ++;
			return param;
		}
	}
}
