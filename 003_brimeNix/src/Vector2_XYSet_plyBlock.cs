/*
 * Writes one float into the X or Y component of a Vector2 or Vector3 variable, as an action rather
 * than a value. Run resolves the target variable and copies its current vector into a Vector2. It
 * then replaces the chosen axis with the evaluated float and writes the result back, rebuilding a
 * Vector3 so that its z survives.
 */
using brimeNix;
using UnityEngine;

namespace brimeNix
{
	[plyBlock("Math", "Vector2", "Set XY", BlockType.Action, Order = 21, ReturnValueType = typeof(Float_Value),
		Description = "Set the X or Y value of a Vector2.")]
	public class Vector2_XYSet_plyBlock : Float_Value
	{
		[plyBlockField("Set", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public plyAxisV2 axis;

		[plyBlockField("=", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value - Float", Description = "")]
		public Float_Value val;

		[plyBlockField("in", SubName = "Target - Variable", ShowName = true, ShowValue = true, Description = "The variable must be of a Vector2 or Vector3 type.")]
		public plyVar_Value target;

		public override void Created()
		{
			// The axis is an enum with its own setting, so only the target and value inputs are
			// checked.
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
				// A missing variable also clears blockIsValid, the same flag Created sets, rather
				// than only failing this run.
				blockIsValid = false;
				Log(LogType.Error, "The target (variable) does not exist.");
				return BlockReturn.Error;
			}

			// Any variable type other than Vector2 or Vector3 starts from zero here.
			Vector2 tmp = Vector2.zero;

			if (v.type == VariableType.Vector2)
			{
				tmp = v.vect2Value;
			}
			else if (v.type == VariableType.Vector3)
			{
				// Converting the Vector3 to a Vector2 drops z, which is restored when writing back
				// below.
				tmp = v.vect3Value;
			}

			// The float is evaluated after the target is read, so a value block that reads the
			// same variable still sees its unchanged contents.
			float val = this.val.RunAndGetFloat();

			if (axis == plyAxisV2.X)
			{
				tmp.x = val;
			}
			else if (axis == plyAxisV2.Y)
			{
				tmp.y = val;
			}

			if (v.type == VariableType.Vector3)
			{
				// The original z is read again from the variable, so setting Y to 7 in (1, 2, 3)
				// writes (1, 7, 3).
				v.SetValue(new Vector3(tmp.x, tmp.y, v.vect3Value.z));
			}
			else
			{
				v.SetValue(tmp);
			}
			
			return BlockReturn.OK;
		}
	}
}
