// Jobs 11 and 10: the hero's skills; the inventory and its artefacts.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SkillsInventoryTests {
	const string Inv = "Game_GUI/listStartingWindows/_mInventory/", Hero = "Game_GUI/listStartingWindows/_mPlayerInfo/";

	/// <summary>
	/// Returns the texture name of the first UITexture under the slot. It returns "" when that
	/// texture is disabled or unset, so an empty slot compares equal to "".
	/// </summary>
	static string Icon(string path) {
		UITexture t = Find(path).GetComponentInChildren<UITexture>();
		return t.enabled && t.mainTexture != null ? t.mainTexture.name : "";
	}

	/// <summary>
	/// Creates a profile with the given name, selects it, starts play and skips the comics.
	/// </summary>
	static void NewProfileAndPlay(string name = "Alice") {
		Run("click Profiles", "click newProfile", "type \\b\\b\\b\\b\\b\\b\\b\\b" + name, "click NewProfileOk", "click selectProfile", "click Play",
			"call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 1");   // the first play's comics, skipped
	}

	/// <summary>
	/// Quits, rebuilds the scene on the same save folder and plays the profile at Profile1, so
	/// everything checked afterwards must have been read back from the save.
	/// </summary>
	static void Restart(string save) {
		Run("quit");
		Start(save);
		Run("click Profiles", "click Profile1", "click selectProfile", "click Play", "wait 1");
	}

	[Fact]
	public void TheHeroWindowShowsLearntSkillsWithTooltipsUpToTheirLastLevelAcrossARestart() {
		string save = Start();
		NewProfileAndPlay();
		// Skills and an artefact are granted through command calls, then O_8 opens the hero
		// window.
		Run("call Player.AddSkill FrostBolt", "call Player.AddSkill SpeedBuilding", "call Player.AddArtefact IronDagger", "click O_8", "wait 1");
		// Skills appear in the order they were learnt, each at level 1.
		Assert.Equal(new[] { "FrostBolt", "1", "SpeedBuilding", "1" },
			new[] { Icon(Hero + "containerSkills/item0"), Label(Hero + "containerSkills/item0/label_level"), Icon(Hero + "containerSkills/item1"), Label(Hero + "containerSkills/item1/label_level") });
		Run("click " + Hero + "containerSkills/item0", "wait 1");   // hover shows the tooltip
		Assert.True(Find("Game_GUI/Window_TooltipSkillPlayer").activeSelf);
		// The tooltip title joins labels 272 and 412 with the skill's level.
		Assert.Equal(LangXML.Label(272) + " " + LangXML.Label(412) + " 1", Label("Game_GUI/Window_TooltipSkillPlayer/label_title"));
		Assert.Equal(LangXML.Label(313), Label("Game_GUI/Window_TooltipSkillPlayer/label_description"));
		Assert.Equal("25%", Label("Game_GUI/Window_TooltipSkillPlayer/labels_valuesParameters1"));

		// C_18 closes the hero window. FrostBolt is at level 1, so three more AddSkill calls would
		// make 4, yet the window must show 3.
		Run("click C_18", "call Player.AddSkill FrostBolt", "call Player.AddSkill FrostBolt", "call Player.AddSkill FrostBolt", "click O_8");
		Assert.Equal("3", Label(Hero + "containerSkills/item0/label_level"));   // maxUpgrade 3: the fourth upgrade changes nothing
		Run("click C_18");
		Restart(save);
		Run("click O_8");
		Assert.Equal(new[] { "FrostBolt", "3", "SpeedBuilding", "1" },
			new[] { Icon(Hero + "containerSkills/item0"), Label(Hero + "containerSkills/item0/label_level"), Icon(Hero + "containerSkills/item1"), Label(Hero + "containerSkills/item1/label_level") });

		// Going back to the main menu without quitting keeps this run's state in memory, so Bob's
		// empty slots show that Alice's data does not carry over to another profile.
		Run("click C_18", "key Escape", "click Game_GUI/listStartingWindows/_pauseMenu/ToMainMenu", "frames 2");
		NewProfileAndPlay("Bob");   // a second profile in the same run: none of Alice's skills and artefacts
		Run("click O_8");
		Assert.Equal("", Icon(Hero + "containerSkills/item0"));
		Run("click C_18", "click O_9");
		Assert.Equal("", Icon(Inv + "containerArtefacts/I_30"));
	}

	[Fact]
	public void ArtefactsAreWornTakenOffAndSoldAndTheHeroStatsFollowAcrossARestart() {
		string save = Start();
		NewProfileAndPlay();
		// The dagger takes the first bag slot, I_30, and the rod follows it.
		Run("call Player.AddArtefact IronDagger", "call Player.AddArtefact FishermanRod", "click O_9");
		Assert.Equal("IronDagger", Icon(Inv + "containerArtefacts/I_30"));
		// The attack value is read before anything is worn, so each later check is relative to it.
		int attack = int.Parse(Label(Inv + "labels0"));
		Run("click I_30");   // worn
		// Wearing the dagger moves it to the used slot I_10, moves the rod up to I_30 and raises
		// attack by one.
		Assert.Equal(new[] { "IronDagger", "FishermanRod", (attack + 1).ToString() },
			new[] { Icon(Inv + "slotsUsedArtefacts/I_10"), Icon(Inv + "containerArtefacts/I_30"), Label(Inv + "labels0") });
		Run("click C_15", "click O_8");
		// The hero window's labels5 must show the same raised attack as the bag.
		Assert.Equal((attack + 1).ToString(), Label(Hero + "labels5"));
		Run("click C_18", "click O_9", "click I_10");   // taken off
		// The dagger taken off goes to I_31, behind the rod, and attack falls back to its base
		// value.
		Assert.Equal(new[] { "", "IronDagger", attack.ToString() },
			new[] { Icon(Inv + "slotsUsedArtefacts/I_10"), Icon(Inv + "containerArtefacts/I_31"), Label(Inv + "labels0") });

		// The rod's slot centre is projected through the GUI camera to get the screen pixel where
		// the right click happens.
		Vector3 rod = gCamera.Get("MainGUICamera").WorldToScreenPoint(Find(Inv + "containerArtefacts/I_30").GetComponent<Collider>().bounds.center);
		// Invariant formatting writes the coordinates with a decimal point whatever the current
		// culture is.
		Run(System.FormattableString.Invariant($"mouse {rod.x} {rod.y}"), "down 1", "up 1", "click C_15", "wait 1");   // the right button sells the rod: the question opens once the bag is closed
		Assert.True(Find("Game_GUI/Window_Question").activeSelf);
		// O_7 answers the sale question, then the bag is reopened to check the slots.
		Run("click O_7", "click O_9", "click I_30");
		Assert.Equal("50", Label("Game_GUI/labelsGameResource0"));   // the rod's price
		Assert.Equal(new[] { "IronDagger", "" }, new[] { Icon(Inv + "slotsUsedArtefacts/I_10"), Icon(Inv + "containerArtefacts/I_30") });

		Run("click C_15");
		Restart(save);
		Run("click O_9");
		// After the restart, the worn dagger, the emptied slot, the raised attack and the sale
		// money must all be read back from the save.
		Assert.Equal(new[] { "IronDagger", "", (attack + 1).ToString(), "50" },
			new[] { Icon(Inv + "slotsUsedArtefacts/I_10"), Icon(Inv + "containerArtefacts/I_30"), Label(Inv + "labels0"), Label("Game_GUI/labelsGameResource0") });
	}

	[Fact]
	public void AWornArtefactChangesTheHeroStatByItsValueInTheXml() {
		Start();
		// Each list element names its artefact in an attribute and holds an influences element
		// whose type and value attributes give the stat and the amount.
		XElement[] xml = XDocument.Load(Path.Combine(Application.dataPath, "StreamingAssets/AmegamiResources/ArtefactsDataPlayer.xml")).Root.Elements("list").ToArray();
		foreach (string id in new[] { "IronDagger", "Buckler", "LuckyBoots", "ElderRing" }) {
			XElement influence = xml.First(a => (string)a.Attribute("artefact") == id).Element("influences");
			string type = (string)influence.Attribute("type");
			// Attack, Defence and Luck map to their fields, and any other type is read as
			// WillPower.
			System.Func<float> stat = () => type == "Attack" ? mInventory.heroAttack.attack : type == "Defence" ? mInventory.heroAttack.Defence
				: type == "Luck" ? mInventory.heroAttack.Luck : mInventory.heroAttack.WillPower;
			// All worn slots are emptied and the stats recomputed, so the before value is the
			// hero's base stat.
			System.Array.Clear(Player.usedArtefacts, 0, Player.usedArtefacts.Length);
			mInventory.UpdateParametersHeroAttack();
			float before = stat();
			// The artefact is then worn alone, in slot 2.
			Player.usedArtefacts[2] = pDataArtefacts.Get((pArtefacts.pIdArtefact)System.Enum.Parse(typeof(pArtefacts.pIdArtefact), id));
			mInventory.UpdateParametersHeroAttack();
			// The stat must rise by exactly the XML value, to three decimal places.
			Assert.Equal((float)influence.Attribute("value"), stat() - before, 3);
		}
	}
}
