/*
 * Requests one page of the global leaderboard from brainCloud and passes the reply to the shared
 * EventHandler. Created initializes the client if needed, and marks the block invalid when no
 * leaderboard id field is set. When the player is authenticated, Run reads the id, sort order,
 * index range and size flag from the block's fields and starts the asynchronous call. A processing
 * flag stops a second request from going out while one is in flight, and both callbacks clear it
 * so the next Run can send again.
 */
using UnityEngine;
using System;
using System.Linq;
using BrainCloud;
using LitJson;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Social Leaderboard Service", "Get Leaderboard Page",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Get Leaderboard Page",
	                   Description = "Method returns a page of global leaderboard results.\n\n" +
	                   "Leaderboards entries contain the player's score and optionally, some user-defined data associated with the score.\n\n" +
	                   "Note: This method allows the client to retrieve pages from within the global leaderboard list")]
	public class GetLeaderboardPage : plyBlock
	{
		[plyBlockFieldAttribute ("from Id", SubName="String",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "0",
		                         DefaultObject = typeof(String_Value),
		                         
		                         Description = "The id of the leaderboard to retrieve.")]
		public String_Value from;

		[plyBlockFieldAttribute ("order", SubName="SortOrder",
		                         ShowName = true,
		                         ShowValue = true,
		                         CustomValueStyle="plyBlox_BoldLabel",
		                         Description="Sort key Sort order of page.")]
		public LoadSave.LeaderboardOrder order;

		[plyBlockFieldAttribute ("start Index", SubName="Int",
		                         ShowName = true,
		                         ShowValue = true,
		                         EmptyValueName = "0",
		                         Description = "The index at which to start the page.")]
		public Int_Value start;

		[plyBlockFieldAttribute ("end Index", SubName="Int",
		                         ShowName = true,
		                         ShowValue = true,
		                         EmptyValueName = "100",
		                         Description = "The index at which to end the page.")]
		public Int_Value end;

		[plyBlockFieldAttribute ("return leaderboard size", SubName="Bool",
		                         ShowName = true,
		                         ShowValue = true,
		                         EmptyValueName = "-true-",
		                         Description = "Whether to return the leaderboard size.")]
		public Bool_Value lsize;

		/// <summary>
		/// True from the moment a request is sent until OnSuccess or OnFailure runs. While it is
		/// true, Run sends nothing and just returns Ok.
		/// </summary>
		bool processing=false;

		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();

			// Only the presence of the id field is checked here; its string value is not read
			// until Run.
			blockIsValid = !(from == null);
			if(!blockIsValid)
				Log(LogType.Error, "A Leaderboard Id must be set.");
		}

		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				if(!processing){
					// Unset optional fields fall back to start 0, end 100 and returning the size,
					// matching their empty-value labels. For example, with only the id set, the
					// call asks for entries 0 to 100. The order value is cast straight to the
					// library's SortOrder by underlying value, so the two enums have to line up.
					BrainCloudWrapper.GetBC().SocialLeaderboardService.GetGlobalLeaderboardPage(from.RunAndGetString(),(BrainCloudSocialLeaderboard.SortOrder)order,start==null?0:start.RunAndGetInt(),end==null?100:end.RunAndGetInt(),lsize==null?true:lsize.RunAndGetBool(), this.OnSuccess, this.OnFailure, null);
					processing=true;
				}
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");

			// Returns Ok at once whether or not a call was sent; results arrive later through the
			// callbacks.
			return BlockReturn.Ok;
		}

		void OnSuccess(string response, object cbObject)
		{
			processing=false;
			EventHandler.ReadLeaderboard(response,cbObject);
		}

		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			processing=false;
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
