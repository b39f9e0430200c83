/*
 * An action block with no fields erases every key and value stored through PlayerPrefs for the
 * project each time it runs, and it always reports OK.
 */
using UnityEngine;

namespace brimeNix
{
	#region Delete_All
	[plyBlockAttribute("IO","PlayerPrefs", "Delete All",BlockType.Action,
	                   ShowName="Delete All PlayerPrefs",
	                   Order=10,
	                   Description="Removes all saved keys and values of this project from the preferences.")]
	public class PlayerPrefs_DeleteAll_plyBlock : plyBlock
	{
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			PlayerPrefs.DeleteAll();
			return BlockReturn.OK;
		}
	}
	#endregion
}
