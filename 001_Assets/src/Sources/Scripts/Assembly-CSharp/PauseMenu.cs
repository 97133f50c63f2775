/*
 * Pause overlay that freezes time while open and restores the earlier time scale on close. Show
 * does nothing when time is already stopped, a comic is showing, the game is not loaded, or the
 * menu is already open. Hide and Escape reverse Show. GoToMainMenu clears the loaded game state
 * and switches to menu audio.
 */
using System;
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	private float LastTimeScale = -1f;

	internal void StartInit()
	{
		if (base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void Show()
	{
		if (Time.timeScale == 0f)
		{
			return;
		}
		GC.Collect();
		if (UIWindowComics.ShowComics || !gDataLocations.GameIsLoad || base.gameObject.activeSelf)
		{
			return;
		}
		SoundManager.StartSound(16, false, SoundManager.SoundType.GameEvent);
		base.gameObject.SetActive(true);
		Player.UpdateGameLocation(gDataLocations.GetDataLocation(0));
		Player.UpdateGameLocation(gDataLocations.GetDataLocation(1));
		// Only the first Show records the scale, and Show has already returned when the scale was
		// 0, so the stored value is never 0.
		if (LastTimeScale == -1f)
		{
			LastTimeScale = Time.timeScale;
		}
		Time.timeScale = 0f;
	}

	public void ShowOptions()
	{
		myWin.Panel(_WindowPanel.Window.Options, true);
	}

	public void ToMainMenu()
	{
		Hide();
		GoToMainMenu();
	}

	public static void GoToMainMenu()
	{
		gDataLocations.GameIsLoad = false;
		gDataLocations.DeleteBrameroObjects("PrefabBonus");
		Camera.main.orthographic = true;
		mMainMenu.state = true;
		SoundManager.StopAllSounds();
		SoundManager.StartSound(45, true, SoundManager.SoundType.GameEventHold);
		gDataLocations.DeleteContainers();
	}

	public void Hide()
	{
		SoundManager.StartSound(16, false, SoundManager.SoundType.GameEvent);
		base.gameObject.SetActive(false);
		Time.timeScale = LastTimeScale;
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Hide();
		}
	}
}
