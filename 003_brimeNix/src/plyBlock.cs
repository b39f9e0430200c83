using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace brimeNix
{
	// Base of every block. A plyBlox wires its blocks on Awake, then calls Created and Initialise.
	public class plyBlock : ScriptableObject
	{
		public bool blockIsValid = true;
		public bool stopAllOnError = true;

		// The chain that a container block runs through RunChildren.
		public List<plyBlock> children = new List<plyBlock>();

		[NonSerialized] public plyBlox owningBlox;
		[NonSerialized] public plyEvent owningEvent;
		[NonSerialized] public plyBlock prev;
		[NonSerialized] public plyBlock next;
		[NonSerialized] public plyBlock owner;

		public virtual void Created()
		{
		}

		public virtual void Initialise()
		{
		}

		public virtual BlockReturn Run(BlockReturn param)
		{
			return BlockReturn.OK;
		}

		public BlockReturn RunChildren()
		{
			return RunChain(children, owningEvent);
		}

		public void Log(LogType logType, string message)
		{
			string text = "[" + (owningBlox == null ? "-" : owningBlox.name) + "] [" + (owningEvent == null ? "-" : owningEvent.name) + "] [" + GetType().Name + "] " + message;
			UnityEngine.Object context = owningBlox == null ? null : owningBlox.gameObject;
			if (logType == LogType.Log) Debug.Log(text, context);
			else if (logType == LogType.Warning) Debug.LogWarning(text, context);
			else Debug.LogError(text, context);
		}

		internal bool CanRun()
		{
			if (!blockIsValid) Log(LogType.Error, "The block is invalid and was not run.");
			return blockIsValid;
		}

		// Runs a chain: each block gets the previous block's return. It ends on Error, Exit or Break;
		// Error and Exit also stop the event, and Error the blox when the block says so.
		internal static BlockReturn RunChain(List<plyBlock> chain, plyEvent ev)
		{
			BlockReturn ret = BlockReturn.OK;
			for (int i = 0; i < chain.Count; i++)
			{
				plyBlock b = chain[i];
				if (b == null || !b.CanRun()) continue;
				ret = b.Run(ret);
				if (ret == BlockReturn.Error)
				{
					// A container passing up its child's Error leaves the choice to the failing block.
					if (!ev.halted && b.stopAllOnError && b.owningBlox != null) b.owningBlox.halted = true;
					ev.halted = true;
					return ret;
				}
				if (ret == BlockReturn.Exit)
				{
					ev.halted = true;
					return ret;
				}
				if (ret == BlockReturn.Break) return ret;
				if (ev.halted) return BlockReturn.Exit;
			}
			return BlockReturn.OK;
		}

		internal static void WireChain(List<plyBlock> chain, plyBlox blox, plyEvent ev, plyBlock owner, List<plyBlock> all)
		{
			for (int i = 0; i < chain.Count; i++)
			{
				if (chain[i] == null) continue;
				chain[i].Wire(blox, ev, owner, i > 0 ? chain[i - 1] : null, i < chain.Count - 1 ? chain[i + 1] : null, all);
			}
		}

		// Sets the links of this block, of the blocks in its [plyBlockField] fields and of its children.
		void Wire(plyBlox blox, plyEvent ev, plyBlock owner, plyBlock prev, plyBlock next, List<plyBlock> all)
		{
			owningBlox = blox;
			owningEvent = ev;
			this.owner = owner;
			this.prev = prev;
			this.next = next;
			all.Add(this);
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!typeof(plyBlock).IsAssignableFrom(f.FieldType) || !f.IsDefined(typeof(plyBlockFieldAttribute), true)) continue;
				plyBlock b = f.GetValue(this) as plyBlock;
				if (b != null) b.Wire(blox, ev, this, null, null, all);
			}
			if (children != null) WireChain(children, blox, ev, this, all);
		}
	}
}
