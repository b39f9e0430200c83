/*
 * Reads a named global variable as text for this block's String value. After Created checks the
 * name, Run looks the variable up in owningBlox.BloxGlobal. When it is found, Run takes
 * tempVar.ToString() with no type check, so it returns OK for a variable of any stored type. Only
 * a missing store, a missing variable or an exception ends in BlockReturn.Error.
 */
using brimeNix;
using System;
using UnityEngine;

namespace brimeNix
{
    [plyBlock("Variables", "Global Variables", "Get Global String", BlockType.Variable,
    Order = 80, ShowIcon = "global", CustomStyle = "plyBlox_VarYellowDark",
    ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
    Description = "Return the value of a global variable as String. Returns empty" + 
    " string if the variable was not found or if value was in a type that could not be converted.")]
    public class GetGlobalVar_asString_plyBlock : String_Value
    {
        [plyBlockField("Get", ShowAfterField = "as String", SubName = "Variable Name - String",
        ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description =
        "Name of a global variable.")]
        public string varName = "var";

        public override void Created()
        {
            blockIsValid = !String.IsNullOrEmpty(varName);
            if (!blockIsValid)
            {
                Log(LogType.Error, "The Variable Name must be set.");
                return;
            }
        }


        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                // Set to the empty string first so both not-found paths and the catch path return
                // "" instead of the previous text.
                value = "";
                if (owningBlox.BloxGlobal != null)
                {
                    plyVar tempVar = owningBlox.BloxGlobal.GetVariable(varName);
                    if (tempVar != null)
                    {
                        // Unlike the typed blocks there is no TryGet step, so no
                        // conversion-failure branch exists here.
                        value = tempVar.ToString();
                        return BlockReturn.OK;
                    }
                    else
                    {
                        Log(LogType.Error, "The variable could not be found [" + varName + "]");
                    }
                }
                else
                {
                    Log(LogType.Error, "The plyBloxGlobal object was not found [" + varName + "]");
                }
            }
            catch (Exception err) { Log(LogType.Error, err.Message); }

            return BlockReturn.Error;
        }
    }
}
