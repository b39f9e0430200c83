/*
 * Turns a stored option kind and number into the GUILayoutOption that GUILayout calls take, using
 * value as a size for the size options.
 */
using System;
using UnityEngine;

namespace brimeNix
{
	// One GUILayout option of a GUI block; for the Expand options value 0 is false.
	[Serializable]
	public class OnGUI_LayoutOption
	{
		public enum OptionType { Width, Height, MinWidth, MaxWidth, MinHeight, MaxHeight, ExpandWidth, ExpandHeight }

		public OptionType type;
		public float value;

		public GUILayoutOption ToGUILayoutOption()
		{
			switch (type)
			{
				case OptionType.Height: return GUILayout.Height(value);
				case OptionType.MinWidth: return GUILayout.MinWidth(value);
				case OptionType.MaxWidth: return GUILayout.MaxWidth(value);
				case OptionType.MinHeight: return GUILayout.MinHeight(value);
				case OptionType.MaxHeight: return GUILayout.MaxHeight(value);
				// Any non-zero value, such as 0.5 or -1, turns expanding on.
				case OptionType.ExpandWidth: return GUILayout.ExpandWidth(value != 0f);
				case OptionType.ExpandHeight: return GUILayout.ExpandHeight(value != 0f);
				// Width and any number outside the enum both reach this branch, so an undefined
				// type gives a Width option.
				default: return GUILayout.Width(value);
			}
		}
	}
}
