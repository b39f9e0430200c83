/*
 * Reads a named local variable from a chosen blox into this block's Color value. Run reads from
 * the owning blox when target is unset, or else from the blox returned by running target. It then
 * fetches the local variable and converts it with TryGetColor, returning OK on success. An
 * unresolved target, a missing variable, a failed conversion or a caught exception logs one error
 * and falls to a tail that sets value to Color.black and returns BlockReturn.Error.
 */
using brimeNix;
using System;
using UnityEngine;

namespace brimeNix
{
    [plyBlock("Variables", "Local Variables", "Get Local Color", BlockType.Variable,
    Order = 81, ShowIcon = "local", CustomStyle = "plyBlox_VarYellowDark",
    ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value),
    Description = "Return the value of a local variable as Color.")]
    public class GetLocalVar_asColor_plyBlock : Color_Value
    {
        [plyBlockField("Get", SubName = "Variable Name - String",
        ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = 
        "Name of a local variable.")]
        public string varName = "var";

        [plyBlockField("in", ShowAfterField = "as Color", SubName = "Target - plyBlox Object",
        ShowName = true, EmptyValueName = "-self-", Description = 
        "The plyBlox Object in which to get the variable. You may leave this unset to get " +
        "the value of a local variable of the current Blox object (Self plyBlox).")]
        public plyBlox_Value target = null;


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
                // target.RunAndGetplyBlox() runs the connected block, and a null result is
                // reported below as an invalid target rather than read from.
                plyBlox targetBlox = (target == null) ? owningBlox : target.RunAndGetplyBlox();
                if (targetBlox != null)
                {
                    plyVar tempVar = targetBlox.GetLocalVariable(varName);
                    if (tempVar != null)
                    {
                        if (tempVar.TryGetColor(out value))
                        {
                            return BlockReturn.OK;
                        }
                        else
                        {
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
                    Log(LogType.Error, "The Target is invalid [" + varName + "]");
                }
            }
            catch (Exception err) { Log(LogType.Error, err.Message); }

            // Color.black is (0, 0, 0, 1), so failures give opaque black rather than a transparent
            // color.
            value = Color.black;
            return BlockReturn.Error;
        }
    }
}
