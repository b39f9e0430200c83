// Stand-in for plyGame's PlayerManager (outside library, small working replacement): the player character prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace plyGame
{
	public class PlayerManager : ScriptableObject
	{
		static PlayerManager instance;

		public List<PlayerCharacterInfo> playerCharacters = new List<PlayerCharacterInfo>();
		public GameObject defaultPlayerFab;

		public static PlayerManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = CreateInstance<PlayerManager>();
				}
				return instance;
			}
		}
	}
}
