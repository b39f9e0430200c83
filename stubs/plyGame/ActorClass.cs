// Stand-in for plyGame's ActorClass (outside library, small working replacement): an actor's attributes, level and XP table.
using System;
using System.Collections.Generic;
using cyveTra;

namespace plyGame
{
	[Serializable]
	public class ActorClass
	{
		public ActorAttribute HP = new ActorAttribute();
		public ActorAttribute XP = new ActorAttribute();
		public List<ActorAttribute> attributes = new List<ActorAttribute>();
		public int currLevel = 1;
		public int xpPerLevel = 100;

		public ActorAttribute GetAttribute(UniqueID id)
		{
			if (HP.id == id)
			{
				return HP;
			}
			if (XP.id == id)
			{
				return XP;
			}
			return attributes.Find(a => a.id == id);
		}

		public int LevelToXP(int level)
		{
			return level * xpPerLevel;
		}
	}
}
