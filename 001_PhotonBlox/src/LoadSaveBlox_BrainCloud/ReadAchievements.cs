/*
 * Fetches the game's achievement definitions from brainCloud and stores them in
 * LoadSave.achievements, replacing any earlier list. It then raises the read-achievements event.
 * The achievement loop block walks that list, so this read has to succeed before the loop has
 * anything to iterate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Gamification Service", "Read Achievements",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Read Achievements",
	                   Description = "Read all of the achievements defined for the game.")]
	public class ReadAchievements : plyBlock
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
				BrainCloudWrapper.GetBC().GamificationService.ReadAchievements(true, OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			JsonData jdata = JsonMapper.ToObject (response);
			// data.achievements is turned back into JSON and mapped to a list of Achievement, with
			// JSON keys matched to that type's members by name.
			LoadSave.achievements = JsonMapper.ToObject<List<Achievement>>(jdata["data"]["achievements"].ToJson());
			EventHandler.ReadAchievements(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
