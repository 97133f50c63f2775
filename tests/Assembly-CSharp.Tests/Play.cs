// Drives the game through Host's scene with the player's typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	/// <summary>Starts the game on a new, empty save folder (or the given one, for a restart).</summary>
	public static string Start(string save = null) {
		save = save ?? Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
		Host.Scene.Build(save);
		return save;
	}

	/// <summary>Runs typed commands, one a line; returns what they printed, with what the game logged meanwhile.</summary>
	public static string Run(params string[] lines) {
		var output = new StringWriter();
		Action<string> log = output.WriteLine;
		Debug.Logged += log;
		foreach (string line in lines) Host.Commands.Run(line, output);
		Debug.Logged -= log;
		return output.ToString();
	}

	public static GameObject Find(string path) { return Host.Commands.FindPath(path); }

	public static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
}
