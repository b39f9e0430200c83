// Stand-in for plyGame's Skill (outside library, small working replacement): a skill's shown name and how long it takes to execute.
using System;

namespace plyGame
{
	[Serializable]
	public class Skill
	{
		public BasicDefinition def = new BasicDefinition();
		public float executionTimeout;
	}
}
