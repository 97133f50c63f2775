/*
 * Switches between registered UI windows by id and starts the finish comics.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIController : SingletonMonoBehaviour<UIController> {

	public BrameroFinishComics scrFihishComics;

	[SerializeField]
	private List<UIWindowAbstract> list = new List<UIWindowAbstract>();

	public string previousIdUI = string.Empty;

    public static UIController Instance{get;private set;}

	private void Start() {
		// Set in Start, so Instance is null for code that runs earlier.
		Instance = this;
	}

	public void ShowFinishComics(){
		scrFihishComics.Show ();
	}

	public void Show(string id){

        foreach (UIWindowAbstract window in list)
        {
            // Only windows whose Id equals the argument stay active; an unknown id hides all of
            // them.
            window.gameObject.SetActive(window.Id.Equals(id));
        }
		// Records the id just shown, not the one before it.
		previousIdUI = id;
    }

}
