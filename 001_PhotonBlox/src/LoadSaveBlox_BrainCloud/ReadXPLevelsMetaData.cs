/*
 * Requests the list of experience levels and their rewards from brainCloud, keeps the levels in
 * LoadSave.xpLevels and passes the raw JSON reply to the XP-level event.
 * When the player is not authenticated, only an error is logged and the block still returns Ok.
 */
using UnityEngine;
using System;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Gamification Service", "Read XP Levels Meta Data",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Read XP Levels Meta Data",
	                   Description = "Returns all defined xp levels and any rewards associated with those xp levels.")]
	public class ReadXPLevelsMetaData : plyBlock
	{
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				BrainCloudWrapper.GetBC().GamificationService.ReadXpLevelsMetaData(OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			LoadSave.xpLevels = JsonMapper.ToObject<XPLevel[]>(JsonMapper.ToObject(response)["data"]["xp_levels"].ToJson());
			EventHandler.XPLevelMetaData(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
