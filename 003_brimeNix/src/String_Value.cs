/*
 * Value block that yields a string: it runs itself, then returns its value field.
 */
namespace brimeNix
{
	public class String_Value : plyValue_Block
	{
		public string value;

		public string RunAndGetString()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetString();
		}
	}
}
