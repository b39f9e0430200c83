//////////////////////////////////////////////////
// StringFormat_plyBlock.cs
//////////////////////////////////////////////////

using System;
using UnityEngine;

namespace brimeNix
{
	[plyBlock ("Common", "String", "Format", BlockType.Variable, Order = 20, ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value), CustomStyle = "plyBlox_VarYellowDark", Description = "Return a formatted string from the value and formatting rule supplied.")]
    public class StringFormat_plyBlock : String_Value
	{   
        [plyBlockField("using ", ShowName = true, ShowValue = true, EmptyValueName = "-invalid-", SubName = "Value - Any", Description = "Value to use in the formatting")]
        public plyValue_Block v;

        [plyBlockField("Create String", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), SubName = "String", Description = "A string containing the formatting rule. Ex. if you wanted a float value (123.456) formatted to one decimal (123.4) you would use 'F1' here. See https://msdn.microsoft.com/en-us/dwhawy9k for more options.")]
        public String_Value f;

        public override void Created () 
		{
            // Both the value and the format string must be set.
            blockIsValid = (f != null && v != null);

            if (!blockIsValid) 
			{
                Log(LogType.Error, "All fields should be set.");
			}
		}
		
        public override BlockReturn Run (BlockReturn param)
        {
            try
            {
                string fv = f.RunAndGetString();
                object v2 = v.RunAndGetValue();

                // The format string is spliced into a composite pattern, so 'D3' with the integer
                // 7 builds "{0:D3}" and yields "007"; a null value formats as an empty string.
                value = string.Format("{0:"+fv+"}", v2);

                return BlockReturn.OK;
            } 
            catch (Exception e) 
            {
                // Exceptions from the input blocks, or from string.Format on a pattern it cannot
                // parse, are caught and logged with their message.
                Log(LogType.Error, e.Message);
            }


            // On failure the result becomes an empty string and the block is marked invalid
            // alongside the Error result.
            blockIsValid = false;
            value = "";
            return BlockReturn.Error;
		}
    }
}
