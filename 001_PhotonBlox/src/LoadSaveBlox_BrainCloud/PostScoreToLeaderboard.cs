/*
 * Posts a score, with optional JSON data, to a brainCloud social leaderboard for the authenticated
 * player. Run reads the leaderboard id, score and data from the block's fields each time it fires
 * and sends them in one asynchronous call. Failures go to the shared error event, while a
 * successful post changes nothing locally and raises no event. Unlike the page and reset blocks,
 * this block keeps no in-flight flag, so every Run sends a new post.
 */
using UnityEngine;
using System;
using BrainCloud;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Social Leaderboard Service", "Post Score To Leaderboard",brimeNix.BlockType.Event,
	                   Order=1,
	                   ShowName = "Post Score To Leaderboard",
	                   Description = "Post the players score to the given social leaderboard. You can optionally send a user-defined json " +
	                   "string of data with the posted score. This string could include information relevant " +
	                   "to the posted score.\n\nNote that the behaviour of posting a score can be " +
	                   "modified in the brainCloud portal. By default, the server will only keep the player's best score.")]
	public class PostScoreToLeaderboard : plyBlock
	{
		[plyBlockFieldAttribute ("Id", SubName="String",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "-null-",
		                         DefaultObject = typeof(String_Value),
		                         
		                         Description = "The leaderboard to post to.")]
		public String_Value id;
		
		[plyBlockFieldAttribute ("Score", SubName="Int",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "1",
		                         DefaultObject = typeof(Int_Value),
		                         
		                         Description = "The score to post.")]
		public Int_Value score;
			
		[plyBlockFieldAttribute ("Json", SubName="String",
		                         ShowName = true,
		                         ShowValue= true,
		                         EmptyValueName = "-null-",
		                         Description = "[Optional] user-defined data to post with the score.")]
		public String_Value json;
		
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()) BrainCloudWrapper.Initialize();
			// Creation always marks the block valid; none of the fields are checked here.
			blockIsValid=true;
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if (BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				// An unset score posts 1 and an unset json field passes null. The id is always
				// read, with no fallback value.
				BrainCloudWrapper.GetBC().SocialLeaderboardService.PostScoreToLeaderboard(id.RunAndGetString(),score==null?1:score.RunAndGetInt(),json==null?null:json.RunAndGetString(), this.OnSuccess, this.OnFailure, null);
			}
			else
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
			
			return BlockReturn.Ok;
		}
		
		void OnSuccess(string response, object cbObject)
		{
		}
		
		void OnFailure(int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.Error(status,reasonCode,response,cbObject);
		}
	}
}
