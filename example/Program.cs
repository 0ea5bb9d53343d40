using System;
using System.IO;

namespace Example
{
	// The start: `dotnet run --project example [-- --desktop] [--prefs FILE] [--seed N]`, then one
	// typed command a line on standard input (see README.md).
	public static class Program
	{
		public static int Main(string[] args)
		{
			bool desktop = false;
			string prefs = "prefs.txt";
			int seed = 1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--desktop") desktop = true;
				else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
				else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
				else
				{
					Console.Error.WriteLine("usage: Example [--desktop] [--prefs FILE] [--seed N]");
					return 2;
				}
			}
			Host host = new Host(desktop, prefs, seed, Console.Out);
			string line;
			while (!host.Quit && (line = Console.ReadLine()) != null)
				host.Execute(line);
			host.Close();
			return 0;
		}
	}
}
