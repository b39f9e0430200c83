/*
 * Wraps UnityEngine Vector2 and Vector3 math as visual-script blocks. Each class carries a
 * plyBlock attribute giving its Math category, label and result type, holds its inputs in public
 * fields tagged with plyBlockField, and derives from the value type that matches its result.
 * Created sets blockIsValid from whether every input field is set and logs an error when one is
 * missing; blocks with no inputs mark themselves valid outright. Run evaluates the inputs in field
 * order, passes them to a single Unity static method, property or instance method, stores the
 * result in the inherited value field and returns BlockReturn.OK. Apart from value, no state is
 * carried from one run to the next.
 */
using cyveTra;
using UnityEngine;

namespace brimeNix
{
#region Vector2
// ------------------Vector2
	[plyBlock("Math", "Vector2", "Dot", BlockType.Variable, Order = 21, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the Dot Product as a float between vectors 1 and 2. The dot product is a float value equal to the magnitudes of both vectors multiplied together. This value is then multiplied by the cosine of the calculated angle between vector-1 and vector-2.")]
	public class Vector2_Dot_plyBlock : Float_Value
	{
		/// <summary>
		/// Run evaluates this input first, before b; its vector is the left operand of Vector2.Dot.
		/// </summary>
		[plyBlockField("Dot Product of", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;
		
		/// <summary>
		/// The flag is true only when both inputs are attached. A missing one leaves it false and
		/// logs the same error text that every block here with inputs uses. Run does no null check
		/// of its own.
		/// </summary>
		public override void Created()
		{
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		/// <summary>
		/// Both inputs are fetched again on each call, and nothing from an earlier run is reused.
		/// </summary>
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 v1 = a.RunAndGetVector2();
			Vector2 v2 = b.RunAndGetVector2();
			
			// Vector2.Dot sums the products of matching components, so (1, 2) and (3, 4) give 1*3
			// + 2*4 = 11. Perpendicular inputs give 0, and inputs pointing in opposite directions
			// give a negative result.
			value = Vector2.Dot(v1,v2);
			// The result reaches the caller through the inherited value field, not through the
			// return value. OK only reports that Run finished.
			return BlockReturn.OK;
		}
	}	

	/// <summary>
	/// ReturnValueType names the same type that the class derives from, here and in every other
	/// block in this file. Changing one without the other makes the declared result disagree with
	/// the field that Run actually fills.
	/// </summary>
	[plyBlock("Math", "Vector2", "Lerp", BlockType.Variable, Order = 21, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Interpolates between vector-1 (A) and vector-2 (B) by value 3 (T). T is clamped between 0 and 1. When T = 0 returns A. When t = 1 return B. When T = 0.5 returns the average of A and B.")]
	public class Vector2_Lerp_plyBlock : Vector2_Value
	{
		[plyBlockField("Lerp from", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value A - Vector2", Description = "")]
		public Vector2_Value a;
		[plyBlockField("to", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value B - Vector2", Description = "")]
		public Vector2_Value b;
		/// <summary>
		/// The third input is a float, read through RunAndGetFloat rather than a vector getter.
		/// </summary>
		[plyBlockField("by", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value T - Float", Description = "")]
		public Float_Value c;
		
		public override void Created()
		{
			// All three inputs, including the interpolation factor, must be set for the block to
			// be valid.
			blockIsValid = (a != null && b != null && c != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec1 = a.RunAndGetVector2();
			Vector2 vec2 = b.RunAndGetVector2();
			// t is passed through unchanged.
			float t = c.RunAndGetFloat();
			
			// Vector2.Lerp clamps t to the range 0 to 1, so t = 1.5 acts like 1 and t = -0.2 acts
			// like 0. From (0, 0) to (10, 4) with t = 0.25 the result is (2.5, 1).
			value = Vector2.Lerp(vec1,vec2,t);
			return BlockReturn.OK;
		}
	}	

	/// <summary>
	/// Each Vector2 block uses Order 21 and each Vector3 block uses Order 20; a new block should
	/// take the value of its group.
	/// </summary>
	[plyBlock("Math", "Vector2", "Magnitude", BlockType.Variable, Order = 21, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the length of the vector. The length of the vector is square root of (x*x+y*y+z*z). If you only need to compare magnitudes of some vectors, you can compare squared magnitudes of them using sqrMagnitude (computing squared magnitudes is faster).")]
	public class Vector2_Magnitude_plyBlock : Float_Value
	{
		[plyBlockField("Magnitude of", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value - Vector2", Description = "")]
		public Vector2_Value a;
		
		public override void Created()
		{
			blockIsValid = (a != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec = a.RunAndGetVector2();
			// magnitude is the square root of x*x + y*y, so (3, 4) gives 5 and the zero vector
			// gives 0.
			value = vec.magnitude;
			return BlockReturn.OK;
		}
	}	
	
	[plyBlock("Math", "Vector2", "Max", BlockType.Variable, Order = 21, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns a vector that is made from the largest components of two vectors.")]
	public class Vector2_Max_plyBlock : Vector2_Value
	{
		[plyBlockField("Max of", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;
		
		public override void Created()
		{
			// Both vectors are required; one alone does not produce a result.
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec1 = a.RunAndGetVector2();
			Vector2 vec2 = b.RunAndGetVector2();
			// Vector2.Max picks the larger value for each component independently. (1, 5) and (4,
			// 2) give (4, 5), a vector equal to neither input.
			value = Vector2.Max(vec1,vec2);
			return BlockReturn.OK;
		}
	}	
	
	[plyBlock("Math", "Vector2", "Min", BlockType.Variable, Order = 21, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns a vector that is made from the smallest components of two vectors.")]
	public class Vector2_Min_plyBlock : Vector2_Value
	{
		[plyBlockField("Min of", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;
		
		public override void Created()
		{
			// Same rule as Max: both inputs must be set.
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec1 = a.RunAndGetVector2();
			Vector2 vec2 = b.RunAndGetVector2();
			// Each component is taken on its own, so (1, 5) and (4, 2) give (1, 2). Swapping the
			// inputs does not change the result.
			value = Vector2.Min(vec1,vec2);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector2", "MoveTowards", BlockType.Variable, Order = 21, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Moves a point from vector-1 in a straight line towards the target point (vector-2).")]
	public class Vector2_MoveTowards_plyBlock : Vector2_Value
	{
		[plyBlockField("Move from", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;
		[plyBlockField("towards", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;
		/// <summary>
		/// The step length is a float and not a vector. It limits how far the result may lie from
		/// the start point.
		/// </summary>
		[plyBlockField("by", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value 3 - Float", Description = "")]
		public Float_Value c;
		
		public override void Created()
		{
			blockIsValid = (a != null && b != null && c != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec1 = a.RunAndGetVector2();
			Vector2 vec2 = b.RunAndGetVector2();
			// dist is the largest distance the point may move in this single call.
			float dist = c.RunAndGetFloat();
			
			// From (0, 0) towards (10, 0) with dist 3 the result is (3, 0). With dist 20 it stops
			// at (10, 0) rather than passing the target. A negative dist moves the point away from
			// the target.
			value = Vector2.MoveTowards(vec1,vec2,dist);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector2", "Normalized", BlockType.Variable, Order = 21, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the Normalized vector. When the vector is normalized it maintains its direction but has a length of 1.0f.")]
	public class Vector2_Normalized_plyBlock : Vector2_Value
	{
		[plyBlockField("Normalized", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value - Vector2", Description = "")]
		public Vector2_Value a;
		
		public override void Created()
		{
			blockIsValid = (a != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// vec is a local copy of a struct, so normalizing it below changes only this copy.
			Vector2 vec = a.RunAndGetVector2();
			// (3, 4) becomes (0.6, 0.8). When the length is below Unity's small threshold,
			// including the zero vector, Normalize sets the vector to (0, 0) rather than unit
			// length, so the result is not always of length 1.
			vec.Normalize();
			// The normalized copy is what the block returns, not the input's original value.
			value = vec;
			return BlockReturn.OK;
		}
	}	
	
	[plyBlock("Math", "Vector2", "Scale", BlockType.Variable, Order = 21, ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Multiply vectors 1 and 2 by each underlying component. Example: A.x * B.x; A.y * B.y; A.z * B.z")]
	public class Vector2_Scale_plyBlock : Vector2_Value
	{
		[plyBlockField("Scale", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector2", Description = "")]
		public Vector2_Value a;
		[plyBlockField("by", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector2", Description = "")]
		public Vector2_Value b;
		
		public override void Created()
		{
			// Both the vector and the per-component factors must be set.
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec1 = a.RunAndGetVector2();
			Vector2 vec2 = b.RunAndGetVector2();
			// Vector2.Scale multiplies matching components, so (2, 3) scaled by (4, -1) gives (8,
			// -3). This differs from Dot, which would add those products into one float.
			value = Vector2.Scale(vec1,vec2);
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector2", "sqrMagnitude", BlockType.Variable, Order = 21, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the squared length of this vector. Calculating the squared magnitude instead of using the magnitude block is much faster - the calculation is basically the same only without the slow Sqrt call. If you are using magnitudes simply to compare distances, then you can just as well compare squared magnitudes against the squares of distances since the comparison will give the same result.")]
	public class Vector2_sqrMagnitude_plyBlock : Float_Value
	{
		[plyBlockField("sqrMagnitude of", DefaultObject = typeof(Vector2_Value), ShowName = true, ShowValue = true, SubName = "Value - Vector2", Description = "")]
		public Vector2_Value a;
		
		public override void Created()
		{
			blockIsValid = (a != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector2 vec = a.RunAndGetVector2();
			// sqrMagnitude is x*x + y*y without the square root, so (3, 4) gives 25. To test for a
			// length below 6, compare it against 6*6 = 36.
			value = vec.sqrMagnitude;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector2", "Vector2.right", BlockType.Variable, Order = 21, ShowName = "Vector2.right", ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, Description = "Returns Vector2(1, 0)")
	]
	public class Vector2_V_right_plyBlock : Vector2_Value
	{
		public override void Created()
		{
			// There are no inputs to check, so the block is valid as soon as Created runs and it
			// logs nothing.
			blockIsValid = true;
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Vector2.right is (1, 0). It is assigned anew on each run, so value is reset even if
			// something else changed it in between.
			value = Vector2.right;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector2", "Vector2.up", BlockType.Variable, Order = 21, ShowName = "Vector2.up", ReturnValueString = "Return - Vector2", ReturnValueType = typeof(Vector2_Value)
	, Description = "Returns Vector2(0, 1)")
	]
	public class Vector2_V_up_plyBlock : Vector2_Value
	{
		public override void Created()
		{
			// Like the other constant blocks, it has no inputs and needs no validation.
			blockIsValid = true;
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Vector2.up is (0, 1).
			value = Vector2.up;
			return BlockReturn.OK;
		}
	}
#endregion


#region Vector3
// -------------------- Vector3
	[plyBlock("Math", "Vector3", "sqrMagnitude", BlockType.Variable, Order = 20, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the squared length of the vector. Calculating the squared magnitude instead of using the magnitude block is much faster - the calculation is basically the same only without the slow Sqrt call. If you are using magnitudes simply to compare distances, then you can just as well compare squared magnitudes against the squares of distances since the comparison will give the same result.")]
	public class Vector3_sqrMagnitude_plyBlock : Float_Value
	{
		[plyBlockField("sqrMagnitude of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value - Vector3", Description = "")]
		public Vector3_Value a;
		
		public override void Created()
		{
			// Only the single vector input has to be set.
			blockIsValid = (a != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec = a.RunAndGetVector3();
			// (1, 2, 2) gives 1 + 4 + 4 = 9. Comparing this against a squared distance gives the
			// same ordering as comparing lengths.
			value = vec.sqrMagnitude;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Magnitude", BlockType.Variable, Order = 20, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the length of the vector. The length of the vector is square root of (x*x+y*y+z*z). If you only need to compare magnitudes of some vectors, you can compare squared magnitudes of them using sqrMagnitude (computing squared magnitudes is faster).")]
	public class Vector3_Magnitude_plyBlock : Float_Value
	{
		[plyBlockField("Magnitude of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value - Vector3", Description = "")]
		public Vector3_Value a;
		
		public override void Created()
		{
			blockIsValid = (a != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec = a.RunAndGetVector3();
			// (1, 2, 2) gives 3, the square root of 9.
			value = vec.magnitude;
			return BlockReturn.OK;
		}
	}	
	
	[plyBlock("Math", "Vector3", "Vector3.up", BlockType.Variable, Order = 20, ShowName = "Vector3.up", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, Description = "Returns Vector3(0, 1, 0)")]
	public class Vector3_V_up_plyBlock : Vector3_Value
	{
		public override void Created()
		{
			blockIsValid = true;
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Vector3.up is (0, 1, 0).
			value = Vector3.up;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Vector3.right", BlockType.Variable, Order = 20, ShowName = "Vector3.right", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, Description = "Returns Vector3(1, 0, 0)")]
	public class Vector3_V_right_plyBlock : Vector3_Value
	{
		public override void Created()
		{
			blockIsValid = true;
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Vector3.right is (1, 0, 0).
			value = Vector3.right;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Vector3.left", BlockType.Variable, Order = 20, ShowName = "Vector3.left", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, Description = "Returns Vector3(-1, 0, 0)")]
	public class Vector3_V_left_plyBlock : Vector3_Value
	{
		public override void Created()
		{
			blockIsValid = true;
		}		

		public override BlockReturn Run(BlockReturn param)
		{
			// Vector3.left is (-1, 0, 0), the negation of Vector3.right.
			value = Vector3.left;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Vector3.forward", BlockType.Variable, Order = 20, ShowName = "Vector3.forward", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, Description = "Returns Vector3(0, 0, 1)")]
	public class Vector3_V_forward_plyBlock : Vector3_Value
	{
		public override void Created()
		{
			blockIsValid = true;
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Vector3.forward is (0, 0, 1), so forward in Unity is the positive z axis.
			value = Vector3.forward;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Vector3.down", BlockType.Variable, Order = 20, ShowName = "Vector3.down", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, Description = "Returns Vector3(0, -1, 0)")]
	public class Vector3_V_down_plyBlock : Vector3_Value
	{
		public override void Created()
		{
			blockIsValid = true;
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Vector3.down is (0, -1, 0).
			value = Vector3.down;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Vector3.back", BlockType.Variable, Order = 20, ShowName = "Vector3.back", ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, Description = "Returns Vector3(0, 0, -1)")]
	public class Vector3_V_back_plyBlock : Vector3_Value
	{
		public override void Created()
		{
			blockIsValid = true;
		}		

		public override BlockReturn Run(BlockReturn param)
		{
			// Vector3.back is (0, 0, -1), the negation of Vector3.forward.
			value = Vector3.back;
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Angle", BlockType.Variable, Order = 20, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the angle in degrees between vector-1 (A) and vector-2 (B). The angle returned is always the acute angle between the two vectors (ie, the smaller of the two possible angles between them and never greater than 180 degrees)")]
	public class Vector3_Angle_plyBlock : Float_Value
	{
		[plyBlockField("Angle between", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		
		public override void Created()
		{
			// Both direction vectors are required.
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// Vector3.Angle returns degrees from 0 to 180, whatever the input order and whatever
			// the input lengths. (1, 0, 0) and (0, 1, 0) give 90, and (1, 0, 0) and (-1, 0, 0)
			// give 180. If either input is zero or nearly zero, Unity returns 0.
			value = Vector3.Angle(vec1,vec2);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector3", "ClampMagnitude", BlockType.Variable, Order = 20, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Return a copy of vector-1 with its magnitude clamped to max length.")]
	public class Vector3_ClampMagnitude_plyBlock : Vector3_Value
	{
		[plyBlockField("Clamp Magnitude of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		/// <summary>
		/// Unlike b in the other two-input blocks, this b is a float and is read with
		/// RunAndGetFloat.
		/// </summary>
		[plyBlockField("to max length", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Max - Float", Description = "")]
		public Float_Value b;
		
		public override void Created()
		{
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			// The vector is read before the limit, in field order.
			Vector3 vec = a.RunAndGetVector3();
			float max = b.RunAndGetFloat();
			// ClampMagnitude compares the length against max. (3, 4, 0) with max 2 has length 5,
			// which is above 2, so it becomes (1.2, 1.6, 0). With max 10 the vector is returned
			// unchanged, so vectors are only shortened and never lengthened.
			value = Vector3.ClampMagnitude(vec, max);
			return BlockReturn.OK;
		}
	}

	[plyBlock("Math", "Vector3", "Cross", BlockType.Variable, Order = 20, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "The cross product of two vectors results in a third vector which is perpendicular to the two input vectors.")]
	public class Vector3_Cross_plyBlock : Vector3_Value
	{
		[plyBlockField("Cross Product of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		
		public override void Created()
		{
			// Both operands are required, and their order matters for the result.
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// Order matters: Cross(a, b) is the negation of Cross(b, a). (1, 0, 0) crossed with
			// (0, 1, 0) gives (0, 0, 1), while parallel inputs give the zero vector. The length of
			// the result is |a| times |b| times the sine of the angle between them.
			value = Vector3.Cross(vec1,vec2);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector3", "Distance", BlockType.Variable, Order = 20, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the distance as a float between vectors 1 and 2.")]
	public class Vector3_Distance_plyBlock : Float_Value
	{
		[plyBlockField("Distance between", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		
		public override void Created()
		{
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// The distance equals the magnitude of vec1 minus vec2, so it does not depend on input
			// order. (0, 0, 0) and (1, 2, 2) give 3.
			value = Vector3.Distance(vec1,vec2);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector3", "Dot", BlockType.Variable, Order = 20, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns the Dot Product as a float between two vectors. The dot product is a float value equal to the magnitudes of both vectors multiplied together. This value is then multiplied by the cosine of the calculated angle between vector-1 and vector-2.")]
	public class Vector3_Dot_plyBlock : Float_Value
	{
		[plyBlockField("Dot Product of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		
		public override void Created()
		{
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// Vector3.Dot sums the products of matching components: (1, 2, 2) and (2, 0, 1) give 2
			// + 0 + 2 = 4. For two unit vectors the result is the cosine of the angle between
			// them.
			value = Vector3.Dot(vec1,vec2);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector3", "Lerp", BlockType.Variable, Order = 20, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Interpolates between vector-1 (A) and vector-2 (B) by value-3 (T). T is clamped between 0 and 1. When T = 0 returns A. When t = 1 return B. When T = 0.5 returns the average of A and B. The difference between this and Slerp is that the vectors are treated as points rather than directions in space.")]
	public class Vector3_Lerp_plyBlock : Vector3_Value
	{
		[plyBlockField("Lerp from", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value A - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("to", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value B - Vector3", Description = "")]
		public Vector3_Value b;
		[plyBlockField("by", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value T - Float", Description = "")]
		public Float_Value c;
		
		public override void Created()
		{
			// The interpolation factor is required along with both end points.
			blockIsValid = (a != null && b != null && c != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// t is not range-checked here; Vector3.Lerp does the clamping.
			float t = c.RunAndGetFloat();
			
			// With t clamped to 0 through 1, (0, 0, 0) to (10, 0, -4) with t = 0.5 gives (5, 0,
			// -2), and t = 2 gives (10, 0, -4).
			value = Vector3.Lerp(vec1,vec2,t);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector3", "Max", BlockType.Variable, Order = 20, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns a vector that is made from the largest components of two vectors.")]
	public class Vector3_Max_plyBlock : Vector3_Value
	{
		[plyBlockField("Max of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		
		public override void Created()
		{
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// The largest value is taken per axis, so (1, 5, -2) and (4, 2, -3) give (4, 5, -2).
			value = Vector3.Max(vec1,vec2);
			return BlockReturn.OK;
		}
	}	
	
	[plyBlock("Math", "Vector3", "Min", BlockType.Variable, Order = 20, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Returns a vector that is made from the smallest components of two vectors.")]
	public class Vector3_Min_plyBlock : Vector3_Value
	{
		[plyBlockField("Min of", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("and", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		
		public override void Created()
		{
			blockIsValid = (a != null && b != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// The smallest value is taken per axis, so (1, 5, -2) and (4, 2, -3) give (1, 2, -3).
			value = Vector3.Min(vec1,vec2);
			return BlockReturn.OK;
		}
	}	

	[plyBlock("Math", "Vector3", "MoveTowards", BlockType.Variable, Order = 20, ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value)
	, CustomStyle = "plyBlox_VarYellowDark", Description = "Moves a point from vector-1 in a straight line towards the target point (vector-2).")]
	public class Vector3_MoveTowards_plyBlock : Vector3_Value
	{
		[plyBlockField("Move from", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 1 - Vector3", Description = "")]
		public Vector3_Value a;
		[plyBlockField("towards", DefaultObject = typeof(Vector3_Value), ShowName = true, ShowValue = true, SubName = "Value 2 - Vector3", Description = "")]
		public Vector3_Value b;
		[plyBlockField("by", DefaultObject = typeof(Float_Value), ShowName = true, ShowValue = true, SubName = "Value 3 - Float", Description = "")]
		public Float_Value c;
		
		public override void Created()
		{
			// Start point, target and step length must all be set.
			blockIsValid = (a != null && b != null && c != null);
			if(!blockIsValid) Log(UnityEngine.LogType.Error, "All fields should be set.");
		}		
		
		public override BlockReturn Run(BlockReturn param)
		{
			Vector3 vec1 = a.RunAndGetVector3();
			Vector3 vec2 = b.RunAndGetVector3();
			// dist is the largest step allowed in this call.
			float dist = c.RunAndGetFloat();
			
			// From (0, 0, 0) towards (0, 0, 10) with dist 4 the result is (0, 0, 4). A dist of 10
			// or more lands exactly on the target without overshooting, and a negative dist moves
			// the point away from the target.
			value = Vector3.MoveTowards(vec1,vec2,dist);
			return BlockReturn.OK;
		}
	}	
#endregion
}
