using UnityEngine;
using cyveTra;
using System;

namespace brimeNix
{
    /// <summary>
    /// FindObjectByType_plyBlock
    /// 
    /// This block should find the a game object of specified type and return it as a Unity Object value.
    /// </summary>
    [plyBlockAttribute("Object", "Component", "Find By Type"
        , BlockType.Variable
        , Order = 11
        , ReturnValueString = "Return - Unity Object"
        , ReturnValueType = typeof(UnityObject_Value)
        , CustomStyle = "plyBlox_VarYellowDark"
        , Description = "Find and return a Component of specified type. Return null if not found.")]
    public class FindObjectByType_plyBlock : UnityObject_Value
    {
        [plyBlockField("Find by type", SubName = "Type - String", ShowName = true, CustomValueStyle = "plyBlox_BoldLabel", ShowValue = true
            , Description = "Type of the Object to find.")]
        public string typeName = "Type";

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            blockIsValid = !string.IsNullOrEmpty(typeName);
            if (!blockIsValid) Log(LogType.Error, "All fields should be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            Type tType = plyReflectionUtil.FindType(typeName);
            if (tType == null)
            {
                Log(LogType.Error, "Type is invalid: " + typeName);
                return BlockReturn.Error;
            }

            this.value = GameObject.FindObjectOfType(tType);

            return BlockReturn.OK;
        }
    }
}
