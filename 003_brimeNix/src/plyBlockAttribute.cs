/*
 * Class attribute that describes a block; only its public fields keep values, because the
 * constructor stores none of its four arguments.
 */
using System;

namespace brimeNix
{
	[AttributeUsage(AttributeTargets.Class)]
	public class plyBlockAttribute : Attribute
	{
		public int Order;
		public string ShowName;
		public string ShowIcon;
		public string CustomStyle;
		public string ReturnValueString;
		public Type ReturnValueType;
		public string Description;
		public Type[] FollowOnly;

		public plyBlockAttribute(string group, string subGroup, string name, BlockType blockType)
		{
		}
	}
}
