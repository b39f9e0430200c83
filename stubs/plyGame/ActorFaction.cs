// Stand-in for plyGame's ActorFaction (outside library, small working replacement): a named faction with its own variables.
using System;
using System.Collections.Generic;

namespace plyGame
{
	[Serializable]
	public class ActorFaction
	{
		public string id = "";
		public BasicDefinition def = new BasicDefinition();
		public Dictionary<string, object> vars = new Dictionary<string, object>();

		public object GetFactionVarValue(string name, ActorFaction faction)
		{
			object value;
			vars.TryGetValue(name, out value);
			return value;
		}
	}
}
