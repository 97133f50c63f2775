// Job 5: player progress and rewards.
using System.Linq;
using EntitiesDataPlayer;
using UnityEngine;
using Xunit;
using static Play;

public class PlayerProgressTests {
	const string Level = "Game_GUI/listStartingWindows/_mLevelNew";

	[Fact]
	public void RewardsRaiseTheHudOpenTheLevelUpWindowAndAreKeptAfterARestart() {
		string save = Start();
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 1",   // the comics skipped
			"call _myAwards.myAwards.BonusWorld type=Money,count=50;type=Exp,count=3500 x=0,y=-50,z=50", "wait 1");
		// Each dropped bonus is clicked until none is left, with at most five tries and a short
		// wait after each click so it can be collected.
		for (int i = 0; i < 5 && Find("BonusResource(Clone)") != null; i++) Run("click BonusResource(Clone)", "wait 0.3");
		Assert.Null(Find("BonusResource(Clone)"));
		Assert.Equal("50", Label("Game_GUI/labelsGameResource0"));
		// Collecting the bonuses leaves a numberConstruction popup in the scene.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<wNumber>(), n => n.name == "numberConstruction");
		Assert.Equal("2", Label("Game_GUI/labelsGameResource6"));   // 3000 experience make level 2
		Assert.True(Find(Level).activeSelf);

		Run("click K_21", "click K_0", "click K_9");   // defence, the first offered skill, next
		Assert.False(Find(Level).activeSelf);
		pSkills.pID skill = Player.skills.Single().id;
		float defence = Player.dataAttack.defence;
		// Money is exactly 50, so a cost of 51 is refused and a cost of 50 is allowed.
		Assert.False(Player.isEnough(new[] { new cResource(pResources.Money, -51) }));
		Assert.True(Player.isEnough(new[] { new cResource(pResources.Money, -50) }));

		Run("quit");
		// Resetting the hero's attack data to the config defaults before the restart means the
		// defence checked afterwards must come from the save, not from values this run left in
		// memory.
		Player.dataAttack = new EntitiesDataBattle.HeroAttack(ConfigBattle.HeroDataAttack);
		Start(save);
		Run("click Play", "wait 1");
		Assert.Equal(50, Player.Get(pResources.Money));
		Assert.Equal(3500, Player.Exp);
		Assert.Equal(2, Player.Level);
		Assert.Equal(skill, Player.skills.Single().id);
		Assert.Equal(defence, Player.dataAttack.defence);
		Assert.False(Find(Level).activeSelf);
	}

	/// <summary>
	/// ToExp and ToCurrent must agree for levels 1 to 39 with both parameter sets. A level's own
	/// threshold gives that level, and one point below the next level's threshold still gives it.
	/// </summary>
	[Theory]
	[InlineData(100, 25)]
	[InlineData(100, 200)]
	public void ExperienceForALevelAndLevelForAnExperienceAgree(int a1, int d) {
		for (int level = 1; level < 40; level++) {
			int exp = LevelAP.ToExp(level, a1, d);
			Assert.Equal(level, LevelAP.ToCurrent(exp, a1, d));
			Assert.Equal(level, LevelAP.ToCurrent(LevelAP.ToExp(level + 1, a1, d) - 1, a1, d));
		}
	}
}
