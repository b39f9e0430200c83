/*
 * plyBlox blocks that expose DiaQ dialogue state to visual scripts: the active graph and node,
 * plus the text, response count and response text of a dialogue node that is waiting for data.
 * Each block marks itself valid in Created. Run writes value and reports Success, or Error for a
 * bad response index. The dialogue blocks read NodeWaitingForData and assign value only when that
 * node is a DiaQNode_Dlg. Otherwise they leave value unchanged.
 */
using UnityEngine;
using brimeNix;
using cyveTra;


namespace DiaQ
{
	/// <summary>
	/// Returns whatever ActiveGraph gives, null included, always with Success.
	/// </summary>
	[plyBlockAttribute("Dialogue and Quest", "DiaQ", "Active Graph",                                      BlockType.ReturnParameter,
	                   Order		= 1,
	                   ShowIcon		= "diaq",
	                   ShowName		= "Active DiaQ Graph",
	                   ReturnValueString	= "SystemObject",
	                   ReturnValueType	= typeof(SystemObject_Value),
	                   Description = "Returns a reference to the active DiaQ Graph. Null if none active.")
	]
	public class DiaQ_ActiveGraph_plyBlock : SystemObject_Value
	{
	    public DiaQ_ActiveGraph_plyBlock()
		{
	    }
	    
	    public override void Created()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run( BlockReturn param )
		{
			value = DiaQEngine.Instance.graphManager.ActiveGraph();
			return BlockReturn.Success;
		}
	}
}


namespace DiaQ
{
	/// <summary>
	/// Follows the same pattern as the graph block but reads ActiveNode instead.
	/// </summary>
	[plyBlockAttribute("Dialogue and Quest", "DiaQ", "Active Node",                                       BlockType.ReturnParameter,
	                   Order		= 1,
	                   ShowIcon		= "diaq",
	                   ShowName		= "Active DiaQ Node",
	                   ReturnValueString	= "SystemObject",
	                   ReturnValueType	= typeof(SystemObject_Value),
	                   Description = "Returns a reference to the active DiaQ Node. Null if no node is active or no graph is running.")
	]
	public class DiaQ_ActiveNode_plyBlock : SystemObject_Value
	{
	    public DiaQ_ActiveNode_plyBlock()
		{
	    }
	    
	    public override void Created()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run( BlockReturn param )
		{
			value = DiaQEngine.Instance.graphManager.ActiveNode();
			return BlockReturn.Success;
		}
	}
}


namespace DiaQ
{
	[plyBlockAttribute("Dialogue and Quest", "DiaQ", "Dialogue Response Count",                                      BlockType.ReturnParameter,
	                   Order		= 1,
	                   ShowIcon		= "diaq",
	                   ShowName		= "DiaQ Dialogue Response Count",
	                   ReturnValueString	= "Integer",
	                   ReturnValueType	= typeof(Int_Value),
	                   Description = "Return how many responses the active Dialogue Node has.")
	]
	public class DiaQ_DlgResCnt_plyBlock : Int_Value
	{
	    public DiaQ_DlgResCnt_plyBlock()
		{
	    }
	    
	    public override void Created()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run( BlockReturn param )
		{
			// A missing or non-dialogue node leaves value as an earlier run set it, still
			// returning Success.
			DiaQNode_Dlg cur = DiaQEngine.Instance.graphManager.NodeWaitingForData() as DiaQNode_Dlg;
			if(cur != null)
			{
				// Counts every entry in responses. With three responses this yields 3, so the
				// valid indexes for the response text block are 0 to 2.
				value = cur.responses.Length;
			}
			
			return BlockReturn.Success;
		}
	}
}


namespace DiaQ
{
	[plyBlockAttribute("Dialogue and Quest", "DiaQ", "Dialogue Response Text",                                       BlockType.ReturnParameter,
	                   Order		= 1,
	                   ShowIcon		= "diaq",
	                   ShowName		= "DiaQ Dialogue Response Text",
	                   ReturnValueString	= "String",
	                   ReturnValueType	= typeof(String_Value),
	                   CustomStyle = "plyBlox_VarYellowDark",
	                   Description = "Get the response text of the active Dialogue Node.")
	]
	public class DiaQ_DlgResTxt_plyBlock : String_Value
	{
		/// <summary>
		/// The index is itself a block that is evaluated on every Run, so it can change between
		/// runs.
		/// </summary>
		[plyBlockFieldAttribute(	"#",
		                         	ShowName	= true,
		              				ShowValue	= true,
		               				DefaultObject	= typeof(Int_Value),
		                         	Description = "The index of response text to get. The responses are counted, starting at zero (0). The 2nd would be 1, the 3rd response 2, etc.")
		]
		public Int_Value idx;
		
	    public DiaQ_DlgResTxt_plyBlock()
		{
	    }
	    
	    public override void Created()
		{
			// Without an index block, this block is flagged invalid at creation and an error is
			// logged.
			blockIsValid = (idx != null);
			if(!blockIsValid)
			{
				base.Log(LogType.Error, "Response index must be set");
			}
		}
		
		public override BlockReturn Run( BlockReturn param )
		{
			DiaQNode_Dlg cur = DiaQEngine.Instance.graphManager.NodeWaitingForData() as DiaQNode_Dlg;
			if(cur != null)
			{
				// idx runs only once a dialogue node is found, so it is not evaluated when there
				// is no node.
				int index = idx.RunAndGetInt();
				// Bounds come from the current node. With three responses, an index of 3 or -1
				// logs an error and returns Error without touching value.
				if(index < 0 || index >= cur.responses.Length)
				{
					base.Log(LogType.Error, "The given response index is not valid for this dialogue node: " + index);
					return BlockReturn.Error;
				}
				
				value = cur.ParsedResponseText(index);
			}
			
			return BlockReturn.Success;
		}
	}
}


namespace DiaQ
{
	[plyBlockAttribute("Dialogue and Quest", "DiaQ", "Dialogue Text",                                      BlockType.ReturnParameter,
	                   Order		= 1,
	                   ShowIcon		= "diaq",
	                   ShowName		= "DiaQ Dialogue Text",
	                   ReturnValueString	= "String",
	                   ReturnValueType	= typeof(String_Value),
	                   Description = "Get the text of the active Dialogue Node.")
	]
	public class DiaQ_DlgText_plyBlock : String_Value
	{
	    public DiaQ_DlgText_plyBlock()
		{
	    }
	    
	    public override void Created()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run( BlockReturn param )
		{
			// As in the response blocks, value is assigned only when a dialogue node is waiting.
			DiaQNode_Dlg cur = DiaQEngine.Instance.graphManager.NodeWaitingForData() as DiaQNode_Dlg;
			if(cur != null)
			{
				value = cur.ParsedDialogueText(true);
			}
			
			return BlockReturn.Success;
		}
	}
}
