using UnityEngine;

// Help window opened by the help button (Help_button_add): one help page for the home location,
// another for the world map.
public class UIWindowHelpAddon : UIWindowAbstract
{
	[SerializeField]
	private GameObject pageHome;

	[SerializeField]
	private GameObject pageMap;

	public static UIWindowHelpAddon Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	// isHome: true = help of the home location, false = help of the world map
	public void Init(bool isHome)
	{
		if (pageHome != null)
		{
			pageHome.SetActive(isHome);
		}
		if (pageMap != null)
		{
			pageMap.SetActive(!isHome);
		}
		Show();
	}

	public void Hide()
	{
		Close();
	}
}
