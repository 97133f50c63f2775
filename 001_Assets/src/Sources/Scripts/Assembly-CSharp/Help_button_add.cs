/*
 * Toggles the help addon window and manages a one-time tooltip. Init hides the tooltip once 1 is
 * stored under the profile-prefixed TooltipHelp key; the first Press hides it and stores that 1.
 * Press then closes the help window if it is open. Otherwise it opens the window with false on the
 * two map locations and true elsewhere.
 */
using UnityEngine;

public class Help_button_add : MonoBehaviour
{
	public GameObject tooltip;

	public static Help_button_add Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		if (BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.TooltipHelp, 0) == 1)
		{
			tooltip.SetActive(false);
		}
		else
		{
			tooltip.SetActive(true);
		}
	}

	public void Press()
	{
		if (tooltip.activeSelf)
		{
			tooltip.SetActive(false);
			BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.TooltipHelp, 1);
		}
		if (UIWindowHelpAddon.Instance.gameObject.activeSelf)
		{
			UIWindowHelpAddon.Instance.Hide();
		}
		else if (Manager.currentLocation == _DataLocation.ListLocation.Map1 || Manager.currentLocation == _DataLocation.ListLocation.Map)
		{
			UIWindowHelpAddon.Instance.Init(false);
		}
		else
		{
			UIWindowHelpAddon.Instance.Init(true);
		}
	}
}
