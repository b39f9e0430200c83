/*
 * Runs itself as a value block, then returns its plyBlox field, also as an object.
 */
namespace brimeNix
{
	public class plyBlox_Value : plyValue_Block
	{
		public plyBlox value;

		public plyBlox RunAndGetplyBlox()
		{
			RunForValue();
			return value;
		}

		public override object RunAndGetValue()
		{
			return RunAndGetplyBlox();
		}
	}
}
