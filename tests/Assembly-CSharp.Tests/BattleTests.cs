// Job 8: the battle (arena, turns, moves, attacks, spells, auto-combat, the end window and the way back to the map).
using System.Linq;
using EntitiesDataBattle;
using UnityEngine;
using Xunit;
using static Play;

public class BattleTests {
	/// <summary>The debug panel's battle: its squads (4 defenders, 2 hunters) against 3 gnoblins; the hero moves first.
	/// The commands given run at home before it.</summary>
	static void ToBattle(params string[] home) {
		Start();
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow");
		Run(home);
		Run("call _Manager.Manager.Load Map Map", "wait 1", "call DebugPanel.DebugPanel.BtnToBattle", "wait 3");
	}

	static Unit Unit(string name) { return Find(name).GetComponent<Unit>(); }

	/// <summary>Runs the battle until the given unit's turn.</summary>
	static void WaitTurn(string name) {
		// Waits at most 60 s; the Assert then names the unit that holds the turn instead.
		for (int i = 0; i < 60 && worldBattle.currentUnit.name != name; i++) Run("wait 1");
		Assert.Equal(name, worldBattle.currentUnit.name);
	}

	[Fact]
	public void ABattleIsPlayedToItsEndAndTheArmyGoesBackToTheMapReduced() {
		ToBattle();
		Assert.Equal(new[] { "Hero(Clone)", "Gnoblin", "Defender", "Hunter" }, Enumerable.Range(0, 4)
			.Select(i => Find("Game_GUI/listStartingWindows/_mGUIBattle/partsInterface1/stepsWarrior/item" + i).GetComponent<pItemStepWarrior>().warrior.name));
		Unit gnoblin = Unit("Gnoblin");
		// Cell = row × 12 + column, so 11 is the last column of row 0 and 15 is row 1, column 3
		// (cell 1 plus 12 plus 2).
		Assert.Equal(11, gnoblin.localIndexPoint);   // allies on the left, enemies on the right of the 12x8 arena

		Vector3 p = Camera.main.WorldToScreenPoint(gnoblin.GetComponent<Collider>().bounds.center);
		Run("mouse " + p.x + " " + p.y, "down 1", "up 1");   // a right-click on a warrior: its info window
		Assert.Equal("20(20)", Label("Game_GUI/Window_BattleWarriorInfo/panelUnit/infoLabels7"));   // its health
		Run("click X_10");
		Assert.False(Find("Game_GUI/Window_BattleWarriorInfo").activeSelf);

		// The spell's button is X_ with 70 plus its pSkills.pID value.
		Run("click X_201", "click X_" + (70 + (int)pSkills.pID.FrostBolt), "click Gnoblin", "wait 3");   // the hero's spell
		// A hit can take part of one creature's health or whole creatures, so either counts.
		Assert.True(gnoblin.currentHealth < gnoblin.healthCreature || gnoblin.currentCountCreatures < 3);

		WaitTurn("Defender");
		Run("click battleTest(Clone)/Cells/95", "wait 1");   // out of reach: nothing happens
		Assert.Equal(1, Unit("Defender").localIndexPoint);
		Run("click battleTest(Clone)/Cells/15", "wait 3");   // two cells right, one down
		Assert.Equal(15, Unit("Defender").localIndexPoint);

		WaitTurn("Hunter");
		int before = gnoblin.currentCountCreatures;
		float health = gnoblin.currentHealth;
		Run("click Gnoblin");
		// Polled frame by frame because the arrow only exists while it flies; a plain wait could
		// miss it.
		for (int i = 0; i < 150 && Object.FindObjectOfType<Arrow>() == null; i++) Run("frames 1");
		Assert.NotNull(Object.FindObjectOfType<Arrow>());   // the hunter shoots
		Run("wait 3");
		Assert.True(gnoblin.isDead || gnoblin.currentCountCreatures < before || gnoblin.currentHealth < health);

		Run("click X_20");   // auto-combat plays the rest
		for (int i = 0; i < 120 && !Find("Game_GUI/listStartingWindows/_mWinLostBattle").activeSelf; i++) Run("wait 1");
		Assert.Equal(LangXML.Label(136), Label("Game_GUI/listStartingWindows/_mWinLostBattle/labels0"));   // won
		Assert.Equal("3", Label("Game_GUI/listStartingWindows/_mWinLostBattle/lossesEnemies/item0/label"));
		Assert.Equal("Exp", Find("Game_GUI/listStartingWindows/_mWinLostBattle/awards/item0/icon").GetComponent<UISprite>().spriteName);
		// Sums the defenders lost from the end window. Empty labels are skipped because
		// int.Parse("") throws.
		int lost = Enumerable.Range(0, 6).Select(i => "Game_GUI/listStartingWindows/_mWinLostBattle/lossesAllies/item" + i)
			.Where(p => Find(p + "/icon").GetComponent<UITexture>().mainTexture?.name == "Defender" && Label(p + "/label") != "")
			.Sum(p => int.Parse(Label(p + "/label")));

		Run("click M_2", "wait 1");
		Assert.Equal(_DataLocation.ListLocation.Map, Manager.currentLocation);
		Assert.Equal(4 - lost, mArmy.currentSquad.Where(s => mArmy.GetWarrior(s.IndexWarrior).tag == WarriorTag.Defender).Sum(s => s.count));
	}

	[Fact]
	public void TheHealReachesTheHealthThatTheHeroGivesHisWarriors() {
		ToBattle("call Player.AddArtefact IronCap", "call Player.AddSkill Heal", "wait 1", "click O_9", "click I_30", "click C_15");   // the cap: +10 health
		Run("click X_201", "click X_" + (70 + (int)pSkills.pID.FrostBolt), "click Gnoblin", "wait 3");   // the hero's turn

		Unit defender = Unit("Defender");
		// 30 of the creature's own plus the cap's 10.
		Assert.Equal(40, defender.healthCreature);
		// At most 30 steps. On the defender's own turn it attacks, so that the gnoblins hit back
		// until its health drops below 40.
		for (int i = 0; i < 30 && defender.currentHealth == 40; i++) Run(worldBattle.currentUnit == defender ? "click Gnoblin" : "wait 1");   // the gnoblins retaliate
		WaitTurn("Hunter");
		Run("click X_9");   // defends
		WaitTurn("Hero(Clone)");
		float health = defender.currentHealth;
		// Still 4 creatures, so the next heal has health to restore above the 30 a capless
		// defender would stop at.
		Assert.True(health > 30 && defender.currentCountCreatures == 4, health + " x" + defender.currentCountCreatures);   // above the health without the cap
		Run("click X_201", "click X_" + (70 + (int)pSkills.pID.Heal), "click Defender", "wait 2");
		Assert.True(defender.currentHealth > health);
	}

	[Fact]
	public void DamageFollowsTheFormulaAndTheVictimRetaliatesOnceWhenNextToItsAttacker() {
		// killed creatures: 45 damage on 3 gnoblins of 20 health kills 2 and leaves 15; 100 kills all
		DataDamage hit = new DataDamage(45);
		hit.CalculateApplyDamage(20, 20, 3);
		// 45 = 20 + 20 + 5: two gnoblins die, and the last keeps 20 - 5 = 15.
		Assert.Equal((2, 15f, 1, false), (hit.afterApply.countCreatures, hit.afterApply.currentHealth, hit.afterApply.balanceCountCreatures, hit.afterApply.isDeadVictim));
		hit = new DataDamage(100);
		hit.CalculateApplyDamage(20, 20, 3);
		Assert.Equal((3, 0, true), (hit.afterApply.countCreatures, hit.afterApply.balanceCountCreatures, hit.afterApply.isDeadVictim));

		ToBattle();
		Unit defender = Unit("Defender"), hunter = Unit("Hunter"), gnoblin = Unit("Gnoblin");
		// the victim evades with its own hero's chance, not the attacker's
		worldBattle.HeroDataAtack.chanceEvasion = 0.5f;
		Assert.True(gnoblin.GetDataDamage(defender, true).chanceEvasion >= 0.5f);
		Assert.True(defender.GetDataDamage(gnoblin, true).chanceEvasion < 0.5f);
		// Set back to 0 so that evasions do not thin out the critical rolls below.
		worldBattle.HeroDataAtack.chanceEvasion = 0;
		// a critical hit doubles a damage rolled over the whole range, not one kept near the minimum
		float max = 0;
		// 3000 rolls, so that a critical in the upper half of the range is near certain if it can
		// happen at all. The ratio runs from 0 at minDamage to 1 at maxDamage.
		for (int i = 0; i < 3000; i++) {
			DataDamage d = defender.GetDataDamage(gnoblin);
			if (d.isCritical && !d.isEvasion) max = System.Math.Max(max, (d.damage - d.minDamage) / (d.maxDamage - d.minDamage));
		}
		Assert.True(max > 0.5f, "critical damage kept at " + max + " of its range");

		// retaliation: only a neighbour, once a turn
		Assert.False(gnoblin.isRetalition(defender));
		// Moved by the field alone, without a path or animation.
		gnoblin.localIndexPoint = 2;   // next to the defender (cell 1)
		Assert.True(gnoblin.isRetalition(defender));
		gnoblin.wasRetaliation = true;
		Assert.False(gnoblin.isRetalition(defender));

		// the nearest warriors are the nearest ones, whatever their order in the battle
		gnoblin.localIndexPoint = 11;
		hunter.localIndexPoint = 10;
		Assert.Same(hunter, gnoblin.FindNearestWarriors(20, 1, true).Single());
	}

	[Fact]
	public void APathGoesAroundLockedCellsAndThereIsNoneToAWalledInCell() {
		// Cell = row × 4 + column. Cells 1, 5 and 9 are column 1 in all three rows, so once 9 is
		// locked, 0 and 2 have nothing joining them.
		acCoverage grid = new acCoverage { Width = 4, Height = 3, countCell = 12, cells = Enumerable.Range(0, 12).Select(i => new acCell()).ToArray() };
		grid.SetStatusCell(1, acCell.Status.Lock);
		grid.SetStatusCell(5, acCell.Status.Lock);
		PathMove.DataPath path = ExtensionControlGrid.ExGrid.FindPath(0, 2, grid);
		Assert.Equal(2, path.points[path.length - 1]);
		Assert.DoesNotContain(1, path.points.Take(path.length));
		Assert.DoesNotContain(5, path.points.Take(path.length));
		grid.SetStatusCell(9, acCell.Status.Lock);   // column 1 walled off
		// A length of 0 means no path.
		Assert.Equal(0, ExtensionControlGrid.ExGrid.FindPath(0, 2, grid).length);
	}
}
