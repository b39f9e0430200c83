namespace brimeNix
{
	// Base of the value blocks: a block held in a field whose result is read through RunAndGetX.
	public class plyValue_Block : plyBlock
	{
		public virtual object RunAndGetValue()
		{
			RunForValue();
			return null;
		}

		internal void RunForValue()
		{
			if (CanRun()) Run(BlockReturn.OK);
		}
	}
}
