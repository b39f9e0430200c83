/*
 * RunAndGetBool runs the block through RunForValue, then returns its value field.
 */
namespace brimeNix
{
	public class Bool_Value : plyValue_Block
	{
		public bool value;

		public bool RunAndGetBool()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetBool();
		}
	}
}
