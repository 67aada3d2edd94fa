// The start: `dotnet run --project host [--prefs FILE]`. Begins at the Logo scene and reads one
// command a line from standard input until it ends.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.InputEncoding = Console.OutputEncoding = System.Text.Encoding.UTF8;
		int prefs = Array.IndexOf(args, "--prefs");
		PlayerPrefs.FilePath = prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : "playerprefs.json";
		Host host = new Host();
		host.Start("Logo");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			host.Execute(line);
			PlayerPrefs.Save();
		}
		PlayerPrefs.Save();
	}
}
