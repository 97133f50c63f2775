// Job 13: story and tutorial.
using EntitiesDataPlayer;
using UnityEngine;
using Xunit;
using static Play;

public class StoryTests {
	const string NewProfile = "type \\b\\b\\b\\b\\b\\b\\b\\b";
	const string Comics = "Game_GUI/listStartingWindows/windowComics";
	const string Main = "Game_GUI/listStartingWindows/_mStory/windowMainStory", Side = "Game_GUI/listStartingWindows/_mStory/windowStory";

	static string Icon(string window) { return Find(window + "/icon").GetComponent<UITexture>().mainTexture.name; }

	[Fact]
	public void TheComicsThenAStageFromItsDialogueToItsRewardAndTheStageIsKept() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Alice", "click NewProfileOk", "click selectProfile", "click Play", "wait 6");
		for (int page = 0; page < Host.Scene.ComicsPages; page++) {   // page by page, each after the last has faded in
			Assert.Equal(LangXML.Label(152 + page), Label(Comics + "/labelStory"));
			Assert.True(Find(Comics + "/page" + page).activeSelf);
			Run("click " + Comics + "/buttonNextPage", "wait 11");
		}
		Assert.False(Find(Comics).activeSelf);
		Assert.NotNull(Find("Main/Hut"));

		Assert.Equal("Elder", Label(Main + "/title"));   // the dialogue, message by message, with names and icons
		Assert.Equal("Leader", Icon(Main));
		Run("click " + Main + "/O_6");
		Assert.Equal("Shaman", Label(Main + "/title"));
		Assert.Equal("Shaman", Icon(Main));
		Assert.Equal(0, Player.Get(pResources.Money));
		Run("click " + Main + "/O_6", "wait 1");
		Assert.False(Find(Main).activeSelf);

		Assert.True(Find(Side).activeSelf);   // the next stage: its dialogue, the reward, the map button and an arrow at it
		Assert.Equal(100, Player.Get(pResources.Money));
		Assert.NotNull(Find("Game_GUI/buttonsMainPanel4/M_0/ArrowGUI"));
		Run("click M_0", "wait 1");
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);

		Run("quit");
		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play", "wait 1");
		Assert.True(Find(Side).activeSelf);   // the stage reached starts again; its reward is not given twice
		Assert.Equal(100, Player.Get(pResources.Money));
		Run("click M_0", "wait 1");
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);
	}

	[Fact]
	public void FromAKeptStageTheStoryRunsOnUpToTheTrialsEndWhereTheNagScreenStopsTheGame() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Bob", "click NewProfileOk", "click selectProfile",
			"call _Manager.BrameroPlayerPrefs.SetInt BobLastEtap 12",   // a profile kept at stage 12
			"click Play", "call " + Comics + ".UIWindowComics.EndShow", "wait 1");
		Assert.True(Find("Game_GUI/listStartingWindows/_hintsInfo/hints2").activeInHierarchy);   // stage 12's hint
		Assert.Equal("Traders", pStory.list[mStory.id].title);
		Run("click " + Side + "/O_6", "wait 1");   // stage 21 follows stage 12's dialogue: its hint, its gift
		Assert.True(Find("Game_GUI/listStartingWindows/_hintsInfo/hints6").activeInHierarchy);
		Assert.NotNull(Player.GetSkill(pSkills.pID.SpeedBuilding));
		Run("click " + Side + "/O_6", "wait 1");   // stage 24: all earlier stages are finished
		Assert.Equal(24, BrameroPlayerPrefs.Instance.GetInt("BobLastEtap", 0));
		Assert.False(Find("_Manager/scrNagScreen").activeSelf);
		Run("click " + Main + "/O_6", "wait 1");   // past stage 23 a survey build ends
		Assert.True(Find("_Manager/scrNagScreen").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("call _Manager/scrNagScreen.NagScreen.PressContinue");
		Assert.True(EngineLoop.QuitRequested);

		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play");
		Assert.True(Find("_Manager/scrNagScreen").activeSelf);   // and stays ended
	}
}
