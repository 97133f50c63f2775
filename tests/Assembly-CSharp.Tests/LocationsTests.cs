// Job 2: locations and saving.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LocationsTests {
	const string NewProfile = "type \\b\\b\\b\\b\\b\\b\\b\\b";
	const string ComicsEnd = "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", Story = "Game_GUI/listStartingWindows/_mStory/";
	const string Pause = "Game_GUI/listStartingWindows/_pauseMenu", ToMenu = "click " + Pause + "/ToMainMenu";

	static string Music() {   // a location's music plays on SoundManager's second source (held game events)
		// Index 1 is the second AudioSource on _Manager; null means no music is playing.
		AudioSource hold = Find("_Manager").GetComponents<AudioSource>()[1];
		return hold.isPlaying ? hold.clip.name : null;
	}

	static int[] Cells(string location, string name) {
		return gDataLocations.GetObjects<_DataWorldObjects.StateData>((int)System.Enum.Parse<_DataLocation.ListLocation>(location))
			.Where(s => s.GetName == name).Select(s => s.DataSaving.index).ToArray();
	}

	static bool OnScreen(string path) {
		Vector3 p = Camera.main.WorldToScreenPoint(Find(path).transform.position);
		// Strictly inside the screen; a point on its edge does not count.
		return p.x > 0 && p.y > 0 && p.x < Screen.width && p.y < Screen.height;
	}

	/// <summary>
	/// Blanks the percent after "&lt;1/", so that two saves that differ only in regrowth progress
	/// compare equal.
	/// </summary>
	static string Regrowing(string save) { return System.Text.RegularExpressions.Regex.Replace(save, "<1/[0-9]*/", "<1//"); }   // its percent goes on

	/// <summary>
	/// The "0" prefix turns an empty group into 0 rather than making int.Parse throw.
	/// </summary>
	static int Percent(string save) { return int.Parse("0" + System.Text.RegularExpressions.Regex.Match(save, "6010<1/([0-9]*)/").Groups[1].Value); }   // its percent (0 is saved as nothing)

	static float X() { return Camera.main.transform.position.x; }

	[Fact]
	public void VillageMapCaveAndHomeAgainWithTheSaveBackAfterARestart() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Alice", "click NewProfileOk", "click selectProfile", "click Play", ComicsEnd);
		Assert.Equal(new[] { 6428, 6435 }, Cells("Main", "Worker"));
		Assert.Equal(new[] { 6427 }, Cells("Main", "Shaman"));
		Assert.Equal(new[] { 607 }, Cells("Map", "mapUnit"));
		Assert.Equal("Sound9", Music());
		Run("wait 1", "click " + Story + "windowMainStory/O_6", "click " + Story + "windowMainStory/O_6", "wait 1", "click " + Story + "windowStory/O_6", "wait 1");
		Assert.True(OnScreen("Main/Hut") && OnScreen("Main/Elders_tent"));   // the village on the screen, "Look around" on
		Run("key Escape", ToMenu, "quit");
		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play", "wait 1");
		Assert.False(pQuest.list[0].isFinish);   // the camera's coming to the village is not the player's look around
		Assert.Equal(100, Player.Get(EntitiesDataPlayer.pResources.Money));

		Run("key RightArrow");
		Assert.True(X() > 0);
		Run("down 1", "wait 0.2", "mouse 560 540", "mouse 960 540", "up 1");   // a right-button drag moves the camera to and fro, over 300 units: "Look around" done
		Assert.Equal(200, Player.Get(EntitiesDataPlayer.pResources.Money));
		Run("click C_13", "wait 3", "mouse 1 540", "wait 15", "mouse 960 540");   // its finish window closed, the camera scrolls left up to the village's bound
		// Equal to 2 decimal places, at the aspect's left bound.
		Assert.Equal(worldCamera.Instance.currentAspect.minLeft, X(), 2);
		Assert.True(X() < -100);

		Run("click M_0", "wait 1");
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);
		Assert.Equal("Sound40", Music());
		Run("mouse 1919 540", "wait 20", "mouse 960 540");   // up to the map's bound
		Assert.Equal(worldCamera.Instance.currentAspect.maxRight, X(), 2);
		Run("call _Manager.Manager.Load Additional Additional_CaveEntry", "wait 1");   // as the debug panel's cave button
		Assert.NotNull(Find("Additional_CaveEntry/Stones1"));
		Assert.Equal(2, Cells("Additional_CaveEntry", "Worker").Length);
		Run("click M_3", "wait 5");
		Assert.Equal(_DataLocation.ListLocation.Main, Manager.currentLocation);
		Assert.Equal("Sound9", Music());
		Assert.Null(Find("Additional_CaveEntry/Stones1"));
		Look("Main/Trees_collect1/IconAward");
		Run("click Main/Trees_collect1/IconAward");   // a tree cut: it regrows (its process kept)
		// At most 12 × 5 s, until the location's save data shows process 1 on the tree's cell
		// 6010.
		for (int i = 0; i < 12 && !gDataLocations.GetDataLocation(0).SaveData.Contains("6010<1/"); i++) Run("wait 5");
		Run("wait 9");   // a third of its regrowth

		Run("key Escape");
		Assert.True(Find(Pause).activeSelf);
		Run("click " + Pause + "/Hide");   // back to the game
		Assert.False(Find(Pause).activeSelf);
		Assert.Equal(1, Time.timeScale);
		int[] workers = Cells("Main", "Worker");
		Run("key Escape", ToMenu, "frames 2", "quit");
		Assert.True(Find("Main_menu/window_mainPanel/panel").activeSelf);
		string saved = File.ReadAllText(Path.Combine(save, "Profiles", "Alice.txt"));
		// The workers' cells on their own line after "0,", each followed by a comma.
		Assert.Contains("\n0," + string.Join(",", workers) + ",\n", saved);
		Assert.Contains("?1\n9,1020,\n2,607,\n", saved);   // the cave entry, then the token
		Assert.Contains("\n5,6010<1/", saved);   // the cut tree, regrowing

		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play");
		Assert.Equal(workers, Cells("Main", "Worker"));
		Assert.Equal(new[] { 607 }, Cells("Map", "mapUnit"));
		// Compares location 0's part: everything before the first "\n?", with its newline. Without
		// a "\n?" the Substring would be empty.
		Assert.Equal(Regrowing(saved.Substring(0, saved.IndexOf("\n?") + 1)), Regrowing(gDataLocations.GetDataLocation(0).SaveData));
		// The regrowth percent never falls below the saved one and never rises past 100.
		Assert.InRange(Percent(gDataLocations.GetDataLocation(0).SaveData), Percent(saved), 100);   // its regrowth goes on from there
		Run("wait 5");
		Assert.All(gDataLocations.GetObjects<WorkerBehavior>(0), w => Assert.True(w.isFree));   // nobody goes to cut it again
	}

	[Fact]
	public void AProfileWithoutItsSaveFileStartsFromBase() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Bob", "click NewProfileOk", "click selectProfile");
		File.Delete(Path.Combine(save, "Profiles", "Bob.txt"));
		Run("click Play", ComicsEnd);
		// Without its save file, the base layout is loaded and written back out at once, as the
		// next lines read.
		Assert.Equal(new[] { 5020 }, Cells("Main", "Hut"));
		Assert.Equal(new[] { 6010, 6050 }, Cells("Main", "Trees_collect1"));
		Assert.StartsWith("?0\n3,5020<3//0/<0/0/,\n4,5030<3//0/<0/0/,\n", File.ReadAllText(Path.Combine(save, "Profiles", "Bob.txt")));   // the buildings make their product (process 3)
	}
}
