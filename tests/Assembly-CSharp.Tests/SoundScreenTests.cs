// Job 15: sound, screen and cursor.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SoundScreenTests {
	[Fact]
	public void MenuMusicStartsTheNextSoundTakesTheNewVolumeAndSoundsStop() {
		var played = new List<string>();
		// Records each played clip with its source's volume to one decimal place, using invariant
		// formatting so the text is the same in any culture.
		Action<AudioSource, AudioClip> record = (s, c) => played.Add(c.name + " " + s.volume.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
		Start();
		AudioSource[] sources = Find("_Manager").GetComponents<AudioSource>();
		Assert.Equal("Music0", sources[0].clip.name);
		Assert.True(sources[0].isPlaying);
		Assert.True(sources[1].isPlaying && sources[1].loop);   // the menu's held sound
		Assert.NotNull(Find("Main_menu/LogoTexture").GetComponent<UITexture>().mainTexture);

		// Only the sounds played while the window closes are kept. Anything played by the earlier
		// clicks is cleared first.
		AudioSource.Played += record;
		try {
			Run("click Options", "click SoundAddVolume");
			played.Clear();
			Run("click OptionsClose");
		} finally { AudioSource.Played -= record; }
		// The first sound after closing must already use the new 0.6 volume.
		Assert.Equal("Sound3 0.6", played.First());

		// StopAllSounds must stop every source after the first, while the music source keeps
		// playing.
		Run("call _Manager.SoundManager.StopAllSounds");
		sources = Find("_Manager").GetComponents<AudioSource>();
		Assert.True(sources[0].isPlaying);   // music goes on
		Assert.DoesNotContain(sources.Skip(1), s => s.isPlaying);

		// Clicking CursorSign switches to the hand cursor, and moving the mouse to the corner
		// switches it back to Main.
		Run("click CursorSign");
		Assert.Equal(typeAction.Hand, mCursor.cursor);
		Run("mouse 5 5");
		Assert.Equal(typeAction.Main, mCursor.cursor);
	}

	[Fact]
	public void TheFullScreenSwitchAppliesTheResolutionsWorkedOutForTheScreen() {
		try {
			// Each row gives the screen's width and height, then the windowed width and height
			// expected for that screen; a 1366x768 screen gets an 800x600 window.
			foreach (int[] r in new[] { new[] { 1366, 768, 800, 600 }, new[] { 1920, 1080, 1600, 900 } }) {
				Screen.SetCurrentResolution(r[0], r[1]);
				// Clearing both stored resolutions makes ScreenManager work them out again from
				// the new screen.
				ScreenManager.FullScreenResolution = ScreenManager.WindowedModeResolution = default(Resolution);
				Start();
				Run("click Options", "click FullScreen");
				// The first switch goes to windowed mode at the worked-out size, and the second
				// returns to full screen at the screen's own size.
				Assert.Equal((r[2], r[3], false), (Screen.width, Screen.height, Screen.fullScreen));
				Run("click FullScreen");
				Assert.Equal((r[0], r[1], true), (Screen.width, Screen.height, Screen.fullScreen));
			}
		} finally {
			// The default screen and cleared resolutions are restored for later tests.
			Screen.SetCurrentResolution(1920, 1080);
			ScreenManager.FullScreenResolution = ScreenManager.WindowedModeResolution = default(Resolution);
		}
	}
}
