/*
 * Plays a paged story: each page fades in with its localized caption, the next step fades it out,
 * and after the last page the page and background fade out together before eventOnEnding fires and
 * the window deactivates. Enabling the window restarts from page zero and sets the static
 * ShowComics flag, which EndShow and the no-pages path clear while loading the main menu.
 * currentIndexPage counts the pages already shown, and NextPage uses it both to pick the next page
 * and to detect the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class UIWindowComics : UIWindowAbstract {

    public static bool ShowComics = false;

    /// <summary>
    /// Список страниц
    /// </summary>
    [SerializeField]
    private List<UIWindowComicsPage> pages = new List<UIWindowComicsPage>();

    [SerializeField]
    private UIWidget pageUIWidget;


    [SerializeField]
    private UILabel labelStory;

    [SerializeField]
    private UIButton buttonNextPage;

    [SerializeField]
    private UISprite background;

    /// <summary>
    /// Скорость анимации страницы (в секундах)
    /// </summary>
    [SerializeField]
    private float speedFadePageInSeconds = 5;

    #region Property
    [SerializeField]
    private UnityEvent eventOnEnding;

    private int currentIndexPage = 0;

	public static UIWindowComics Instance{get;private set;}
    #endregion

	private void Start() {
		Instance = this;
	}

    #region Event
    void OnEnable()
    {
        // Every page starts hidden and the widget starts transparent, so the first NextPage has
        // nothing to fade out and only fades page 0 in.
        pages.ForEach(x => x.gameObject.SetActive(false));
        currentIndexPage = 0;
        pageUIWidget.alpha = 0;
        background.alpha = 1;
        ButtonNextPage();
        ShowComics = true;
		SoundManager.StartSound(1, false, SoundManager.SoundType.Music);
    }
	public void EndShow(){
		StopAllCoroutines ();
		// Setting the index to the page count marks the story as finished for any later NextPage
		// call.
		currentIndexPage = pages.Count;
        mMainMenu.LoadMain();
        ShowComics = false;
	}

    private IEnumerator NextPage()
    {

        // Stays off for the whole transition and is turned back on only after the new page is
        // fully visible.
        buttonNextPage.enabled = false;
        // Alpha changes by rate per second: the default of 5 seconds gives 0.2 per second, so each
        // full fade takes about 5 seconds. A non-positive setting falls back to a one-second fade.
        float rate = speedFadePageInSeconds > 0 ? 1 / speedFadePageInSeconds : 1;

        if (currentIndexPage == pages.Count)
        {
            
            while (pageUIWidget.alpha > 0)
            {
                yield return null;
                pageUIWidget.alpha -= Time.deltaTime * rate;
                background.alpha = pageUIWidget.alpha;
            }
            if(eventOnEnding!=null){
                eventOnEnding.Invoke();
            }
            gameObject.SetActive(false);
            yield break;
        }
        

        while(pageUIWidget.alpha>0){
            yield return null;
            pageUIWidget.alpha -= Time.deltaTime * rate;
        }

        if(currentIndexPage>0){
            pages[currentIndexPage - 1].gameObject.SetActive(false);
        }

		// Caption ids run on from 152, so page 0 uses label 152 and page 2 uses label 154.
		labelStory.text = LangXML.Label(152 + currentIndexPage);
        pages[currentIndexPage].gameObject.SetActive(true);

        while (pageUIWidget.alpha < 1)
        {
            yield return null;
            pageUIWidget.alpha += Time.deltaTime * rate;
        }


        // The index is advanced only after the fade-in finishes.
        ++currentIndexPage;
        buttonNextPage.enabled = true;
       
    }
    #endregion

    #region API
    public void Hide()
    {
        // Shows the next page, or runs the ending fade once all pages have been shown.
        StartCoroutine(NextPage());
    }
    #endregion

    #region Button

    private void ButtonNextPage()
    {
        // With no pages left, or with an empty list at enable time, the main menu loads at once
        // without the ending fade.
        if(currentIndexPage<pages.Count){
            StartCoroutine(NextPage());
        }else{
            mMainMenu.LoadMain();
            ShowComics = false;
        }
        
    }
    #endregion

}
