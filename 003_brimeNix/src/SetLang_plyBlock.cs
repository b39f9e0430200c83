/*
 * Switches the active language through the Languages singleton to the name held in the lang field;
 * Created marks the block valid unconditionally, and Run returns OK after the call.
 */
using UnityEngine;
using System;
using cyveTra;

namespace brimeNix
{
    [plyBlock ("Common", "Misc", "Set Language", BlockType.Action, Order = 0, Description = "Set the active language.")]
    public class SetLang_plyBlock : plyBlock
	{
        [plyBlockField("Set Language to", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
        public LangNameData lang = new LangNameData();

        public override void Created () 
        {
            blockIsValid = true;
        }

        public override BlockReturn Run (BlockReturn param)
        {
            Languages.Instance.SetActiveLanguage(lang.name);
            return BlockReturn.OK;
        }
    }
}
