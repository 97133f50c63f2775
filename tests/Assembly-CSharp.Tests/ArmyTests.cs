// Job 6: the army (buy, drag, split, save, battle losses).
using System.Collections.Generic;
using System.Linq;
using EntitiesDataBattle;
using EntitiesDataPlayer;
using UnityEngine;
using Xunit;
using static Play;

public class ArmyTests {
	/// <summary>
	/// Prefix for paths under the army window; it is not used in this class.
	/// </summary>
	const string Army = "Game_GUI/listStartingWindows/_mArmy/";

	/// <summary>The game after Play, on the map, with a barrack bought in the shop, built and upgraded to level 1 (6 of each of its warriors).</summary>
	static void ToMap() {
		BuildingsTests.Shop(200, 0);
		Run("click B_13", "click B_0", "wait 3");   // the army tab's barrack, set where the shop puts it
		Build barrack = Build.Selected;
		Run("click Barrack/Accept/Ok");
		BuildingsTests.Built(barrack);
		Look("Main/Barrack");
		Run("click Main/Barrack", "click A_2");
		for (int i = 0; i < 20 && barrack.Level < 1; i++) Run("wait 5");
		Run("click M_0", "wait 1");
	}

	static string Mouse(int slot) {
		// The T_ slots sit on the GUI, so their screen point comes from MainGUICamera, not
		// Camera.main.
		Vector3 p = gCamera.Get("MainGUICamera").WorldToScreenPoint(Find("T_" + slot).GetComponent<Collider>().bounds.center);
		return "mouse " + p.x + " " + p.y;
	}

	static void Drag(int from, int to) { Run(Mouse(from), "down", Mouse(to), "up"); }

	/// <summary>Slot contents as "slot:kind:count".</summary>
	static string Squads() {
		// Reads six slots, item0 to item5, and drops the empty ones, so a gap keeps its index out:
		// "0:Hunter:3 4:Defender:1".
		return string.Join(" ", Enumerable.Range(0, 6).Select(i => Find("Game_GUI/activeArmy/item" + i).GetComponent<pItemWarrior>())
			.Select((w, i) => w.AvailableWarrior == null ? null : i + ":" + mArmy.GetWarrior(w.AvailableWarrior.IndexWarrior).tag + ":" + w.AvailableWarrior.count)
			.Where(s => s != null));
	}

	[Fact]
	public void BoughtMovedSwappedMergedAndSplitSquadsAreKeptAcrossARestart() {
		string save = Start();
		ToMap();
		Run("click O_5");
		// 4 of the barrack's maximum of 6 at level 1.
		Assert.Equal("0:Defender:4", Squads());
		Assert.Equal("4/6", Label("Game_GUI/activeArmy/item0/label"));

		Player.Set(pResources.Money, 30);
		Run("click T_51");   // a hunter costs 40: refused
		Assert.False(Find("Game_GUI/listStartingWindows/_mSellSlider").activeSelf);
		Player.Set(pResources.Money, 1000);
		Run("click T_50");   // defenders: as many as the barrack adds to the 4
		Assert.Equal(LangXML.Label(124) + " 2", Label("Game_GUI/listStartingWindows/_mSellSlider/labels0"));
		Run("click T_51");   // hunters: up to the barrack's 6
		Assert.Equal(LangXML.Label(124) + " 6", Label("Game_GUI/listStartingWindows/_mSellSlider/labels0"));
		Run("click S_2", "click S_2", "click S_2", "click S_2", "click S_0");
		// 1000 - 920 = 80, the two hunters at 40 each; only the confirmed amount is paid.
		Assert.Equal(920, Player.Get(pResources.Money));
		Assert.Equal("0:Defender:4 1:Hunter:2", Squads());

		Drag(0, 1);   // swap
		Assert.Equal("0:Hunter:2 1:Defender:4", Squads());
		Run("click T_51", "click S_2", "click S_2", "click S_2", "click S_0");   // one more hunter joins its swapped squad
		Assert.Equal("0:Hunter:3 1:Defender:4", Squads());
		Assert.Equal("3/6", Label("Game_GUI/activeArmy/item0/label"));
		Run("click T_31", "click T_44", "click T_43");   // split off one less than half
		Assert.Equal("0:Hunter:3 1:Defender:3 2:Defender:1", Squads());
		Drag(2, 4);   // move
		Assert.Equal("0:Hunter:3 1:Defender:3 4:Defender:1", Squads());
		Drag(4, 1);   // merge
		Assert.Equal("0:Hunter:3 1:Defender:4", Squads());
		Run("click C_" + (int)_WindowPanel.Window.Army, "click Map/mapCaveEntry");   // closed, the map takes clicks again
		Assert.True(Find("Game_GUI/Window_Question").activeSelf);

		Run("quit");
		// The same save folder, so the squads come back from the file, not from memory.
		Start(save);
		Run("click Play", "wait 1", "click M_0", "wait 1");
		Run("click O_5");
		Assert.Equal("0:Hunter:3 1:Defender:4", Squads());
	}

	[Fact]
	public void ABattleLossIsTakenOnceFromTheSquadsOfItsKind() {
		Start();
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "call _Manager.Manager.Load Map Map", "wait 1");
		Run("click O_5", "click T_30", "click T_43");   // 4 defenders split into 2 + 2
		Assert.Equal("0:Defender:2 1:Defender:2", Squads());
		Drag(1, 0);   // merged over the maximum (no barrack): the squad left holds them all and goes to battle
		Assert.Equal("1:Defender:4", Squads());
		// Only the squad left after the merge is in currentSquad, with all 4.
		Assert.Equal("1:4", string.Join(" ", mArmy.currentSquad.Select(s => s.IndexItem + ":" + s.count)));
		Run("click T_31", "click T_43");
		Assert.Equal("0:Defender:2 1:Defender:2", Squads());
		Loss(1);
		// One loss comes off slot 0 first: 2 - 1 = 1.
		Assert.Equal("0:Defender:1 1:Defender:2", Squads());
		Loss(2);   // more than the first squad holds: the rest from the next one
		// 2 lost: 1 empties slot 0, the other comes off slot 1, leaving 1.
		Assert.Equal("1:Defender:1", Squads());
	}

	[Fact]
	public void AWarriorOfANewKindIsNotBoughtWhileEverySlotIsTaken() {
		Start();
		ToMap();
		Player.Set(pResources.Money, 1000);
		Run("click O_5", "click T_50", "click S_0");   // 6 defenders, split into 6 squads of 1
		Run("click T_30", "click T_43", "click T_30", "click T_43", "click T_31", "click T_43", "click T_32", "click T_43", "click T_33", "click T_43");
		string squads = string.Join(" ", Enumerable.Range(0, 6).Select(i => i + ":Defender:1"));
		Assert.Equal(squads, Squads());
		int money = Player.Get(pResources.Money);
		Run("click T_51", "click S_0");   // hunters: no slot for them, nothing taken
		Assert.Equal(squads, Squads());
		Assert.Equal(money, Player.Get(pResources.Money));
	}

	/// <summary>The end of a lost battle in which n defenders died (the battle registers the dead, the end screen takes them off).</summary>
	static void Loss(int n) {
		// Cleared first, so the loss of an earlier call is not taken again.
		Statistic.Clear();
		Statistic.Register(Statistic.DeadCreatures, false, WarriorTag.Defender, n);
		Run("call Game_GUI/listStartingWindows/_mWinLostBattle.mWinLostBattle.Initiate False True");
	}
}
