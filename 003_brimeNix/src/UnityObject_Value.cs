/*
 * Value block that yields a Unity object: it runs itself, then returns its value field.
 */
namespace brimeNix
{
	public class UnityObject_Value : plyValue_Block
	{
		public UnityEngine.Object value;

		public UnityEngine.Object RunAndGetUnityObject()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetUnityObject();
		}
	}
}
