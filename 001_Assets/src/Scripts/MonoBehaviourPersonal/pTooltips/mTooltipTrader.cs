using UnityEngine;

public class mTooltipTrader : mTooltip
{
	private static mTooltipTrader current = null;

	[SerializeField]
	private UILabel label_text;

	[SerializeField]
	private UILabel label_timer;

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
		int num = balanceTime % 60;
		int num2 = balanceTime / 3600;
		int num3 = balanceTime / 60 % 60;
		string str2 = (num >= 10) ? (string.Empty + num) : ("0" + num);
		string str3 = (num2 <= 0) ? string.Empty : ((num2 >= 10) ? (string.Empty + num2 + ":") : ("0" + num2 + ":"));
		string str4 = (num3 <= 0 && num2 <= 0) ? string.Empty : ((num3 >= 10) ? (string.Empty + num3 + ":") : ("0" + num3 + ":"));
		string str5 = str3 + str4 + str2;
		current.label_timer.text = str5;
	}

	private static System.Collections.IEnumerator Timer()
	{
		while (true)
		{
			UpdateTimer();
			yield return new WaitForSeconds(1f);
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
