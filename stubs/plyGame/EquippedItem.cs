// Stand-in for plyGame's EquippedItem (outside library, small working replacement): an item held in an equip slot.
using System;

namespace plyGame
{
	[Serializable]
	public class EquippedItem
	{
		public int slot;
		public Item item;
	}
}
