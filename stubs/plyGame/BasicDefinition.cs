// Stand-in for plyGame's definition data (outside library, small working replacement): the name shown to players.
using System;

namespace plyGame
{
	[Serializable]
	public class BasicDefinition
	{
		public string screenName = "";
	}
}
