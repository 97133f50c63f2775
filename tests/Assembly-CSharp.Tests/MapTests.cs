// Job 7: the world map (the hero token's travel through the fog, the cave entry, the cave's restart).
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MapTests {
	const string Enemies = "Game_GUI/listStartingWindows/_mmDetachmentEnemies";

	static void ToMap() {
		Start();
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow",
			"call Game_GUI.myWin.UnLockGuiButton Map", "wait 1", "click M_0", "wait 1");
	}

	[Fact]
	public void ClickingTheCaveEntryWalksTheTokenThereClearingTheFogAndEntersTheCave() {
		ToMap();
		Transform token = Find("Map/mapUnit").transform;
		Vector3 start = token.position;
		Assert.All(FogOfWar.colors, c => Assert.Equal(0.75f, c.a));
		Run("click Map/mapCaveEntry");
		Assert.True(Find("Game_GUI/Window_Question").activeSelf);

		Run("click O_7", "frames 25");   // on its way
		Assert.Equal("Moved", token.Find("body").GetComponent<Animation>().LastPlayed);
		float walked = (token.position - start).magnitude;
		Assert.InRange(walked, 5f, 20f);
		Assert.Contains(FogOfWar.colors, c => c.a < 0.75f);
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);

		Run("wait 5");
		acPlaceBuild entry = Find("Map/mapCaveEntry").GetComponent<globalMapObject>().placeSet;
		Assert.Equal(entry.perimetr[entry.enterIndex], token.GetComponent<mapUnit>().DataSaving.index);
		Assert.Equal(_DataLocation.ListLocation.Additional_CaveEntry, Manager.currentLocation);
		Assert.NotNull(Find("Additional_CaveEntry/Cave"));
	}

	[Fact]
	public void TheCaveCannotBeEnteredAgainBeforeItsRestartIsOver() {
		ToMap();
		Run("call _Manager.Manager.Load Additional Additional_CaveEntry", "wait 1", "click Additional_CaveEntry/Cave/CaveIcon");
		Assert.True(Find(Enemies).activeSelf);   // the cave's enemies and the chance against them
		Assert.Equal("3", Label(Enemies + "/containerEnemies/item0/label"));
		Assert.Equal(mArmy.chanceToWin(caveEntered.enemies, mArmy.currentSquad), Label(Enemies + "/labels0"));

		Run("click D_1", "call caveEntered.Restart", "click Additional_CaveEntry/Cave/CaveIcon");
		Assert.False(Find(Enemies).activeSelf);
		Assert.Equal(LangXML.Label(96), Label("Game_GUI/BrameroSpeak/line0/label"));
		Run("wait 18", "click Additional_CaveEntry/Cave/CaveIcon");
		Assert.False(Find(Enemies).activeSelf);
		Run("wait 4", "click Additional_CaveEntry/Cave/CaveIcon");   // its quarter-second steps take a little longer than 20 s
		Assert.True(Find(Enemies).activeSelf);
	}
}
