/*
 * Evaluates a Boolean value block, runs its contained blocks when the value is true, and reports
 * the outcome as True or False.
 */
using UnityEngine;
using System;

namespace brimeNix
{
    /// <summary>
    /// IfCondition_plyBlock
    /// 
    /// Condition block, should only execute contained blocks if the 'bool_value' is TRUE.
    /// </summary>
    [plyBlockAttribute("Flow", "Condition", "If"
        , BlockType.Container
        , Order = 1
        , Description = "Executes the contained blocks only if the condition is met (result was True).")]
    public class IfCondition_plyBlock : plyBlock
    {
        [plyBlockField("If", ShowName = true, SubName = "Condition - Boolean"
            , Description = "Value to check.")]
        public Bool_Value val;

        public override void Created()
        {
            blockIsValid = val != null;
            if(!blockIsValid) Log(LogType.Error, "The condition should be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            bool b = val.RunAndGetBool();
            if (b) RunChildren();
            // True or False, rather than OK, is what the ElseIf and Else blocks attached after it
            // test their param against to decide whether to run.
            return b ? BlockReturn.True : BlockReturn.False;
        }
    }
}
