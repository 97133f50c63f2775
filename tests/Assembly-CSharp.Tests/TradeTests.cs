// Job 9: trading. A trader's boat sails its path to the village, its offers (ConfigTrade) are bought for their price and
// the goods given, a short price is refused, and the boat leaves when its time is up.
using System.Linq;
using EntitiesDataPlayer;
using Xunit;
using static Play;

public class TradeTests {
	const string Offer = "Trader/Offer0", Tooltip = "Game_GUI/listStartingWindows/_mTooltipTrader/";

	static void Village() {
		Start();
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 1",
			"click Game_GUI/listStartingWindows/_mStory/windowMainStory/O_6", "click Game_GUI/listStartingWindows/_mStory/windowMainStory/O_6");   // the opening dialogue, read through
	}

	/// <summary>The frames until the boat has moored and shows its offer.</summary>
	static InterfaceTrader Moored() {
		// Polls one frame at a time, at most 1000. Find returns null until the offer exists, so
		// the null checks count that as not yet moored.
		for (int i = 0; i < 1000 && !(Find(Offer)?.activeSelf ?? false); i++) Run("frames 1");
		return Find(Offer).GetComponent<InterfaceTrader>();
	}

	/// <summary>
	/// Reads "m:s" or "h:m:s" as seconds: "12:34" gives 754 and "1:02:03" gives 3723.
	/// </summary>
	static int Seconds(string timer) { return timer.Split(':').Aggregate(0, (s, part) => s * 60 + int.Parse(part)); }

	[Fact]
	public void ABoatArrivesItsGoodsAreBoughtForTheirPriceAndItLeavesWhenItsTimeIsUp() {
		Village();
		// Seeded before the unlock, so the offer drawn when the boat comes is fixed.
		UnityEngine.Random.InitState(1);   // goods, not an artefact, on offer
		Run("call pUnLock.Do AvailableTraiding Actions");   // as the story line unlocks trading
		InterfaceTrader stand = Moored();
		Assert.Equal(Find("TradePath/end").transform.position, Find("Trader").transform.position);
		Assert.True(Find("Game_GUI/Ico_Boat").GetComponent<UISprite>().enabled);   // the boat icon blinks
		Run("click Trader", "wait 1.1");   // hover: the time left, counting down
		Assert.Equal(LangXML.Label(55) + " ", Label(Tooltip + "label_text"));
		int left = Seconds(Label(Tooltip + "label_timer"));
		Run("wait 1");
		Assert.Equal(left - 1, Seconds(Label(Tooltip + "label_timer")));

		cResource goods = stand.offering[0], price = stand.offering[1];
		Assert.NotEqual(pResources.Artefact, goods.type);
		int left0 = Player.Get(price.type);   // what the story's rewards gave
		Player.Add(price.type, price.count + 5);
		int had = Player.Get(goods.type);
		Run("click " + Offer, "wait 7");   // the goods fly to the HUD
		Assert.Equal(left0 + 5, Player.Get(price.type));
		Assert.Equal(had + goods.count, Player.Get(goods.type));
		Assert.Equal((had + goods.count).ToString(), Label("Game_GUI/labelsGameResource" + (int)goods.type));
		// The third offering is the experience; this check assumes a purchase is the only source
		// of experience.
		Assert.Equal(stand.offering[2].count, Player.Exp);

		UnityEngine.GameObject boat = Find("Trader");
		Run("call Trader.Trader.TimeParking 1", "wait 8");
		// A destroyed Unity object compares equal to null, so this checks that the boat was
		// destroyed.
		Assert.True(boat == null);   // sailed back and gone
	}

	[Fact]
	public void AShortPriceIsRefusedAndAnArtefactIsBoughtAfterTheQuestion() {
		Village();
		UnityEngine.Random.InitState(59);   // an artefact on offer
		Run("call DebugPanel.DebugPanel.BtnRunTrader");
		InterfaceTrader stand = Moored();
		cResource artefact = stand.offering[0], price = stand.offering[1];
		Assert.Equal(pResources.Artefact, artefact.type);

		Player.Add(price.type, -Player.Get(price.type));   // nothing left of what the story gave
		Run("click " + Offer);
		Assert.Equal(LangXML.Label(109), Label("Game_GUI/BrameroSpeak/line0/label"));
		Assert.False(Find("Game_GUI/Window_Question").activeSelf);
		// The refused click consumed no goods.
		Assert.Equal(1, stand.currentCountGoods);

		Player.Add(price.type, price.count);
		string output = Run("click " + Offer, "click O_7", "wait 6");
		Assert.Equal(0, Player.Get(price.type));
		// Waits at most ten seconds for the flying artefact.
		for (int i = 0; i < 20 && Find("BonusArtefact(Clone)") != null; i++) output += Run("wait 0.5");
		output += Run("wait 2.5");   // the artefact flies to the bag's button
		// Output is gathered across every run, so an exception at any step fails the test.
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("\"" + LangXML.Label(54) + "\"", Run("show Game_GUI/BrameroSpeak"));   // "New artefact!"
		Run("click O_9");
		// The inventory texture is named after the artefact's enum value.
		Assert.Equal(((pArtefacts.pIdArtefact)artefact.id).ToString(),
			Find("Game_GUI/listStartingWindows/_mInventory/containerArtefacts/I_30").GetComponentInChildren<UITexture>().mainTexture.name);
	}
}
