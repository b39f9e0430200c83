/*
 * Destroys a Unity object, by default the blox's own GameObject, either at once or after a delay
 * in seconds. It returns Error only when the target resolves to null.
 */
using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// DestroyObject_plyBlock
    /// 
    /// Should destroy target Unity Object, GameObject, Component, etc.. after a given delay.
    /// </summary>
    [plyBlockAttribute("Object", "Object", "Destroy"
        , BlockType.Action
        , Order = 10
        , ShowIcon = "object"
        , Description = "Destroy the target Unity Object. This can be a GameObject, Component or other Unity object. This can only be objects in the hierarchy, not prefabs or other objects in the project folders.")]
    public class DestroyObject_plyBlock : plyBlock
    {
        #region Editor fields
        /// <summary>
        /// Null targets the owning blox's GameObject, so an unset field removes the object that is
        /// running this blox.
        /// </summary>
        [plyBlockField("Destroy", SubName="Target - UnityObject", EmptyValueName = "-self-"
            , ShowName = true, ShowValue = true 
            , Description = "The object that will be destroyed. It accepts any Unity Object like a GameObject or Component of a GameObject.")]
        public UnityObject_Value target = null;

        [plyBlockField("after", ShowAfterField="seconds", SubName = "Delay - Float", ShowName = true, ShowValue = true 
            , Description = "Time to wait, in seconds, before destroying the object.")]
        public float delay = 0.0F;
        #endregion

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Object obj = target == null ? owningBlox.gameObject : target.RunAndGetUnityObject();
            if (obj != null)
            {
                // A delay of zero or less takes the immediate overload. For example, 2.5 schedules
                // removal 2.5 seconds later, while -1 destroys right away. In both cases OK is
                // returned before the object is actually gone.
                if (delay > 0) Destroy(obj, delay);
                else Destroy(obj);
                return BlockReturn.OK;
            }

            Log(LogType.Error, "The Target is invalid.");
            return BlockReturn.Error;
        }
    }
}
