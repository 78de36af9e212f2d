using System;
using System.IO;

namespace Host
{
	/// <summary>
	/// The start: `dotnet run --project host -- [--save DIR] [--example]`, then one typed command a
	/// line on standard input (show, click, type, tap, back, wait, pause, resume, gui, quit).
	/// </summary>
	internal static class Program
	{
		static void Main(string[] args)
		{
			string save = "save";
			string first = "Base";
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--save" && i + 1 < args.Length) {
					save = args[++i];
				} else if (args[i] == "--example") {
					first = "FenrivikExample";
				}
			}
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			Player player = new Player(save, Console.Out);
			player.Start(first);
			Console.WriteLine("[host] " + first + " is running; type show, click PATH METHOD [ARG], type PATH TEXT, tap PATH, back, wait SECONDS, pause, resume, gui LABEL or quit");
			string line;
			while ((line = Console.ReadLine()) != null && player.Run(line)) {
			}
		}
	}
}
