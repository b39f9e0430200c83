/*
 * Wraps UnityEngine.Input queries as condition blocks that return a boolean and variable blocks
 * that return a float. Each class extends Bool_Value or Float_Value. Created checks its settings,
 * and Run copies the result of one Input call into the inherited value field, always returning OK.
 * The mouse and key blocks are always valid. The button and axis blocks are valid only when a name
 * is set, and that name is looked up by Input at each evaluation. The results reflect Unity's
 * input state for the current frame, so the "go Up" and "go Down" blocks must be evaluated every
 * frame or they will miss the single frame in which the change occurs.
 */
using System;
using UnityEngine;
using brimeNix;

namespace brimeNix 
{
	/// <summary>
	/// Condition block whose value is true only in the frame the chosen mouse button is released.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Mouse Button go Up", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true during the frame the user releases the given mouse button. You need to call this int the Update or similar Block, "
					+ "since the state gets reset each frame. It will not return true until the user has released the mouse button and pressed it again. "
					+ "Button values are 0 for left button, 1 for right button, 2 for the middle button.")]
	public class UnityInput_GetMouseButtonUp_plyBlock : Bool_Value
	{
		/// <summary>
		/// Passed unchanged to Input.GetMouseButtonUp: 0 is left, 1 right, 2 middle. No range check
		/// is made here.
		/// </summary>
		[plyBlockField("Mouse Button", ShowName = true, ShowAfterField = "go Up", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public int mb;			

		public override void Created ()
		{
			this.blockIsValid = true;
		}

		/// <summary>
		/// Overwrites value on each evaluation, so it never keeps a true from an earlier frame.
		/// </summary>
		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetMouseButtonUp(this.mb);
			return BlockReturn.OK;
		}
	}
	
	
	
	/// <summary>
	/// Condition block that is true only in the frame the chosen mouse button is pressed. Holding
	/// the button afterwards gives false until it is released and pressed again.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Mouse Button go Down", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true during the frame the user pressed the given mouse button. You need to call this int the Update or similar Block, " +
					"since the state gets reset each frame. It will not return true until the user has released the mouse button and pressed it again. "
					+ "Button values are 0 for left button, 1 for right button, 2 for the middle button.")]
	public class UnityInput_GetMouseButtonDown_plyBlock : Bool_Value
	{
		[plyBlockField("Mouse Button", ShowName = true, ShowAfterField = "go Down", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public int mb;			

		public override void Created ()
		{
			this.blockIsValid = true;
		}

		/// <summary>
		/// The mouse button index is read on every Run, so a value bound to mb can switch buttons
		/// between frames.
		/// </summary>
		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetMouseButtonDown(this.mb);
			return BlockReturn.OK;
		}
	}
	
	
	
	/// <summary>
	/// Condition block that is true in every frame the chosen button is down; for example, a
	/// three-frame press gives true three times, while the go Down block gives true once.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Mouse Button Held", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns whether the given mouse button is held down. Button values are 0 for left button, 1 for right button, 2 for the middle button.")]
	public class UnityInput_GetMouseButton_plyBlock : Bool_Value
	{
		[plyBlockField("Mouse Button", ShowName = true, ShowAfterField = "Held", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public int mb;			

		public override void Created ()
		{
			this.blockIsValid = true;
		}

		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetMouseButton(this.mb);
			return BlockReturn.OK;
		}		
	}	

	
	
	/// <summary>
	/// Key counterpart of the mouse "go Up" block; the key code comes from KeyCodeData.code at
	/// every Run.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Key go Up", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true during the frame the user releases the key.")]
	public class UnityInput_GetKeyUp_plyBlock : Bool_Value
	{
		/// <summary>
		/// Starts as a new KeyCodeData instance rather than null.
		/// </summary>
		[plyBlockField("Key", ShowAfterField = "go Up", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public KeyCodeData key = new KeyCodeData();
		
		public override void Created ()
		{
			this.blockIsValid = true;
		}

		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetKeyUp(this.key.code);
			return BlockReturn.OK;
		}
	}
		
	
	
	/// <summary>
	/// True only in the first frame of a key press, which makes it suited to one-shot actions.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Key go Down", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true during the frame the user starts pressing down the key.")]
	public class UnityInput_GetKeyDown_plyBlock : Bool_Value
	{
		[plyBlockField("Key", ShowAfterField = "go Down", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public KeyCodeData key = new KeyCodeData();
		
		public override void Created ()
		{
			this.blockIsValid = true;
		}

		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetKeyDown(this.key.code);
			return BlockReturn.OK;
		}
	}	

	
	
	/// <summary>
	/// True in every frame the key stays down, so it suits continuous actions such as movement.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Key Held", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true while the user holds down the key.")]
	public class UnityInput_GetKey_plyBlock : Bool_Value
	{
		[plyBlockField("Key", ShowAfterField = "Held", ShowValue = true, CustomValueStyle = "plyBlox_BoldLabel")]
		public KeyCodeData key = new KeyCodeData();
		
		public override void Created ()
		{
			this.blockIsValid = true;
		}

		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetKey(this.key.code);
			return BlockReturn.OK;
		}
	}

	
	
	/// <summary>
	/// Condition block for a virtual button named in the Unity Input Manager; its value is true
	/// only in the release frame, as returned by Input.GetButtonUp.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Button go Up", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true during the frame the user pressed down the virtual button identified by its name. "+
						"You need to call this in the Update or similar Event, since the state gets reset each frame. It will not return true until the user "+
						"has released the key and pressed it again.")]
	public class UnityInput_GetButtonUp_plyBlock : Bool_Value
	{
		[plyBlockField("Button Name", ShowAfterField = "Button go Up", ShowValue = true, 
				EmptyValueName = "-invalid-", CustomValueStyle = "plyBlox_BoldLabel", 
				SubName = "Axis Name - String",
				Description = "Name of the button as defined in the Unity Input Manager.")]
		public string buttonName;
		
		public override void Created ()
		{
			// A null or empty name makes the block invalid and logs an error; Run itself calls
			// Input without checking the name again.
			this.blockIsValid = !string.IsNullOrEmpty(this.buttonName);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "The button name is invalid.");
		}
		
		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetButtonUp(this.buttonName);
			return BlockReturn.OK;
		}
	}
	
	
	
	/// <summary>
	/// True only in the frame the named virtual button goes down, using the same name check as the
	/// other button blocks.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Button go Down", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true during the frame the user pressed down the virtual button identified by its name. "+
						"You need to call this in the Update or similar Event, since the state gets reset each frame. It will not return true until the user "+
						"has released the key and pressed it again.")]
	public class UnityInput_GetButtonDown_plyBlock : Bool_Value
	{
		
		[plyBlockField("Button Name", ShowAfterField = "Button go Down", ShowValue = true, 
				EmptyValueName = "-invalid-", CustomValueStyle = "plyBlox_BoldLabel", 
				SubName = "Axis Name - String",
				Description = "Name of the button as defined in the Unity Input Manager.")]
		public string buttonName;
		
		public override void Created ()
		{
			this.blockIsValid = !string.IsNullOrEmpty(this.buttonName);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "The button name is invalid.");
		}
		
		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetButtonDown(this.buttonName);
			return BlockReturn.OK;
		}		
	}	
	
	
	
	/// <summary>
	/// True in every frame the named virtual button is held.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Button Held", BlockType.Condition,
		Order = 5, ReturnValueString = "Return - Boolean", ReturnValueType = typeof(Bool_Value),
		Description = "Returns true while the virtual button identified by its name is being held down.")]
	public class UnityInput_GetButton_plyBlock : Bool_Value
	{
		[plyBlockField("Button Name", ShowAfterField = "Button Held", ShowValue = true, 
				EmptyValueName = "-invalid-", CustomValueStyle = "plyBlox_BoldLabel", 
				SubName = "Axis Name - String",
				Description = "Name of the button as defined in the Unity Input Manager.")]
		public string buttonName;
		
		public override void Created ()
		{
			this.blockIsValid = !string.IsNullOrEmpty(this.buttonName);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "The button name is invalid.");
		}
		
		public override BlockReturn Run ( BlockReturn param )
		{
			this.value = UnityEngine.Input.GetButton(this.buttonName);
			return BlockReturn.OK;
		}		
	}	
	
	
	
	/// <summary>
	/// Float variable block: the axis name is checked once in Created, and Input.GetAxisRaw is
	/// queried on each Run, so the value follows the input with no smoothing.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Get Axis Raw", BlockType.Variable,
		Order = 5, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), CustomStyle="plyBlox_VarYellowDark",
		Description = "Returns the value of the virtual axis identified by its name, with no smoothing filtering applied. "
						+"The value will be in the range -1...1 for keyboard and joystick input. "
						+"Since input is not smoothed, keyboard input will always be either -1, 0 or 1. This is useful if you want to do all smoothing of keyboard input processing yourself.")]
	public class UnityInput_GetAxisRaw_plyBlock : Float_Value
	{
		[plyBlockField("Axis Name", ShowAfterField = "Axis (raw)", ShowValue = true, 
				EmptyValueName = "-invalid-", CustomValueStyle = "plyBlox_BoldLabel", 
				SubName = "Axis Name - String",
				Description = "Name of the axis as defined in the Unity Input Manager.")]
		public string axisName;
		
		public override void Created ()
		{
			this.blockIsValid = !string.IsNullOrEmpty(this.axisName);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "The axis name is invalid.");
		}

		public override BlockReturn Run ( BlockReturn param )
		{
			// Stores the raw reading; for keyboard input this is one of the three values listed in
			// the block's description, with no values in between.
			this.value = UnityEngine.Input.GetAxisRaw(this.axisName);
			return BlockReturn.OK;
		}
	}
	
	
	
	/// <summary>
	/// Same as the raw axis block but reads the smoothed value through Input.GetAxis, so a held key
	/// moves the value toward 1 over several frames instead of jumping straight to it.
	/// </summary>
	[plyBlockAttribute ("Input", "Input", "Get Axis", BlockType.Variable,
		Order = 5, ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value), CustomStyle="plyBlox_VarYellowDark",
		Description = "Returns the value of the virtual axis identified by its Name. The value will be in the range -1...1 for keyboard and joystick input. "
						+"If the axis is setup to be delta mouse movement, the mouse delta is multiplied by the axis sensitivity and the range is not -1...1. "
						+"This is frame-rate independent; you do not need to be concerned about varying frame-rates when using this value.")]
	public class UnityInput_GetAxis_plyBlock : Float_Value
	{
		[plyBlockField("Axis Name", ShowAfterField = "Axis", ShowValue = true, 
				EmptyValueName = "-invalid-", CustomValueStyle = "plyBlox_BoldLabel", 
				SubName = "Axis Name - String",
				Description = "Name of the axis as defined in the Unity Input Manager.")]
		public string axisName;
		
		public override void Created ()
		{
			this.blockIsValid = !string.IsNullOrEmpty(this.axisName);
			if (!this.blockIsValid)
				this.Log(LogType.Error, "The axis name is invalid.");
		}

		public override BlockReturn Run ( BlockReturn param )
		{
			// The value is refreshed on each evaluation; Input applies the smoothing between
			// frames, so no state is kept in this block.
			this.value = UnityEngine.Input.GetAxis(this.axisName);
			return BlockReturn.OK;
		}
	}
}
