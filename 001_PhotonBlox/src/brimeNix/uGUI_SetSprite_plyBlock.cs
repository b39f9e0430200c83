/*
 * Finds an Image, only once when cacheTarget is on, and assigns a sprite to it each time the block
 * runs. Created marks the block valid and turns caching on when no target is set. Run then finds
 * the Image on the blox's own GameObject or on the target value, stores it in comp, and writes the
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace brimeNix {
    [plyBlock ("GUI", "uGUI", "Set Sprite", BlockType.Action, Order = 0, Description = "Set the Source Image (Sprite) on Image Component of GameObject.")]
    public class uGUI_SetSprite_plyBlock : plyBlock
    {
        [plyBlockField("Set Source Image =", SubName="Value - Sprite", ShowName=true, ShowValue=true, EmptyValueName="-none-", BasicTypeHint=typeof(UnityEngine.Sprite), Description="The value to apply. Leaving this value empty will clear the target field.")]
        public UnityObject_Value	val;
        
        [plyBlockField("on", SubName="Target - GameObject or Component", ShowName=true, ShowValue=true, EmptyValueName="-self-", Description="GameObject that has the component on it or you can specify a Component directly. If -self- then the GameObject of the Blox this Block is used in will be used.")]
        public plyValue_Block		target;
        
        [plyBlockField("Cache target", Description="Tell plyBlox if it can cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
        public bool					cacheTarget;
        
        /// <summary>
        /// Holds the Image that was found. With cacheTarget on, later runs skip the target lookup
        /// entirely.
        /// </summary>
        Image						comp;
        
        public override void Created()
        {
            blockIsValid = true;
            
            if(target == null)
                cacheTarget = true;
        }
        
        // This will be called when the Action runs
        public override BlockReturn Run(BlockReturn param)
        {
            if(comp == null)
            {
                // A null target means -self-, so the blox's own GameObject is used. Otherwise the
                // target block is evaluated on every run until an Image is found.
                object targ = (target == null) ? owningBlox.gameObject : target.RunAndGetValue();
                
                GameObject targetObject = targ as GameObject;
					
                if(targetObject != null)
                {
                    comp = targetObject.GetComponent<Image>();
                    
                    if(comp == null)
                    {
                        Log(LogType.Error, "The component could not be found on the target object.");
                        // comp stays null here, so the next run tries to find the target again.
                        return BlockReturn.Error;
                    }
                } else {
                    // The value is not a GameObject, so it must itself be an Image. Any other
                    // component or object leaves comp null.
                    comp = targ as Image;
                    
                    if(comp == null)
                    {
                        Log (LogType.Error, "The specified component is not valid.");
                        return BlockReturn.Error;
                    }
                }
            }
            
            // A null val clears the Image's sprite instead of keeping the previous one.
            comp.sprite = (Sprite)((val == null) ? null : val.RunAndGetUnityObject());
            
            // Without caching, the next run looks the target up again.
            if(!cacheTarget)
                comp = null;
            
            return BlockReturn.OK;
        }
    }
}
