/*
 * Sets the playback speed of an Animator to a float computed by paramVal. Created requires the
 * value block and forces caching for an empty target; Run finds the Animator, writes speed and
 * drops the reference unless cacheTarget is set.
 */
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	[plyBlock( "Anim", "Mecanim", "Set Speed", BlockType.Action, Order = 8, ShowIcon="animator", ShowName = "Set Speed",
		Description = "Sets the Speed of the Animator.")]
	public class Mecanim_SetSpeed_plyBlock : plyBlock
	{
		[plyBlockField("to", ShowName = true, ShowValue = true, DefaultObject = typeof(Float_Value), EmptyValueName = "-invalid-", SubName = "Value - Float",
			Description = "Value to set it to.")]
		public Float_Value paramVal;

		[plyBlockField("in", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject",
			Description = "The GameObject that has an Animator component on it.")]
		public GameObject_Value target;

		[plyBlockField("Cache Target", Description = "Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget;

		/// <summary>
		/// Animator kept between runs only while caching; null means look it up.
		/// </summary>
		Animator ani;

		public override void Created()
		{
			stopAllOnError = false;
			if ( target == null )
				cacheTarget = true;

			blockIsValid = paramVal != null;
			if ( !blockIsValid )
				Log( LogType.Error, "The value must be set." );
		}


		public override BlockReturn Run( BlockReturn param )
		{
			if ( null == ani )
			{
				// An empty target looks on this object; otherwise the target block is evaluated.
				GameObject GO = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
				if ( GO != null )
					ani = GO.GetComponent<Animator>();

				// No Animator found - we stop the blox from executing any further!
				if ( null == ani )
				{
					blockIsValid = false;
					Log( LogType.Error, "The target is invalid." );
					return BlockReturn.Error;
				}
			}

			// Animator.speed is a multiplier: 1 plays normally, 0 pauses, 2 plays twice as fast.
			ani.speed = paramVal.RunAndGetFloat();

			// Without caching, each Run resolves the target again.
			if ( !cacheTarget )
				ani = null;

			return BlockReturn.OK;
		}
	}
}
