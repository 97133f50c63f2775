using System.Collections;
using UnityEngine;

// Splash screens shown when the main menu starts (mMainMenu.Splash). While the splashes run,
// Instance is set and the main menu ignores its buttons; a click skips the current splash.
public class SplashManager : MonoBehaviour {
	[SerializeField] private GameObject[] splashes = new GameObject[0];
	[SerializeField] private float timeSplash = 3f;

	public static SplashManager Instance { get; private set; }

	void Awake() {
		Instance = this;
		foreach (GameObject splash in splashes) {
			splash.SetActive(false);
		}
	}

	void OnDestroy() {
		if (Instance == this) {
			Instance = null;
		}
	}

	public void Init() {
		StartCoroutine(ShowSplashes());
	}

	IEnumerator ShowSplashes() {
		foreach (GameObject splash in splashes) {
			splash.SetActive(true);
			float endTime = Time.time + timeSplash;
			yield return null;
			while (Time.time < endTime && !Input.GetMouseButtonUp(0)) {
				yield return null;
			}
			splash.SetActive(false);
		}
		Instance = null;
		Destroy(gameObject);
	}
}
