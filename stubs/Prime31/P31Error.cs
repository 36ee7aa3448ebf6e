// Stand-in for the Prime31 plug-ins' P31Error: the error handed to the plug-ins' failure events.
namespace Prime31
{
	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}
}
