// Drives the game through Host's scene with the player's typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	/// <summary>Starts the game on a new, empty save folder (or the given one, for a restart).</summary>
	public static string Start(string save = null) {
		// A fresh folder for each new start keeps one test's saves out of another's.
		save = save ?? Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
		Host.Scene.Build(save);
		return save;
	}

	/// <summary>Runs typed commands, one a line; returns what they printed, with what the game logged meanwhile.</summary>
	public static string Run(params string[] lines) {
		var output = new StringWriter();
		// The delegate is kept in a variable so the same instance is removed from Debug.Logged
		// afterwards.
		Action<string> log = output.WriteLine;
		Debug.Logged += log;
		foreach (string line in lines) Host.Commands.Run(line, output);
		Debug.Logged -= log;
		return output.ToString();
	}

	public static GameObject Find(string path) { return Host.Commands.FindPath(path); }

	/// <summary>Brings a world object on screen as a player would: the mouse held at the screen's edge towards it.</summary>
	public static void Look(string path) {
		// Gives up silently after 3000 moves; a later click or assertion then fails instead.
		for (int i = 0; i < 3000; i++) {
			Vector3 p = Camera.main.WorldToScreenPoint(Find(path).GetComponent<Collider>().bounds.center);
			// Within 60 pixels of an edge the mouse is held at that edge to pan; the centre means
			// the object is already in view.
			int x = p.x < 60 ? 1 : p.x > Screen.width - 60 ? Screen.width - 1 : Screen.width / 2;
			int y = p.y < 60 ? 1 : p.y > Screen.height - 60 ? Screen.height - 1 : Screen.height / 2;
			Run("mouse " + x + " " + y);
			if (x == Screen.width / 2 && y == Screen.height / 2) return;
		}
	}

	public static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
}
