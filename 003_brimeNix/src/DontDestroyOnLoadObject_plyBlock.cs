/*
 * Marks a Unity object, by default the blox's own GameObject, so that Unity keeps it when a new
 * scene loads. Run resolves the target and returns Error only when it resolves to null.
 */
using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// DontDestroyOnLoadObject_plyBlock
    /// 
    /// This should make a game-object stay in between level loads. For example the Player object or
    /// the UI object etc. 
    /// </summary>
    [plyBlockAttribute("Object", "Object", "Don't Destroy On Load"
        , BlockType.Action, Order = 10
        , ShowIcon = "object"
        , Description = "Makes the object not be destroyed automatically when loading a new scene. When loading a new level all objects in the scene are destroyed, then the objects in the new level are loaded. In order to preserve an object during level loading call DontDestroyOnLoad on it. If the object is a component or game object then its entire transform hierarchy will not be destroyed either.")]
    public class DontDestroyOnLoadObject_plyBlock : plyBlock
    {
        #region Editor fields
        /// <summary>
        /// Null means the GameObject that owns this blox, which is then carried into later scenes.
        /// </summary>
        [plyBlockField("Set", ShowAfterField = "to: Don't Destroy on Load"
            , SubName = "Target - UnityObject", EmptyValueName = "-self-"
            , ShowName = true, ShowValue = true
            , Description = "The object that will be marked. You normally want to specify a GameObject here.")]
        public UnityObject_Value target = null;
        #endregion

        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Object obj = this.target == null ? owningBlox.gameObject : target.RunAndGetUnityObject();
            if (obj != null)
            {
                // Unity applies this only to root GameObjects or components on them and logs a
                // warning for an object that has a parent, so a child target usually needs its
                // root passed instead.
                DontDestroyOnLoad(obj);
                return BlockReturn.OK;
            }

            Log(LogType.Error, "The Target is invalid.");
            return BlockReturn.Error;
        }
    }
}
