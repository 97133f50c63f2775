using UnityEngine;

// Comics shown once when the story is finished (UIController.ShowFinishComics).
// Its pages are shown one by one; the page button calls NextPage(), after the last page the comics closes.
public class BrameroFinishComics : MonoBehaviour {

	[SerializeField]
	private GameObject[] pages = new GameObject[0];

	private int currentIndexPage = -1;

	public void Show() {
		gameObject.SetActive(true);
		UIWindowComics.ShowComics = true;
		foreach (GameObject page in pages) {
			page.SetActive(false);
		}
		currentIndexPage = -1;
		NextPage();
	}

	public void NextPage() {
		if (currentIndexPage > -1 && currentIndexPage < pages.Length) {
			pages[currentIndexPage].SetActive(false);
		}
		++currentIndexPage;
		if (currentIndexPage < pages.Length) {
			pages[currentIndexPage].SetActive(true);
		} else {
			Hide();
		}
	}

	public void Hide() {
		UIWindowComics.ShowComics = false;
		gameObject.SetActive(false);
	}
}
