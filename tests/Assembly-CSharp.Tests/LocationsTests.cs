// Job 2: locations and saving.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LocationsTests {
	const string NewProfile = "type \\b\\b\\b\\b\\b\\b\\b\\b";
	const string ComicsEnd = "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow";
	const string Pause = "Game_GUI/listStartingWindows/_pauseMenu";

	static string Music() {   // a location's music plays on SoundManager's second source (held game events)
		AudioSource hold = Find("_Manager").GetComponents<AudioSource>()[1];
		return hold.isPlaying ? hold.clip.name : null;
	}

	static int[] Cells(string location, string name) {
		return gDataLocations.GetObjects<_DataWorldObjects.StateData>((int)System.Enum.Parse<_DataLocation.ListLocation>(location))
			.Where(s => s.GetName == name).Select(s => s.DataSaving.index).ToArray();
	}

	[Fact]
	public void VillageMapCaveAndHomeAgainWithTheSaveBackAfterARestart() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Alice", "click NewProfileOk", "click selectProfile", "click Play", ComicsEnd);
		Assert.NotNull(Find("Main/Hut"));
		Assert.Equal(new[] { 6428, 6435 }, Cells("Main", "Worker"));
		Assert.Equal(new[] { 6427 }, Cells("Main", "Shaman"));
		Assert.Equal(new[] { 607 }, Cells("Map", "mapUnit"));
		Assert.Equal("Sound9", Music());

		Run("wait 1", "mouse 2 360", "wait 15", "mouse 640 360");   // the camera scrolls left up to the village's bound
		Assert.Equal(worldCamera.Instance.currentAspect.minLeft, Camera.main.transform.position.x, 2);
		Assert.True(Camera.main.transform.position.x < 0);

		Run("call Game_GUI.myWin.UnLockGuiButton Map", "call Game_GUI.myWin.UnLockGuiButton MainLocation", "click M_0", "wait 1");
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);
		Assert.Equal("Sound40", Music());
		Run("call _Manager.Manager.Load Additional Additional_CaveEntry", "wait 1");   // as the debug panel's cave button
		Assert.NotNull(Find("Additional_CaveEntry/Stones1"));
		Assert.Equal(2, Cells("Additional_CaveEntry", "Worker").Length);
		Run("click M_3", "wait 5");
		Assert.Equal(_DataLocation.ListLocation.Main, Manager.currentLocation);
		Assert.Equal("Sound9", Music());
		Assert.Null(Find("Additional_CaveEntry/Stones1"));

		Run("key Escape");
		Assert.True(Find(Pause).activeSelf);
		Run("click " + Pause + "/Hide");   // back to the game
		Assert.False(Find(Pause).activeSelf);
		Assert.Equal(1, Time.timeScale);
		int[] workers = Cells("Main", "Worker");
		Run("key Escape", "click " + Pause + "/ToМainMenu", "frames 2", "quit");
		Assert.True(Find("Main_menu/window_mainPanel/panel").activeSelf);
		string saved = File.ReadAllText(Path.Combine(save, "Profiles", "Alice.txt"));
		Assert.Contains("\n0," + string.Join(",", workers) + ",\n", saved);
		Assert.Contains("?1\n9,1020,\n2,607,\n", saved);   // the cave entry, then the token

		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play");
		Assert.Equal(workers, Cells("Main", "Worker"));
		Assert.Equal(new[] { 607 }, Cells("Map", "mapUnit"));
		Assert.Equal(saved.Substring(0, saved.IndexOf("\n?") + 1), gDataLocations.GetDataLocation(0).SaveData);
	}

	[Fact]
	public void AProfileWithoutItsSaveFileStartsFromBase() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Bob", "click NewProfileOk", "click selectProfile");
		File.Delete(Path.Combine(save, "Profiles", "Bob.txt"));
		Run("click Play", ComicsEnd);
		Assert.Equal(new[] { 5020 }, Cells("Main", "Hut"));
		Assert.Equal(new[] { 6010, 6050 }, Cells("Main", "Trees_collect1"));
		Assert.StartsWith("?0\n3,5020<3//0/<0/0/,\n4,5030<3//0/<0/0/,\n", File.ReadAllText(Path.Combine(save, "Profiles", "Bob.txt")));   // the buildings make their product (process 3)
	}
}
