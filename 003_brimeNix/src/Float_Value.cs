/*
 * RunAndGetFloat calls RunForValue, then returns the value field; RunAndGetValue boxes it.
 */
namespace brimeNix
{
	public class Float_Value : plyValue_Block
	{
		public float value;

		public float RunAndGetFloat()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetFloat();
		}
	}
}
