/*
 * Evaluates its own condition only when the preceding If or ElseIf did not pass True, and runs its
 * children when that condition holds. It then passes the combined result on, so a later ElseIf or
 * Else can skip.
 */
using UnityEngine;
using System;

namespace brimeNix
{
    /// <summary>
    /// ElseIfCondition_plyBlock
    /// 
    /// This block should come after an If or ElseIf Condition. And would run if the previous condition returned false.
    /// </summary>
    [plyBlockAttribute("Flow", "Condition", "Else If"
        , BlockType.Container, Order = 1
        , FollowOnly = new Type[] { typeof(IfCondition_plyBlock), typeof(ElseIfCondition_plyBlock) }
        , Description = "Executes the contained blocks if the condition is met (result is True) but only if the condition in the previous block was not met. Can only be connected to the end of an If or ElseIF Condition.")]
    public class ElseIfCondition_plyBlock : plyBlock 
    {
        [plyBlockField("Else If", ShowName = true, SubName = "Condition - Boolean"
            , Description = "Value to check.")]
        public Bool_Value val;

        public override void Created()
        {
            blockIsValid = prev.GetType() == typeof(IfCondition_plyBlock) || prev.GetType() == typeof(ElseIfCondition_plyBlock);
            if (!blockIsValid)
            {
                Log(LogType.Error, "The ElseIf Condition must follow an If or ElseIf Condition.");
                return;
            }

            // The placement check returns early, so a misplaced block logs only the placement
            // error even when its condition is also missing.
            blockIsValid = val != null;
            if (!blockIsValid) Log(LogType.Error, "All variables must be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // A True param short-circuits: the condition is not evaluated and the children do not
            // run, but True is returned again. So in If(true), ElseIf, Else only the If's blocks
            // run.
            bool b = (param == BlockReturn.True);
            if (!b)
            {
                b = val.RunAndGetBool();
                if(b) RunChildren();
            }

            return b ? BlockReturn.True : BlockReturn.False;
        }
    }
}
