// Stand-in for plyGame's ActorFactionManager (outside library, small working replacement): the factions of the game, found by id.
using System.Collections.Generic;
using UnityEngine;

namespace plyGame
{
	public class ActorFactionManager : ScriptableObject
	{
		static ActorFactionManager instance;

		public List<ActorFaction> factions = new List<ActorFaction>();

		public static ActorFactionManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = CreateInstance<ActorFactionManager>();
				}
				return instance;
			}
		}

		public ActorFaction GetRuntimeByIdent(string ident, plyGameObjectIdentifyingType identType)
		{
			return factions.Find(f => f.id == ident);
		}
	}
}
