using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit.Sdk;

// The game keeps its state in statics, so each test body runs in a process of its own,
// with its own save folder, and plays through the host's typed commands.
public class Play
{
	public StringWriter Log = new StringWriter();

	public Play(string sScene = "Boot")
	{
		GameHost.Out = Log;
		GameHost.Start(sScene);
	}

	// Runs typed commands and returns what they printed.
	public string Run(params string[] lines)
	{
		int iStart = Log.GetStringBuilder().Length;
		foreach (string sLine in lines) GameHost.Run(sLine);
		return Log.ToString().Substring(iStart);
	}

	// New Game, the level, the first heroes, Start: the level is loaded and shows its Start screen.
	public void NewRun(string sLevel, int iHeroes)
	{
		Run("click New Game", "wait 0.1", "click " + sLevel, "wait 0.1");
		for (int i = 0; i < iHeroes; i++) Run("clickat " + (80 + 80 * i) + " 160", "wait 0.1");
		Run("click Start", "wait 0.1");
	}

	// Starts the game again, as its own program on the same saves, and returns what the commands printed.
	public static string Restart(params string[] lines)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "exec \"" + typeof(GameHost).Assembly.Location + "\"");
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		using (Process p = Process.Start(info))
		{
			p.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
			p.StandardInput.Close();
			string sOut = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return sOut;
		}
	}

	static bool InChild { get { return Environment.GetEnvironmentVariable("GAME_TEST_CHILD") == "1"; } }

	// In the test runner: runs the calling test again in a fresh process and reports its failure.
	// In that process: returns false, and the test body goes on.
	public static bool Isolated(object test, [CallerMemberName] string sMethod = "")
	{
		if (InChild) return false;
		string sDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "exec \"" + Assembly.GetExecutingAssembly().Location + "\" " + test.GetType().FullName + " " + sMethod);
		info.RedirectStandardOutput = info.RedirectStandardError = true;
		info.WorkingDirectory = Directory.CreateDirectory(sDir).FullName;
		info.Environment["GAME_TEST_CHILD"] = "1";
		info.Environment["GAME_DATA_PATH"] = sDir;
		using (Process p = Process.Start(info))
		{
			System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
			string sError = p.StandardError.ReadToEnd();
			if (!p.WaitForExit(300000)) { p.Kill(true); throw new XunitException("timed out"); }
			string sOut = output.Result;
			try { Directory.Delete(sDir, true); } catch (IOException) { }
			if (p.ExitCode != 0) throw new XunitException(sError + "\n--- game output (last part) ---\n" + sOut.Substring(Math.Max(0, sOut.Length - 4000)));
		}
		return true;
	}

	public static int Main(string[] args)
	{
		Type type = typeof(Play).Assembly.GetType(args[0]);
		try
		{
			type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), null);
			return 0;
		}
		catch (TargetInvocationException e)
		{
			Console.Error.WriteLine(e.InnerException);
			return 1;
		}
	}
}
