/*
 * Runs its contained blocks only when the If or ElseIf it is attached to did not report True.
 * Created rejects any other predecessor.
 */
using UnityEngine;
using System;

namespace brimeNix
{
    /// <summary>
    /// ElseCondition_plyBlock
    /// 
    /// Uses the result of the previous If or ElseIf block to determine if the contained blocks should run.
    /// </summary>
    [plyBlockAttribute("Flow", "Condition", "Else"
        , BlockType.Container, Order = 1
        , ShowName = "Else"
        , FollowOnly = new Type[] { typeof(IfCondition_plyBlock), typeof(ElseIfCondition_plyBlock) }
        , Description = "Executes the contained blocks only if the condition in the previous block was not met. Can only be connected to the end of an If or ElseIf Block.")]
    public class ElseCondition_plyBlock : plyBlock
    {
        public override void Created()
        {
            blockIsValid = (prev.GetType() == typeof(IfCondition_plyBlock) || prev.GetType() == typeof(ElseIfCondition_plyBlock));
            if (!blockIsValid) Log(LogType.Error, "The Else Condition must follow an If or ElseIf Condition.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            // Any param other than True, including False, counts as the earlier condition not met.
            // Returning OK rather than True or False fits the ElseIf and Else checks, which accept
            // only an If or ElseIf before them.
            if (param != BlockReturn.True) RunChildren();
            return BlockReturn.OK;
        }
    }
}
