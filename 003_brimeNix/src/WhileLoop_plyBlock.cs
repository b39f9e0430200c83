/*
 * Repeats its contained blocks while a Boolean value block evaluates true, checking the condition
 * before the first pass and again after each one.
 */
using System;
using UnityEngine;

namespace brimeNix {
    [plyBlockAttribute("Flow", "Loop", "While"
        , BlockType.Container
        , Order = 2
        , Description = "Executes the contained blocks while the condition is met (while the result is True).")]
    public class WhileLoop_plyBlock : plyBlock {
        [plyBlockField("While", ShowName = true, SubName = "Condition - Boolean"
            , Description = "Value to check.")]
        public Bool_Value val = null;

        // Gets called when the block is created or duplicated.
        public override void Created() {
            blockIsValid = val != null;
            if (!blockIsValid) Log(LogType.Error, "All variables must be set.");
        }

        public override BlockReturn Run(BlockReturn param) {
            try {
                BlockReturn ret = BlockReturn.OK;
                int rc = 0;
                // The condition is tested before the first pass, so an initial false runs nothing
                // and returns OK.
                bool r = val.RunAndGetBool();
                while (r) {
                    ret = RunChildren();
                    switch (ret) {
                    case BlockReturn.Error: return ret;
                    case BlockReturn.Exit: return ret;
                    // Break ends only this loop, as OK. Error and Exit are passed up unchanged.
                    case BlockReturn.Break: return BlockReturn.OK;
                    }

                    rc++;
                    // A condition that never turns false is cut off after 1000 passes with a
                    // logged error, and the block still returns OK.
                    if (rc >= 1000) {
                        Log(LogType.Error, string.Format("Possible dead loop detected. It has repeated more than {0} times.", 1000));
                        break;
                    }

                    // Re-evaluated after every pass, so the children must change whatever the
                    // condition reads for the loop to end normally.
                    r = val.RunAndGetBool();
                }

                return BlockReturn.OK;
            } catch (Exception e) {
                Log(LogType.Error, e.Message);
            }

            return BlockReturn.Error;
        }
    }

}
