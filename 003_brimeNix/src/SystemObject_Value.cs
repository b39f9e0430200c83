/*
 * Value block that yields any object: it runs itself, then returns its value field.
 */
namespace brimeNix
{
	public class SystemObject_Value : plyValue_Block
	{
		public object value;

		public object RunAndGetSystemObject()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetSystemObject();
		}
	}
}
