/*
 * Value block that finds a Hashtable held in a plyBlox variable by name and returns the entry
 * stored under a string key. The name is tried first as a temporary variable of the owning event,
 * then as a local variable of the owning blox. An undefined name, or a variable that holds no
 * Hashtable, logs an error and returns BlockReturn.Error.
 */
using UnityEngine;
using brimeNix;
using ExitGames.Client.Photon;

namespace PhotonBlox
{
		[plyBlockAttribute("Photon", "Hashtable", "Get", BlockType.Value, ReturnValueType = typeof(SystemObject_Value), ShowName = "Get", ReturnValueString = "Return Any Value", Description = "Return value with the specified key from Hashtable. Return null and error message on console if its invalid.")]
		public class PhotonGetHashtable : SystemObject_Value
		{
				[plyBlockField("from Hashtable", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), EmptyValueName = "ABC", Description = "Name of the Hashtable.")]
				public String_Value name;

				[plyBlockField("key", ShowName = true, ShowValue = true, DefaultObject = typeof(String_Value), EmptyValueName = "Key", Description = "Name of key for this value on the Hashtable.")]
				public String_Value key;

				public override BlockReturn Run (BlockReturn param)
				{
						string n = (name == null) ? null : name.RunAndGetString ();
						Hashtable h = null;

						if (owningEvent.TempVariableDefined (n)) {
								h = owningEvent.GetTempVarValue (n) as Hashtable;
						} else if (owningBlox.LocalVariableDefined (n)) {
								h = owningBlox.GetLocalVarValue (n) as Hashtable;
						}

						if (h == null) {
								Debug.LogError ("Name for Hashtable is undefined on " + owningBlox, owningBlox.gameObject);
								return BlockReturn.Error;
						}

						string k = (key == null) ? null : key.RunAndGetString ();

						// A missing key also returns Error and leaves value as the previous run
						// set it. The key is always looked up as a string.
						if (h.ContainsKey (k)) {
								value = h [k];
						} else {
								Debug.LogError (string.Format ("Could not found the key: {0} in Hashtable: {1}.", k, n));
                          
								return BlockReturn.Error;
						}

						return param;
				}
		}
}
