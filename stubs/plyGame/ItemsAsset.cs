// Stand-in for plyGame's ItemsAsset (outside library, small working replacement): the item definitions and the equip slot names.
using System.Collections.Generic;
using cyveTra;
using UnityEngine;

namespace plyGame
{
	public class ItemsAsset : ScriptableObject
	{
		static ItemsAsset instance;

		public List<Item> items = new List<Item>();
		public List<string> equipSlots = new List<string>();

		public static ItemsAsset Instance
		{
			get
			{
				if (instance == null)
				{
					instance = CreateInstance<ItemsAsset>();
				}
				return instance;
			}
		}

		public Item GetDefinition(UniqueID prefabId)
		{
			return items.Find(i => i.prefabId == prefabId);
		}
	}
}
