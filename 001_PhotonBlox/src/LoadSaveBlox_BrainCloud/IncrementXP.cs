/*
 * Adds experience points for the authenticated player through brainCloud. It then stores the new
 * point total and level returned by the server on User.current before raising the
 * experience-change event. The amount is read only when Run fires; creation does no field checks.
 */
using UnityEngine;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player Statistics Service", "Increment Experience Points",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Increment Experience Points",
	                   Description = "Increments the player's experience. " +
	                   "If the player goes up a level, the new level details will be returned along with a list of rewards.")]
	public class IncrementXP : plyBlock
	{
		[plyBlockFieldAttribute ("by", SubName="Exp - Int",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "0",
		                         DefaultObject = typeof(Int_Value),
		                         
		                         Description = "The amount of experience points to increment.")]
		public Int_Value amount;
		
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				// amount is evaluated on every run, so it can come from another value block.
				BrainCloudWrapper.GetBC().PlayerStatisticsService.IncrementExperiencePoints(amount.RunAndGetInt(), OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			JsonData jdata = JsonMapper.ToObject (response);
			// The cached values are overwritten with the server's totals, not increased locally.
			// Both are explicit int casts on the JSON reply, so they expect integer values there.
			User.current.experiencePoints =(int)jdata["data"]["experiencePoints"];
			User.current.experienceLevel=(int)jdata["data"]["experienceLevel"];
			
			EventHandler.ExperienceChange(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
