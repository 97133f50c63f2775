// Job 7: the world map (the hero token's travel through the fog, the cave entry, the cave's restart after its battle, the story's flag).
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MapTests {
	const string Enemies = "Game_GUI/listStartingWindows/_mmDetachmentEnemies";
	const string Cave = "Additional_CaveEntry/Cave/CaveIcon", Flag = "EnemyMapFlag220";   // the flag of stage 22, squad 0

	static void ToMap() {
		string save = Start();
		// Ending the comics before quitting lets the restart below go straight to play without
		// them.
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "quit");   // the first run left without the pause menu
		Start(save);
		// The map button is unlocked by call here rather than by playing the story up to it.
		Run("click Play", "call Game_GUI.myWin.UnLockGuiButton Map", "wait 1", "click M_0", "wait 1");
	}

	[Fact]
	public void ClickingTheCaveEntryWalksTheTokenThereClearingTheFogAndEntersTheCave() {
		ToMap();
		Transform token = Find("Map/mapUnit").transform;
		Vector3 start = token.position;
		// Every fog cell starts at alpha 0.75; a lower alpha later means the walk has cleared
		// some.
		Assert.All(FogOfWar.colors, c => Assert.Equal(0.75f, c.a));
		Run("click Map/mapCaveEntry");
		Assert.True(Find("Game_GUI/Window_Question").activeSelf);

		// After 25 frames the token is only part way, so it must have moved 5 to 20 units and
		// still be on the map.
		Run("click O_7", "frames 25");   // on its way
		Assert.Equal("Moved", token.Find("body").GetComponent<Animation>().LastPlayed);
		float walked = (token.position - start).magnitude;
		Assert.InRange(walked, 5f, 20f);
		Assert.Contains(FogOfWar.colors, c => c.a < 0.75f);
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);

		// By now the walk is over: the token stands on the entry's entrance cell and the location
		// has changed to the cave.
		Run("wait 5");
		acPlaceBuild entry = Find("Map/mapCaveEntry").GetComponent<globalMapObject>().placeSet;
		// The entrance is the perimeter cell picked by enterIndex, not just any cell of the entry.
		Assert.Equal(entry.perimetr[entry.enterIndex], token.GetComponent<mapUnit>().DataSaving.index);
		Assert.Equal(_DataLocation.ListLocation.Additional_CaveEntry, Manager.currentLocation);
		Assert.NotNull(Find("Additional_CaveEntry/Cave"));
	}

	/// <summary>The token walks from the map into the cave; the cave's icon is brought on screen.</summary>
	static void ToCave() {
		// The entry is brought on screen first, since a click only reaches what the camera shows.
		Look("Map/mapCaveEntry");
		Run("click Map/mapCaveEntry", "click O_7", "wait 6");
		Look(Cave);
	}

	[Fact]
	public void AWonCaveBattleStartsTheCavesRestartAndTheStorysFlagAppearsAtItsStageUntilItIsBeaten() {
		string save = Start();
		Run("call _Manager.BrameroPlayerPrefs.SetInt PlayerLastEtap 18",   // a profile kept at stage 18: the cave's quest
			"click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 1", "click M_0", "wait 1");
		ToCave();
		Run("click " + Cave);
		Assert.True(Find(Enemies).activeSelf);   // the cave's enemies and the chance against them
		Assert.Equal("3", Label(Enemies + "/containerEnemies/item0/label"));
		Assert.Equal(mArmy.chanceToWin(caveEntered.enemies, mArmy.currentSquad), Label(Enemies + "/labels0"));
		Run("click D_0");
		Won();
		Assert.Equal("The cave", Label("Game_GUI/windowFinishQuest/title"));   // the win counted for the cave's quest
		Run("click C_13", "click Game_GUI/listStartingWindows/_mStory/windowStory/O_6", "wait 1");   // stage 21's dialogue read: stage 22's flag
		Assert.NotNull(Find(Flag));

		ToCave();
		Run("click " + Cave);
		Assert.False(Find(Enemies).activeSelf);
		Assert.Equal(LangXML.Label(96), Label("Game_GUI/BrameroSpeak/line0/label"));
		// Ten seconds on, the cave is still in its restart and stays closed.
		Run("wait 10", "click " + Cave);
		Assert.False(Find(Enemies).activeSelf);
		// It is then clicked once a second for up to 15 more seconds until its enemies open.
		for (int i = 0; i < 15 && !Find(Enemies).activeSelf; i++) Run("wait 1", "click " + Cave);
		Assert.True(Find(Enemies).activeSelf);   // its time over, it opens with a new squad
		// The reopened cave must bring a squad other than its default one.
		Assert.NotSame(Find("Additional_CaveEntry/Cave").GetComponent<caveEntered>().defaultEnemies, caveEntered.enemies);

		Run("click D_1", "quit");   // left at stage 22, before its flag was attacked: the flag is there again
		Start(save);
		Run("click Play", "wait 1", "click M_0", "wait 1");
		Look(Flag);
		Run("click " + Flag);
		Assert.True(Find(Enemies).activeSelf);
		Run("click D_0", "wait 8");   // the token walks to the flag and attacks it
		Assert.Equal("EnemyMapFlag", worldBattle.ID);
		Assert.Equal(_DataLocation.TypeLocation.Battle, Manager.typeCurrentLocation);
		Won();
		Assert.Null(Find(Flag));
		Run("quit");
		Start(save);
		Run("click Play", "wait 1");
		Assert.Null(Find(Flag));   // once beaten, it stays beaten
	}

	/// <summary>The battle begun, played by auto-combat, won, and back to the map.</summary>
	static void Won() {
		// Waits up to 120 seconds of game time for the win-or-loss window before checking it shows
		// the win.
		Run("wait 3", "click X_20");
		for (int i = 0; i < 120 && !Find("Game_GUI/listStartingWindows/_mWinLostBattle").activeSelf; i++) Run("wait 1");
		Assert.Equal(LangXML.Label(136), Label("Game_GUI/listStartingWindows/_mWinLostBattle/labels0"));
		Run("click M_2", "wait 1");
	}
}
