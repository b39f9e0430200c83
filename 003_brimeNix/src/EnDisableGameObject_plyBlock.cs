using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// EnDisableGameObject_plyBlock
    /// 
    /// Enable or Disable a game object in the scene.
    /// </summary>
    [plyBlockAttribute("Object", "Object", "EnDisable GameObject"
        , BlockType.Action
        , Order = 10
        , ShowIcon = "object"
        , Description = "Enable or Disable a GameObject.")]
    public class EnDisableGameObject_plyBlock : plyBlock
    {
        #region Editor fields

        public enum State { Enable, Disable }

        [plyBlockField("State", SubName = "State", ShowValue = true, Description = "Enable or Disable the Object.")]
        public State st;

        [plyBlockField("Target", SubName = "Target - GameObject", ShowValue = true, EmptyValueName = "-self-"
            , Description = "The Target GameObject.")]
        public GameObject_Value target = null;

        #endregion
        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
            if (obj != null)
            {
                obj.SetActive(st == State.Enable);
                return BlockReturn.OK;
            }

            Log(LogType.Error, "The Target is invalid.");
            return BlockReturn.Error;
        }
    }
}
