using UnityEngine;

// Build setting: in a survey (trial) build the story stops after stage 23 and the nag screen is shown.
public class Survey : MonoBehaviour
{
	public bool isSurvey;

	public static Survey Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
