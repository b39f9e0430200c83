/*
 * Awake links the block chain of every event to this blox and collects each block, then calls
 * Created on all of them before calling Initialise on any. Start, Update and OnGUI run the events
 * that have no handler and whose uniqueIdent matches the message. OnEnable and OnDisable hand the
 * events that name a handler over to plyEventHandler components. Local variables and named lists
 * are kept by name in dictionaries. The variables can be turned into text and read back with
 * EncodeLocalVariables and DecodeLocalVariables.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace brimeNix
{
	// The component that holds and runs the events, local variables and named lists of a GameObject.
	public class plyBlox : MonoBehaviour
	{
		/// <summary>
		/// The order of this list is the order in which RunOwnEvents and RunEvent run the events.
		/// </summary>
		public List<plyEvent> events = new List<plyEvent>();

		/// <summary>
		/// Unity does not serialize dictionaries, so both of these start empty on each load and are
		/// filled only by blocks or DecodeLocalVariables.
		/// </summary>
		Dictionary<string, plyVar> localVars = new Dictionary<string, plyVar>();
		Dictionary<string, List<object>> lists = new Dictionary<string, List<object>>();

		// Set when a block that stops all on error failed: the blox runs no more events.
		[NonSerialized] internal bool halted;

		/// <summary>
		/// Every blox gets the same shared instance, and the first access creates its GameObject.
		/// </summary>
		public plyBloxGlobal BloxGlobal
		{
			get { return plyBloxGlobal.Instance; }
		}

		void Awake()
		{
			// This list gathers the blocks in wiring order, including the blocks held in fields
			// and the children. Because Created runs on every block before any Initialise,
			// Initialise can rely on all the links and on Created having finished.
			List<plyBlock> all = new List<plyBlock>();
			for (int i = 0; i < events.Count; i++)
			{
				// plyEvent.Run returns early while owningBlox is null, so this assignment is what
				// makes the event able to run.
				events[i].owningBlox = this;
				plyBlock.WireChain(events[i].blocks, this, events[i], null, all);
			}
			for (int i = 0; i < all.Count; i++) all[i].Created();
			for (int i = 0; i < all.Count; i++) all[i].Initialise();
		}

		void OnEnable()
		{
			HandEvents(true);
		}

		void OnDisable()
		{
			HandEvents(false);
		}

		void Start()
		{
			RunOwnEvents("Start");
		}

		void Update()
		{
			RunOwnEvents("Update");
		}

		void OnGUI()
		{
			RunOwnEvents("OnGUI");
		}

		/// <summary>
		/// Events with a handler are skipped because their component runs them. Several events with
		/// the same ident all run, in list order, with no temp-variable arguments.
		/// </summary>
		void RunOwnEvents(string ident)
		{
			for (int i = 0; i < events.Count; i++)
			{
				if (string.IsNullOrEmpty(events[i].handler) && events[i].uniqueIdent == ident) events[i].Run(null);
			}
		}

		// Runs the events of that name, with the arguments as their temp variables.
		public void RunEvent(string eventName, params plyEventArg[] args)
		{
			for (int i = 0; i < events.Count; i++)
			{
				// Every event with this name runs, while GetEvent returns only the first one.
				if (events[i].name == eventName) events[i].Run(args);
			}
		}

		// Gives each handler component (added when missing) the events that name it, or none when disabled.
		void HandEvents(bool enable)
		{
			// The done list makes sure each handler component gets StateChanged and CheckEvents
			// only once. Example: events A and B name h1 and C names h2. At A, h1 receives A and
			// B; at B, h1 is already in done and is skipped; at C, h2 receives C.
			List<plyEventHandler> done = new List<plyEventHandler>();
			for (int i = 0; i < events.Count; i++)
			{
				if (string.IsNullOrEmpty(events[i].handler)) continue;
				Type t = HandlerType(events[i].handler);
				if (t == null)
				{
					Debug.LogError("[" + name + "] The event handler type was not found: " + events[i].handler, gameObject);
					continue;
				}
				plyEventHandler h = gameObject.GetComponent(t) as plyEventHandler;
				// When disabling, a missing handler is not added, so h stays null and the event is
				// skipped.
				if (h == null && enable) h = gameObject.AddComponent(t) as plyEventHandler;
				if (h == null || done.Contains(h)) continue;
				done.Add(h);
				h.StateChanged();
				// Because enable is part of the loop condition, disabling adds no events, and
				// CheckEvents then runs on an empty set.
				for (int j = 0; enable && j < events.Count; j++)
				{
					if (events[j].handler == events[i].handler) h.AddEvent(events[j]);
				}
				h.CheckEvents();
			}
		}

		/// <summary>
		/// Assembly.GetType needs the full name, including its namespace. A type that is found but
		/// does not derive from plyEventHandler is passed over, and the search continues in the
		/// next assembly.
		/// </summary>
		static Type HandlerType(string typeName)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(typeName);
				if (t != null && typeof(plyEventHandler).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		public plyEvent GetEvent(string eventName)
		{
			for (int i = 0; i < events.Count; i++)
			{
				if (events[i].name == eventName) return events[i];
			}
			return null;
		}

		#region Local variables

		public plyVar GetLocalVariable(string varName)
		{
			// A null name finds nothing and gives null.
			return plyVar.Find(localVars, varName);
		}

		public object GetLocalVarValue(string varName)
		{
			plyVar v = plyVar.Find(localVars, varName);
			return v == null ? null : v.GetValue();
		}

		public bool LocalVariableDefined(string varName)
		{
			return plyVar.Find(localVars, varName) != null;
		}

		// persist applies only to a new variable: it then partakes in Encode/DecodeLocalVariables.
		public plyVar SetLocalVarValue(string varName, object value, bool persist = false)
		{
			// An existing variable keeps its persist flag and is retyped from the new value.
			return plyVar.Set(localVars, varName, value, persist);
		}

		// Text of the persisted variables (all when all is set) of the types that can be encoded.
		public string EncodeLocalVariables(bool all)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, plyVar> kv in localVars)
			{
				// Object types encode to null, so they are left out even when all is set.
				string s = kv.Value.Encode();
				if (s != null && (all || kv.Value.persist)) parts.Add(kv.Key + "\u001F" + (int)kv.Value.type + "\u001F" + s);
			}
			return string.Join("\u001E", parts.ToArray());
		}

		public void DecodeLocalVariables(string data)
		{
			if (string.IsNullOrEmpty(data)) return;
			foreach (string part in data.Split('\u001E'))
			{
				string[] p = part.Split('\u001F');
				// A record that does not split into exactly three parts is skipped.
				if (p.Length != 3) continue;
				// A missing variable is created with persist set, so it is encoded again next
				// time. It starts as a null SystemObject until Decode retypes it.
				plyVar v = plyVar.Find(localVars, p[0]) ?? SetLocalVarValue(p[0], null, true);
				// A type field that is not a whole number makes int.Parse throw.
				v.Decode((VariableType)int.Parse(p[1], CultureInfo.InvariantCulture), p[2]);
			}
		}

		#endregion
		#region Lists

		// An existing list of that name is kept and returned.
		public List<object> CreateList(string listName)
		{
			List<object> l = GetList(listName);
			if (l == null)
			{
				l = new List<object>();
				// GetList gives null for a null name, so a null name reaches Dictionary.Add and
				// throws ArgumentNullException.
				lists.Add(listName, l);
			}
			return l;
		}

		public List<object> GetList(string listName)
		{
			List<object> l = null;
			if (listName != null) lists.TryGetValue(listName, out l);
			return l;
		}

		public bool AddToList(string listName, object value)
		{
			List<object> l = GetList(listName);
			// This does not create the list: CreateList has to be called first, or the method
			// returns false.
			if (l == null) return false;
			l.Add(value);
			return true;
		}

		public void ClearList(string listName)
		{
			List<object> l = GetList(listName);
			if (l != null) l.Clear();
		}

		public bool GetFromList(string listName, int index, out object value)
		{
			value = null;
			List<object> l = GetList(listName);
			// An index outside 0..Count-1 gives false with value null.
			if (l == null || index < 0 || index >= l.Count) return false;
			value = l[index];
			return true;
		}

		public int ListLength(string listName)
		{
			List<object> l = GetList(listName);
			// -1 tells a missing list apart from an empty one, which gives 0.
			return l == null ? -1 : l.Count;
		}

		public void RemoveFromListAt(string listName, int index)
		{
			List<object> l = GetList(listName);
			// An index out of range is ignored.
			if (l != null && index >= 0 && index < l.Count) l.RemoveAt(index);
		}

		public void RemoveFromList(string listName, object value)
		{
			List<object> l = GetList(listName);
			// Only the first item equal to value is removed.
			if (l != null) l.Remove(value);
		}

		// Makes the list dstName of dst (created when missing) a copy of this blox's list srcName.
		public void CopyList(string srcName, string dstName, plyBlox dst)
		{
			List<object> src = GetList(srcName);
			if (src != null) dst.CopyFromList(src, dstName);
		}

		public void CopyFromList(List<object> src, string listName)
		{
			// The items are copied before Clear, so copying a list onto itself (the same blox and
			// name) keeps them; without the copy, Clear would also empty src. The items themselves
			// are shared references, not copies.
			List<object> items = new List<object>(src);
			List<object> l = CreateList(listName);
			l.Clear();
			l.AddRange(items);
		}

		#endregion
	}
}
