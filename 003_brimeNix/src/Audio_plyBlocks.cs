/*
 * Two plyBlox blocks wrap Unity's global AudioListener.pause flag. A condition block reads the
 * flag into its Boolean result, and an action block sets or clears it from a designer-chosen enum.
 * Neither block needs configuration, so each marks itself valid on creation. The only state the
 * two share is the static engine flag, not any field of either block.
 */
using System;
using UnityEngine;

namespace brimeNix
{
	#region AudioListener_IsPaused
	[plyBlockAttribute("Audio","Audio", "Is Paused",BlockType.Condition, 
						Order=7,
						ShowIcon="listener",
						ShowName="AudioListener Is Paused",
					    ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value), 
                        Description="Return True if the Audio Listener is paused, else False.")]
	public class AudioListener_IsPaused_plyBlock : Bool_Value
	{
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// AudioListener.pause is static, so the result reflects the whole scene's listener,
			// not one tied to this block's GameObject.
			value = AudioListener.pause;
			
			return BlockReturn.OK;
		}
	}
	#endregion

	#region AudioListener_Pause
	[plyBlockAttribute("Audio","Audio", "(un)Pause", BlockType.Action, 
	                   Order=7,
						ShowIcon="listener",
					    Description="If set, all AudioSources playing will be paused. This works in the same way as pausing the game in the editor. While in the pause-state, the AudioSettings.dspTime will be frozen and further AudioSource play requests will start off paused. If you want certain sounds to still play during the pause, you need to set the ignoreListenerPause property on the AudioSource to true for these. This is typically menu item sounds or background music for the menu. Any scheduled play requests will be frozen in time, so that if you scheduled a sound to play after 3 seconds and paused the audio system 1 second after this, the scheduled sounds will start playing 2 seconds after unpausing.")]
	public class AudioListener_Pause_plyBlock : plyBlock
	{
		public enum Do
		{
			Pause,
			Unpause,
		}
		
		[plyBlockField("do", ShowAfterField="Audio Listener", ShowValue=true)]
		public Do doWhat;
		
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// Pause maps to true and Unpause to false, and the enum has only those two members, so
			// every run writes the flag explicitly.
			AudioListener.pause = (doWhat == Do.Pause ? true : false);
			
			return BlockReturn.OK;
		}
	}
	#endregion
}
