/*
 * RunAndGetInt calls RunForValue, then returns the value field; RunAndGetValue boxes it.
 */
namespace brimeNix
{
	public class Int_Value : plyValue_Block
	{
		public int value;

		public int RunAndGetInt()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetInt();
		}
	}
}
