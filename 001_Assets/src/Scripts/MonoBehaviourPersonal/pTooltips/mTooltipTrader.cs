/*
 * Countdown tooltip for a trader. Initiate sets the text and a rounded number of seconds. Each
 * time the panel is enabled, a coroutine starts that redraws the timer every second and counts
 * down. When the count drops below zero, the coroutine closes the panel. Initiate relies on
 * StartInitiate having registered the instance first.
 */
using UnityEngine;

public class mTooltipTrader : mTooltip
{
	private static mTooltipTrader current = null;

	[SerializeField]
	private UILabel label_text;

	[SerializeField]
	private UILabel label_timer;

	/// <summary>
	/// Shared between Initiate and the coroutine, so a new Initiate while counting restarts the
	/// remaining time.
	/// </summary>
	private static int balanceTime;

	public static void Initiate(string label, float time)
	{
		current.label_text.text = label;
		balanceTime = Mathf.RoundToInt(time);
	}

	public void StartInitiate(mTooltipTrader _current)
	{
		current = _current;
	}

	private static void UpdateTimer()
	{
		// Example: 3725 gives hours 1, minutes 2, seconds 5, shown as "01:02:05".
		int seconds = balanceTime % 60;
		int hours = balanceTime / 3600;
		int minutes = balanceTime / 60 % 60;
		string secondsText = (seconds >= 10) ? (string.Empty + seconds) : ("0" + seconds);
		// Hours are omitted at zero, and minutes only when hours are zero too. 65 shows "01:05"; 5
		// shows "05".
		string hoursText = (hours <= 0) ? string.Empty : ((hours >= 10) ? (string.Empty + hours + ":") : ("0" + hours + ":"));
		string minutesText = (minutes <= 0 && hours <= 0) ? string.Empty : ((minutes >= 10) ? (string.Empty + minutes + ":") : ("0" + minutes + ":"));
		current.label_timer.text = hoursText + minutesText + secondsText;
	}

	private static System.Collections.IEnumerator Timer()
	{
		while (true)
		{
			UpdateTimer();
			yield return new WaitForSeconds(1f);
			// Zero is still shown for one second; the panel closes when the count reaches -1.
			balanceTime--;
			if (balanceTime < 0)
			{
				break;
			}
		}
		myWin.Panel(_WindowPanel.Window.TooltipTrader, false);
	}

	private void OnEnable()
	{
		StartCoroutine(Timer());
	}
}
