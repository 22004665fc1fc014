// The start: `dotnet run --project example [AdvertisementTest]`, commands on standard input, one a line.
using System;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		var host = new Host(Console.Out);
		if (args.Length > 0 && args[0] == "AdvertisementTest") host.BootAdTest();
		else host.Boot();
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			host.Run(line);
		}
		Engine.SendApplicationQuit();
		return 0;
	}
}
