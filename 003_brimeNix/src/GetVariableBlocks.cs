/*
 * Exposes named variables from three scopes as plyBlox value blocks: local variables on a plyBlox
 * object, global variables held by the owning blox's BloxGlobal, and temp variables held by the
 * owning event. Three reference blocks return the plyVar itself and create it with a null value
 * when the lookup yields null. The typed getters only read an existing variable and convert it
 * through plyVar's TryGet methods, or through ToString for strings. Each block checks in Created
 * or Initialise that varName is non-empty and records the outcome in blockIsValid. Run then writes
 * the result into the inherited value field and returns OK or Error; in the typed getters an
 * unknown name, a refused conversion or an exception is logged and ends in Error.
 */
using UnityEngine;
using System;

namespace brimeNix
{
	#region Local
	/// <summary>
	/// Returns the plyVar object itself rather than a converted value, so the caller gets a
	/// reference it can read or change. A missing variable is created on demand instead of being
	/// reported as an error.
	/// </summary>
	[plyBlock("Variables", "Local Variables", "Local Variable", BlockType.Variable, ReturnValueString = "Return - plyVar", ShowIcon = "local", Order = 81,
		ReturnValueType = typeof(plyVar_Value), Description = "Find and return a reference to the named local variable from the specified plyBlox object. Will create the variable if not found " +
		"and initialise it to a null System.Object.")]
	public class LocalVar_plyBlock : plyVar_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Name", SubName = "Variable Name - String", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable.")]
		public string varName = "var";
		
		/// <summary>
		/// The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the current Blox object (Self plyBlox).
		/// </summary>
		[plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the " +
			"current Blox object (Self plyBlox).")]
		public plyBlox_Value target;
		
		#endregion
		#region Public Methods
		
		/// <summary>
		/// An empty or null varName leaves blockIsValid false and logs an error. Run does not check
		/// the name again.
		/// </summary>
		public override void Initialise()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		/// <summary>
		/// Resolves the target, looks varName up there and falls back to creating it. The only
		/// Error case is a target that resolves to null.
		/// </summary>
		public override BlockReturn Run(BlockReturn param)
		{
			// An unset target field means the block's own plyBlox. A set target is evaluated on
			// every Run, so it can change between runs, and a null result goes to the error path
			// below instead of falling back to self.
			plyBlox currentTarget = (target == null ? owningBlox : target.RunAndGetplyBlox());
			
			if(currentTarget != null)
			{
				// value receives whatever GetLocalVariable returns for varName on the chosen
				// target; a null result is treated as not found by the next branch.
				value = currentTarget.GetLocalVariable(varName);
				if(value == null)
				{
					// Stores varName with a null payload and keeps the plyVar that
					// SetLocalVarValue returns. A name such as "score" that no lookup finds
					// therefore still yields a reference and OK on the first run.
					value = currentTarget.SetLocalVarValue(varName, null);
				}
				return BlockReturn.OK;
			}

			// Only reached when the target resolved to null; the variable name is added so the log
			// shows which block failed.
			Log(LogType.Error, "The Target is invalid [" + varName + "]");
			return BlockReturn.Error;
		}
		
		#endregion
	}
	
	/// <summary>
	/// Unlike LocalVar_plyBlock, this getter never creates the variable. It reads an existing local
	/// variable of the target and converts it to an int, and reports Error when the name is unknown
	/// or the stored value can't be converted.
	/// </summary>
	[plyBlock("Variables", "Local Variables", "Get Local Int", BlockType.Variable, ReturnValueString = "Return - Integer", ShowIcon = "local", Order = 81, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Int_Value), Description = "Return the value of a local variable as Integer.")]
	public class GetLocalVar_asInt_plyBlock : Int_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Get", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable.")]
		public string varName = "var";
		
		/// <summary>
		/// The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the current Blox object (Self plyBlox).
		/// </summary>
		[plyBlockField("in", ShowAfterField = "as Integer", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the " +
			"current Blox object (Self plyBlox).")]
		public plyBlox_Value target;
		
		#endregion
		#region Public Methods
		
		/// <summary>
		/// A missing name marks the block invalid at creation and logs an error.
		/// </summary>
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// Cleared first so that a failure before the conversion leaves 0 instead of the
				// previous run's result. Such failures are an invalid target, an unknown name, or
				// an exception from the target block.
				value = 0;
				// Same target rule as LocalVar_plyBlock: an unset target means self, otherwise the
				// target block is run each time.
				plyBlox currentTarget = (target == null ? owningBlox : target.RunAndGetplyBlox());
				
				if(currentTarget != null)
				{
					// A null lookup result counts as an unknown name here; nothing is created.
					plyVar var = currentTarget.GetLocalVariable(varName);
					if(var != null)
					{
						// TryGetInt writes value through its out parameter even when it returns
						// false. After a failed conversion, value holds whatever TryGetInt
						// assigned, not the 0 set above.
						if(var.TryGetInt(out value))
							return BlockReturn.OK;
						
						// var.type is logged next to the name to show what kind of value was
						// stored when the int conversion is refused.
						Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
					}
					else
						Log(LogType.Error, "The variable could not be found [" + varName + "]");
				}
				else
					Log(LogType.Error, "The Target is invalid [" + varName + "]");
			}
			catch(Exception err)
			{
				// Any exception is swallowed here with only its message logged, and control
				// reaches the shared Error return. This covers exceptions from running the target
				// block, from the lookup and from the conversion.
				Log(LogType.Error, err.Message);
			}
			
			// Every path that did not return OK ends here: invalid target, unknown name, failed
			// conversion or caught exception.
			return BlockReturn.Error;
		}
		
		#endregion
	}
	
	/// <summary>
	/// Boolean counterpart of GetLocalVar_asInt_plyBlock, with the same target resolution and
	/// failure paths; the conversion goes through TryGetBool.
	/// </summary>
	[plyBlock("Variables", "Local Variables", "Get Local Bool", BlockType.Variable, ReturnValueString = "Return - Boolean", ShowIcon = "local", Order = 81, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Bool_Value), Description = "Return the value of a local variable as Boolean.")]
	public class GetLocalVar_asBool_plyBlock : Bool_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Get", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable.")]
		public string varName = "var";
		
		/// <summary>
		/// The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the current Blox object (Self plyBlox).
		/// </summary>
		[plyBlockField("in", ShowAfterField = "as Boolean", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the " +
			"current Blox object (Self plyBlox).")]
		public plyBlox_Value target;
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// Reset to false so early failures don't return the last result. A refused
				// conversion instead leaves whatever TryGetBool wrote to the out parameter.
				value = false;
				plyBlox currentTarget = (target == null ? owningBlox : target.RunAndGetplyBlox());
				
				if(currentTarget != null)
				{
					plyVar var = currentTarget.GetLocalVariable(varName);
					if(var != null)
					{
						if(var.TryGetBool(out value))
							return BlockReturn.OK;
						
						Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
					}
					else
						Log(LogType.Error, "The variable could not be found [" + varName + "]");
				}
				else
					Log(LogType.Error, "The Target is invalid [" + varName + "]");
			}
			catch(Exception err)
			{
				// As in the int getter, exceptions are logged by message only and end in Error.
				Log(LogType.Error, err.Message);
			}
			
			return BlockReturn.Error;
		}
		
		#endregion
	}
	#endregion

	#region Global
	/// <summary>
	/// Global-scope reference block with no target field: the lookup always goes through
	/// owningBlox.BloxGlobal. Like the local reference block, it creates the variable with a null
	/// value when the lookup yields null.
	/// </summary>
	[plyBlock("Variables", "Global Variables", "Global Variable", BlockType.Variable, ReturnValueString = "Return - plyVar", ShowIcon = "global", Order = 80,
		ReturnValueType = typeof(plyVar_Value), Description = "Find and return a reference to the named global variable. Will create the variable if not found " +
		"and initialise it to a null System.Object.")]
	public class GlobalVar_plyBlock : plyVar_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a global variable.
		/// </summary>
		[plyBlockField("Name", SubName = "Variable Name - String", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a global variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		/// <summary>
		/// Marks the block invalid and logs when varName is null or empty.
		/// </summary>
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Without a BloxGlobal on the owning blox there is no global store to search or write,
			// so the block logs and returns Error.
			if(owningBlox.BloxGlobal != null)
			{
				value = owningBlox.BloxGlobal.GetVariable(varName);
				if(value == null)
				{
					// Stores varName with a null value and uses the plyVar returned by SetVarValue
					// as the result. A first run for a name like "lives" that the lookup doesn't
					// find therefore still returns OK with a reference.
					value = owningBlox.BloxGlobal.SetVarValue(varName, null);
				}
				return BlockReturn.OK;
			}

			Log(LogType.Error, "The plyBloxGlobal object was not found [" + varName + "]");
			return BlockReturn.Error;
		}
		
		#endregion
	}
	#endregion
	
	#region Temp
	/// <summary>
	/// Temp variables are read from the owning event rather than a plyBlox object, so this block
	/// has no target field. It returns the plyVar reference and creates the variable with a null
	/// value when the lookup yields null.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Temp Variable", BlockType.Variable, ReturnValueString = "Return - plyVar", ShowIcon = "temp", Order = 82,
		ReturnValueType = typeof(plyVar_Value), Description = "Find and return a reference to the named temp variable from the specified plyBlox object. Will create the variable if not found " +
		"and initialise it to a null System.Object.")]
	public class TempVar_plyBlock : plyVar_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Name", SubName = "Variable Name - String", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			// Lookup in the owning event's temp variables; a null result triggers creation below.
			value = owningEvent.GetTempVariable(varName);
			if(value == null)
			{
				value = owningEvent.SetTempVarValue(varName, null);
			}
			// This Run has no Error path: it returns OK whether the variable was found or just
			// created.
			return BlockReturn.OK;
		}
		
		#endregion
	}
	
	/// <summary>
	/// Int getter for temp variables. It follows the same steps as GetLocalVar_asInt_plyBlock
	/// without target resolution, since the owning event is the only scope searched.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Int", BlockType.Variable, ReturnValueString = "Return - Integer", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Int_Value), Description = "Return the value of a Temp variable as Integer.")]
	public class GetTempVar_asInt_plyBlock : Int_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Integer", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// Reset to 0 so an unknown name or an exception before conversion yields 0 instead
				// of the previous result.
				value = 0;
				plyVar var = owningEvent.GetTempVariable(varName);
				
				if(var != null)
				{
					// A false return leaves in value whatever TryGetInt wrote through the out
					// parameter.
					if(var.TryGetInt(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				// Exceptions are caught, logged by message only, and fall through to Error.
				Log(LogType.Error, err.Message);
			}
			
			return BlockReturn.Error;
		}
		
		#endregion
	}
	
	/// <summary>
	/// Float getter for temp variables; the flow matches the temp int getter, with TryGetFloat as
	/// the converter.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Float", BlockType.Variable, ReturnValueString = "Return - Float", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Float_Value), Description = "Return the value of a Temp variable as Float.")]
	public class GetTempVar_asFloat_plyBlock : Float_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Float", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// The 0f default covers the unknown-name and early-exception cases; a failed
				// TryGetFloat overwrites it through the out parameter.
				value = 0f;
				plyVar var = owningEvent.GetTempVariable(varName);
				
				if(var != null)
				{
					if(var.TryGetFloat(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			return BlockReturn.Error;
		}
		
		#endregion
	}
	
	/// <summary>
	/// String getter for temp variables. It uses no TryGet method, so any found variable succeeds
	/// and the only failures are an unknown name or an exception.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp String", BlockType.Variable, ReturnValueString = "Return - String", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(String_Value), Description = "Return the value of a Temp variable as String.")]
	public class GetTempVar_asString_plyBlock : String_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as String", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					// The text comes from plyVar's ToString, so its format is decided by that
					// type, not by this block.
					value = var.ToString();
					return BlockReturn.OK;
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			// Set after the try/catch so every failure returns an empty string rather than the
			// previous run's text.
			value = "";
			return BlockReturn.Error;
		}
		
		#endregion
	}
	
	/// <summary>
	/// Boolean getter for temp variables, using TryGetBool with the same find, convert and catch
	/// sequence as the temp int getter.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Bool", BlockType.Variable, ReturnValueString = "Return - Boolean", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Bool_Value), Description = "Return the value of a Temp variable as Boolean.")]
	public class GetTempVar_asBool_plyBlock : Bool_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Boolean", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// The false default covers the unknown-name and early-exception cases; a refused
				// conversion keeps what TryGetBool wrote.
				value = false;
				plyVar var = owningEvent.GetTempVariable(varName);
				
				if(var != null)
				{
					if(var.TryGetBool(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			return BlockReturn.Error;
		}
		
		#endregion
	}

	/// <summary>
	/// GameObject getter for temp variables, converting through TryGetGameObject.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp GameObject", BlockType.Variable, ReturnValueString = "Return - GameObject", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(GameObject_Value), Description = "Return the value of a Temp variable as GameObject.")]
	public class GetTempVar_asGameObject_plyBlock : GameObject_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as GameObject", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// null is set before the lookup, so an unknown name returns null. A failed
				// conversion leaves whatever TryGetGameObject wrote.
				value = null;
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetGameObject(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			return BlockReturn.Error;
		}
		#endregion
	}
	
	/// <summary>
	/// UnityObject getter for temp variables, converting through TryGetUnityObject.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp UnityObject", BlockType.Variable, ReturnValueString = "Return - UnityObject", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(UnityObject_Value), Description = "Return the value of a Temp variable as UnityObject. Returns null if the variable was not found or if value was in a type that could not be converted. " +
		"UnityObject is normally used where a Texture, SoundClip, Material, or other such resource type object is required but can also represent a GameObject or Component.")]
	public class GetTempVar_asUnityObject_plyBlock : UnityObject_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as UnityObject", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetUnityObject(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			// Assigned after the try/catch, so it also replaces anything TryGetUnityObject wrote
			// on a refused conversion. Every Error result therefore carries null, as the block
			// description states.
			value = null;
			return BlockReturn.Error;
		}
		
		#endregion
	}

	/// <summary>
	/// Vector2 getter for temp variables, converting through TryGetVector2.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Vector2", BlockType.Variable, ReturnValueString = "Return - Vector2", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Vector2_Value), Description = "Return the value of a Temp variable as Vector2.")]
	public class GetTempVar_asVector2_plyBlock : Vector2_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Vector2", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetVector2(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			// Set on every failure path after the catch, so errors return (0, 0) even when
			// TryGetVector2 wrote something else.
			value = Vector2.zero;
			return BlockReturn.Error;
		}
		
		#endregion
	}

	/// <summary>
	/// Vector3 getter for temp variables, converting through TryGetVector3.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Vector3", BlockType.Variable, ReturnValueString = "Return - Vector3", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Vector3_Value), Description = "Return the value of a Temp variable as Vector3.")]
	public class GetTempVar_asVector3_plyBlock : Vector3_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Vector3", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetVector3(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			// Errors return (0, 0, 0). This is assigned after the catch, so it also replaces any
			// value a failed TryGetVector3 wrote.
			value = Vector3.zero;
			return BlockReturn.Error;
		}
		
		#endregion
	}

	/// <summary>
	/// Component getter for temp variables, converting through TryGetComponent.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Component", BlockType.Variable, ReturnValueString = "Return - Component", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Component_Value), Description = "Return the value of a Temp variable as Component.")]
	public class GetTempVar_asComponent_plyBlock : Component_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Component", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				// As in the GameObject getter, null is set up front. Only the unknown-name and
				// early-exception paths are sure to return null; a refused conversion keeps what
				// TryGetComponent wrote.
				value = null;
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetComponent(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			return BlockReturn.Error;
		}
		#endregion
	}
	
	/// <summary>
	/// Rect getter for temp variables, converting through TryGetRect.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Rect", BlockType.Variable, ReturnValueString = "Return - Rectangle", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Rect_Value), Description = "Return the value of a Temp variable as Rectangle.")]
	public class GetTempVar_asRect_plyBlock : Rect_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Rect", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetRect(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			// new Rect() has x, y, width and height all 0, and it is returned on every failure
			// path.
			value = new Rect();
			return BlockReturn.Error;
		}
		#endregion
	}
	
	/// <summary>
	/// Color getter for temp variables, converting through TryGetColor.
	/// </summary>
	[plyBlock("Variables", "Temp Variables", "Get Temp Color", BlockType.Variable, ReturnValueString = "Return - Color", ShowIcon = "temp", Order = 82, CustomStyle = "plyBlox_VarYellowDark",
		ReturnValueType = typeof(Color_Value), Description = "Return the value of a Temp variable as Color.")]
	public class GetTempVar_asColor_plyBlock : Color_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a Temp variable.
		/// </summary>
		[plyBlockField("Get", ShowAfterField = "as Color", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a Temp variable.")]
		public string varName = "var";
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name must be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			try
			{
				plyVar var = owningEvent.GetTempVariable(varName);
				if(var != null)
				{
					if(var.TryGetColor(out value))
						return BlockReturn.OK;
					
					Log(LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type + "]");
				}
				else
					Log(LogType.Error, "The variable could not be found [" + varName + "]");
			}
			catch(Exception err)
			{
				Log(LogType.Error, err.Message);
			}
			
			// Color.black, with red, green and blue 0 and alpha 1, is returned on any failure. It
			// replaces whatever a failed TryGetColor wrote.
			value = Color.black;
			return BlockReturn.Error;
		}
		#endregion
	}
	#endregion
}
