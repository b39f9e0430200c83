// Stand-in for plyGame's player character entry (outside library, small working replacement): a selectable character prefab and its art.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace plyGame
{
	[Serializable]
	public class PlayerCharacterInfo
	{
		public GameObject characterPrefab;
		public List<GameObject> artPrefabs = new List<GameObject>();
	}
}
