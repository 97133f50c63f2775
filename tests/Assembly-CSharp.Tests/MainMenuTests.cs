// Job 1: start and main menu.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MainMenuTests {
	const string Menu = "Main_menu/window_";

	[Fact]
	public void ProfilesAreCreatedSelectedAndKeptWithTheOptionsAcrossARestart() {
		string save = Start();
		Assert.Equal(LangXML.Label(151), Label(Menu + "mainPanel/panel/button_Profiles/label"));
		// card is true when the machine lists a sound card with a playback device, a pcm…p
		// directory under one of /proc/asound/card*. The NoCardPanel must show exactly when no
		// such card is found.
		bool card = Directory.Exists("/proc/asound") && Directory.GetDirectories("/proc/asound", "card*").Any(c => Directory.GetDirectories(c, "pcm*p").Length > 0);
		Assert.Equal(!card, Find("Main_menu/NoCardPanel").activeSelf);

		// The eight backspaces clear up to eight characters already in the name field before the
		// name is typed.
		Run("click Profiles", "click newProfile", "type \\b\\b\\b\\b\\b\\b\\b\\bAlice", "click NewProfileOk");
		Assert.True(File.Exists(Path.Combine(save, "Profiles", "Alice.txt")));
		Run("click selectProfile");
		Assert.Equal("Alice", Label(Menu + "mainPanel/panel/button_Profiles/label"));

		// A second profile with the same name is refused with message 429.
		Run("click Profiles", "click newProfile", "type \\b\\b\\b\\b\\b\\b\\b\\bAlice", "click NewProfileOk");
		Assert.True(Find(Menu + "attention/panel").activeSelf);
		Assert.Equal(LangXML.Label(429), Label(Menu + "attention/panel/message"));
		// An emptied name is refused with message 430.
		Run("click AttentionOk", "type \\b\\b\\b\\b\\b\\b\\b\\b", "click NewProfileOk");
		Assert.Equal(LangXML.Label(430), Label(Menu + "attention/panel/message"));
		// Confirming removal shows message 431, and Alice is still the selected profile after the
		// restart below.
		Run("click AttentionOk", "click NewProfileNo", "click removeProfile", "click QuestionOk");
		Assert.Equal(LangXML.Label(431), Label(Menu + "attention/panel/message"));
		Run("click AttentionOk", "click selectProfile");

		// One SoundAddVolume click leaves the slider at 0.6.
		Run("click Options", "click SoundAddVolume", "click OptionsClose", "quit");
		float sound = Find("Main_menu").GetComponent<mMainMenu>().soundValue.value;
		Assert.Equal(0.6f, sound, 3);
		// The restart reuses the same save folder, so the selected profile and the volume stored
		// under the PlayerPrefs key Sound must both come back.
		Start(save);
		Assert.Equal("Alice", Label(Menu + "mainPanel/panel/button_Profiles/label"));
		Assert.Equal(sound, PlayerPrefs.GetFloat("Sound"), 3);

		Run("click Play");   // a profile's first play shows the comics
		Assert.True(Find("Game_GUI/listStartingWindows/windowComics").activeSelf);
	}
}
