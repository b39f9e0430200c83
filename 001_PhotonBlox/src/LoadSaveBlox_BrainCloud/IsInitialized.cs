/*
 * Value block that gives whether the brainCloud client has been initialized, read fresh on every
 * run. It never initializes the client itself, so it reports the state set up by the action
 * blocks' Created.
 */
using BrainCloud;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{	[plyBlockAttribute("BrainCloud", "Authentication Service", "Is Initialized",brimeNix.BlockType.Value, 
	                   ReturnValueType = typeof(Bool_Value),
	                   Order=1,
	                   ShowName = "Is Initialized",
	                   Description = "Return true if BrainCloud has been initialized.")]
	public class IsInitialized : Bool_Value
	{
		public override void Created ()
		{
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			value = BrainCloudWrapper.GetBC().IsInitialized();
			
			return BlockReturn.Ok;
		}
	}
}
