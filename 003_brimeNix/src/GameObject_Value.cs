/*
 * RunAndGetGameObject calls RunForValue, then returns the value field; RunAndGetValue returns that
 * same GameObject as an object.
 */
using UnityEngine;

namespace brimeNix
{
	public class GameObject_Value : plyValue_Block
	{
		public GameObject value;

		public GameObject RunAndGetGameObject()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetGameObject();
		}
	}
}
