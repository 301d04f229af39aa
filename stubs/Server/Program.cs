// Stand-in for the game's servers: starts StubServer on 127.0.0.1 (HTTP 5080, TCP 5081) and runs until killed.
using System;
using System.Threading;

static class Program
{
	public static void Main()
	{
		using (StubServer.Start(5080, 5081, Console.Out))
		{
			Console.WriteLine("Stand-in servers: HTTP on 127.0.0.1:5080, TCP on 127.0.0.1:5081");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
