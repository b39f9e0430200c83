/*
 * Vector3 math blocks, each of which evaluates its input value blocks on every run, passes the
 * results to the matching UnityEngine.Vector3 function and stores the answer as its own result.
 * Created checks that every mandatory input block is present. No value is kept between runs except
 * in SmoothDamp, whose velocity lives in a plyBlox variable supplied by the designer, so
 * successive runs can continue one damped motion.
 */
using UnityEngine;

namespace brimeNix
{
	#region Vector3_Normalized
	[plyBlockAttribute("Math","Vector3", "Normalized", BlockType.Variable, CustomStyle="plyBlox_VarYellowDark",
	                   Order=20,
	                   ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), 
	                   Description="Returns the Normalized vector. When A=the vector is normalized it maintains its direction but has a length of 1.0f.")]
	public class Vector3_Normalized_plyBlock : Vector3_Value
	{
		[plyBlockField("Normalized", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value - Vector3",
			Description="")]
		public Vector3_Value a;
		
		public override void Created ()
		{
			blockIsValid = (a != null);
			if (!blockIsValid) {
				Log(LogType.Error,"All fields should be set.");
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// Vector3 is a struct, so Normalize works on this local copy and leaves the input
			// block's own value untouched.
			Vector3 val = a.RunAndGetVector3();
			// For example, (3, 0, 4) has length 5 and becomes (0.6, 0, 0.8).
			val.Normalize();
			
			value = val;
			
			return BlockReturn.OK;
		}
	}
	#endregion
	
	#region Vector3_RotateTowards
	[plyBlockAttribute("Math","Vector3", "RotateTowards", BlockType.Variable, CustomStyle="plyBlox_VarYellowDark",
	                   Order=20,
	                   ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), 
	                   Description="This function is similar to MoveTowards except that the vector is treated as a direction rather than a position. Vector-1 will be rotated toward the direction of target vector-2 by the angle specified (R - max radians delta). If the magnitudes of vectors 1 and 2 are different then the magnitude of the end result will be interpolated in a linear fashion during the rotation. If you specify a negative value for R the vector-1 will rotate away from the target (vector-2) until its facing in exactly the opposite direction.")]
	public class Vector3_RotateTowards_plyBlock : Vector3_Value
	{
		[plyBlockField("Rotate from", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value 1 - Vector3",
			Description="")]
		public Vector3_Value a;
		
		[plyBlockField("towards", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value 2 - Vector3",
			Description="")]
		public Vector3_Value b;
		
		[plyBlockField("by radians delta", DefaultObject = typeof(Float_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Radians - Float",
			Description="")]
		public Float_Value c;
		
		[plyBlockField("and magnitude delta", DefaultObject = typeof(Float_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Magnitude  - Float",
			Description="")]
		public Float_Value d;
		
		public override void Created ()
		{
			// All four inputs are mandatory because RotateTowards takes all four arguments.
			blockIsValid = (a != null && b != null && c != null && d != null);
			if (!blockIsValid) {
				Log(LogType.Error,"All fields should be set.");
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			Vector3 val_a = a.RunAndGetVector3();
			Vector3 val_b = b.RunAndGetVector3();
			float val_c = c.RunAndGetFloat();
			float val_d = d.RunAndGetFloat();
			
			// The direction turns by at most c radians and the length changes by at most d per
			// call. For example, rotating (1,0,0) towards (0,1,0) with c = pi/2 and d = 0 gives
			// (0,1,0).
			value = Vector3.RotateTowards(val_a,val_b,val_c,val_d);
			
			return BlockReturn.OK;
		}
	}
	#endregion
	
	#region Vector3_Scale
	[plyBlockAttribute("Math","Vector3", "Scale", BlockType.Variable, CustomStyle="plyBlox_VarYellowDark",
	                   Order=20,
	                   ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), 
	                   Description="Multiply two vectors by each underlying component. Example: A.x * B.x; A.y * B.y; A.z * B.z")]
	public class Vector3_Scale_plyBlock : Vector3_Value
	{
		[plyBlockField("Scale", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value A - Vector3",
			Description="")]
		public Vector3_Value a;
		
		[plyBlockField("by", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value B - Vector3",
			Description="")]
		public Vector3_Value b;
		
		public override void Created ()
		{
			blockIsValid = (a != null && b != null);
			if (!blockIsValid) {
				Log(LogType.Error,"All fields should be set.");
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			Vector3 val_a = a.RunAndGetVector3();
			Vector3 val_b = b.RunAndGetVector3();
			
			// This is a component-wise product; for example, (1, 2, 3) scaled by (2, 0, -1) gives
			// (2, 0, -3).
			value = Vector3.Scale(val_a,val_b);
			
			return BlockReturn.OK;
		}
	}
	#endregion

	#region Vector3_Slerp
	[plyBlockAttribute("Math","Vector3", "Slerp", BlockType.Variable, CustomStyle="plyBlox_VarYellowDark",
	                   Order=20,
	                   ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), 
	                   Description="Interpolates between vector-1 (A) and vector-2 (B) by value-3 (T). T is clamped between 0 and 1. When T = 0 returns A. When t = 1 return B. When T = 0.5 returns the average of A and B. The difference between this and Lerp is that the vectors are treated as directions rather than points in space. The direction of the returned vector is interpolated by the angle and its magnitude is interpolated between the magnitudes of A and B.")]
	public class Vector3_Slerp_plyBlock : Vector3_Value
	{
		[plyBlockField("Slerp from", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value A - Vector3",
			Description="")]
		public Vector3_Value a;
		
		[plyBlockField("to", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value B - Vector3",
			Description="")]
		public Vector3_Value b;
		
		[plyBlockField("by", DefaultObject = typeof(Float_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value T - Float",
			Description="")]
		public Float_Value c;
		
		public override void Created ()
		{
			// All three inputs are required; T is not range-checked here because Slerp clamps it
			// itself.
			blockIsValid = (a != null && b != null && c != null);
			if (!blockIsValid) {
				Log(LogType.Error,"All fields should be set.");
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			Vector3 val_a = a.RunAndGetVector3();
			Vector3 val_b = b.RunAndGetVector3();
			float val_c = c.RunAndGetFloat();
			
			// For example, going from (1,0,0) to (0,1,0) with T = 0.5 gives roughly (0.707, 0.707,
			// 0) and keeps length 1, where Lerp would give (0.5, 0.5, 0).
			value = Vector3.Slerp(val_a, val_b, val_c);
			
			return BlockReturn.OK;
		}
	}
	#endregion

	#region Vector3_SmoothDamp
	[plyBlockAttribute("Math","Vector3", "SmoothDamp", BlockType.Variable, CustomStyle="plyBlox_VarYellowDark",
	                   Order=20,
	                   ReturnValueString = "Return - Vector3", ReturnValueType = typeof(Vector3_Value), 
	                   Description="Gradually changes a vector towards target vector over time taking into account the current velocity. This is commonly used to smooth camera movement.")]
	public class Vector3_SmoothDamp_plyBlock : Vector3_Value
	{
		[plyBlockField("Smooth damp from", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value 1 - Vector3",
			Description="")]
		public Vector3_Value a;
		
		[plyBlockField("to", DefaultObject = typeof(Vector3_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Value 2 - Vector3",
			Description="")]
		public Vector3_Value b;

		[plyBlockField("at velocity", DefaultObject = typeof(TempVar_plyBlock),
			ShowName=true, ShowValue=true, 
			SubName = "Velocity - Variable",
			Description="The block will update this variable to keep track of the velocity. The Variable value should be of Vector3 type.")]
		public plyVar_Value c;
		
		[plyBlockField("over", DefaultObject = typeof(Float_Value),
			ShowName=true, ShowValue=true, 
			SubName = "Time - Float",
			Description="")]
		public Float_Value d;
		
		/// <summary>
		/// This field is optional; left unset, no speed cap applies.
		/// </summary>
		[plyBlockField("with max speed of ",
			ShowName=true, EmptyValueName="-optional-", ShowValue=true, 
			SubName = "Max Speed - Float",
			Description="")]
		public Float_Value e;
		
		/// <summary>
		/// This field is optional; left unset, SmoothDamp uses its own default of Time.deltaTime.
		/// </summary>
		[plyBlockField("delta time ",
			ShowName=true, EmptyValueName="-optional-", ShowValue=true,
			SubName = "deltaTime - Float",
			Description="")]
		public Float_Value f;

		public override void Created ()
		{
			// Max speed and delta time are optional and are not checked here; Run chooses a
			// SmoothDamp overload according to which of them are set.
			blockIsValid = (a != null && b != null && c != null && d != null);
			if (!blockIsValid) {
				Log(LogType.Error,"All fields should be set.");
			}
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// The velocity variable is resolved first, so the run fails before any vector input is
			// evaluated if the variable cannot be found.
			plyVar wrap = c.RunAndGetVariable();
			if (wrap == null) {
				Log(LogType.Error, "The velocity variable does not exist.");
				return BlockReturn.Error;
			}
			// A variable holding another type is set to Vector3.zero through SetValue before its
			// vect3Value field is handed to SmoothDamp.
			if (wrap.type != VariableType.Vector3) {
				wrap.SetValue(Vector3.zero);
			}	
			
			Vector3 val_a = a.RunAndGetVector3();
			Vector3 val_b = b.RunAndGetVector3();
			// d is the approximate time to reach the target; smaller values close the gap faster.
			float val_d = d.RunAndGetFloat();
			
			// The overload follows the optional fields: with neither set the shortest form is
			// used, with only max speed set it is added, and any case with delta time set uses the
			// full form.
			if (e == null && f == null) {
				// wrap.vect3Value is passed by ref, so SmoothDamp writes the new velocity straight
				// into the plyBlox variable and the next run continues from it.
				value = Vector3.SmoothDamp(val_a, val_b, ref wrap.vect3Value, val_d);
			} else if (f == null) {
				float val_e = e.RunAndGetFloat();
				value = Vector3.SmoothDamp(val_a, val_b, ref wrap.vect3Value, val_d, val_e);
			} else {
				// With delta time set but max speed unset, Mathf.Infinity is passed as the max
				// speed, so speed stays uncapped. For example, with e unset and f = 0.02 the call
				// is SmoothDamp(a, b, ref velocity, d, Infinity, 0.02).
				float val_e = e == null ? Mathf.Infinity : e.RunAndGetFloat();
				float val_f = f.RunAndGetFloat();
				value = Vector3.SmoothDamp(val_a, val_b, ref wrap.vect3Value, val_d, val_e, val_f);
			}
			
			return BlockReturn.OK;
		}
	}
	#endregion
	
}
