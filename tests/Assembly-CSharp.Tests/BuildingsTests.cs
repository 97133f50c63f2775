// Job 3: buildings (shop, placing, building, production, upgrade, sell).
using System.Linq;
using EntitiesDataPlayer;
using UnityEngine;
using Xunit;
using static Play;

public class BuildingsTests {
	const string Question = "Game_GUI/Window_Question/txtQuestion";

	/// <summary>The village after Play, the opening dialogue read (stage 1 unlocks the shop), with resources and the shop open.</summary>
	public static void Shop(int money, int wood) {
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 1",
			"click Game_GUI/listStartingWindows/_mStory/windowMainStory/O_6", "click Game_GUI/listStartingWindows/_mStory/windowMainStory/O_6",
			"call Player.Set Money " + money, "call Player.Set Wood " + wood, "click O_0");
	}

	/// <summary>Hunters bought in the shop (it follows the mouse).</summary>
	static Build Buy(int money, int wood) {
		Shop(money, wood);
		Run("click B_0");
		return Hunters();
	}

	/// <summary>
	/// Single throws unless exactly one Hunters building exists.
	/// </summary>
	static Build Hunters() { return Object.FindObjectsOfType<Build>().Single(b => b.prefabName == "Hunters"); }

	static string Mouse(Vector3 world) {
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return "mouse " + p.x + " " + p.y;
	}

	/// <summary>Drags the building by the mouse so that its first cell comes onto the given cell.</summary>
	static void Drag(Build b, int cell) {
		Run("wait 3");   // the camera has come to the building
		// Mouse down on the building's position and up on the cell's world position, so the first
		// cell lands on the given one.
		Run(Mouse(b.transform.position), "down", Mouse(debugCoverage.positionCell(cell)), "up");
	}

	public static void Place(Build b, int cell) {
		Drag(b, cell);
		Run("click " + b.name + "/Accept/Ok");
	}

	public static void Built(Build b) {
		// At most 20 × 5 s; callers assert finishedBuilding themselves when it matters.
		for (int i = 0; i < 20 && !b.finishedBuilding; i++) Run("wait 5");
	}

	[Fact]
	public void ABoughtBuildingIsPlacedBuiltProducesIsKeptAndSoldBack() {
		string save = Start();
		Build b = Buy(1000, 100);
		Assert.True(b.placeSet.Show);
		Drag(b, 3040);
		Assert.Equal(3040, b.placeSet.startIndexCoverage);
		Assert.Equal(0, acPlaceBuild.CountLockCells);
		Run("click Hunters/Accept/Ok");
		// 1000 - 120 money and 100 - 20 wood, the hunters' price.
		Assert.Equal(880, Player.Get(pResources.Money));
		Assert.Equal(80, Player.Get(pResources.Wood));
		Assert.NotNull(Find("Main/HuntersBuild/Construction_site(Clone)/Construction_site"));
		Assert.NotNull(b.worker);

		Built(b);
		Assert.True(b.finishedBuilding);
		Assert.Null(Find("Main/Hunters/Construction_site(Clone)"));
		Run("wait 11");
		int money = Player.Get(pResources.Money);
		Run("click Main/Hunters/IconAward", "wait 1");   // the product, collected into the HUD
		// Up to five clicks, one per flying resource, each given time to land.
		for (int i = 0; i < 5 && Find("BonusResource(Clone)") != null; i++) Run("click BonusResource(Clone)", "wait 0.3");
		// Checked on the HUD label, which changes only once the product has arrived.
		Assert.Equal((money + 10).ToString(), Label("Game_GUI/labelsGameResource0"));

		Run("quit");
		Start(save);
		Run("click Play", "wait 1");
		b = Hunters();
		Assert.Equal(3040, b.placeSet.startIndexCoverage);
		Assert.True(b.finishedBuilding);
		Assert.True(Find("O_0").GetComponent<Collider>().enabled);   // the shop stays unlocked

		Run("click Main/Hunters", "click A_4");   // the radial menu's sell button asks with the price
		Assert.Equal(string.Format(LangXML.Label(419), 120), Label(Question));
		Run("click O_7", "frames 2");
		// The sell price of 120 is added to the money kept after collecting.
		Assert.Equal(money + 10 + 120, Player.Get(pResources.Money));
		Assert.Null(Find("Main/Hunters"));
		Assert.True(debugCoverage.Cell(_DataLocation.ListLocation.Main, 3040).isFree);
	}

	[Fact]
	public void ABuildingIsNotSetOnATakenCell() {
		Start();
		Place(Buy(1000, 100), 3040);
		Run("click O_0", "click B_1");   // a hut, dragged onto the hunters' cells
		Build hut = Build.Selected;
		Drag(hut, 3041);
		Assert.True(acPlaceBuild.CountLockCells > 0);
		Run("click Hut/Accept/Ok");
		Assert.Equal(880, Player.Get(pResources.Money));   // only the hunters paid
		Assert.Null(hut.worker);
		Assert.True(hut.placeSet.Show);
		Assert.NotEqual(3041, hut.placeSet.startIndexCoverage);   // moved on to a free place, still to be accepted
	}

	[Fact]
	public void UpgradingTakesItsCostOrSaysNotEnoughAndStopsAtTheTopLevel() {
		Start();
		Build b = Buy(1000, 100);
		Place(b, 3040);
		Built(b);
		Player.Set(pResources.Money, 99);
		Run("click Main/Hunters", "click A_2");
		Assert.Equal(LangXML.Label(108), Label("Game_GUI/BrameroSpeak/line0/label"));
		Assert.True(Player.Get(pResources.Money) >= 99);   // nothing taken (its product may still fly in)
		Assert.Equal(0, b.Level);

		Player.Set(pResources.Money, 300);
		// The menu left open by the refused upgrade is closed first, so the building takes the
		// click.
		Run("click C_" + (int)_WindowPanel.Window.MenuBuild, "click Main/Hunters", "click A_2");
		// The first upgrade costs 300 - 200 = 100; the next one costs 200.
		Assert.Equal(200, Player.Get(pResources.Money));
		for (int i = 0; i < 20 && b.Level < 1; i++) Run("wait 5");
		int money = Player.Get(pResources.Money);
		Run("click Main/Hunters", "click A_2");
		Assert.Equal(money - 200, Player.Get(pResources.Money));
		for (int i = 0; i < 20 && b.Level < 2; i++) Run("wait 5");
		Assert.Equal(2, b.Level);
		Run("click Main/Hunters", "click A_2");   // at the top level the menu hides the upgrade button (myWin.OpenmenuBuild)
		Assert.False(Find("A_2").GetComponent<Collider>().enabled);
		Assert.Equal(2, b.Level);
	}
}
