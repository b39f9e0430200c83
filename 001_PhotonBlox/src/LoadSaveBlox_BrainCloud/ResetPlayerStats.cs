/*
 * Resets all of the authenticated player's statistics through brainCloud and refreshes two caches
 * from one reply. First it updates User.current.statistics and raises the read-all-stats event.
 * Then it updates the experience points and level and raises the experience-change event. Because
 * of this order, stats handlers run before the XP values on User.current are updated.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player Statistics Service", "Reset Player Stats",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Reset Player Stats",
	                   Description = "Reset all of the statistics for this player back to their initial value.")]
	public class ResetPlayerStats : plyBlock
	{

		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			blockIsValid = true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				BrainCloudWrapper.GetBC().PlayerStatisticsService.ResetAllPlayerStats(OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			User.current.statistics=JsonMapper.ToObject<Dictionary<string,object>>(JsonMapper.ToObject(response)["data"]["statistics"].ToJson());
			EventHandler.ReadAllPlayerStats(response,cbObject);

			// The reply is parsed a second time here, and both values are read from the same reply
			// as the statistics.
			JsonData jdata = JsonMapper.ToObject (response);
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
