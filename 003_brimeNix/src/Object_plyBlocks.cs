/*
 * Blocks that read or change basic GameObject properties: name, layer, tag, parent and child
 * relations. Every block resolves its target the same way on each run. It uses the Blox's own
 * GameObject when the target field is unset and otherwise runs the target value block; nothing is
 * cached between runs. Setters check in Created that their value block exists, then check the
 * evaluated value at run time before writing. Getters copy the property into their inherited
 * result value. On an unusable target or value the blocks return Error, and all but the parent
 * setter also clear blockIsValid.
 */
using System;
using UnityEngine;

namespace brimeNix
{
	#region SetName
	[plyBlockAttribute("Object","Object", "Set Name",
	                   BlockType.Action, ShowIcon="object",
	                   Order=10, 
	                   Description="Set the Name of the object.")]
	public class SetObjectName_plyBlock : String_Value
	{
		[plyBlockField("Set Name of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true,
			Description="The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
		public GameObject_Value target;

		[plyBlockField("to",
			ShowName = true, ShowValue = true,
			EmptyValueName = "-invalid-", DefaultObject = typeof(String_Value), 
			SubName = "Value - String",
			Description="")]
		public String_Value val;

		public override void Created()
		{
			// The value block must exist at creation; its evaluated string is only checked at run
			// time, because it can differ between runs.
			blockIsValid = (val != null);
			if (!blockIsValid) Log(LogType.Error, "The value field must be set.");
		}

		public override BlockReturn Run (BlockReturn param)
		{
			// An unset target means the Blox's own GameObject; a target block that evaluates to
			// nothing lands in the error branch.
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				string str = val.RunAndGetString();
				// A null or empty string is refused before assignment, so a run either renames the
				// object to a non-empty name or leaves it untouched and reports Error.
				if (string.IsNullOrEmpty(str)) {
					Log (LogType.Error, "The value is invalid (empty).");
					blockIsValid = false;
					return BlockReturn.Error;
				}

				obj.name = str;
			} else {
				Log(LogType.Error, "Target is invalid.");
				blockIsValid = false;
				return BlockReturn.Error;
			}
			
			return BlockReturn.OK;
		}
	}
	#endregion

	#region GetName
	[plyBlockAttribute("Object","Object", "Get Name",
	                    BlockType.Variable, ShowIcon="object",
	                    CustomStyle = "plyBlox_VarYellowDark",
	                    Order=10,
	                    ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
	                    Description="Return the Name of the object.")]
	public class GetObjectName_plyBlock : String_Value
	{
		[plyBlockField("Name of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true,
			Description="The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
		public GameObject_Value target;
		
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				// The name is copied into this block's result; on a missing target, the result
				// keeps whatever it held from an earlier run.
				value = obj.name;
				return BlockReturn.OK;
			}

			Log(LogType.Error, "Target is invalid.");
			blockIsValid = false;
			return BlockReturn.Error;
		}
	}
	#endregion
	
	#region SetLayer
	[plyBlockAttribute("Object","Object", "Set Layer",
	                   BlockType.Action, ShowIcon="object",
	                   Order=10, 
	                   Description="Set the Layer of the object.")]
	public class SetObjectLayer_plyBlock : String_Value
	{
		[plyBlockField("Set Layer of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true,
			Description="The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
		public GameObject_Value target;
		
		[plyBlockField("to",
			ShowName = true, ShowValue = true,
			EmptyValueName = "-invalid-", DefaultObject = typeof(Int_Value), 
			SubName = "Value - Integer",
			Description="")]
		public Int_Value val;
		
		public override void Created()
		{
			blockIsValid = (val != null);
			if (!blockIsValid) Log(LogType.Error, "The value field must be set.");
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				// The integer is evaluated once and checked against Unity's 32 layer slots before
				// it is written.
				int v = val.RunAndGetInt();
				// For example, 8 passes and becomes the object's layer, while -1 or 32 is rejected
				// and the object keeps its current layer.
				if (v < 0 || v > 31) {
					Log (LogType.Error, "The value is invalid (must be value from 0 to 31).");
					blockIsValid = false;
					return BlockReturn.Error;
				}
				obj.layer = v;
			} else {
				Log(LogType.Error, "Target is invalid.");
				blockIsValid = false;
				return BlockReturn.Error;
			}
			
			return BlockReturn.OK;
		}
	}
	#endregion

	#region SetTag
	[plyBlockAttribute("Object","Object", "Set Tag",
	                   BlockType.Action, ShowIcon="object",
	                   Order=10, 
	                   Description="Set the Tag of the object.")]
	public class SetObjectTag_plyBlock : String_Value
	{
		[plyBlockField("Set Tag of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true,
			Description="The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
		public GameObject_Value target;
		
		[plyBlockField("to",
			ShowName = true, ShowValue = true,
			EmptyValueName = "-invalid-", DefaultObject = typeof(String_Value), 
			SubName = "Value - String",
			Description="")]
		public String_Value val;
		
		public override void Created()
		{
			blockIsValid = (val != null);
			if (!blockIsValid) Log(LogType.Error, "The value field must be set.");
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				string str = val.RunAndGetString();
				// Null or empty tags are rejected here, as in Set Name; any other string is
				// assigned unchanged.
				if (string.IsNullOrEmpty(str)) {
					Log (LogType.Error, "The value is invalid (empty).");
					blockIsValid = false;
					return BlockReturn.Error;
				}
				
				obj.tag = str;
			} else {
				Log(LogType.Error, "Target is invalid.");
				blockIsValid = false;
				return BlockReturn.Error;
			}
			
			return BlockReturn.OK;
		}
	}
	#endregion
	
	#region GetTag
	[plyBlockAttribute("Object","Object", "Get Tag",
	                    BlockType.Variable, ShowIcon="object",
	                    CustomStyle = "plyBlox_VarYellowDark",
	                    Order=10,
	                    ReturnValueString = "Return - String", ReturnValueType = typeof(String_Value),
	                    Description="Return the Tag of the object.")]
	public class GetObjectTag_plyBlock : String_Value
	{
		[plyBlockField("Tag of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true,
			Description="The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
		public GameObject_Value target;
		
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				// The tag is copied into the result; as with Get Name, a failed run leaves the
				// previous result in place.
				value = obj.tag;
				return BlockReturn.OK;
			}

			Log(LogType.Error, "Target is invalid.");
			blockIsValid = false;
			return BlockReturn.Error;
		}
	}
	#endregion
	
	#region IsChild
	[plyBlockAttribute("Object","Object", "Is Child of",
	                   BlockType.Condition, ShowIcon="object",
	                   ReturnValueType = typeof(Bool_Value), ReturnValueString = "Return - Boolean",
	                   Order=10,
	                   Description="Return True if the object is a child of specified object.")]
	public class IsChild_plyBloxk : Bool_Value
	{
		[plyBlockField("target", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowValue = true,
			Description="Object to check.")]
		public GameObject_Value target;
		
		[plyBlockField("is Child of", SubName = "Parent - GameObject",
		               ShowName = true, ShowValue = true,
		               EmptyValueName = "-invalid-",
		               Description="Check if child of this object.")]
		public GameObject_Value parent;
		
		public override void Created ()
		{
			// Only the parent is mandatory; the target may stay unset, and then it means the
			// Blox's own GameObject.
			blockIsValid = (parent != null);
			if (!blockIsValid) Log (LogType.Error, "The Parent to check must be specified.");
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// The parent is resolved before the target, so an invalid parent is reported even when
			// the target is also invalid, and the target block is then never run.
			GameObject parObj = parent.RunAndGetGameObject();
			if (parObj != null) {
				GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
				if (obj != null) {
					// IsChildOf is true for descendants at any depth and for the object itself.
					// For example, with parent P, child C and grandchild G, checking G against P
					// and checking P against P both give true.
					value = obj.transform.IsChildOf(parObj.transform);
					return BlockReturn.OK;
				}
				Log (LogType.Error, "The Target to check is invalid.");
			} else {
				Log (LogType.Error, "The Parent to check is invalid.");
			}
			
			// Both failure branches fall through to here after logging which side was invalid.
			blockIsValid = false;
			return BlockReturn.Error;
		}
	}
	#endregion

	#region GetChildCount
	[plyBlockAttribute("Object","Object", "Child Count",
	                   BlockType.Variable, ShowIcon="object",
	                   CustomStyle = "plyBlox_VarYellowDark",
	                   ReturnValueType = typeof(Int_Value), ReturnValueString = "Return - Integer",
	                   Order=10,
	                   Description="Return the number of child objects the object has.")]
	public class GetObjectChildCount_plyBlock : Int_Value
	{
		[plyBlockField("Child Count of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true,
			Description="The target GameObject. You can leave this -self- to use the plyBlox object this block is in.")]
		public GameObject_Value target;
		
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				// childCount counts direct children only, so grandchildren are not included.
				value = obj.transform.childCount;
				return BlockReturn.OK; 
			} 
			
			Log (LogType.Error, "Target is invalid.");
			blockIsValid = false;
			// The result is reset to 0 on failure, so a caller reading it after an Error sees zero
			// rather than a previous count.
			value = 0;
			return BlockReturn.Error;
		}
	}
	#endregion

	#region SetParent
	[plyBlockAttribute("Object","Object", "Set Parent",
	                   BlockType.Action, ShowIcon="object",
	                   Order=10, 
	                   Description="Sets the parent object of an object.")]
	public class SetObjectParent_plyBlock : plyBlock
	{
		[plyBlockField("Set parent of", SubName = "Target - GameObject", EmptyValueName="-self-",
			ShowName = true, ShowValue = true)]
		public GameObject_Value target;
		
		[plyBlockField("to",  SubName = "Parent - GameObject", EmptyValueName = "-null-", 
		               ShowName = true, ShowValue = true,
		               Description="Leaving this -null- will cause the target object to be removed from its current parent and place directly under the scene hierarchy.")]
		public GameObject_Value parent;
		
		[plyBlockField("WorldPosStay",
			Description="If true, the parent-relative position, scale and rotation is modified such that the object keeps the same world space position, rotation and scale as before.")]
		public bool worldPositionStays = true;
		
		public override void Created ()
		{
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			GameObject obj = target == null ? owningBlox.gameObject : target.RunAndGetGameObject();
			if (obj != null) {
				// A parent field left unset and a parent block that evaluates to null both end in
				// SetParent(null), which moves the target to the scene root.
				GameObject pobj = parent == null ? null : parent.RunAndGetGameObject();
				// worldPositionStays is passed through. True keeps the world transform and adjusts
				// the local values; false keeps the local values, so the object moves along with
				// its new parent.
				obj.transform.SetParent(pobj == null ? null : pobj.transform, worldPositionStays);
				return BlockReturn.OK;
			}
			Log (LogType.Error, "The Target is invalid.");
			return BlockReturn.Error;
		}
	}
	#endregion
}
