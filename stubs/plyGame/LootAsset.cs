// Stand-in for plyGame's LootAsset (outside library, small working replacement): known loot table names, and a record of the drops asked for.
using System.Collections.Generic;
using UnityEngine;

namespace plyGame
{
	public class LootAsset : ScriptableObject
	{
		static LootAsset instance;

		public List<string> lootTables = new List<string>();
		public List<string> dropped = new List<string>();

		public static LootAsset Instance
		{
			get
			{
				if (instance == null)
				{
					instance = CreateInstance<LootAsset>();
				}
				return instance;
			}
		}

		public bool DropLoot(string loot, Vector3 position, GameObject owner)
		{
			return Drop(loot);
		}

		public bool DropLootToPlayerBag(string loot, GameObject owner)
		{
			return Drop(loot);
		}

		bool Drop(string loot)
		{
			if (!lootTables.Contains(loot))
			{
				return false;
			}
			dropped.Add(loot);
			return true;
		}
	}
}
