/*
 * Script blocks in this file read named values from three kinds of store: the global variable set
 * reached through the owning plyBlox, the local variables of a plyBlox (the owner or an evaluated
 * target), and the metaData entries of any object implementing plyMetaDataInterface. Each block
 * class pairs Created, which checks its configured fields and records the outcome in blockIsValid,
 * with Run, which resolves the store, looks the name up and writes the result into the inherited
 * value field. Most typed blocks convert through a TryGet call and treat a failed conversion like
 * a missing entry. Each failure is logged with its reason and returns BlockReturn.Error, and
 * several blocks also reset value to a type default so callers see a predictable result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using cyveTra;

namespace brimeNix
{

	#region Global Variables

	/// <summary>
	/// Reads one global variable by name and converts it to a plyBlox reference; a missing global
	/// store, an unknown name or a value that cannot be converted all end with value null and an
	/// Error return.
	/// </summary>
	[plyBlock( "Variables", "Global Variables", "Get Global plyBlox", BlockType.Variable, Order = 80, ShowIcon = "global", CustomStyle = "plyBlox_VarYellowDark" , 
		ReturnValueString = "Return - plyBlox", ReturnValueType = typeof( plyBlox_Value ) , Description = "Return the value of a global variable as plyBlox. Returns null if the variable was not found or if value was in a type that could not be converted." )]
	public class GetGlobalVar_asBlox_plyBlock : plyBlox_Value
	{
		/// <summary>
		/// Lookup key for the global variable; it defaults to "var", and Created marks the block
		/// invalid if it is null or empty.
		/// </summary>
		[plyBlockField( "Get" , ShowAfterField = "as Blox", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a global variable." )]
		public string varName = "var";

		/// <summary>
		/// Only checks that a name is present; whether the variable exists is not known until Run
		/// performs the lookup.
		/// </summary>
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName );
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The Variable Name must be set." );
			}
		}

		/// <summary>
		/// Resolution runs in a fixed order: global store, then variable, then conversion, and each
		/// stage logs its own error message. The param argument is not read.
		/// </summary>
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// The global store is reached through owningBlox and may be null; that case is
				// reported separately from a missing variable so the two can be told apart in the
				// log.
				if ( owningBlox.BloxGlobal != null )
				{
					plyVar var = owningBlox.BloxGlobal.GetVariable( varName );
					
					if ( var != null )
					{
						// TryGetBlox writes directly into the block's value field through its out
						// parameter, so on success no further assignment is needed before
						// returning OK.
						if ( var.TryGetBlox( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							// The logged message includes the variable's declared type next to its
							// name, which shows which type the plyBlox conversion rejected.
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The plyBloxGlobal object was not found [" + varName + "]" );
				}
			}
			catch ( Exception e )
			{
				// Any exception thrown by the lookup or conversion is reduced to its message and
				// falls through to the Error return below instead of propagating to the caller.
				Log( LogType.Error, e.Message );
			}
			
			// Every failure path reaches this line, including caught exceptions. Clearing value
			// here discards whatever TryGetBlox wrote to its out parameter when it returned false.
			value = null;
			return BlockReturn.Error;
		}
	}

	
	/// <summary>
	/// Same global lookup as the plyBlox variant, but it returns the stored object without
	/// conversion, so only a missing store, an unknown name or an exception can fail.
	/// </summary>
	[plyBlock( "Variables", "Global Variables", "Get Global SystemObject", BlockType.Variable, Order = 80, ShowIcon = "global", CustomStyle = "plyBlox_VarYellowDark" , 
		ReturnValueString = "Return - SystemObject", ReturnValueType = typeof( SystemObject_Value ) , Description = "Return the value of a global variable as SystemObject. Returns null if the variable was not found or if value was in a type that could not be converted." )]
	public class GetGlobalVar_asSystemObject_plyBlock : SystemObject_Value
	{
		[plyBlockField( "Get" , ShowAfterField = "as SystemObject", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a global variable." )]
		public string varName = "var";

		public override void Created()
		{
			// Same rule as the other blocks: a null or empty name makes the block invalid and logs
			// an error.
			blockIsValid = !string.IsNullOrEmpty( varName );
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The Variable Name must be set." );
			}
		}
		
		
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				if ( owningBlox.BloxGlobal != null )
				{
					plyVar var = owningBlox.BloxGlobal.GetVariable( varName );
					
					if ( var != null )
					{
						// GetValue's result is passed through as a plain object with no type
						// check, so a variable of any type succeeds here.
						value = var.GetValue();
						return BlockReturn.OK;
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The plyBloxGlobal object was not found [" + varName + "]" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			// Reached only after an error or exception; value is set to null so a failed run never
			// leaves an earlier result in place.
			value = null;
			return BlockReturn.Error;
		}
	}

	#endregion Global Variables


	#region Local Variables

	/// <summary>
	/// Condition block that reports whether a local variable with the given name exists on a
	/// plyBlox. It returns OK with true or false when the target resolves, and Error with false
	/// when it does not.
	/// </summary>
	[plyBlock( "Variables", "Local Variables", "Variable Defined", BlockType.Condition, Order = 81, ShowIcon = "local", 
	          ReturnValueString = "Return - Boolean", ReturnValueType = typeof( Bool_Value ) , Description = "Return True if the named variable exist, else False." )]
	public class LocalVarDefined_plyBlock : Bool_Value
	{
		[plyBlockField( "Name" , SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable." )]
		public string varName = "var";
		
		/// <summary>
		/// Optional source plyBlox; when left null, the block's own owningBlox is used. When set,
		/// it is another block that is evaluated on every Run.
		/// </summary>
		[plyBlockField( "in", ShowAfterField = "is Defined", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the current Blox object (Self plyBlox)." )]
		public plyBlox_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName );
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The Variable Name must be set." );
			}
		}
		
		/// <summary>
		/// Unlike the getter blocks, this Run has no try/catch, so an exception thrown while
		/// evaluating the target or checking the variable reaches the caller.
		/// </summary>
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			// Set before the target is resolved so that the Error path below reports false instead
			// of a result left from an earlier run.
			value = false;
			// A null target means self. Otherwise the target block runs now to produce a plyBlox,
			// and a null result from it counts as an invalid target.
			plyBlox blox = target == null ? owningBlox : target.RunAndGetplyBlox();
			
			if ( blox != null )
			{
				// Only existence is tested. For example, if the resolved plyBlox has a local named
				// "score" and varName is "score", value becomes true; with varName "Score" the
				// result depends on LocalVariableDefined's matching rules.
				value = blox.LocalVariableDefined( varName );
				return BlockReturn.OK;
			}
			
			Log( LogType.Error, "The Target is invalid [" + varName + "]" );
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a local variable, from the owning plyBlox or from an evaluated target, and converts it
	/// to a plyBlox reference through TryGetBlox.
	/// </summary>
	[plyBlock( "Variables", "Local Variables", "Get Local plyBlox", BlockType.Variable, Order = 81, ShowIcon = "local", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - plyBlox", ReturnValueType = typeof( plyBlox_Value ) , Description = "Return the value of a local variable as plyBlox." )]
	public class GetLocalVar_asBlox_plyBlock : plyBlox_Value
	{
		[plyBlockField( "Get" , SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable." )]
		public string varName = "var";

		/// <summary>
		/// Null selects owningBlox; a non-null value is a block that is run on each evaluation to
		/// supply the plyBlox that holds the variable.
		/// </summary>
		[plyBlockField( "in", ShowAfterField = "as Blox", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the current Blox object (Self plyBlox)." )]
		public plyBlox_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName );
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The Variable Name must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Cleared before the lookup so that a missing target or missing variable leaves
				// null. No reset follows the catch, so after a failed TryGetBlox, value holds
				// whatever that call wrote to its out parameter.
				value = null;
				// Target resolution is the same as in the defined-check block: self when unset,
				// otherwise the result of running the target block.
				plyBlox blox = target == null ? owningBlox : target.RunAndGetplyBlox();
				
				if ( blox != null )
				{
					// GetLocalVariable returns null for an unknown name, which is reported as
					// "could not be found" and not as a conversion error.
					plyVar var = blox.GetLocalVariable( varName );
					
					if ( var != null )
					{
						if ( var.TryGetBlox( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.type +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid [" + varName + "]" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			// All failure branches end here with Error; the specific cause has already been logged
			// above.
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a local variable as a plain object, without conversion, from the owning plyBlox or an
	/// evaluated target.
	/// </summary>
	[plyBlock( "Variables", "Local Variables", "Get Local SystemObject", BlockType.Variable, Order = 81, ShowIcon = "local", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - SystemObject", ReturnValueType = typeof( SystemObject_Value ), Description = "Return the value of a local variable as SystemObject." )]
	public class GetLocalVar_asSystemObject_plyBlock : SystemObject_Value
	{
		[plyBlockField( "Get" , SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable." )]
		public string varName = "var";
		
		[plyBlockField( "in", ShowAfterField = "as SystemObject", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to get the variable. You may leave this unset to get the value of a local variable of the current Blox object (Self plyBlox)." )]
		public plyBlox_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName );
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The Variable Name must be set." );
			}
		}
		
		
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Self is used when target is null; a target block that yields no plyBlox counts
				// as an invalid target.
				plyBlox blox = target == null ? owningBlox : target.RunAndGetplyBlox();
				
				if ( blox != null )
				{
					plyVar var = blox.GetLocalVariable( varName );
					
					if ( var != null )
					{
						// The raw stored object is returned whatever its type, so once the
						// variable is found the run succeeds.
						value = var.GetValue();
						return BlockReturn.OK;
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid [" + varName + "]" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			// value is not cleared before the lookup, so this final assignment is what guarantees
			// null after any failure or caught exception.
			value = null;
			return BlockReturn.Error;
		}
	}

	#endregion Local Variables


	#region Meta

	/// <summary>
	/// Condition block that reports whether an object's metaData dictionary contains a given key.
	/// The target must evaluate to an object implementing plyMetaDataInterface.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Meta Defined", BlockType.Condition, Order = 85, ShowIcon = "meta", 
	          ReturnValueString = "Return - Boolean", ReturnValueType = typeof( Bool_Value ) , Description = "Return True if the named metaData exist, else False." )]
	public class MetaDefined_plyBlock : Bool_Value
	{
		[plyBlockField( "Name" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of the metaData." )]
		public string varName = "meta";
		
		/// <summary>
		/// Evaluated on every Run and cast to plyMetaDataInterface. Created treats a null target as
		/// invalid, and Run dereferences it without a null check.
		/// </summary>
		[plyBlockField( "in", ShowAfterField = "is Defined", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;
		
		/// <summary>
		/// Both fields are required here, unlike the variable blocks where an unset target falls
		/// back to self.
		/// </summary>
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}
		
		/// <summary>
		/// This Run also has no try/catch, so exceptions from evaluating the target or reading the
		/// metaData reach the caller.
		/// </summary>
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			value = false;
			// The 'as' cast turns any object that does not implement plyMetaDataInterface, or a
			// null result, into null, and that case is logged as an invalid target.
			plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;
			
			if ( metaInt != null )
			{
				// If the interface returns no dictionary, the code skips the check and falls to
				// the Error return with value false, without logging a message.
				Dictionary<string,plyMetaData> allMeta = metaInt.AllMetaData();
				
				if ( allMeta != null )
				{
					// Only the presence of the key is tested; the entry's content and dataType are
					// not inspected.
					value = allMeta.ContainsKey( varName );
					return BlockReturn.OK;
				}
			}
			else
			{
				Log( LogType.Error, "The Target is invalid" );
			}
			
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads one metaData entry by name from an object implementing plyMetaDataInterface and
	/// converts it to a UnityEngine.Object through TryGetUnityObject.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get UnityObject", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
		ReturnValueString = "Return - UnityObject", ReturnValueType = typeof( UnityObject_Value ) , Description = "Return the value of a MetaData entry as Unity.Object. Returns null if the variable was not found or if value was in a type that could not be converted. UnityObject is normally used where a Texture, SoundClip, Material, or other such resource type object is required but can also represent a GameObject or Component." )]
	public class GetMeta_asUnityObject_plyBlock : UnityObject_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";
		
		/// <summary>
		/// Required, since Created rejects null. The evaluated result must implement
		/// plyMetaDataInterface, or the run fails as an invalid target.
		/// </summary>
		[plyBlockField( "in", ShowAfterField = "as UnityObject", SubName = "Target", ShowName = true, Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Cleared first so that a non-interface target or a missing entry returns null.
				// There is no reset after the catch.
				value = null;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;
				
				if ( metaInt != null )
				{
					// GetMetaData returns null for an unknown name, which is reported separately
					// from a type mismatch.
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// The conversion writes straight into value; when it returns false, the
						// entry's dataType is logged with its name.
						if ( var.TryGetUnityObject( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The data value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The data could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			// On a failed conversion, value is whatever TryGetUnityObject wrote to its out
			// parameter, or null from the earlier clear on other paths.
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry and converts it to a Boolean through TryGetBool, following the same
	/// target and lookup sequence as the other metaData getters.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get Bool", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - Boolean", ReturnValueType = typeof( Bool_Value ) , Description = "Return the value of a metaData entry as Boolean." )]
	public class GetMeta_asBool_plyBlock : Bool_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";

		[plyBlockField( "in", ShowAfterField = "as Boolean", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// A false default is set before anything that can fail, so a bad target or missing
				// entry yields false alongside the Error return.
				value = false;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;
				
				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// Succeeds only when the entry's stored value converts to bool; otherwise
						// its dataType is logged.
						if ( var.TryGetBool( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The data value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The data could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry and converts it to a Color, falling back to black on any failure.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get Color", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - Color", ReturnValueType = typeof( Color_Value ) , Description = "Return the value of a metaData entry as Color." )]
	public class GetMeta_asColor_plyBlock : Color_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";

		[plyBlockField( "in", ShowAfterField = "as Color", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// value is not set beforehand; on success TryGetColor supplies it, and every other
				// path ends at the black assignment below.
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;
				
				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// The conversion result goes directly into value through the out
						// parameter, so an OK return needs no further assignment.
						if ( var.TryGetColor( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The data value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The data could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}

			// Reached after a bad target, a missing entry, a failed conversion or a caught
			// exception. For example, a target with no entry named "tint" returns Error with value
			// (0, 0, 0, 1).
			value = Color.black;
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry and converts it to a Component through TryGetComponent; on failure,
	/// value is null unless the conversion itself wrote something else.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get Component", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - Component", ReturnValueType = typeof( Component_Value ) , Description = "Return the value of a metaData entry as Component." )]
	public class GetMeta_asComponent_plyBlock : Component_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";

		[plyBlockField( "in", ShowAfterField = "as Component", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Cleared before evaluation so that non-interface targets and missing entries
				// leave null. No reset follows the catch.
				value = null;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;

				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// Only an entry whose stored value converts to a Component succeeds; the
						// rejected dataType is included in the log.
						if ( var.TryGetComponent( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid [" + varName + "]" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}

			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry and converts it to a float through TryGetFloat.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get Float", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - Float", ReturnValueType = typeof( Float_Value ) , Description = "Return the value of a metaData entry as Float." )]
	public class GetMeta_asFloat_plyBlock : Float_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";

		[plyBlockField( "in", ShowAfterField = "as Float", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Zero is set as the result for a bad target or missing entry; after a failed
				// conversion, value is whatever TryGetFloat wrote.
				value = 0f;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;

				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// When the entry does not convert to float, its dataType is logged and the
						// run falls through to Error.
						if ( var.TryGetFloat( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}

			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry and converts it to a GameObject through TryGetGameObject; unlike most
	/// metaData getters, the target field has no empty-value label, and Created still requires it.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get GameObject", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - GameObject", ReturnValueType = typeof( GameObject_Value ) , Description = "Return the value of a metaData entry as GameObject." )]
	public class GetMeta_asGameObject_plyBlock : GameObject_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";

		[plyBlockField( "in", ShowAfterField = "as GameObject", SubName = "Target", ShowName = true, Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Null is set first so that paths that fail before the conversion return no
				// object.
				value = null;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;

				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// The conversion fills value through its out parameter; a false result
						// logs the entry's dataType.
						if ( var.TryGetGameObject( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}

			return BlockReturn.Error;
		}
	}

	/// <summary>
	/// Reads a metaData entry and converts it to an int through TryGetInt.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get Int", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - Integer", ReturnValueType = typeof( Int_Value ) , Description = "Return the value of a metaData entry as Integer." )]
	public class GetMeta_asInt_plyBlock : Int_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";
		
		[plyBlockField( "in", ShowAfterField = "as Int", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Zero is set first, so a bad target or missing entry returns 0 with Error; after
				// a failed TryGetInt, value is whatever that call wrote.
				value = 0;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;

				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// The conversion writes value directly, and an entry whose value does not
						// convert to int is logged with its dataType.
						if ( var.TryGetInt( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}

			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry and converts it to a Rect, returning an empty rectangle on any
	/// failure.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get Rect", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - Rectangle", ReturnValueType = typeof( Rect_Value ), Description = "Return the value of a metaData entry as Rectangle." )]
	public class GetMeta_asRect_plyBlock : Rect_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";

		[plyBlockField( "in", ShowAfterField = "as Rect", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}

		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// value is not set beforehand; the final assignment below covers every failure
				// path, including caught exceptions.
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;

				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						if ( var.TryGetRect( out value ) )
						{
							return BlockReturn.OK;
						}
						else
						{
							Log( LogType.Error, "The variable value can't be converted [" + varName + "] [" + var.dataType +"]" );
						}
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}

			// The default Rect has x, y, width and height all 0, which is what a caller receives
			// with an Error result.
			value = new Rect();
			return BlockReturn.Error;
		}
	}
	
	
	/// <summary>
	/// Reads a metaData entry as text by calling its ToString, so no type conversion can fail once
	/// the entry is found.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get String", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - String", ReturnValueType = typeof( String_Value ), Description = "Return the value of a metaData entry as String." )]
	public class GetMeta_asString_plyBlock : String_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";
		
		[plyBlockField( "in", ShowAfterField = "as String", SubName = "Target", ShowName = true, EmptyValueName = "-self-", Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}
		
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;
				
				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// Any found entry succeeds whatever its dataType; the text is whatever
						// plyMetaData.ToString produces for that entry.
						value = var.ToString();
						return BlockReturn.OK;
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			// An empty string is returned alongside Error for a bad target, a missing entry or a
			// caught exception.
			value = "";
			return BlockReturn.Error;
		}
	}


	/// <summary>
	/// Reads a metaData entry's stored value as a plain object through GetValue, with no
	/// conversion.
	/// </summary>
	[plyBlock( "Variables", "metaData", "Get SystemObject", BlockType.Variable, Order = 85, ShowIcon = "meta", CustomStyle = "plyBlox_VarYellowDark" , 
          	ReturnValueString = "Return - SystemObject", ReturnValueType = typeof( SystemObject_Value ), Description = "Return the value of a metaData entry as System.Object." )]
	public class GetMeta_asSystemObject_plyBlock : SystemObject_Value
	{
		[plyBlockField( "Get" , SubName = "Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a metaData entry." )]
		public string varName = "var";
		
		/// <summary>
		/// Required, since Created rejects null, and the evaluated result must implement
		/// plyMetaDataInterface.
		/// </summary>
		[plyBlockField( "in", ShowAfterField = "as SystemObject", SubName = "Target", ShowName = true, Description = "The Object from which to get the metaData." )]
		public SystemObject_Value target = null;

		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty( varName ) && target != null;
			
			if ( !blockIsValid )
			{
				Log( LogType.Error, "The name and target must be set." );
			}
		}
		
		
		public override BlockReturn Run( BlockReturn param ) 
		{ 
			try
			{
				// Set to null before evaluation; since there is no conversion step, every failure
				// path leaves it null.
				value = null;
				plyMetaDataInterface metaInt = target.RunAndGetSystemObject() as plyMetaDataInterface;

				if ( metaInt != null )
				{
					plyMetaData var = metaInt.GetMetaData( varName );
					
					if ( var != null )
					{
						// The raw stored object is returned unconverted, so the run succeeds for
						// any entry that exists.
						value = var.GetValue();
						return BlockReturn.OK;
					}
					else
					{
						Log( LogType.Error, "The variable could not be found [" + varName + "]" );
					}
				}
				else
				{
					Log( LogType.Error, "The Target is invalid" );
				}
			}
			catch ( Exception e )
			{
				Log( LogType.Error, e.Message );
			}
			
			// Failures reach this line with value still null from the earlier clear, and the
			// specific cause has already been logged.
			return BlockReturn.Error;
		}
	}
	
	#endregion Meta
}
