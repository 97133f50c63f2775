/*
 * Tracks quest progress. Run starts a quest from pQuest.list, hands training quests to mStory or
 * adds an icon through AddToList, and credits conditions the world already meets. Game events
 * reach UpdateConditions directly, through MonitoringProcess, or through the resource-change
 * handler, and matching conditions of started, unfinished quests advance. The paths that change a
 * condition then call UpdateCompletingQuests, which marks complete quests finished and calls
 * Finish to remove the icon, grant awards, show the finish window and report to pStoryLine.
 * StartInit must run first, since most static members reach the scene through Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using GameQuest;
public class mQuest : MonoBehaviour
{
	public pContainerItems containerIcons;
	
	[SerializeField]
	GameObject linkListIcons;
	
	public static int currentEtap = 0;
	/// <summary>
	/// Quest last opened in the start window by Apply; the help choices 10–12 in Click read its
	/// numQuest.
	/// </summary>
	public static Quest currentShown;
	
	[SerializeField]
	windowStart window;
	
	[SerializeField]
	windowFinish windowFinishQuest;
	
	public static GameObject helpArrowWorld;
	public static GameObject helpArrowGUI;
	
	public static mQuest Instance;
	
	/// <summary>
	/// Returns false when the requirement is already met, so Run credits it at once. The id is a
	/// comma list whose first part picks the check: "IsWorldObjects,X" is met once CountObjects
	/// reports at least neededCount in slot 0, and "BuyWarrior,N" once at least neededCount
	/// warriors of index N were bought. Any other, empty or single-part id returns true, meaning
	/// not yet met; for example, 2 objects against neededCount 3 returns true.
	/// </summary>
	private static bool CheckCorrectConditionQuest(string id, int neededCount)
	{
		if(!string.IsNullOrEmpty(id))
		{
			string[] temp = id.Split(',');
			if(temp != null && temp.Length > 1)
			{
				switch(temp[0])
				{
				case "IsWorldObjects":
					
					int[] count = gDataLocations.CountObjects(temp[1]);
					return count[0] < neededCount;
					
				case "BuyWarrior":
					int indWarrior = 0;	
					// On a non-numeric index TryParse writes 0, so warrior 0 is checked.
					int.TryParse(temp[1], out indWarrior);
					int CountWarriorsBuy = mArmy.CountPurchasedWarrior(indWarrior);
					
					if(CountWarriorsBuy >= neededCount)
						return false;
					
					break;
				}
				
			}			
		}
		
		return true;
	}
	
	
	/// <summary>
	/// True when any started, unfinished quest has this uniqId. The list is walked from the end,
	/// and an empty list gives false.
	/// </summary>
	public static bool isProcessUniqId(string id)
	{
		Quest quest = null;
		
		for(int i = pQuest.list.Length; i > 0; )
		{
			quest = pQuest.list[--i];
			
			if(!quest.isStart)
				continue;
			
			if(quest.isFinish)
				continue;
			
			
			
			if(quest.uniqId.Equals(id))
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// id indexes pQuest.list, while numQuest is stored on the quest first because icon lookup,
	/// help events and saved-progress keys read it.
	/// </summary>
	public static void Run(int id, int numQuest)
	{
		Quest quest = pQuest.list[id];
		
		quest.numQuest = numQuest;
		
		quest.isStart = true;
		
		if(quest.isTraining)
		{
			mStory.ShowTraining(quest, id);
		}
		else
		{
			AddToList(id, numQuest);

		}
		
		
		bool conditionsChanged = false;
		
		//check conditions
		for(int i = 0; i < quest.countConditions; i++)
		{
			// countConditions can exceed the array length, so indices past the end and null slots
			// are skipped.
			if(i > quest.conditions.Length-1)
				continue;
			
			if(quest.conditions[i] == null)
				continue;
			
			// A condition the world already satisfies is filled to its maxCount; an unmet one that
			// has help starts its help event instead.
			if(!CheckCorrectConditionQuest(quest.conditions[i].requiredObjects, quest.conditions[i].maxCount))
			{
				conditionsChanged = true;
				quest.conditions[i].Add(quest.conditions[i].maxCount, id, quest.numQuest);
			}
			else if(quest.conditions[i].isHelp)
			{
				pHelp.StartEventHelp(numQuest, quest.conditions[i].helpID);
			}
		}
		
		// Completion is checked only if something was credited, so a quest fully met at start
		// finishes within this call.
		if(conditionsChanged)
		{
			UpdateCompletingQuests(true);
		}
		
		switch(id)
		{
		case 0:
			// Only quest index 0 attaches an observer to the main camera, pointed at this object's
			// MoveCamera and ObserverUpdateCondition methods.
			gCamera.Get("MainCamera").gameObject.AddComponent<pObserverQuest>().Initiate(mQuest.Instance.gameObject, 300f, "MoveCamera", "ObserverUpdateCondition");
			break;
		case 8:
			break;
		}
	}
	
	/// <summary>
	/// Any negative index returns true without touching the list.
	/// </summary>
	public static bool isStart(int index)
	{
		if(index < 0)
			 return true;
		
		return pQuest.list[index].isStart;
	}
	
	
	/// <summary>
	/// Credits the same count to each listed ID, matched as an ID reaction in the End state.
	/// </summary>
	public static void UpdateConditions(int count, params string[] id)
	{
		for(int i = 0; i < id.Length; i++)
		{
			UpdateConditions(id[i], count);
		}
	}
	
	public static void UpdateConditions(string id, int count = 1)
	{
		UpdateConditions(EventReaction.ID, id, count, WorkerBehavior.ProcessState.End);
	}
	
	
	/// <summary>
	/// Does nothing while helpArrowWorld is null; otherwise it sends the camera to the arrow and
	/// plays its scale effect.
	/// </summary>
	public static void CameraShowQuestObject()
	{
		//move camera to target
		if(helpArrowWorld != null)
		{
			worldCamera.ToTargetMoved = helpArrowWorld.transform.position;					
			helpArrowWorld.GetComponent<MovedPingPong>().ScaleEffect();
		}
	}
	
	
	/// <summary>
	/// On PreStarting, when a training window is open and its quest has a Process condition with
	/// this id, the story window closes, its help event ends and indexTrainingShown resets to -1.
	/// On End, "BuildHut" credits the first condition of quest index 5. Afterwards every non-empty
	/// id is also matched as a Process reaction in the given state.
	/// </summary>
	public static void MonitoringProcess(WorkerBehavior.ProcessState state, string id)
	{
		if(!string.IsNullOrEmpty(id))
		{
			switch(state)
			{
				case WorkerBehavior.ProcessState.PreStarting:
					
					if(mStory.indexTrainingShown > -1)
					{
					
						if(myWin.isOpened(_WindowPanel.Window.Story))
						{				
							Quest quest = pQuest.list[mStory.indexTrainingShown];
								
							if(quest.isStart == false)
								break;
							
							if(quest.isFinish)
								break;
							
							// The break after a match leaves only this loop; the earlier breaks
							// leave the whole case but still reach the UpdateConditions call
							// below.
							for(int i = 0, j = quest.countConditions; i < j; i++)
							{
								if(quest.conditions[i].reaction == EventReaction.Process)
								{
									if(quest.conditions[i].idAction.Equals(id))
									{
										myWin.Panel(_WindowPanel.Window.Story, false);
										
										pHelp.FinishEventHelp(pStoryLine.GetIndexEvent(mStory.indexTrainingShown, GameStoryLine.typeEvent.Training));
										
										mStory.indexTrainingShown = -1;
										break;
									}
								}
							}
						}
					
					}
					
					break;
				
				case WorkerBehavior.ProcessState.Start:
					
					break;
					
				case WorkerBehavior.ProcessState.End:
					
					switch(id)
					{
					case "BuildHut":
						// Quest index 5 is tied to this id and is credited only while it is
						// started and unfinished.
						Quest quest  = pQuest.list[5];
						
						if(quest.isStart == false)
							break;
						
						if(quest.isFinish)
							break;
						
						quest.conditions[0].Add(1, 5, quest.numQuest);
						UpdateCompletingQuests(true);
						break;
					}
					break;
			}
		
			UpdateConditions(EventReaction.Process, id, 1, state);
		}
	}
	
	/// <summary>
	/// For each started, unfinished quest, every condition whose reaction, process state and action
	/// id all match gets count added, together with the quest's list index and numQuest. Nothing
	/// runs while Manager.isGameLoading is false. A matched non-training quest switches on the
	/// arrow of its icon, which is found by numQuest, and completion is checked once after all
	/// quests.
	/// </summary>
	public static void UpdateConditions(EventReaction reaction, string id, int count, WorkerBehavior.ProcessState state)
	{
		if(Manager.isGameLoading == false)
			return;
		
		ExDebug.Log(ExDebug.Color.chocolate, "Quest ID: " + id + " reaction: " + reaction + " state: " + state);
		
		int count_quests = pQuest.list != null ? pQuest.list.Length : 0;
		
		bool conditionsChanged = false;
		
		
		bool successedConditions = false;
		
		for(int i = 0; i < count_quests; i++)
		{
			Quest quest = pQuest.list[i];
			
			if(quest.isStart == false) 
				continue;
			
			if(quest.isFinish)
				continue;
			
			
			// Reset for each quest so the icon arrow reflects only that quest's matches.
			successedConditions = false;
			
			for(int j = 0; j < quest.countConditions; j++)
			{
				if(j > quest.conditions.Length-1)
					continue;
				
				if(quest.conditions[j] == null)
					continue;
				
				if(quest.conditions[j].reaction != reaction)
					continue;
				
				if(quest.conditions[j].processState != state)
					continue;
				
				if(quest.conditions[j].idAction.Equals(id) == false)					
					continue;
				
				conditionsChanged = true;
				successedConditions = true;
				
				
				quest.conditions[j].Add(count, i, quest.numQuest);
			}
			
			if(successedConditions && quest.isTraining == false)
				(Instance.containerIcons.GetItem(quest.numQuest.ToString()) as pItemQuest).Arrow = true;
		}
		
		if(conditionsChanged)
		{
			UpdateCompletingQuests(true);
		}
	}
	
	/// <summary>
	/// Does not set isFinish; UpdateCompletingQuests sets it before calling here. A normal quest
	/// loses its icon and gets awards when NeedAward is set; with checkNextEtap it also shows the
	/// finish window (only when awarded) and reports a Quest event. A training quest instead gets
	/// awards with a spoken message, closes the story window and, with checkNextEtap, reports a
	/// Training event.
	/// </summary>
	public static void Finish(int id, bool checkNextEtap, bool NeedAward = true)
	{
		// The completion sound plays only when the next stage is checked and awards are given.
		if(checkNextEtap && NeedAward)
			SoundManager.StartSound(33, false, SoundManager.SoundType.GameEvent);
		
		Quest quest = pQuest.list[id];
		
		pHelp.FinishEventHelp(quest.numQuest);
		
		if(quest.isTraining == false)
		{
			Instance.DeleteIcon(quest);
			
			if(NeedAward)
				Player.Add(quest.awards);
			
			if(checkNextEtap)
			{
				if(NeedAward)
				{
					ApplyFinishWindow(id);
				}
				
				pStoryLine.EventFinish(id, GameStoryLine.typeEvent.Quest);
			}
		}
		else
		{
			if(NeedAward)
			{
				Player.Add(quest.awards);
				BrameroSpeak.ShowMessage(LangXML.Label(102));
			}
			
			myWin.Panel(_WindowPanel.Window.Story, false);
			
			if(checkNextEtap)
			{
				SoundManager.StartSound(12, false, SoundManager.SoundType.GameEvent);
				pStoryLine.EventFinish(id, GameStoryLine.typeEvent.Training);
			}
		}
		
	}
	
	/// <summary>
	/// Each complete quest gets isFinish set before Finish runs, so any later scan, including one
	/// reached during Finish, skips it. AddToList passes false, so a quest restored as already
	/// complete finishes without awards or the finish window.
	/// </summary>
	public static void UpdateCompletingQuests(bool NeedAward = true)
	{
		int countQuests = 0;
		
		for(int i = 0; i < pQuest.list.Length; i++)
		{
			Quest quest = pQuest.list[i];
			
			if(quest.isStart == false)
				continue;
			
			if(quest.isFinish)
				continue;
			
			if(quest.isComplete)
			{
				quest.isFinish = true;
				Finish(i, true, NeedAward);
			}
			else
			{
				countQuests++;
			}
		}
	}
	
	
	/// <summary>
	/// Fills the finish window from the quest: icon from Resources/Textures/Quests, title, finish
	/// text and five award slots. For example, countAwards 2 shows slots 0 and 1 and hides 2 to 4.
	/// </summary>
	public static void ApplyFinishWindow(int index)
	{
		Quest quest = pQuest.list[index];
		windowFinish window = Instance.windowFinishQuest;
		
		window.icon.mainTexture = Resources.Load<Texture>("Textures/Quests/" + quest.iconName);
		window.title.text = quest.localizeTitle;
		window.description.text = quest.localizeDesciptionFinish;
		
		for(int i = 0; i < 5; i++)
		{
			if(i < quest.countAwards)
			{
				window.awards[i].icon.spriteName = quest.awards[i].type.ToString();
				window.awards[i].counter.text = quest.awards[i].count.ToString();
				window.awards[i].Show = true;
			}
			else
			{
				window.awards[i].Show = false;
			}
		}
		
		
		myWin.Panel(_WindowPanel.Window.FinishQuest, true);
	}
	
	
	
	/// <summary>
	/// Sets Instance, which the static members use, and starts the icon container empty. The
	/// handler is removed before it is added, so repeated calls subscribe once.
	/// </summary>
	public void StartInit()
	{
		Instance = this;
		
		containerIcons.StartInitiate();
		containerIcons.ApplyContent<Quest>(new List<Quest>(), true);
		
		Player.OnChangedDetailResources -= OnChangedResources;
		Player.OnChangedDetailResources += OnChangedResources;
		
		
	}
	
	
	/// <summary>
	/// Gains of any resource except Exp are matched as Resource reactions, with the resource name
	/// as id and the gained amount as count; losses and zero changes are ignored.
	/// </summary>
	void OnChangedResources(EntitiesDataPlayer.pResources type, int newcount, int addcount)
	{
		if(addcount > 0 && type != EntitiesDataPlayer.pResources.Exp)
			UpdateConditions(EventReaction.Resource, type.ToString(), addcount, WorkerBehavior.ProcessState.End);
		
	}
	
	/// <summary>
	/// Hides the list by moving it 1000 units left instead of deactivating it.
	/// </summary>
	public static bool ShowListIcons
	{
		set
		{
			Instance.linkListIcons.transform.localPosition = value == true ? Vector3.zero : new Vector3(-1000f, 0f, 0f);
		}
	}
	
	
	
	/// <summary>
	/// Restores saved progress for each condition, adds an icon only for a quest neither complete
	/// nor finished, then finishes any complete quest without awards.
	/// </summary>
	public static void AddToList(int id, int numQuest)
	{
		if(Instance.linkListIcons.GetActive() == false)
			Instance.linkListIcons.SetActive(true);
	
		
		
		Quest quest = pQuest.list[id];
		
		if(quest.conditions != null)
		{
			for(int j = 0; j < quest.conditions.Length; j++)
			{
				// The key joins profile, QuestProgress, list index, condition action id and
				// numQuest. A stored 0, or a value equal to currentCount, is ignored; any other
				// stored value is passed to Add as the amount.
				string preKey = Player.ProfileName + BrameroPlayerPrefs.SaveKey.QuestProgress + id + quest.conditions[j].idAction + quest.numQuest;
				int value = BrameroPlayerPrefs.Instance.GetInt(preKey, 0);
				
				if(value != 0 && value != quest.conditions[j].currentCount)
				{
					quest.conditions[j].Add(value, id, quest.numQuest);
				}
			}
		}
		
		if(quest.isComplete == false && quest.isFinish == false)
		{			
			Instance.containerIcons.AddElement<Quest>(quest);
		}
		
		UpdateCompletingQuests(false);
	}
	
	/// <summary>
	/// index is the icon slot from Click (0–4), and its quest becomes currentShown. Up to three
	/// condition rows are filled, with a counter such as 2/5 when isCounter is set. Completed rows
	/// are marked ready without a help button, and open rows show help when isHelp is set.
	/// </summary>
	public static void Apply(int index)
	{
		pItemQuest container = Instance.containerIcons[index] as pItemQuest;
		Quest quest = container.content;
		
		container.HideExclamationMark();
		
		windowStart window = Instance.window;
		
		currentShown = quest;
		
		window.icon.mainTexture = Resources.Load("Textures/Quests/" + quest.iconName, typeof(Texture)) as Texture;
		window.title.text = quest.localizeTitle;
		window.description.text = quest.localizeDesciption;		
		
		for(int i = 0; i < 3; i++)
		{
			if(i < quest.countConditions)
			{
				if(quest.conditions == null || i > quest.conditions.Length-1)
					continue;
				
				if(quest.conditions[i] == null)
					continue;
				
				
				window.conditions[i].description.text = quest.conditions[i].localizeText;
				window.conditions[i].Show = true;
				
				if(quest.conditions[i].isCounter)
				{
					window.conditions[i].counter.text = quest.conditions[i].currentCount + "/" + quest.conditions[i].maxCount;
					window.conditions[i].counter.enabled = true;
				}
				else
				{
					window.conditions[i].counter.enabled = false;
				}
				
				if(quest.conditions[i].isComplete)
				{

					window.conditions[i].Ready = true;
					
					window.conditions[i].ButtonHelp = false;
				}
				else
				{
					window.conditions[i].ButtonHelp = quest.conditions[i].isHelp;
					window.conditions[i].useSprites[0].enabled = false;
				}
			}
			else
			{
				window.conditions[i].Show = false;
			}
		}
		
		
		for(int i = 0; i < 5; i++)
		{
			if(i < quest.countAwards)
			{
				window.awards[i].icon.spriteName = quest.awards[i].type.ToString();
				window.awards[i].counter.text = quest.awards[i].count.ToString();
				window.awards[i].Show = true;
			}
			else
			{
				window.awards[i].Show = false;
			}
		}
	}
	
	
	
	
	public void DeleteIcon(Quest quest)
	{
		containerIcons.RemoveElement<Quest>(quest);
	}
	
	public void DeleteAllIcon()
	{
		containerIcons.RemoveAllElements();
	}
	
	
	/// <summary>
	/// One integer carries every quest-panel input. Values 0–4 open the quest in that icon slot and
	/// count a QuestIconClick event, 5 and 6 scroll the icon list, and 10–12 close the panel and
	/// show help for condition 0–2 of currentShown; for example, 11 gives condition 1. Any other
	/// value does nothing.
	/// </summary>
	public static int Click
	{
		set
		{
			if(value >= 0 && value < 5)
			{
				Apply(value);
				
				myWin.Panel(_WindowPanel.Window.Quest, true);
				
				UpdateConditions(EventReaction.ID, "QuestIconClick", 1, WorkerBehavior.ProcessState.End);
			}
			else
			{
				switch(value)
				{
				case 5: 
					Instance.containerIcons.Offset++;
					break;
					
				case 6: 
					Instance.containerIcons.Offset--;
					break;
				
				case 10:	
				case 11:
				case 12:
					
					myWin.Panel(_WindowPanel.Window.Quest, false);
					
					int id = value - 10;
					
					pHelp.ToShow(currentShown.numQuest, id);
					
					break;
				}
			}
			
			
		}
	}
}
