/*
 * A serializable holder for one language name, empty by default.
 */
using System;

namespace cyveTra
{
	[Serializable]
	public class LangNameData
	{
		public string name = "";
	}
}
