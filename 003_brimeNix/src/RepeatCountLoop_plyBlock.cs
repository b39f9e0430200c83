/*
 * Runs its contained blocks a fixed number of times while a temporary event variable counts the
 * passes from 0. Run evaluates the count once and rejects values below 1. It then repeats the
 * children, stepping the counter after each pass, until the counter reaches the count or a child
 * returns Error, Exit or Break.
 */
using System;
using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// RepeatCountLoop_plyBlock
    /// 
    /// A loop that will execute the contained blocks a number of time, specified by the 'count' variable.
    /// </summary>
    [plyBlockAttribute("Flow", "Loop", "Repeat ... times"
        , BlockType.Container
        , Order = 2
        , Description = "Executes the contained blocks a certain number of times. The Temporary variable you specified will be set and can be used to check the progress of the loop. The count will start at 0 and run for the number of times specified. So if you specify that it should run 10 times the value of the counter will be 9 while executing for the last time and before exiting the loop. After this block is done (the loop exited) the count would then stand on 10.")]
    public class RepeatCountLoop_plyBlock : plyBlock
    {
        #region Editor fields
        [plyBlockField("Counter Name", SubName = "Variable Name - String", ShowIcon = "temp"
            , ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of the temporary variable to store the current progress (count) of the loop.")]
        public string counterName = "counter";

        [plyBlockField("Repeat", SubName = "Count - Integer", ShowAfterField = "times, with counter:", ShowName = true, ShowValue = true, DefaultObject = typeof(Int_Value)
            , Description = "The number of times to execute the contained blocks.")]
        public Int_Value count = null;
        #endregion
        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = count != null && !string.IsNullOrEmpty(counterName);
            if (!blockIsValid) Log(LogType.Error, "All variables must be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                int total = count.RunAndGetInt();
                // A count of 0 or less is an error rather than zero passes, because the do-while
                // below always runs at least once.
                if (total <= 0)
                {
                    Log(LogType.Error, "The Count should be initialised to a value of 1 or higher.");
                    return BlockReturn.Error;
                }

                int iter = 0;

                // A count of 3 traces as: counter 0, run, set 1, run, set 2, run, set 3, stop. The
                // variable is left at 3 after a normal finish.
                owningEvent.SetTempVarValue(counterName, iter);

                BlockReturn ret = BlockReturn.OK;
                int rc = 0;
                do
                {
                    ret = RunChildren();
                    switch (ret)
                    {
                        case BlockReturn.Error: return ret;
                        case BlockReturn.Exit: return ret;
                        // Break ends only this loop and is reported upward as OK. Error and Exit
                        // pass through unchanged.
                        case BlockReturn.Break: return BlockReturn.OK;
                    }

                    rc++;
                    // After 1000 passes the loop is cut off with a logged error but returns OK,
                    // leaving the counter at 999. A count of 1500 therefore runs only 1000 times.
                    if (rc >= 1000)
                    {
                        Log(LogType.Error, string.Format("Possible dead loop detected. It has repeated more than {0} times.", 1000));
                        break;
                    }

                    // The counter is read back each pass, so a child that writes the variable
                    // changes how many passes remain. A value that cannot be cast to int throws
                    // and is caught below as Error.
                    iter = (int)owningEvent.GetTempVarValue(counterName);
                    iter++;
                    owningEvent.SetTempVarValue(counterName, iter);
                }
                while (iter < total);

                return BlockReturn.OK;
            }
            catch (Exception e)
            {
                Log(LogType.Error, e.Message);
            }

            return BlockReturn.Error;
        }
    }
}
