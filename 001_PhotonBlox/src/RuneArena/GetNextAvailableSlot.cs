/*
 * Value block that returns the next entry of GameManager's shuffled slot order. Each run advances
 * that order by one, so repeated runs hand out different slots until the order wraps.
 */
using brimeNix;
using RuneArena;
using UnityEngine;

namespace RuneArena
{
	[plyBlockAttribute("Rune Arena", "Game Manager", "Next Available Slot", BlockType.Value,
		ReturnValueType = typeof(Int_Value),
		ShowName = "Next Available Slot",
		ReturnValueString = "Return Int",
		Description = "Returns the next available slot.")]
	public class GetNextAvailableSlot : Int_Value
	{
		public GetNextAvailableSlot ()
		{
		}

		public override void Created ()
		{
			blockIsValid = true;
		}

		public override BlockReturn Run(BlockReturn param)
		{
			value = GameManager.Instance.NextSlotavailable;
			return BlockReturn.OK;
		}
	}
}
