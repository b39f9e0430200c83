/*
 * Runs its contained blocks once for each counter value from a start to an end count, inclusive,
 * keeping the counter in a named temporary event variable. Run evaluates both bounds once and
 * validates the range. It then repeats the children while stepping the counter, stopping early on
 * Error, Exit or Break, or after 1000 passes.
 */
using System;
using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// LoopWith_plyBlock
    /// 
    /// A loop with a range, should run the contained blocks with a counter variable that
    /// will start at and end counting at specified range.
    /// </summary>
    [plyBlockAttribute("Flow", "Loop", "Loop with"
        , BlockType.Container
        , Order = 2
        , ShowName = "Loop with"
        , Description = "Executes the contained blocks a certain number of times (until the counter reaches the specified value). The Temporary variable you specified will be set and can be used to check the progress of the loop.")]
    public class LoopWith_plyBlock : plyBlock
    {
        #region Editor fields
        [plyBlockField("Counter Name", SubName = "Variable Name - String", ShowAfterField = ":"
            , ShowIcon = "temp", CustomValueStyle = "plyBlox_BoldLabel", ShowValue = true
            , Description = "Name of the temporary variable to store the current progress (count) of the loop.")]
        public string counterName = "counter";

        [plyBlockField("from", SubName = "Start Count - Integer", ShowName = true, ShowValue = true, DefaultObject = typeof(Int_Value)
            , Description = "The value to start the counter at.")]
        public Int_Value startCount = null;

        [plyBlockField("to", SubName = "End Count - Integer", ShowName = true, ShowValue = true, DefaultObject = typeof(Int_Value)
            , Description = "The value the counter should reach before exiting the loop.")]
        public Int_Value endCount = null;

        /// <summary>
        /// When set, the end is lowered by one, so "from 0 to 5" visits 0 through 4 (five passes)
        /// instead of 0 through 5.
        /// </summary>
        [plyBlockField("One less", Description = "When counting through a number of items in a list, for example the child objects of an object, you would start the counter at 0 so that a call to 0-based indexers will work correctly. The problem is that you should then count to a total of one less. You can enable this option to count one less without having to use math blocks to fix the total count.")]
        public bool oneLess = false;

        #endregion
        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = startCount != null && endCount != null && !string.IsNullOrEmpty(counterName);
            if (!blockIsValid) Log(LogType.Error, "All variables must be set.");
        }

        public override BlockReturn Run(BlockReturn param)
        {
            try
            {
                int startCnt = startCount.RunAndGetInt();
                int endCnt = endCount.RunAndGetInt();

                if (oneLess)
                {
                    endCnt--;
                    // an empty range (start equals end) runs nothing
                    if ((endCnt + 1) == startCnt) return BlockReturn.OK;
                }

                // Equal bounds without oneLess still run once: from 3 to 3 gives a single pass
                // with counter 3. With or without oneLess, a start above the end, such as from 5
                // to 3, is an error.
                if (startCnt > endCnt)
                {
                    Log(LogType.Error, "The Start Count should be a lower value than the End Count value.");
                    return BlockReturn.Error;
                }

                // The counter exists before the first pass. The do-while is sound because the
                // checks above guarantee at least one value in range.
                owningEvent.SetTempVarValue(counterName, startCnt);

                BlockReturn ret = BlockReturn.OK;
                int rc = 0;
                do
                {
                    ret = RunChildren();
                    switch(ret)
                    {
                        case BlockReturn.Error: return ret;
                        case BlockReturn.Exit: return ret;
                        // Break is consumed and becomes OK, so it ends only this loop. Error and
                        // Exit are returned unchanged, so the caller stops as well.
                        case BlockReturn.Break: return BlockReturn.OK;
                    }

                    rc++;
                    // After 1000 passes the loop is cut off with a logged error but still returns
                    // OK. A range of 0 to 2000 therefore stops with the counter at 999.
                    if (rc >= 1000)
                    {
                        Log(LogType.Error, string.Format("Possible dead loop detected. It has repeated more than {0} times.", 1000));
                        break;
                    }

                    // The counter is read back from the variable rather than kept locally, so a
                    // child that changes it steers the loop; for example, setting it to the end
                    // value makes the current pass the last. A stored value that cannot be cast to
                    // int throws, and the catch below turns that into Error.
                    startCnt = (int)owningEvent.GetTempVarValue(counterName);
                    startCnt++;
                    owningEvent.SetTempVarValue(counterName, startCnt);
                }
                while (startCnt < endCnt + 1);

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
