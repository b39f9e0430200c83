////////////////////////////////////////
// CharacterController_Velocity_plyBlock.cs
////////////////////////////////////////

using UnityEngine;

namespace brimeNix
{ 
	[plyBlock ("Character", "CharacterController", "Velocity", BlockType.Variable, Order = 30, ReturnValueType = typeof(Vector3_Value), ReturnValueString = "Return - Vector3", CustomStyle = "plyBlox_VarYellowDark", Description = "The current relative velocity of the Character. This allows you to track how fast the character is moving.\n\nNote: The velocity returned is simply the difference in distance for the current timestep before and after a call to CharacterController.Move or CharacterController.SimpleMove. The velocity is relative because it won't track movements to the transform that happen outside of the CharacterController (e.g. character parented under another moving Transform, such as a moving vehicle).")]
    public class CharacterController_Velocity_plyBlock : Vector3_Value
	{
        [plyBlockField("Velocity of", ShowName = true, ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject",  Description = "Should be object that has a Unity CharacterController component on it.")]
        public GameObject_Value target;

        [plyBlockField("Cache target", Description = "Tell plyBlox if it can cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
        public bool cacheTarget;

        /// <summary>
        /// Component found by the last lookup; it stays set between runs only when caching is on,
        /// otherwise Run clears it after each read.
        /// </summary>
        CharacterController character;
		
		public override void Created ()
		{
            blockIsValid = true;
            // An empty target means the owning blox's own GameObject, which cannot change, so
            // caching is switched on and its component is kept between runs.
            if (target == null)
                cacheTarget = true;
		}
		
		public override BlockReturn Run ( BlockReturn param )
		{
            // The lookup runs only when nothing is held; a destroyed component also compares equal
            // to null under Unity's overloaded equality, which forces a fresh lookup.
            if (character == null)
            {
                GameObject o = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();
                if (o != null)
                {
                    character = o.GetComponent<CharacterController>();
                    if (character == null)
                    {
                        // A GameObject without a CharacterController marks the block invalid,
                        // while a null GameObject in the else branch only returns Error and leaves
                        // it valid.
                        blockIsValid = false;
                        Log(LogType.Error, "The Target is invalid. Could not find any Unity CharacterController on it.");
                        return BlockReturn.Error;
                    }
                }
                else
                {
                    Log(LogType.Error, "The Target is invalid.");
                    return BlockReturn.Error;
                }
            }

            value = character.velocity;

            // Dropping the reference here makes the next Run resolve the target again, so a target
            // block that yields a different object each run is followed.
            if (!cacheTarget)
                character = null;

            return BlockReturn.OK;
		}
    }
}
