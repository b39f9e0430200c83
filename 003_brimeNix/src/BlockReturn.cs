namespace brimeNix
{
	// What a block's Run hands to the next block (its param) and to the runner.
	// The other spellings used by some blocks are the same values.
	public enum BlockReturn
	{
		OK,
		Error,
		True,
		False,
		Exit,
		Break,

		Ok = OK,
		Success = OK,
		Continue = OK,
		End = Exit,
		Stop = Exit
	}
}
