/*
 * EnDisableComponent sets enabled only on Behaviour components and returns false for any other
 * component; isLoadingLevel always returns false.
 */
using UnityEngine;

namespace cyveTra
{
	public static class plyUtil
	{
		public static bool isLoadingLevel
		{
			get { return false; }
		}

		public static bool EnDisableComponent(Component c, bool enable)
		{
			Behaviour b = c as Behaviour;
			if(b == null)
			{
				return false;
			}

			b.enabled = enable;
			return true;
		}
	}
}
