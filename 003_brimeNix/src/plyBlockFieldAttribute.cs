using System;

namespace brimeNix
{
	// Marks a block field that is set in the editor; fields holding blocks are wired at runtime.
	[AttributeUsage(AttributeTargets.Field)]
	public class plyBlockFieldAttribute : Attribute
	{
		public bool ShowName;
		public bool ShowValue;
		public string SubName;
		public string EmptyValueName;
		public Type DefaultObject;
		public string Description;
		public string ShowAfterField;
		public string ShowIcon;
		public string CustomValueStyle;
		public Type BasicTypeHint;

		public plyBlockFieldAttribute(string label)
		{
		}
	}
}
