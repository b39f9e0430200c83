// Stand-in for plyGame's transform helper (outside library, small working replacement): finds a tagged object below a transform.
using UnityEngine;

namespace plyGame
{
	public static class TransformExtensions
	{
		// Depth first: each child, then its own children.
		public static Transform GetFirstChildWithTag(this Transform t, string tag)
		{
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (child.tag == tag)
				{
					return child;
				}
				Transform found = child.GetFirstChildWithTag(tag);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
