using UnityEngine;

// Label of the interface that shows how many workers (girls) live in the village.
public class SetCountGirls : MonoBehaviour
{
	[SerializeField]
	private UILabel label;

	public static SetCountGirls Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void UpdateCountGirls(int count)
	{
		if (label != null)
		{
			label.text = count.ToString();
		}
	}
}
