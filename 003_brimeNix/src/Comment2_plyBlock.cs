/*
 * Holds editable note text as an action block in a blox; Created marks it valid, and the class
 * declares no Run of its own.
 */
using UnityEngine;
using System;

namespace brimeNix
{
    [plyBlock ("Common", "Misc", "Comment", BlockType.Action, Order = 0, CustomStyle = "plyBlox_ActionGrey", Description = "Can be used to add comments and notes to the blox.")]
    public class Comment2_plyBlock : plyBlock
	{
        public override void Created () 
        {
            blockIsValid = true;
        }

        [plyBlockField("Text", ShowValue = true)]
        public string text = "Comment ...";
    }
}
