// Stand-in for plyGame's GameGlobal (outside library, small working replacement): the game's registered assets and the shared blox global variables.
using System.Collections.Generic;
using brimeNix;
using UnityEngine;

namespace plyGame
{
	public class GameGlobal : ScriptableObject
	{
		static GameGlobal instance;

		public List<ScriptableObject> assets = new List<ScriptableObject>();

		public static GameGlobal Instance
		{
			get
			{
				if (instance == null)
				{
					instance = CreateInstance<GameGlobal>();
				}
				return instance;
			}
		}

		public static plyBloxGlobal BloxGlobal
		{
			get { return plyBloxGlobal.Instance; }
		}

		public ScriptableObject GetAsset<T>() where T : ScriptableObject
		{
			return assets.Find(a => a is T);
		}
	}
}
