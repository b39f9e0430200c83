/*
 * Sets an AudioSource's loop flag to a Boolean that the val block computes on each Run. Created
 * checks that val exists and forces caching when no target is given; Run resolves the AudioSource,
 * evaluates val and writes loop, keeping the reference only if cacheTarget is true.
 */
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Audio", "Audio", "Set Looping", BlockType.Action, Order = 7, ShowIcon = "audio",
		Description = "If you disable looping on a playing AudioSource the sound will stop after the end of the current loop.")]
	public class AudioSource_SetLoop_plyBlock : plyBlock
	{
		[plyBlockField("Set AudioSource", SubName = "Target - Component (AudioSource)", EmptyValueName = "-self-AudioSource-", BasicTypeHint = typeof(AudioSource), ShowName = true, ShowValue = true,
			Description = "The AudioSource to use. You can leave this -self-AudioSource- for the AudioSource of the object this block is in.")]
		public Component_Value target;

		[plyBlockField("Looping to", SubName = "State - Boolean", ShowName = true, ShowValue = true, DefaultObject = typeof(Bool_Value),
			Description = "True = looping, False = not looping.")]
		public Bool_Value val;

		[plyBlockField("Cache target", Description = "Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget;

		private AudioSource aud;


		public override void Created()
		{
			stopAllOnError = false;
			// A missing val marks the block invalid and logs an error, while a missing target is
			// allowed and means this object's AudioSource.
			blockIsValid = val != null;
			if (!blockIsValid)
				Log(LogType.Error, "Value must be set.");

			if (target == null)
				cacheTarget = true;		// You can leave the target empty when it is to use the AudioSource of the owning object
		}


		public override BlockReturn Run(BlockReturn param)
		{
			if (null == aud)		// Only when caching target
			{
				Component c = target == null ? owningBlox.gameObject.GetComponent<AudioSource>() : target.RunAndGetComponent();
				aud = c as AudioSource;
				// Fails when there is no AudioSource or the target component is of another type;
				// aud stays null so a later Run tries again.
				if (null == aud)
				{
					blockIsValid = false;
					Log(LogType.Error, "Target is invalid.");
					return BlockReturn.Error;
				}
			}

			// val is evaluated only after the AudioSource is found, so a failed lookup never runs
			// it.
			aud.loop = val.RunAndGetBool();

			if (!cacheTarget)
				aud = null;

			return BlockReturn.OK;
		}
	}
}
