using System;
using System.IO;

namespace Games.Tests
{
	// Debug writes its lines to Console.Out: a test reads them here.
	sealed class LogCapture : IDisposable
	{
		readonly StringWriter w = new StringWriter();
		readonly TextWriter old = Console.Out;

		public LogCapture()
		{
			Console.SetOut(w);
		}

		public string[] Lines
		{
			get { return w.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries); }
		}

		public void Dispose()
		{
			Console.SetOut(old);
		}
	}
}
