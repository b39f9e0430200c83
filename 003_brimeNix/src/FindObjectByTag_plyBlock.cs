using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// FindObjectByTag_plyBlock
    /// 
    /// This block should find the game object with the specified tag and return it as a game object value.
    /// </summary>
    [plyBlockAttribute("Object", "Object", "Find By Tag"
        , BlockType.Variable
        , Order = 10
        , ShowIcon = "object"
        , ReturnValueString = "Return - GameObject"
        , ReturnValueType = typeof(GameObject_Value)
        , CustomStyle = "plyBlox_VarYellowDark"
        , Description = "Find and return the GameObject with named Tag. Return null if not found.")]
    public class FindObjectByTag_plyBlock : GameObject_Value
    {
        #region Editor fields

        [plyBlockField("Find by tag", SubName = "Tag - String", ShowName = true, CustomValueStyle = "plyBlox_BoldLabel", ShowValue = true
            , Description = "Tag of Object to find.")]
        public string tagName = "Tag";
        
        #endregion

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = !string.IsNullOrEmpty(tagName);
            if (!blockIsValid) Log(LogType.Error, "Tag field should be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            this.value = GameObject.FindGameObjectWithTag(this.tagName);

            return BlockReturn.OK;
        }
    }
}
