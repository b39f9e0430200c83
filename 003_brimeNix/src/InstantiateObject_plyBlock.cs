/*
 * Clones a GameObject or prefab into the scene, optionally positioning and rotating the copy, and
 * can store a reference to it in a variable. Created requires the original. Run picks the
 * Instantiate overload according to which optional fields are set, then writes the new object to
 * the chosen variable.
 */
using UnityEngine;

namespace brimeNix
{   
    /// <summary>
    /// InstantiateObject_plyBlock
    /// 
    /// This block should create an instanse of the specified object in the scene and
    /// then set its location etc to given vector3 values.
    /// </summary>
    [plyBlockAttribute("Object", "Object", "Create (Instantiate)"
        , BlockType.Action
        , Order = 10
        , ShowIcon = "object"
        , Description = "Creates a new object in the scene from the provided object/ prefab. Can save a reference to the created object to a local, temp or global variable.")]
    public class InstantiateObject_plyBlock : plyBlock
    {
        #region Editor fields

        [plyBlockField("Create instance of", SubName = "Original - Prefab/ GameObject", ShowName = true, ShowValue = true
            , Description = "The object that will be cloned in the scene.")]
        public GameObject_Value prefab = null;

        [plyBlockField("at position", SubName = "Position - Vector3", ShowName = true, ShowValue = true, EmptyValueName = "---"
            , Description = "[Optional] Position to place the created object in world space.")]
        public Vector3_Value pos = null;

        /// <summary>
        /// Read as Euler angles in degrees and converted with Quaternion.Euler before use.
        /// </summary>
        [plyBlockField("with rotation", SubName = "Rotation - Vector3", ShowName = true, ShowValue = true, EmptyValueName = "---"
            , Description = "[Optional] Optional rotation to set the created object to.")]
        public Vector3_Value rot = null;

        [plyBlockField("and set", SubName = "Variable", ShowName = true, ShowValue = true, EmptyValueName = "-nothing-"
            , Description = "[Optional] Variable to set with a reference to the created object.")]
        public plyVar_Value saveIn = null;
        #endregion

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = (prefab != null);
            if (!blockIsValid) Log(LogType.Error, "The Original should be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            GameObject obj = prefab.RunAndGetGameObject();
            if (obj != null)
            {
                Object newObj = null;

                // Setting either field switches to the placed overload, and the unset one falls
                // back to a default. With only rot = (0, 90, 0), the copy lands at the world
                // origin turned 90 degrees about Y. With only pos, the copy gets identity rotation
                // rather than the original's.
                if (pos != null || rot != null)
                {
                    // Clone object with designated position and rotation.
                    newObj = GameObject.Instantiate(obj,
                        (pos == null ? Vector3.zero : pos.RunAndGetVector3()),
                        (rot == null ? Quaternion.identity : Quaternion.Euler(rot.RunAndGetVector3())));
                }
                else
                {
                    // Clone object with no changes.
                    newObj = GameObject.Instantiate(obj);
                }

                // The variable is written only when the field is set and resolves to a variable.
                // The created object exists in the scene either way.
                plyVar tVar = (saveIn == null ? null : saveIn.RunAndGetVariable());
                if(tVar != null) 
                    tVar.SetValue(newObj);

                return BlockReturn.OK;
            }

            // Reached when the original evaluates to null, in which case nothing is created.
            Log(LogType.Error, "The Original is invalid.");
            return BlockReturn.Error;
        }
    }
}
