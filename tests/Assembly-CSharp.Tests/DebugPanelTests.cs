// Job 17: the debug panel's time scale, and a release build removing the panel.
using UnityEngine;
using Xunit;
using static Play;

public class DebugPanelTests {
	const string Panel = "call DebugPanel.DebugPanel.";

	[Fact]
	public void PanelButtonsSetTheTimeScaleAndAReleaseBuildRemovesThePanel() {
		Start();
		try {
			// From the starting scale of 1, two AddScale calls give 3, so each call adds one, and
			// the panel's Scaletext label shows the same number.
			Run(Panel + "AddScale", Panel + "AddScale");
			Assert.Equal(3f, Time.timeScale);
			Assert.Equal("3", Find("DebugPanel/Scaletext").GetComponent<UnityEngine.UI.Text>().text);
			Run(Panel + "DelScale", Panel + "DelScale", Panel + "DelScale");
			Assert.Equal(1f, Time.timeScale);   // never below 1
			Run(Panel + "AddScale", Panel + "StandartScale");
			Assert.Equal(1f, Time.timeScale);

			// With Release set, the scene rebuilt by Start has no DebugPanel at all.
			Host.Scene.Release = true;
			Start();
			Assert.Null(Find("DebugPanel"));
		} finally {
			// Reset even when an assertion fails, so later tests start at scale 1 with the panel
			// built.
			Time.timeScale = 1;
			Host.Scene.Release = false;
		}
	}
}
