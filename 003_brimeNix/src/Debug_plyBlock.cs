/*
 * Writes one line to the Unity console from an optional value block and an optional label, passing
 * the blox's GameObject as the log context.
 */
using UnityEngine;

namespace brimeNix
{
    /// <summary>
    /// Debug_plyBlock
    /// 
    /// Debug labal and value to the unity console.
    /// </summary>
    [plyBlockAttribute("Common", "Misc", "Debug"
        , BlockType.Action
        , Order = 0
        , ShowName = "Debug:"
        , CustomStyle = "plyBlox_ActionGrey"
        , Description = "Write debug message(s) or values to the Unity console.")]
    public class Debug_plyBlock : plyBlock
    {
        #region Editor fields 
        [plyBlockField("Debug", ShowValue=true, SubName = "Value - Any Type"
            , Description = "The value to show on console.")]
        public plyValue_Block val = null;

        [plyBlockField("Label", ShowValue=true, EmptyValueName="", Description = "Optional label that can be shown before the value.")]
        public string label = "";
        #endregion

        // Gets called when the block is created or duplicated.
        public override void Created()
        {
            // Check if all required fields are set
            blockIsValid = true;
        }

        public override BlockReturn Run(BlockReturn param)
        {
            object v = val == null ? null : val.RunAndGetValue();
            if (v != null)
            {
                // The label is joined to the value with no separator, so label "hp: " and value 5
                // print "hp: 5". Any spacing has to be part of the label.
                if (!string.IsNullOrEmpty(label))
                    Debug.Log(label + v.ToString(), owningBlox.gameObject);
                else
                    Debug.Log(v.ToString(), owningBlox.gameObject);
            }
            else
            {
                // An unset value block and one that returns null are treated alike: the label
                // alone is printed, or "-null-" when the label is also empty.
                if (!string.IsNullOrEmpty(label))
                    Debug.Log(label, owningBlox.gameObject);
                else
                    Debug.Log("-null-", owningBlox.gameObject);
            }

            return BlockReturn.OK;
        }
    }
}
