namespace brimeNix
{
	// An argument handed to an event; the event gets it as a temp variable of that name.
	public class plyEventArg
	{
		public string name;
		public object value;

		public plyEventArg(string name, object value)
		{
			this.name = name;
			this.value = value;
		}
	}
}
