namespace brimeNix
{
	public class plyVar_Value : plyValue_Block
	{
		public plyVar value;

		public plyVar RunAndGetVariable()
		{
			RunForValue();
			return value;
		}

		// The value of the variable, not the variable itself.
		public override object RunAndGetValue()
		{
			plyVar v = RunAndGetVariable();
			return v == null ? null : v.GetValue();
		}
	}
}
