/*
 * Runs its child blocks once for each achievement cached in LoadSave.achievements. For each one it
 * sets the id, title, description, image URL and an awarded flag as temporary variables on the
 * owning event. Only the read-achievements block fills that list, so that block has to finish
 * first. A child Break ends the loop, Error or End is passed straight up, and iteration stops with
 * a warning after 1000 passes.
 */
using System;
using UnityEngine;
using brimeNix;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlockAttribute("BrainCloud", "Gamification Service", "Loop With Achievements",brimeNix.BlockType.RunTime,
	                   ShowName = "Loop with Achievements. Temp variables <b>id</b>, " +
	                   "<b>title</b>, <b>description</b>, <b>imageUrl</b> and <b>awarded</b>",
	                   Order=2,
	                   Description = "Loop through all Achievements. Temporary variables called <b>id</b>, " +
	                   "<b>title</b>, <b>description</b>, <b>imageUrl</b> and <b>awarded</b> will be set.")]
	public class LoopWithAchievements: plyBlock
	{
		public override void Created ()
		{	
			blockIsValid=true;
		}

		public override BlockReturn Run(BlockReturn param)
		{
			
			if (!BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				Log(LogType.Error, "You need to be Authenticated to BrainCloud before do this.");
				return BlockReturn.Error;
			}
			
			BlockReturn runres=BlockReturn.Ok;

			int iter=0;
			foreach(var achievement in LoadSave.achievements){

				owningEvent.SetTempVarValue("id",achievement.id);
				owningEvent.SetTempVarValue("title",achievement.title);
				owningEvent.SetTempVarValue("description",achievement.description);
				owningEvent.SetTempVarValue("imageUrl",achievement.imageUrl);
				// awarded is true only when status is exactly "AWARDED"; any other status,
				// including a different letter case, gives false.
				owningEvent.SetTempVarValue("awarded",achievement.status=="AWARDED");

				runres=RunChildren();
				if(runres==BlockReturn.Break)
					break;
				
				if(runres== BlockReturn.Error || runres== BlockReturn.End)
					return runres;
				
				iter++;
				if (iter >= 1000)
				{
					Log(LogType.Warning, String.Format("Possible dead loop detected. It has repeated more than {0} times.",1000));
					break;
				}
			}
			return BlockReturn.Ok;			
		}
	}
}
