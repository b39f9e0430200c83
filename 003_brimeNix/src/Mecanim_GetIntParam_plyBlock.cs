/*
 * Reads an integer parameter from an Animator and stores it in the inherited value field. Setup is
 * split in two: Created validates the name and forces caching for an empty target, and Initialise
 * hashes the name if cacheParam is on. Run then finds the Animator, reads the integer by hash or
 * name, and clears the Animator reference unless it may be cached.
 */
using UnityEngine;
using brimeNix;

namespace brimeNix
{
	[plyBlock( "Anim", "Mecanim", "Get Int Param", BlockType.Variable, Order = 8, ShowIcon="animator", CustomStyle="plyBlox_VarYellowDark", ReturnValueString = "Return - Integer", ReturnValueType = typeof( Int_Value ),
		Description = "Gets the Value of a Parameter in the Animator.")]
	public class Mecanim_GetIntParam_plyBlock : Int_Value
	{
		[plyBlockField("Get Parameter", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), EmptyValueName = "-invalid-", SubName = "Parameter Name - String",
			Description = "Name of the parameter to Get.")]
		public String_Value paramName;

		[plyBlockField("from", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject",
			Description = "The GameObject that has an Animator component on it.")]
		public GameObject_Value target;

		[plyBlockField("Cache Target", Description = "Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget;

		[plyBlockField("Cache Param", Description = "Tell plyBlox whether it may cache the parameter name. Get this if you know the name will not change as it will improve performance a little.")]
		public bool cacheParam;

		/// <summary>
		/// Animator from the last successful lookup; kept only while cacheTarget is true.
		/// </summary>
		private Animator ani;
		private int paramId;

		public override void Created()
		{
			stopAllOnError = true;
			// An empty target always means this object, so the Animator reference can be kept.
			if ( target == null )
				cacheTarget = true;

			blockIsValid = paramName != null;
			if ( !blockIsValid )
				Log( LogType.Error, "The parameter name must be set." );
		}


		public override void Initialise()
		{
			if ( cacheParam )
				paramId = Animator.StringToHash( paramName.RunAndGetString() );
		}


		public override BlockReturn Run( BlockReturn param )
		{
			// Also covers a hash that Initialise could not produce; the name is hashed again on
			// every Run while paramId stays 0.
			if ( cacheParam && paramId == 0 )	// Just in case getting the name triggers scripting and it becomes available after blocks have been integrated
				paramId = Animator.StringToHash( paramName.RunAndGetString() );

			if ( null == ani )
			{
				GameObject GO = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
				if ( GO != null )
					ani = GO.GetComponent<Animator>();

				// No Animator found - we stop the blox from executing any further!
				if ( null == ani )
				{
					// Marking the block invalid and returning Error leaves ani null, so a retry
					// does a full lookup.
					blockIsValid = false;
					Log( LogType.Error, "The target is invalid." );
					return BlockReturn.Error;
				}
			}

			// GetInteger gets a hash in the cached case and the current name string otherwise.
			if ( cacheParam )
				value = ani.GetInteger( paramId );
			else
				value = ani.GetInteger( paramName.RunAndGetString() );

			if ( !cacheTarget )
				ani = null;

			return BlockReturn.OK;
		}
	}
}
