/*
 * Value block that reports, each time it runs, whether the brainCloud client has an authenticated
 * session, reading the live flag rather than a cached copy. Unlike the action blocks, it does not
 * initialize the client when created.
 */
using BrainCloud;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Authentication Service", "Is Authenticated",brimeNix.BlockType.Value, 
	                   ReturnValueType = typeof(Bool_Value),
	                   Order=1,
	                   ShowName = "Is Authenticated",
	                   Description = "Returns true if the user is currently authenticated.If a session time out or session " +
	                   "invalidation is returned from executing a sever api call, this flag will reset back to false.")]
	public class IsAuthenticated : Bool_Value
	{
		public override void Created ()
		{
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			value = BrainCloudWrapper.GetBC().IsAuthenticated();

			return BlockReturn.Ok;
		}
	}
}
