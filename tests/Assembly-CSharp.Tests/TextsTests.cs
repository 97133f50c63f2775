// Job 14: texts and tooltips.
using System.Globalization;
using UnityEngine;
using Xunit;
using static Play;

public class TextsTests {
	const string Gui = "Game_GUI/", Inventory = "Game_GUI/listStartingWindows/_mInventory/";

	/// <summary>"mouse X Y" over the object's collider, as the GUI camera sees it.</summary>
	static string Over(string path) {
		// GUI objects are seen by the "GUI Camera", so the screen point is taken from it.
		Vector3 p = Find("GUI Camera").GetComponent<Camera>().WorldToScreenPoint(Find(path).GetComponent<Collider>().bounds.center);
		// The invariant culture keeps a decimal point in the coordinates under any locale.
		return string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y);
	}

	[Fact]
	public void LabelsAndTooltipsShowTheLocalizedTexts() {
		Start();
		Run("click Profiles", "click selectProfile", "click Play", "wait 1");
		Run(Over(Gui + "_money"), "wait 1");
		Assert.True(Find(Gui + "Window_TooltipLabel").activeSelf);
		Assert.Equal("Gold", Label(Gui + "Window_TooltipLabel/label"));
		// A corner away from the money closes the tooltip.
		Run("mouse 0 0", "frames 2");
		Assert.False(Find(Gui + "Window_TooltipLabel").activeSelf);

		Player.AddArtefact(pArtefacts.pIdArtefact.IronDagger);   // as an award would give it
		Run("call Game_GUI.myWin.Panel Inventary True");
		Assert.Equal("Inventory", Label(Inventory + "caption"));
		Run(Over(Inventory + "containerArtefacts/I_30"), "wait 1");
		Assert.True(Find(Gui + "Window_TooltipArtefact").activeSelf);
		Assert.Equal("Iron Dagger", Label(Gui + "Window_TooltipArtefact/label_title"));
		Assert.Equal("Attack + 1\nDamage + 1\n", Label(Gui + "Window_TooltipArtefact/label_description"));
	}

	[Fact]
	public void AnIndexTheFileLacksGivesTheFallback() {
		Start();
		Run("click Profiles", "click selectProfile", "click Play", "call Game_GUI.myWin.Panel Inventary True");
		// An index equal to the file's length is one past its last entry, so the lookup misses.
		Find(Inventory + "caption").GetComponent<SetText>().NumLabel = LangXML.po.content.Length;
		Run("call " + Inventory + "caption.SetText.Start");
		// A missing index shows this marker text in place of a label.
		Assert.Equal("!!!!!! ", Label(Inventory + "caption"));
		// the two-argument form falls back to the caller's own text, and takes the file's text when it has the index
		Assert.Equal("Description", LangXML.Label(-1, "Description"));
		Assert.Equal("Gold", LangXML.Label(172, "_money"));
	}
}
