// Stand-in for DiaQ's dialogue node (outside library, small working replacement): shows a text, waits for the chosen response and follows that response's out-link.
using System;
using cyveTra;

namespace DiaQ
{
	public class DiaQNode_Dlg : plyNode
	{
		public string dialogueText = "";
		public string[] responses = new string[0];

		[NonSerialized]
		private int chosen = -1;

		public override string PrettyName()
		{
			return "Dialogue";
		}

		public override int Enter()
		{
			chosen = -1;
			return (int)ReturnCode.WaitingForData;
		}

		public override int Update()
		{
			return chosen >= 0 ? chosen : (int)ReturnCode.WaitingForData;
		}

		// The data is the index of the chosen response.
		public override void ReceiveData(object data)
		{
			chosen = Convert.ToInt32(data);
		}

		// This stand-in's texts hold no tags, so parsing leaves them as they are.
		public string ParsedDialogueText(bool parse)
		{
			return dialogueText;
		}

		public string ParsedResponseText(int index)
		{
			return responses[index];
		}
	}
}
