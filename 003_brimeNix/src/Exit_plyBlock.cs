using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// Exit_plyBlock
    /// 
    /// This Block should cause the event or blox to stop where it is and not execute more blocks.
    /// </summary>
    [plyBlockAttribute("Flow", "System", "Stop"
        , BlockType.Action
        , Order = 0
        , ShowName = "Stop"
        , CustomStyle = "plyBlox_ActionRed"
        , Description = "Stop execution of blocks immediately.")]
    public class Exit_plyBlock : plyBlock
    {
        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            return BlockReturn.Exit;
        }
    }
}
