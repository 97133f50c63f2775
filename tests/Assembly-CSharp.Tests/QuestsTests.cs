// Job 12: quests.
using UnityEngine;
using Xunit;
using static Play;

public class QuestsTests {
	const string Gui = "Game_GUI/", Icon = "Game_GUI/linkListIcons/containerIcons/Q_0", Finish = "Game_GUI/windowFinishQuest";
	const string Tooltip = "Game_GUI/Window_TooltipQuestProgress/win_conditions0/";

	static string PlayVillage(string save = null) {
		save = Start(save);
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 1",
			"click Game_GUI/listStartingWindows/_mStory/windowMainStory/O_6", "click Game_GUI/listStartingWindows/_mStory/windowMainStory/O_6");   // the opening dialogue, read through
		return save;
	}

	/// <summary>Stage 1's dialogue read and stage 2's quest done (the camera dragged by the right button, slowly, a pixel a frame,
	/// to and fro: some 330 units of the 300 it asks): stage 3's quest, firewood, is on.</summary>
	static void ToFirewood() {
		Run("click Game_GUI/listStartingWindows/_mStory/windowStory/O_6", "wait 1", "mouse 960 540", "down 1", "wait 0.3");
		// The x coordinate goes from 961 to 1170 and back to 960, one pixel per command: 420
		// pixels of drag in all.
		for (int x = 1; x <= 420; x++) Run("mouse " + (960 + (x <= 210 ? x : 420 - x)) + " 540");
		Run("up 1", "wait 1");
		Assert.Equal("Look around", Label(Finish + "/title"));
		Run("click C_13", "wait 1");
	}

	/// <summary>Awards dropped in the village and collected, as the player gathers them (each a Resource event).</summary>
	static void Gather(string awards) {
		Run("call _myAwards.myAwards.BonusWorld " + awards + " x=0,y=-50,z=50", "wait 1");
		// Up to five clicks, each picking up one dropped bonus.
		for (int i = 0; i < 5 && Find("BonusResource(Clone)") != null; i++) Run("click BonusResource(Clone)", "wait 0.3");
	}

	static string Progress() {   // the quest icon's tooltip
		// The quest icon lies under the GUI camera, so its screen point comes from that camera and
		// not the main one.
		Vector3 p = gCamera.Get("MainGUICamera").WorldToScreenPoint(Find(Icon).GetComponent<Collider>().bounds.center);
		Run("mouse " + p.x + " " + p.y, "wait 1");
		string text = Label(Tooltip + "label") + " " + Label(Tooltip + "counter");
		// The mouse is moved away so the tooltip closes before the next hover.
		Run("mouse 960 540", "frames 2");
		return text;
	}

	[Fact]
	public void AQuestStartsCountsWhatItAsksAndFinishesWithItsAwards() {
		PlayVillage();
		ToFirewood();
		Run("click Q_0");
		Assert.True(Find(Gui + "listStartingWindows/_mQuest").activeSelf);
		Assert.Equal("Firewood", Label(Gui + "listStartingWindows/_mQuest/window/title"));
		Assert.Equal("0/10", Label(Gui + "listStartingWindows/_mQuest/window/conditions0/counter"));
		Run("click C_20");

		Gather("type=Money,count=20;type=Wood,count=4");   // the money is not asked for
		Assert.Equal("Gather wood 4/10", Progress());
		Assert.False(Find(Finish).activeSelf);
		Gather("type=Wood,count=6");
		Assert.True(Find(Finish).activeSelf);
		Assert.Equal("Firewood", Label(Finish + "/title"));
		Assert.Equal("270", Label(Gui + "labelsGameResource0"));   // 100 from the opening story + 100 for looking around + 20 gathered + 50 awarded
		Assert.Equal(20, Player.Exp);
		Run("click C_13");
		Assert.False(Find(Finish).activeSelf);
		Assert.StartsWith("Go to the map", Progress());   // its icon has left the list to the next stage's quest
	}

	[Fact]
	public void ProgressIsKeptAfterARestart() {
		string save = PlayVillage();
		ToFirewood();
		Gather("type=Wood,count=3");
		Run("quit");
		PlayVillage(save);   // the stage kept: its quest is on again
		Assert.Equal("Gather wood 3/10", Progress());
	}

	[Fact]
	public void AConditionOnWorldObjectsIsMetAtTheStartOnlyWhenThereAreEnough() {
		PlayVillage();   // the village has one hut
		pQuest.list[1].conditions[0].requiredObjects = "IsWorldObjects,Hut";   // asks for 10
		pQuest.list[2].conditions[0].requiredObjects = "IsWorldObjects,Hut";   // asks for 1
		ToFirewood();
		// One hut is short of the ten the replaced condition asks for, so the quest is not
		// finished at its start.
		Assert.False(pQuest.list[1].isFinish);
		Gather("type=Wood,count=10");   // firewood done by its count; the next stage's quest is met at its start
		Assert.True(pQuest.list[1].isFinish);
		Assert.True(pQuest.list[2].isFinish);
		Assert.True(Find(Finish).activeSelf);
	}
}
