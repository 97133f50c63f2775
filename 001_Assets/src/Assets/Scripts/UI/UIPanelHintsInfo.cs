using UnityEngine;

// Panel of the one-time hints: each hint (by number) is shown once per profile, the first time
// the player reaches its place (inventory, level up, army, story stages, first battles).
public class UIPanelHintsInfo : UIWindowAbstract
{
	public enum TypeHint
	{
		Fraction = 4
	}

	// hint pages, indexed by hint number (index 0 unused)
	[SerializeField]
	private GameObject[] hints = new GameObject[8];

	private static UIPanelHintsInfo Instance;

	public void StartInit()
	{
		Instance = this;
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	public static void Show(TypeHint type)
	{
		Show((int)type);
	}

	public static void Show(int number)
	{
		if (Instance == null || number < 0 || number >= Instance.hints.Length || Instance.hints[number] == null)
		{
			return;
		}
		BrameroPlayerPrefs prefs = BrameroPlayerPrefs.Instance;
		string key = Player.ProfileName + BrameroPlayerPrefs.SaveKey.NumHelp + number;
		if (prefs.GetInt(key, 0) == 1)
		{
			return;
		}
		prefs.SetInt(key, 1);

		for (int i = 0; i < Instance.hints.Length; i++)
		{
			if (Instance.hints[i] != null)
			{
				Instance.hints[i].SetActive(i == number);
			}
		}
		Instance.Show();
	}

	// close button of the panel
	public void Hide()
	{
		Close();
	}
}
