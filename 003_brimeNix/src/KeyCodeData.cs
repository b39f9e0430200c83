/*
 * A serializable wrapper around one Unity KeyCode value.
 */
using System;
using UnityEngine;

namespace brimeNix
{
	[Serializable]
	public class KeyCodeData
	{
		public KeyCode code;
	}
}
