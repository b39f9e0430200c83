namespace brimeNix
{
	// Kind of block, as named in its plyBlockAttribute. The other spellings are the same kinds.
	public enum BlockType
	{
		Action,
		Condition,
		Container,
		Variable,

		Value = Variable,
		ReturnParameter = Variable,
		Event = Action,
		State = Action,
		RunTime = Container
	}
}
