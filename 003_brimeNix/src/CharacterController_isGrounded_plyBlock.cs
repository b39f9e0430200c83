////////////////////////////////////////
// CharacterController_isGrounded_plyBlock.cs
////////////////////////////////////////

using UnityEngine;

namespace brimeNix
{ 
	[plyBlock ("Character", "CharacterController", "is Grounded", BlockType.Condition, Order = 30, ReturnValueType = typeof(Bool_Value), ReturnValueString = "Return - Boolean", Description = "Was the CharacterController touching the ground during the last move?")]
    public class CharacterController_isGrounded_plyBlock : Bool_Value
	{
        [plyBlockField("Target", ShowAfterField = "is Grounded", ShowValue = true, EmptyValueName = "-self-", SubName = "Target - GameObject",  Description = "Should be object that has a Unity CharacterController component on it.")]
        public GameObject_Value target;

        [plyBlockField("Cache target", Description = "Tell plyBlox if it can cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
        public bool cacheTarget;

        /// <summary>
        /// Holds the resolved component across runs only while caching is on.
        /// </summary>
        CharacterController character;
		
		public override void Created ()
		{
            blockIsValid = true;
            // With no target the block reads its own GameObject, so caching is forced on; an
            // explicit target is cached only if the flag is ticked.
            if (target == null)
                cacheTarget = true;
		}
		
		public override BlockReturn Run ( BlockReturn param )
		{
            if (character == null)
            {
                // Resolves the GameObject: the owning blox's object for -self-, otherwise whatever
                // the target block yields at this moment.
                GameObject o = (target == null) ? owningBlox.gameObject : target.RunAndGetGameObject();
                if (o != null)
                {
                    character = o.GetComponent<CharacterController>();
                    if (character == null)
                    {
                        // A missing component invalidates the block; a null GameObject in the else
                        // branch returns Error without doing so.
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

            // isGrounded reflects the last Move or SimpleMove call on the component, so the value
            // is only as fresh as that call.
            value = character.isGrounded;

            if (!cacheTarget)
                character = null;

            return BlockReturn.OK;
		}
    }
}
