/*
 * Blocking screen that freezes game time when shown and quits the application on Continue. The
 * static NagScreenActive flag is true while the screen is enabled; while it is set,
 * SoundManager.StartSound returns without playing anything.
 */
using UnityEngine;

public class NagScreen : MonoBehaviour
{
	public static bool NagScreenActive = false;

	public void PressContinue()
	{
		Application.Quit();
	}

	private void OnEnable()
	{
		NagScreenActive = true;
	}

	private void OnDestroy()
	{
		NagScreenActive = false;
	}

	private void OnDisable()
	{
		NagScreenActive = false;
	}

	public void Init()
	{
		base.gameObject.SetActive(true);
		Time.timeScale = 0f;
	}
}
