using System;

// The start: builds the first scene (or the one named), then runs one typed command a line.
public static class Program
{
	public static void Main(string[] args)
	{
		GameHost.Start(args.Length > 0 ? args[0] : "Boot");
		string sLine;
		while (!GameHost.bEnded && (sLine = Console.ReadLine()) != null) GameHost.Run(sLine);
	}
}
