using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// FindObjectByName_plyBlock
    /// 
    /// This block should find the game object with the given name and return it as a game object value.
    /// </summary>
    [plyBlockAttribute("Object", "Object", "Find By Name"
        , BlockType.Variable
        , Order = 10
        , ShowIcon = "object"
        , ReturnValueString = "Return - GameObject"
        , ReturnValueType = typeof(GameObject_Value)
        , CustomStyle = "plyBlox_VarYellowDark"
        , Description = "Find and return the named GameObject. Return null if not found.")]
    public class FindObjectByName_plyBlock : GameObject_Value
    {
        [plyBlockField("Find by name", SubName = "Name - String",ShowName = true, CustomValueStyle = "plyBlox_BoldLabel", ShowValue = true
            , Description = "Name of Object to find.")]
        public string name = "ObjectName";

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            blockIsValid = !string.IsNullOrEmpty(name);
            if (!blockIsValid) Log(LogType.Error, "Name field should be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            this.value = GameObject.Find(name);
            if(value == null) Log(LogType.Warning, "The object named ["+name+"] was not find. Keep in mind that this Block can't find disabled objects");
            return BlockReturn.OK;
        }
    }
}
