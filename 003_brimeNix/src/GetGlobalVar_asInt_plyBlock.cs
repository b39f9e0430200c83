/*
 * Reads a named global variable into this block's Integer value. Created checks the name, and Run
 * then walks from owningBlox to BloxGlobal, looks up the variable and converts it with TryGetInt.
 * Run returns OK only when that conversion succeeds. Each failure path logs a message naming
 * varName before returning BlockReturn.Error.
 */
using brimeNix;
using System;
using UnityEngine;

namespace brimeNix
{
    [plyBlock("Variables", "Global Variables", "Get Global Int", BlockType.Variable,
    Order = 80, ShowIcon = "global", CustomStyle = "plyBlox_VarYellowDark",
    ReturnValueString = "Return - Integer", ReturnValueType = typeof(Int_Value),
    Description = "Return the value of a global variable as Integer. Returns 0 if the" + 
    " variable was not found or if value was in a type that could not be converted.")]
    public class GetGlobalVar_asInt_plyBlock : Int_Value
    {
        [plyBlockField("Get", ShowAfterField = "as Integer", SubName = "Variable Name - String",
        ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description =
        "Name of a global variable.")]
        public string varName = "var";

        public override void Created()
        {
            // Only null and "" fail this check; a name made only of spaces passes here and is
            // looked up as written.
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
                // Clearing to 0 first means the not-found paths report 0, not the value from an
                // earlier Run.
                value = 0;
                if (owningBlox.BloxGlobal != null)
                {
                    plyVar tempVar = owningBlox.BloxGlobal.GetVariable(varName);
                    if (tempVar != null)
                    {
                        // The out argument writes straight into value, so on success no further
                        // assignment is needed.
                        if (tempVar.TryGetInt(out value))
                        {
                            return BlockReturn.OK;
                        }
                        else
                        {
                            // tempVar.type is included so the log shows which stored type refused
                            // the conversion.
                            Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + tempVar.type + "]");
                        }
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
