/*
 * Reads every statistic of the authenticated player from brainCloud and replaces
 * User.current.statistics with the returned map. It then raises the read-all-stats event, so
 * listeners can rely on the cache already holding the new values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player Statistics Service", "Read All Player Stats",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Read All Player Stats",
	                   Description = "Reads and update all player statistics. To get them a 'On Read All Player Stats' event must be set.")]
	public class ReadAllPlayerStats : plyBlock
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
				BrainCloudWrapper.GetBC().PlayerStatisticsService.ReadAllPlayerStats(OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			// Only data.statistics is cached. The full reply is still handed to the event for
			// handlers that need other fields.
			User.current.statistics=JsonMapper.ToObject<Dictionary<string,object>>(JsonMapper.ToObject(response)["data"]["statistics"].ToJson());
			EventHandler.ReadAllPlayerStats(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
