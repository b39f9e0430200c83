using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// Comment_plyBlock
    /// 
    /// This is a container block
    /// </summary>
    [plyBlockAttribute("Common", "Misc", "Comment []"
        , BlockType.Container
        , Order = 0
        , CustomStyle = "plyBlox_ContainerGrey"
        , Description = "Can be used to group blocks with comments or notes.")]
    public class Comment_plyBlock : plyBlock
    {
        #region Editor fields
        [plyBlockField("Text", ShowValue = true)]
        public string text = "Comment ...";    
        #endregion

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            this.RunChildren();
            return BlockReturn.OK;
        }
    }
}
