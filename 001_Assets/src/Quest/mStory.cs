/*
 * Shows story and training dialogs. ShowTraining shows the first condition text of a training
 * quest with the next button disabled. Show plays a story from pStory.list one message at a time
 * in the main or normal window, and Click advances it until the last message closes the panel,
 * marks the story finished and reports it to pStoryLine. currentWindow, currentPanel, id and
 * currentMessage are static and set by whichever show ran last, and Instance must be set by
 * StartInit first.
 */
using UnityEngine;
using System.Collections;
using GameQuest;

public class mStory : MonoBehaviour
{
	/// <summary>
	/// Serialized references for one dialog layout, kept once for normal stories and once for main
	/// stories.
	/// </summary>
	[System.Serializable]
	class WindowStory
	{
		public UITexture icon;
	
		public Collider buttonCollider;
		public UISprite buttonIcon;
		public ParticleSystem buttonEffect;
		
		public UILabel title;
		public UILabel message;
	}
	
	[SerializeField]
	WindowStory windowStory;
	
	[SerializeField]
	WindowStory windowMainStory;
	
	static WindowStory currentWindow;
	
	public GameObject Story_decor;
	
	public static mStory Instance;
	
	static Quest currentTraining;
	
	public static void ShowTraining(Quest quest, int index)
	{
		// mQuest.MonitoringProcess reads this index to close the training window when the matching
		// process begins.
		indexTrainingShown = index;
		
		currentWindow = Instance.windowStory;
		currentPanel = _WindowPanel.Window.Story;
		
		Instance._Show(quest);
	}
	
	
	
	public static void Show(int indexStory, int indexEvent)
	{
		SoundManager.StartSound(10, false, SoundManager.SoundType.GameEvent);
		
		// A value of -1 means no training is shown, so mQuest skips its PreStarting check.
		indexTrainingShown = -1;
		
		currentWindow = pStory.list[indexStory].main ? Instance.windowMainStory : Instance.windowStory;
		currentPanel = pStory.list[indexStory].main ? _WindowPanel.Window.MainStory : _WindowPanel.Window.Story;		
		Instance._Show(indexStory);
		
		// Click uses the stored indexEvent to end the help event when the story finishes.
		pStory.list[indexStory].indexEvent = indexEvent;
		
		pHelp.StartEventHelp(indexEvent, pStory.list[indexStory].helpID);
	}
	
	public static float Up
	{
		set{
			Instance.transform.LocalSetY(value);
		}
	}	
	
	public static GameQuest.Quest CurrentTraining{
		
		get { 	
		
			return currentTraining;	
		}
		
		set{
		
			currentTraining = value;
			
			if(currentTraining.numQuest == 34)
			{
				Debug.LogWarning("!");
			}
		}
	}
	
	
	static _WindowPanel.Window currentPanel = _WindowPanel.Window.Story;
	
	private void _Show(Quest quest)
	{
		CurrentTraining = quest;
		
		isCurrentTraining = true;
		
		currentMessage = 0;
		
		currentWindow.title.text = "hero";
		
		
		// numQuest values 100 to 103 hide the portrait, name and decoration.
		if(quest.numQuest > 99 && quest.numQuest < 104)
			ShowPersona = false;
		else
			ShowPersona = true;
		
		currentWindow.message.text = quest.conditions[0].localizeText;
		
		currentWindow.buttonIcon.enabled = false;
		currentWindow.buttonCollider.enabled = false;
		
		currentWindow.buttonEffect.enableEmission = false;
		currentWindow.buttonEffect.Stop();
		
		myWin.Panel(currentPanel, true);
		
		// For help quests the next button and its effect are hidden and the help button is shown;
		// ShowHelp reverses this on the next story.
		if(quest.isHelp)
		{
			currentWindow.buttonIcon.gameObject.SetActive(false);
			currentWindow.buttonEffect.gameObject.SetActive(false);
			btnHelp.SetActive(true);
		}
	}
	
	public GameObject btnHelp;
	
	private static int currentStory = 0;
	private static bool isCurrentTraining = false;
	
	public static void Reset()
	{
		id = -1;
		indexTrainingShown = -1;
	}
	
	/// <summary>
	/// Starts the story at message 0 with the next button usable at once, while ShowHelp starts its
	/// effect five seconds later.
	/// </summary>
	private void _Show(int value)
	{
		isCurrentTraining = false;
		
		pStory.list[value].isStart = true;
		
		id = value;
		
		currentMessage = 0;
		
		NextMesage();
		
		currentWindow.buttonIcon.spriteName = "Next";
		
		currentWindow.buttonIcon.enabled = true;
		currentWindow.buttonCollider.enabled = true;
		
		currentWindow.buttonEffect.enableEmission = false;
		currentWindow.buttonEffect.Stop();
		
		myWin.Panel(currentPanel, true);
		
		this.gameObject.SetActive(true);
		
		StartCoroutine(ShowHelp());
	}
	
	public static int id {
		set { currentStory = value; }
		get { return  currentStory; }
	}
	
	public static int currentMessage = 0;	
	
	/// <summary>
	/// In training mode a click opens help for condition 0. Otherwise it advances the message
	/// index; with three messages, clicks move it to 1, then 2, and the third click ends the story.
	/// </summary>
	public static void Click()
	{
		if(isCurrentTraining)
		{
			pHelp.ToShow(CurrentTraining.numQuest, 0);
		}
		else
		{
			currentMessage++;
			
			if(currentMessage < pStory.list[id].messages.Length)
			{
				NextMesage();
			}
			else
			{
				myWin.Panel(currentPanel, false);
				
				pStory.list[id].isFinish = true;
				
				pHelp.FinishEventHelp(pStory.list[id].indexEvent);
				
				pStoryLine.EventFinish(id, GameStoryLine.typeEvent.Story);
			}
		}
	}
	
	static void NextMesage()
	{
		GameStory.Story story = pStory.list[id];
		
		// A message without iconName hides the portrait and name, and the previously loaded
		// texture stays assigned.
		if(string.IsNullOrEmpty(story.messages[currentMessage].iconName) == false)
		{
			currentWindow.icon.mainTexture = Resources.Load("Textures/IconUnits/" + story.messages[currentMessage].iconName, typeof(Texture)) as Texture;			
			
			currentWindow.title.text = story.messages[currentMessage].localizeNamePersona;
			
			ShowPersona = true;
		}
		else
		{
			ShowPersona = false;
		}
		
		currentWindow.message.text = story.messages[currentMessage].localizeText;	
	}
	
	System.Collections.IEnumerator ShowHelp()
	{
		currentWindow.buttonIcon.gameObject.SetActive(true);
		currentWindow.buttonEffect.gameObject.SetActive(true);
		
		btnHelp.SetActive(false);
		
		yield return new WaitForSeconds(5f);	
		
		currentWindow.buttonIcon.enabled = true;
		currentWindow.buttonCollider.enabled = true;
		
		currentWindow.buttonEffect.enableEmission = true;
		currentWindow.buttonEffect.Play();
	}
	
	public static bool ShowPersona
	{
		set{
			Instance.Story_decor.SetActive(value);
			
			currentWindow.icon.enabled = value;
			currentWindow.title.enabled = value;
		}
	}
	
	public void StartInit()
	{
		Instance = this;
	}
	
    /// <summary>
    /// Editor context-menu action that writes the current pStory.list to
    /// Resources/Data/ListStories.xml under Application.dataPath.
    /// </summary>
    [ContextMenu("Save To XML")]
    void SaveToXML()
    {
		GameStory.ContainerStory container = new GameStory.ContainerStory()
        {
            list = pStory.list,
        };

        XMLLoad.Serialize<GameStory.ContainerStory>(container, FileLoad.GetWriter(Application.dataPath + "/Resources/Data/", "ListStories.xml"));
    }
	
	public static int indexTrainingShown = -1;
}
