/*
 * Four blocks read or write a Light's intensity and color, and each resolves its target the same
 * way. An unset target means the Light on the Blox's own GameObject; otherwise the target value
 * block is run to produce a component. The resolved Light is kept in a private field. With
 * cacheTarget on, that field is reused on later runs; with it off, it is dropped after each run so
 * the next run looks it up again. Created forces caching on for the self case, and the two setter
 * blocks also refuse to validate without a value block.
 */
using System;
using UnityEngine;

namespace brimeNix
{
	#region Intensity_Get
	[plyBlockAttribute("Render","Light", "Get Intensity",
	                   BlockType.Variable, ShowIcon="light",
	                   CustomStyle = "plyBlox_VarYellowDark",
	                   Order=8,
	                   ReturnValueString = "Return - Float", ReturnValueType = typeof(Float_Value),
	                   Description="Get the Intensity value of a light.")]
	public class Light_GetIntensity_plyBlock : Float_Value
	{
		[plyBlockField("Get Intensity from",
		               ShowName =true, ShowValue=true, 
		               SubName="Target - Component (Light)", EmptyValueName="-self-light-",
		               BasicTypeHint=typeof(Light),
		               Description="The Light to use. You can leave this -self-light- for the Light of the object this block is in.")]
		public Component_Value target;
		
		[plyBlockField("Cache target",
		               Description="Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget = false;
		
		// class variables (not exposed to designer) for caching
		Light light = null;
		
		public override void Created ()
		{
			blockIsValid = true;
			
			// With no target, the Light comes from the Blox's own GameObject, which does not
			// change, so caching is forced on whatever the designer chose.
			if (target == null) cacheTarget = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			// The lookup only happens when nothing is cached: always on the first run, and on
			// every run when cacheTarget is off because the field is cleared below.
			if (light == null) {
				object obj = target == null ? 
					owningBlox.gameObject.GetComponent<Light>() : target.RunAndGetComponent();

				// The resolved object is cast with as, so a target that yields some other
				// component type, or nothing, leaves light null and takes the error path. For
				// example, a target resolving to a Transform gives null here, and the run returns
				// Error.
				light = obj as Light;
				if (light == null) {
					// On failure the field stays null, so a later run tries the lookup again.
					blockIsValid = false;
					Log (LogType.Error, "Target is invalid.");
					return BlockReturn.Error;
				}
			}
			
			// The result holds the intensity read on this run; later changes to the Light do not
			// reach it until the block runs again.
			value = light.intensity;
			
			// Clearing the reference makes the next run resolve the target afresh, which picks up
			// a target that now points at a different Light.
			if (!cacheTarget) light = null;
			
			return BlockReturn.OK;
		}
	}
	#endregion
	
	#region Intensity_Set
	[plyBlockAttribute("Render","Light", "Set Intensity",
	                   BlockType.Action, ShowIcon="light",
	                   Order=8,
	                   Description="Set the Intensity value of a light.")]
	public class Light_SetIntensity_plyBlock : plyBlock
	{
		[plyBlockField("Set Intensity of",
		               ShowName =true, ShowValue=true, 
		               SubName="Target - Component (Light)", EmptyValueName="-self-light-",
		               BasicTypeHint=typeof(Light),
		               Description="The Light to use. You can leave this -self-light- for the Light of the object this block is in.")]
		public Component_Value target;
		
		[plyBlockField("to",
		               ShowName =true, ShowValue=true, 
		               DefaultObject=typeof(Float_Value),
		               SubName="Value - Float",
		               Description="")]
		public Float_Value value;

		[plyBlockField("Cache target",
		               Description="Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget = false;
		
		// class variables (not exposed to designer) for caching
		Light light = null;
		
		public override void Created ()
		{
			stopAllOnError = false;
			// Only the value block is required; a missing target is allowed because it falls back
			// to the self Light.
			blockIsValid = (value != null);
			if (!blockIsValid) Log (LogType.Error, "Intensity value should be set.");

			if (target == null) cacheTarget = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (light == null) {
				object obj = target == null ? 
					owningBlox.gameObject.GetComponent<Light>() : target.RunAndGetComponent();

				light = obj as Light;
				if (light == null) {
					blockIsValid = false;
					Log (LogType.Error, "Target is invalid.");
					return BlockReturn.Error;
				}
			}
			
			// The value block is run on every call, so the intensity follows whatever it evaluates
			// to now, even when the Light itself comes from the cache.
			light.intensity = value.RunAndGetFloat();
			
			if (!cacheTarget) light = null;
			
			return BlockReturn.OK;
		}
	}
	#endregion
	
	#region Color_Set
	[plyBlockAttribute("Render","Light", "Set Color",
	                   BlockType.Action, ShowIcon="light",
	                   Order=8,
	                   Description="Set the color of a light.")]
	public class Light_SetColor_plyBlock : plyBlock
	{
		[plyBlockField("Set Color of",
		               ShowName =true, ShowValue=true, 
		               SubName="Target - Component (Light)", EmptyValueName="-self-light-",
		               BasicTypeHint=typeof(Light),
		               Description="The Light to use. You can leave this -self-light- for the Light of the object this block is in.")]
		public Component_Value target;
		
		[plyBlockField("to",
		               ShowName =true, ShowValue=true, 
		               DefaultObject=typeof(Color_Value),
		               SubName="Value - Float",
		               Description="")]
		public Color_Value value;

		[plyBlockField("Cache target",
		               Description="Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget = false;
		
		// class variables (not exposed to designer) for caching
		Light light = null;
		
		public override void Created ()
		{
			stopAllOnError = false;
			blockIsValid = (value != null);
			if (!blockIsValid) Log (LogType.Error, "Color field should be set.");

			// As in the getters, the self case is always cached.
			if (target == null) cacheTarget = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (light == null) {
				object obj = target == null ? 
					owningBlox.gameObject.GetComponent<Light>() : target.RunAndGetComponent();

				light = obj as Light;
				if (light == null) {
					blockIsValid = false;
					Log (LogType.Error, "Target is invalid.");
					return BlockReturn.Error;
				}
			}
			
			// The Light is resolved before the color block runs, so on an invalid target the color
			// value block is never evaluated.
			light.color = value.RunAndGetColor();
			
			if (!cacheTarget) light = null;
			
			return BlockReturn.OK;
		}
	}
	#endregion

	#region Color_Get
	[plyBlockAttribute("Render","Light", "Get Color",
	                   BlockType.Variable, ShowIcon="light",
	                   CustomStyle = "plyBlox_VarYellowDark",
	                   Order=8,
	                   ReturnValueString = "Return - Color", ReturnValueType = typeof(Color_Value),
	                   Description="Get the color of a light.")]
	public class Light_GetColor_plyBlock : Color_Value
	{
		[plyBlockField("Get Color from",
		               ShowName =true, ShowValue=true, 
		               SubName="Target - Component (Light)", EmptyValueName="-self-light-",
		               BasicTypeHint=typeof(Light),
		               Description="The Light to use. You can leave this -self-light- for the Light of the object this block is in.")]
		public Component_Value target;
		
		[plyBlockField("Cache target",
		               Description="Tell plyBlox whether it may cache a reference to the Target Object, if you know it will not change, improving performance a little. This is done either way when the target is -self-")]
		public bool cacheTarget = false;
		
		// class variables (not exposed to designer) for caching
		Light light = null;
		
		public override void Created ()
		{
			blockIsValid = true;
			
			if (target == null) cacheTarget = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if (light == null) {
				object obj = target == null ? 
					owningBlox.gameObject.GetComponent<Light>() : target.RunAndGetComponent();

				light = obj as Light;
				if (light == null) {
					blockIsValid = false;
					Log (LogType.Error, "Target is invalid.");
					return BlockReturn.Error;
				}
			}
			
			// The Light's current color is stored as this block's result; with caching off, the
			// reference is then released below.
			value = light.color;
			
			if (!cacheTarget) light = null;
			
			return BlockReturn.OK;
		}
	}
	#endregion
}
