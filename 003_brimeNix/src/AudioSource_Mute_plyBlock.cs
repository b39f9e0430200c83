/*
 * Turns the mute flag of an AudioSource on or off, the choice coming from the doWhat enum. Run
 * resolves the AudioSource, writes the flag and keeps the reference only when cacheTarget is set;
 * a failed lookup is logged and returned as BlockReturn.Error.
 */
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	[plyBlock("Audio", "Audio", "(un)Mute", BlockType.Action, Order = 7, ShowIcon = "audio",
		Description = "Un- / Mutes the AudioSource. Mute sets the volume=0, Un-Mute restore the original volume.")]
	public class AudioSource_Mute_plyBlock : plyBlock
	{
		public enum Do { Mute, UnMute }

		[plyBlockField("do", ShowValue = true)]
		public Do doWhat;

		[plyBlockField("AudioSource", SubName = "Target - Component (AudioSource)", EmptyValueName = "-self-AudioSource-", BasicTypeHint = typeof(AudioSource), ShowValue = true,
			Description = "The AudioSource to use. You can leave this -self-AudioSource- for the AudioSource of the object this block is in.")]
		public Component_Value target;

		[plyBlockField("Cache target", Description = "Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget;

		/// <summary>
		/// Cached AudioSource; null forces a fresh lookup in Run.
		/// </summary>
		private AudioSource aud;


		public override void Created()
		{
			// Set false here, whereas the parameter-reading Mecanim blocks set it true.
			stopAllOnError = false;
			blockIsValid = true;

			if (target == null)
				cacheTarget = true;     // You can leave the target empty when it is to use the AudioSource of the owning object
		}

		public override BlockReturn Run(BlockReturn param)
		{
			if (null == aud) // Only when caching target
			{
				Component c = target == null ? owningBlox.gameObject.GetComponent<AudioSource>() : target.RunAndGetComponent();
				// The as-cast turns a non-AudioSource component into null, which is reported as an
				// invalid target and leaves aud null for a retry.
				aud = c as AudioSource;
				if (null == aud)
				{
					blockIsValid = false;
					Log(LogType.Error, "Target is invalid.");
					return BlockReturn.Error;
				}
			}

			// Mute gives true and UnMute gives false; the flag is written on every Run, even if it
			// already holds that state.
			aud.mute = doWhat == Do.Mute;

			if (!cacheTarget)
				aud = null;

			return BlockReturn.OK;
		}
	}
}
