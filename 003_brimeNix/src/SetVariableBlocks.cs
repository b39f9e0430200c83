using UnityEngine;
using System;

namespace brimeNix
{
	#region Temp
	[plyBlock("Variables", "Temp Variables", "Set Temp Value", BlockType.Action, Order = 82, ShowIcon = "temp", Description = "Set the value of a temp variable. Will create a new temp variable if the named variable does not exist.")]
	public class SetTempVar_plyBlock : plyBlock
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Set", SubName = "Variable Name - String", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of the variable to set.")]
		public string varName = "var";
		
		/// <summary>
		/// Value to set the variable to.
		/// </summary>
		[plyBlockField("to", SubName = "Value - Any", ShowName = true, Description = "Value to set the variable to.")]
		public plyValue_Block toValue;
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name should be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			object o = toValue == null ? null : toValue.RunAndGetValue();
			owningEvent.SetTempVarValue(varName, o);

			return BlockReturn.OK;
		}
		
		#endregion
	}

	[plyBlock("Variables", "Temp Variables", "Get Temp Value", BlockType.Variable, ReturnValueString = "Return - Based on variable type", CustomStyle = "plyBlox_VarYellowDark",
		ShowIcon = "temp", Order = 82, ReturnValueType = typeof(SystemObject_Value), Description = "Return the value of a temp variable. Returns null if the variable was not found.")]
	public class GetTempVar_plyBlock : SystemObject_Value
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Get", SubName = "Variable Name - String", ShowValue = true, ShowName = false, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of a local variable.")]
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
			value = owningEvent.GetTempVarValue(varName);
			return BlockReturn.OK;
		}
		#endregion
	}
	#endregion

	#region Local
	[plyBlock("Variables", "Local Variables", "Set Local Value", BlockType.Action, Order = 81, ShowIcon = "local", Description = "Set the value of a local variable. Will create a new local variable if the named variable does not exist.")]
	public class SetLocalVar_plyBlock : plyBlock
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Set", SubName = "Variable Name - String", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of the variable to set.")]
		public string varName = "var";
		
		/// <summary>
		/// Value to set the variable to.
		/// </summary>
		[plyBlockField("to", SubName = "Value - Any", ShowName = true, Description = "Value to set the variable to.")]
		public plyValue_Block toValue;
		
		/// <summary>
		/// The plyBlox Object in which to set the variable. You may leave this unset to set a local variable of the current Blox object (Self plyBlox).
		/// </summary>
		[plyBlockField("in", SubName = "Target - plyBlox Object", ShowName = true, EmptyValueName = "-self-", Description = "The plyBlox Object in which to set the variable. You may leave this unset to set a local variable of the " +
			"current Blox object (Self plyBlox).")]
		public plyBlox_Value target;
		
		/// <summary>
		/// Set whether this variable partakes in encoding/ decoding of variable data. This is normally used to persists the variable value (loading/ saving).
		/// Note that object types like SytsemObject, GameObject and UnityObject can't be encoded and will not partake even if you set this flag.
		/// This flag will only be applied to new variables and will not change the flag if the variable already exist so that you can be sure it will not change
		/// the flag for variables you defined in the editor if yo uforget to change it here.
		/// </summary>
		[plyBlockField("persist", SubName = "Persist - Boolean", Description = "Set whether this variable partakes in encoding/ decoding of variable data. " +
			"This is normally used to persists the variable value (loading/ saving). Note that object types like SytsemObject, GameObject and UnityObject can't " +
			"be encoded and will not partake even if you set this flag. This flag will only be applied to new variables and will not change the flag if the variable " +
			"already exist so that you can be sure it will not change the flag for variables you defined in the editor if yo uforget to change it here.")]
		public bool persist = false;
		
		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name should be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			plyBlox currentTarget = (target == null ? owningBlox : target.RunAndGetplyBlox());
			if(currentTarget != null)
			{
				object o = toValue == null ? null : toValue.RunAndGetValue();
				currentTarget.SetLocalVarValue(varName, o, persist);
				return BlockReturn.OK;
			}
			
			Log(LogType.Error, "The Target is invalid [" + varName + "]");
			return BlockReturn.Error;
		}
		
		#endregion
	}
	#endregion

	#region Global
	[plyBlock("Variables", "Global Variables", "Set Global Value", BlockType.Action, Order = 80, ShowIcon = "global", Description = "Set the value of a global variable. Will create a new global variable if the named variable does not exist.")]
	public class SetGlobalVar_plyBlock : plyBlock
	{
		#region Public Instance Varaibles
		
		/// <summary>
		/// Name of a local variable.
		/// </summary>
		[plyBlockField("Set", SubName = "Variable Name - String", ShowName = true, ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel", Description = "Name of the variable to set.")]
		public string varName = "var";
		
		/// <summary>
		/// Value to set the variable to.
		/// </summary>
		[plyBlockField("to", SubName = "Value - Any", ShowName = true, Description = "Value to set the variable to.")]
		public plyValue_Block toValue;

		/// <summary>
		/// Set whether this variable partakes in encoding/ decoding of variable data. This is normally used to persists the variable value (loading/ saving).
		/// Note that object types like SytsemObject, GameObject and UnityObject can't be encoded and will not partake even if you set this flag.
		/// This flag will only be applied to new variables and will not change the flag if the variable already exist so that you can be sure it will not change
		/// the flag for variables you defined in the editor if yo uforget to change it here.
		/// </summary>
		[plyBlockField("persist", SubName = "Persist - Boolean", Description = "Set whether this variable partakes in encoding/ decoding of variable data. " +
			"This is normally used to persists the variable value (loading/ saving). Note that object types like SytsemObject, GameObject and UnityObject can't " +
			"be encoded and will not partake even if you set this flag. This flag will only be applied to new variables and will not change the flag if the variable " +
			"already exist so that you can be sure it will not change the flag for variables you defined in the editor if yo uforget to change it here.")]
		public bool persist = false;

		#endregion
		#region Public Methods
		
		public override void Created()
		{
			blockIsValid = !string.IsNullOrEmpty(varName);
			if(!blockIsValid)
			{
				Log(LogType.Error, "The Variable Name should be set.");
				return;
			}
		}
		
		public override BlockReturn Run(BlockReturn param)
		{
			if(owningBlox.BloxGlobal != null)
			{
				object o = toValue == null ? null : toValue.RunAndGetValue();
				owningBlox.BloxGlobal.SetVarValue(varName, o, persist);
				return BlockReturn.OK;
			}
			
			Log(LogType.Error, "The plyBloxGlobal object was not found [" + varName + "]");
			return BlockReturn.Error;
		}
		
		#endregion
	}
	#endregion
}
