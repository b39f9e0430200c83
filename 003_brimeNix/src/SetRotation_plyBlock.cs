/*
 * Sets the Euler angles of a GameObject, by default the blox's own, in world or local space.
 * Created requires the value block. Run resolves the target, evaluates the vector in degrees, and
 * assigns it to the world or parent-relative angles.
 */
using UnityEngine;
using cyveTra;

namespace brimeNix
{
    /// <summary>
    /// SetRotation_plyBlock
    /// 
    /// This block will set the euler angles of a GameObject.
    /// </summary>
    [plyBlockAttribute("Object", "Transform", "Set Angles"
        , BlockType.Action
        , Order = 8
        , ShowIcon = "transform"
        , Description = "Set the euler angles of the GameObject.")]
    public class SetRotation_plyBlock : plyBlock
    {
        #region Editor fields

        [plyBlockField("Set", SubName = "Space", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel"
            , Description = "Affect it in World or Local space.")]
        public plySpace sp = plySpace.World;

        [plyBlockField("angles of", SubName = "Target - GameObject", EmptyValueName = "-self-"
            , ShowName = true, ShowValue = true 
            , Description = "The GameObject to affect. You can leave this -self- to affect the plyBlox object this block is in.")]
        public GameObject_Value target = null;

        [plyBlockField("to", SubName = "Value - Vector3", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true 
            , Description = "The value to apply.")]
        public Vector3_Value value = null;

        #endregion

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Set to false here and in the position block; these are the only two blocks in this
            // set that change it.
            stopAllOnError = false;

            // Check if all required fields are set
            blockIsValid = value != null;
            if (!blockIsValid) Log(LogType.Error, "Value field should be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            GameObject tar = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
            if (tar != null)
            {
                Vector3 v = value.RunAndGetVector3();
                // Local angles are relative to the parent. Under a parent turned 90 degrees about
                // Y, a local value of (0, 0, 0) makes the object face the same way as the parent,
                // at 90 degrees in world space. For a root object the two spaces match.
                if (sp == plySpace.World) tar.transform.eulerAngles = v;
                else tar.transform.localEulerAngles = v;

                return BlockReturn.OK;
            }

            Log(LogType.Error, "Target is invalid.");
            return BlockReturn.Error;
        }
    }
}
