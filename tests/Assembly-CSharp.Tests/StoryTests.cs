// Job 13: story and tutorial.
using EntitiesDataPlayer;
using UnityEngine;
using Xunit;
using static Play;

public class StoryTests {
	const string NewProfile = "type \\b\\b\\b\\b\\b\\b\\b\\b";
	const string Comics = "Game_GUI/listStartingWindows/windowComics";
	const string Main = "Game_GUI/listStartingWindows/_mStory/windowMainStory", Side = "Game_GUI/listStartingWindows/_mStory/windowStory";
	const string Finish = "Game_GUI/windowFinishQuest";

	static string Icon(string window) { return Find(window + "/icon").GetComponent<UITexture>().mainTexture.name; }

	[Fact]
	public void TheComicsThenAStageFromItsDialogueToItsRewardAndTheStageIsKept() {
		string save = Start();
		// Six seconds let the first comics page fade in.
		Run("click Profiles", "click newProfile", NewProfile + "Alice", "click NewProfileOk", "click selectProfile", "click Play", "wait 6");
		for (int page = 0; page < Host.Scene.ComicsPages; page++) {   // page by page, each after the last has faded in
			// The page texts are the consecutive labels from 152 on.
			Assert.Equal(LangXML.Label(152 + page), Label(Comics + "/labelStory"));
			Assert.True(Find(Comics + "/page" + page).activeSelf);
			// Eleven seconds let the next page fade in before it is checked.
			Run("click " + Comics + "/buttonNextPage", "wait 11");
		}
		Assert.False(Find(Comics).activeSelf);
		Assert.NotNull(Find("Main/Hut"));

		Assert.Equal("Elder", Label(Main + "/title"));   // the dialogue, message by message, with names and icons
		Assert.Equal("Leader", Icon(Main));
		Run("click " + Main + "/O_6");
		Assert.Equal("Shaman", Label(Main + "/title"));
		Assert.Equal("Shaman", Icon(Main));
		// No money yet: the stage's reward comes only once its dialogue is read through.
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
	public void FromAFinishedStage4TheStoryPlaysOnToTheTradersAndFromStage21ToTheTrialsEndWhereTheNagScreenStopsTheGame() {
		string save = Start();
		Run("click Profiles", "click newProfile", NewProfile + "Bob", "click NewProfileOk", "click selectProfile",
			"call _Manager.BrameroPlayerPrefs.SetInt BobLastEtap 4", "call _Manager.BrameroPlayerPrefs.SetInt BobMoney 250",   // a profile kept at stage 4, with what stages 1-3 gave
			"click Play", "call " + Comics + ".UIWindowComics.EndShow", "wait 1", "click M_0", "wait 2");   // stage 4: to the map
		Assert.Equal("To the map", Label(Finish + "/title"));
		Run("click C_13", "wait 1", "click M_3", "wait 1", "click O_0", "click B_1", "wait 3");   // stage 5: a hut from the shop (open since stage 1)
		Build hut = Build.Selected;
		Look("Hut/Accept/Ok");
		Run("click Hut/Accept/Ok");
		// Up to 40 seconds, in steps of two, for the hut to be built; one more second lets its
		// finish window open.
		for (int i = 0; i < 20 && !hut.finishedBuilding; i++) Run("wait 2");
		Run("wait 1");
		Assert.Equal("A new hut", Label(Finish + "/title"));
		Assert.All(Object.FindObjectsOfType<WorkerBehavior>(), w => Assert.True(w.isFree));   // its builder is free again
		Run("click C_13", "wait 1");
		Assert.True(Find("Game_GUI/listStartingWindows/_hintsInfo/hints2").activeInHierarchy);   // stage 12: its hint, its dialogue
		Assert.Equal("Traders", pStory.list[mStory.id].title);
		// Up to 60 seconds for a trader to come.
		for (int i = 0; i < 60 && Find("Trader") == null; i++) Run("wait 1");
		Assert.NotNull(Find("Trader"));   // trading is unlocked: a trader comes by himself
		Run("quit");

		Start(save);
		Run("call _Manager.BrameroPlayerPrefs.SetInt BobLastEtap 21",   // kept at stage 21 (its quests of stages 15 and 18 done)
			"click Profiles", "click Profile1", "click selectProfile", "click Play", "wait 1");
		Assert.True(Find("Game_GUI/listStartingWindows/_hintsInfo/hints6").activeInHierarchy);   // stage 21's hint
		Assert.Equal("The shaman's gift", pStory.list[mStory.id].title);
		Run("click " + Side + "/O_6", "wait 1");   // stage 22: gnoblins on the map
		Assert.Equal("The first battle", pStory.list[mStory.id].title);
		Assert.NotNull(Find("EnemyMapFlag220"));
		Run("click " + Side + "/O_6", "wait 1");   // stage 24: all earlier stages are finished
		// Reading the dialogue through raised the kept stage to 24.
		Assert.Equal(24, BrameroPlayerPrefs.Instance.GetInt("BobLastEtap", 0));
		Assert.False(Find("_Manager/scrNagScreen").activeSelf);
		Run("click " + Main + "/O_6", "wait 1");   // past stage 23 a survey build ends
		Assert.True(Find("_Manager/scrNagScreen").activeSelf);
		// The nag screen halts game time.
		Assert.Equal(0, Time.timeScale);
		Run("click _Manager/scrNagScreen/PressContinue");
		// Continuing from the nag screen asks the game to quit.
		Assert.True(EngineLoop.QuitRequested);

		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play");
		Assert.True(Find("_Manager/scrNagScreen").activeSelf);   // and stays ended
	}
}
