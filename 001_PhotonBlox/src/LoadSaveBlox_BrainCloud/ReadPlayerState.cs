/*
 * Asks brainCloud for the full state of the logged-in player and forwards the raw JSON reply to
 * the player-state event. It caches nothing itself and leaves parsing to the handler. A call made
 * without authentication only logs an error.
 */
using UnityEngine;
using System;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Player State Service", "Read Player State",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Read Player State",
	                   Description = "Read the state of the currently logged in player." +
	                   "This method returns a JSON object describing most of the player's data: entities, statistics, level, currency." +
	                   "Apps will typically call this method after authenticating to get an up-to-date view of the player's data.")]
	public class ReadPlayerState : plyBlock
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
				// The request takes no arguments, and each firing of the block sends its own
				// request to the server.
				BrainCloudWrapper.GetBC().PlayerStateService.ReadPlayerState(this.OnSuccess, OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
			// The reply is passed through unparsed, so handlers get the same JSON string the
			// server sent.
			EventHandler.PlayerState(response,cbObject);
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
