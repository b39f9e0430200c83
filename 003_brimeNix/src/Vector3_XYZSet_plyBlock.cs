/*
 * Writes one float into the X, Y or Z component of a Vector3 or Vector2 variable, as an action
 * block. Run resolves the variable and copies its vector into a Vector3. It then replaces the
 * chosen axis with the evaluated float and passes the whole Vector3 back through SetValue.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector3", "Set XYZ", BlockType.Action, Order = 20, Description = "Set the X, Y, or Z value of a Vector 3.")]
	public class Vector3_XYZSet_plyBlock : Float_Value
	{
		[plyBlockField("Set", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public plyAxisV3 axis;

		[plyBlockField("=", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value - Float", Description = "")]
		public Float_Value val;

		[plyBlockField("in", SubName = "Target - Variable", ShowName = true, ShowValue = true, Description = "The variable must be of a Vector3 or Vector2 type.")]
		public plyVar_Value target;

		public override void Created()
		{
			// The axis is a plain enum setting, so only the variable and the value input need
			// checking.
			blockIsValid = target != null && val != null;

			if (!blockIsValid)
			{
				Log(LogType.Error, "All fields should be set.");
			}
		}

		public override BlockReturn Run(BlockReturn param)
		{
			var v = target.RunAndGetVariable();

			if (v == null)
			{
				// A missing variable also clears blockIsValid, the same flag Created sets.
				blockIsValid = false;
				Log(LogType.Error, "The target (variable) does not exist.");
				return BlockReturn.Error;
			}

			// Variables of any other type start from the zero vector.
			Vector3 tmp = Vector3.zero;

			if (v.type == VariableType.Vector3)
			{
				tmp = v.vect3Value;
			}
			else if (v.type == VariableType.Vector2)
			{
				// A Vector2 widens with z = 0, so setting X to 9 on (1, 2) builds (9, 2, 0).
				tmp = v.vect2Value;
			}

			float val = this.val.RunAndGetFloat();

			if (axis == plyAxisV3.X)
			{
				tmp.x = val;
			}
			else if (axis == plyAxisV3.Y)
			{
				tmp.y = val;
			}
			else if (axis == plyAxisV3.Z)
			{
				tmp.z = val;
			}

			// Unlike the Vector2 block, this one writes the Vector3 back for either type. What a
			// Vector2 variable keeps of it depends on SetValue.
			v.SetValue(tmp);
			
			return BlockReturn.OK;
		}

	}
}
