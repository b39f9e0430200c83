using System;
using System.Collections.Generic;

namespace brimeNix
{
	// An event of a plyBlox: a chain of blocks and its temp variables.
	// uniqueIdent names the kind of event: "Start", "Update" and "OnGUI" run from the blox's own
	// messages, events with a handler (the name of a plyEventHandler type) run from that component,
	// and any other event runs when asked for by name (plyBlox.RunEvent).
	[Serializable]
	public class plyEvent
	{
		public string name;
		public string uniqueIdent;
		public string handler;
		public List<plyBlock> blocks = new List<plyBlock>();

		[NonSerialized] public object returnValue;
		[NonSerialized] internal plyBlox owningBlox;
		[NonSerialized] internal bool halted;
		[NonSerialized] Dictionary<string, plyVar> tempVars = new Dictionary<string, plyVar>();

		public plyVar GetTempVariable(string name)
		{
			return plyVar.Find(tempVars, name);
		}

		public object GetTempVarValue(string name)
		{
			plyVar v = plyVar.Find(tempVars, name);
			return v == null ? null : v.GetValue();
		}

		public plyVar SetTempVarValue(string name, object value)
		{
			return plyVar.Set(tempVars, name, value, false);
		}

		public bool TempVariableDefined(string name)
		{
			return plyVar.Find(tempVars, name) != null;
		}

		internal void Run(plyEventArg[] args)
		{
			if (owningBlox == null || owningBlox.halted) return;
			if (args != null)
			{
				for (int i = 0; i < args.Length; i++) SetTempVarValue(args[i].name, args[i].value);
			}
			halted = false;
			plyBlock.RunChain(blocks, this);
		}
	}
}
