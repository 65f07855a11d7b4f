using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

// The engine and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The player in this process, started as a new launch would start it, on a prefs file of its own.
sealed class Session : IDisposable {
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	/// <summary>
	/// The file is written from `saved` before Start, which points PlayerPrefs at it.
	/// </summary>
	public readonly string prefs = Path.GetTempFileName();

	public Session(params (string, int)[] saved) : this(0, saved) {
	}

	public Session(int titleState, params (string, int)[] saved) {
		File.WriteAllLines(prefs, saved.Select(s => s.Item1 + " " + s.Item2));
		// These statics outlive a test, so each session resets them.
		titleControl.State = titleState;
		stageControl.Stage = 1;
		stageControl.passFlag = false;
		// Output is redirected before Start, so the title's first output is captured too.
		Console.SetOut(output);
		Program.Start(prefs);
	}

	// Loads the stage as the stage select does, and runs its first frame.
	public string Stage(int stage, bool pass = false) {
		stageControl.Stage = stage;
		stageControl.passFlag = pass;
		// Only what this call prints is returned.
		int from = output.GetStringBuilder().Length;
		Engine.LoadLevel("Stage");
		Program.Command("wait 0.04");
		return output.ToString().Substring(from);
	}

	// Runs the commands; returns what they printed.
	public string Do(params string[] commands) {
		int from = output.GetStringBuilder().Length;
		foreach(string c in commands) Program.Command(c);
		return output.ToString().Substring(from);
	}

	// A press and release at (x, y), then a frame to show what it opened.
	public string Click(float x, float y) {
		return Do("down " + x + " " + y, "up " + x + " " + y, "wait 0.04");
	}

	public string Screen() {
		return Do("screen");
	}

	public void Dispose() {
		// Console.Out is restored before the file is deleted.
		Console.SetOut(console);
		File.Delete(prefs);
	}

	public static int Count(string text, string part) {
		return text.Split('\n').Count(line => line.StartsWith(part));
	}
}

// The Android build of the player, built once and run as a user runs it.
static class Android {
	/// <summary>
	/// Lazy builds the Android player once for all the tests that use it.
	/// </summary>
	private static readonly Lazy<string> player = new Lazy<string>(() => {
		string root = AppContext.BaseDirectory;
		while(!File.Exists(Path.Combine(root, "Game.slnx"))) root = Path.GetDirectoryName(root);
		string output = Path.Combine(Path.GetTempPath(), "android-player");
		Run("dotnet", "build \"" + Path.Combine(root, "stubs/Player/Player.csproj") + "\" -p:UnityAndroid=true --disable-build-servers -o \"" + output + "\"", "");
		return Path.Combine(output, "Player.dll");
	});

	public static string Play(string prefsFile, params string[] commands) {
		return Run("dotnet", "\"" + player.Value + "\" --prefs \"" + prefsFile + "\"", string.Join("\n", commands) + "\n");
	}

	private static string Run(string program, string arguments, string input) {
		ProcessStartInfo start = new ProcessStartInfo(program, arguments) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process p = Process.Start(start);
		p.StandardInput.Write(input);
		// Closing input makes ReadLine return null, so the player's loop ends after the last
		// command.
		p.StandardInput.Close();
		string text = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		// A non-zero exit fails the test, with the printed output as the message.
		Assert.True(p.ExitCode == 0, text);
		return text;
	}
}
