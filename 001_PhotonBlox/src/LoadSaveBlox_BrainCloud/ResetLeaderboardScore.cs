/*
 * Clears the authenticated player's score on one brainCloud social leaderboard, chosen by the
 * block's id field. A processing flag allows only one reset in flight per block: it is set right
 * after the call is sent and cleared by either callback. Success raises no event, while failure
 * goes to the shared error handler.
 */
using UnityEngine;
using System;
using System.Linq;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Social Leaderboard Service", "Reset Leaderboard Score",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Reset Leaderboard Score",
	                   Description = "Reset the player's score for the given social leaderboard id.")]
	public class ResetLeaderboardScore : plyBlock
	{

		[plyBlockFieldAttribute ("from Id", SubName="String",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "0",
		                         DefaultObject = typeof(String_Value),
		                         
		                         Description = "The id of the leaderboard from reset the score.")]
		public String_Value from;
		
		/// <summary>
		/// While true, further Runs skip sending and return Ok, so firing again during a pending
		/// reset sends nothing.
		/// </summary>
		bool processing=false;
		
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			
			// Creation fails only when the id field is absent; the id's value is read only in Run.
			blockIsValid = !(from == null);
			if(!blockIsValid)
				Log(LogType.Error, "A Leaderboard Id must be set.");
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				if(!processing){
					BrainCloudWrapper.GetBC().SocialLeaderboardService.ResetLeaderboardScore(from.RunAndGetString(), this.OnSuccess, this.OnFailure, null);
					processing=true;
				}
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			processing=false;
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			processing=false;
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
