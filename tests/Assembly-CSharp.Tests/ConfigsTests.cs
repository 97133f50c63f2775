// Job 16: profile configs.
using System.Collections.Generic;
using System.IO;
using Xunit;
using static Play;

public class ConfigsTests {
	/// <summary>
	/// Commands built on this prefix name a member of the current profile: the bare name reads it,
	/// and Run returns its value, while a value after a space sets it.
	/// </summary>
	const string Current = "call ProfileManager.ProfileManager.CurrentProfile.";

	[Fact]
	public void AProfileSavedIsTheSameAfterARestartAndResetGivesTheDefault() {
		// Start returns the save folder, and the test later restarts on that same folder with
		// Start(save) to see whether the edited profile survived quitting.
		string save = Start();
		Assert.Equal("Alex", Run(Current + "Name").Trim());   // no saved profile yet: the default one
		// The file check just below holds only because "quit" comes after the four writes and
		// leaves profile.storage.txt in the save folder.
		Run(Current + "name Bob", Current + "Options.VolumeSound 0.7", Current + "Options.IsFullScreen false", Current + "wasStartComics true", "quit");
		Assert.True(File.Exists(Path.Combine(save, "profile.storage.txt")));

		Start(save);
		Profile profile = Find("ProfileManager").GetComponent<ProfileManager>().CurrentProfile;
		Assert.Equal("Bob", profile.Name);
		// The volume is compared to 3 decimal places, so a value read back as a float close to 0.7
		// still passes.
		Assert.Equal(0.7f, profile.Options.VolumeSound, 3);
		Assert.False(profile.Options.IsFullScreen);
		Assert.True(profile.wasStartComics);

		// The manager found before the reset is kept in a local so that the checks after it can
		// require the very same instance.
		ProfileManager kept = Find("ProfileManager").GetComponent<ProfileManager>();
		Run("click Play", "wait 1", "call DebugPanel.DebugPanel.AddScale", "call ProfileManager.ProfileManager.ResetProfile");   // the scene starts again, from the main menu
		Assert.True(Find("Main_menu").activeSelf);
		Assert.Equal(2, UnityEngine.Time.timeScale);   // in the same run: the debug panel's speed is kept
		Assert.Same(kept, Assert.Single(UnityEngine.Object.FindObjectsOfType<ProfileManager>()));   // the scene's copy goes, the kept one stays the singleton
		Assert.Same(kept, ProfileManager.Instance);
		profile = kept.CurrentProfile;
		Assert.Equal("Alex", profile.Name);
		// The 0.25 volume and full screen are the default profile's values, so neither edit made
		// before the restart survives the reset.
		Assert.Equal(0.25f, profile.Options.VolumeSound, 3);
		Assert.True(profile.Options.IsFullScreen);
	}

	[Fact]
	public void AConfigGroupKeepsNumbersBooleansAndListsThroughItsFile() {
		Start();
		const string id = "player.data.levels";
		ConfigManager manager = ConfigManager.Instance;
		// The reset comes before the first load so that a file left by an earlier run cannot
		// change the starting group, whose configList holds a single entry.
		manager.ResetConfig(id);   // no file: the default group
		Config group = manager.LoadConfig(id);
		Assert.Single(group.GetParameterAsList<PlayerLevelConfig>("configList"));

		group.SetParameterAsInt("startExp", 150);
		group.SetParameterAsBool("isFullScreen", false);
		group.SetParameterAsList("configList", new List<PlayerLevelConfig> { new PlayerLevelConfig { level = 1, unitCount = 2 }, new PlayerLevelConfig { level = 5, unitCount = 4, buttonUid = "Army" } });
		Assert.True(manager.SaveConfig(id));

		// The group is fetched again with LoadConfig, and ints, booleans and a two-item list of
		// objects with an optional string field must all come back as set.
		Config read = manager.LoadConfig(id);
		Assert.Equal(150, read.GetParameterAsInt("startExp", 0));
		Assert.False(read.GetParameterAsBool("isFullScreen", true));
		List<PlayerLevelConfig> list = read.GetParameterAsList<PlayerLevelConfig>("configList");
		Assert.Equal(new[] { 1, 5 }, list.ConvertAll(x => x.level));
		Assert.Equal(new[] { 2, 4 }, list.ConvertAll(x => x.unitCount));
		Assert.Equal("Army", list[1].buttonUid);
		manager.ResetConfig(id);
		// The path is relative to the working directory and is checked after the reset, which must
		// leave no such file behind.
		Assert.False(File.Exists(id + ".txt"));
	}
}
