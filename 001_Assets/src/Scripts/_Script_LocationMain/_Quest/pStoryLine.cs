/*
 * Drives the story line, an array of events loaded from the StoryLine XML, each with an etap,
 * type, id and state. Run starts the unfinished events of one etap, and RunEvent finishes simple
 * events at once and hands Story, Quest and Training events to mStory and mQuest. EventFinish
 * marks events finished and starts the next unfinished ones that isAvailableRunningEtap allows.
 * Loading must run first, since every member indexes events.
 */
using GameStoryLine;

public static class pStoryLine
{
	private const int MaxNewLines = 25;
	public static GameStoryLine.StoryEvent [] events;

	#region RunStoryLine
	/// <summary>
	/// Returns the first index whose etap matches; an unknown etap yields 0, the same result as a
	/// match at index 0.
	/// </summary>
	public static int ConvertEtapToIndex(int etap)
	{
		for (int i = 0, count = events.Length; i < count; i++ ){if (events[i].etap==etap){ return i; }}
		return 0;
	}

	public static bool RunEventEtap(int etap)
	{
		return RunEvent( ConvertEtapToIndex(etap) );
	}

	/// <summary>
	/// True only if every listed etap's first event is finished; an empty call returns true.
	/// </summary>
	public static bool isFinishedEventEtap(params int[] etaps)
	{
		for (int i = 0, count = etaps.Length; i < count; i++ )
		{
			if (!isFinishedEventEtap(etaps[i]))
				return false;
		}
		return true;
	}

	public static bool isFinishedEventEtap(int etap)
	{
		return events[ ConvertEtapToIndex (etap) ].State == typeState.Finished;
	}
   
	/// <summary>
	/// Starting at indexStartEtap, runs each non-hidden event not in Finished state until the first
	/// whose etap is greater than the start event's. The saved LastEtap only grows and is kept only
	/// for etaps below 200. Example: a stored 10 with starting etap 12 saves 12, while a stored 14
	/// stays 14.
	/// </summary>
	public static void Run(int indexStartEtap)
	{
		SoundManager.StartSound(30,false,SoundManager.SoundType.GameEvent,0);
		if (events[indexStartEtap].etap == 12) UIPanelHintsInfo.Show(2);
		else if (events[indexStartEtap].etap == 15) UIPanelHintsInfo.Show(7);
		else if (events[indexStartEtap].etap == 21) UIPanelHintsInfo.Show(6);

		var lastEtap = events[indexStartEtap].etap;

		if (lastEtap < 200 && BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.LastEtap, 0) < lastEtap)
		{
			BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.LastEtap, events[indexStartEtap].etap);
		}

		int lastEtap_local = events[indexStartEtap].etap;

		globalMapFlag.UpdateFlags(lastEtap);

		for (int i = indexStartEtap; i < events.Length; i++) 
		{
			if (events[i].isHidden || events[i].state == typeState.Finished)continue;
			if (events[i].etap - lastEtap_local > 0)
			{
				return;
			}
			RunEvent (i);
		}
	}

	/// <summary>
	/// Marks the event finished and applies its type's effect; its id indexes pUnLock.list,
	/// pQuest.list or pStory.list. checkFinishEtap makes UnLock and Story cascade into
	/// EventFinish(id, type), while Quest and Training pass it to mQuest.Finish.
	/// </summary>
	public static void EventFinish(int indexEvent, bool checkFinishEtap, bool NeedAward = true)
	{
		events[indexEvent].State = typeState.Finished;
		switch (events[indexEvent].type)
		{
		case typeEvent.UnLock :
			pUnLock.Apply(events[indexEvent].id);
			if (checkFinishEtap) EventFinish (events[indexEvent].id, typeEvent.UnLock);
			break;
		case typeEvent.Quest :
		case typeEvent.Training:
			pQuest.list[events[indexEvent].id].isFinish = true;
			mQuest.Finish(events[indexEvent].id, checkFinishEtap, NeedAward);
			break;
		case typeEvent.Story :
			MapGui.StoryOn = false;
			myWin.Panel (_WindowPanel.Window.Story, false);
			myWin.Panel (_WindowPanel.Window.StoryMain, false);
			pStory.list[events[indexEvent].id].isFinish = true;
			if (checkFinishEtap) EventFinish (events[indexEvent].id, events[indexEvent].type);
			break;
		}
	}

    public static int LastFinishEtap { get; set; }
	/// <summary>
	/// Finishes the first non-hidden event with this type and id, then starts what follows. With a
	/// survey active, etaps 24 to 199 instead save etap + 1, show the nag screen and stop. If no
	/// unfinished event shares the etap, later etaps are searched: for a match at index 5 of 10
	/// events with etap 3, etaps 3, 3, 4, 5, 6 and 7 are searched before i reaches 10. With nothing
	/// found, LastFinishEtap records the finished etap.
	/// </summary>
	public static void EventFinish(int id, typeEvent type)
	{
		if (id == 17 && type == typeEvent.Quest)
		{
			SetCompleteTrainingBattle();
		}

		if (type == typeEvent.Training) MapGui.StoryOn = false;

		for (int i = 0; i < events.Length; i++) 
		{
			if (events[i].isHidden)continue;
			if (events[i].type == type && events[i].id == id) 
			{
				events[i].State = typeState.Finished ;

				if (Survey.Instance.isSurvey && events[i].etap > 23 && events[i].etap < 200)
				{
                    BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.LastEtap, events[i].etap + 1);
                    gDataLocations.Instance.scrNagScreen.Init();
                    return;
				}
				int [] newPlots = findNewStoryLine (events[i].etap);
				int tempEtap = events[i].etap;
				int currentLastFinishEtap = tempEtap;
				while(newPlots==null && i < events.Length)
				{
					newPlots = findNewStoryLine (tempEtap++);
					i++;
				}
				if(newPlots!=null)
				{
					// newPlots holds event indices padded with zeros, so the loop stops at the
					// first zero, and each index runs only if its running rule allows it.
					for (int j = 0; j < newPlots.Length && newPlots[j]>0; j++) 
					{
						if (isAvailableRunningEtap (newPlots [j])) Run (newPlots [j]);
					}
				}
				else
				{
                    LastFinishEtap = currentLastFinishEtap;
                    if(currentLastFinishEtap == 36)
                        BrameroSpeak.ShowMessage(LangXML.Label(486));
				}
				return;
			}
		}
	}

	/// <summary>
	/// Every started, unfinished quest triggers mQuest.UpdateCompletingQuests; only those with
	/// numQuest 100 to 103 also get Add(100, 1, numQuest) on each condition.
	/// </summary>
	private static void SetCompleteTrainingBattle()
	{
		for (int i = 0; i < pQuest.list.Length; i++)
		{
			if(!pQuest.list[i].isStart || pQuest.list[i].isFinish) continue;

			for(int c = 0; c < pQuest.list[i].conditions.Length; c++)
			{
				int numQuest = pQuest.list[i].numQuest;
				if (numQuest > 99 && numQuest < 104) 
				{
					pQuest.list[i].conditions[c].Add(100, 1, pQuest.list[i].numQuest);
				}
			}

			mQuest.UpdateCompletingQuests(false);
		}
	}

	/// <summary>
	/// AppearSquad, AddSomething and UnLock finish immediately. Story, Quest and Training stay
	/// Starting and are passed to mStory or mQuest with the event index. Always returns true.
	/// </summary>
	public static bool RunEvent(int indexEvent)
	{
		switch (events[indexEvent].type)
		{
		case typeEvent.AppearSquad :
			events[indexEvent].State = typeState.Finished;
			pAppearSquad.Appear(events[indexEvent].id, events[indexEvent].etap);
			break;
		case typeEvent.AddSomething : 
			events[indexEvent].State = typeState.Finished;
			pAddSomething.Apply(events[indexEvent].id);
			break;
		case typeEvent.UnLock : 
			events[indexEvent].State = typeState.Finished;
			pUnLock.Apply(events[indexEvent].id);
			break;
		case typeEvent.Story :
			MapGui.StoryOn =  true; 
			events[indexEvent].State = typeState.Starting;
			mStory.Show (events[indexEvent].id,indexEvent);
			break;
		case typeEvent.Quest :
		case typeEvent.Training:
			events[indexEvent].State = typeState.Starting;
			mQuest.Run (events[indexEvent].id,indexEvent);
			break;
		}
		return true;
	}
	
	
	private static int indexEventNextEtap(int currentEtap)
	{
		for (int i = 0; i < events.Length; i++) 
		{
			if (events[i].isHidden)continue;
			if ((events[i].etap)==currentEtap)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// FinishedAllPreviousEtaps stops scanning at the first earlier event whose etap is not lower
	/// than the start's, so it relies on events being sorted by etap.
	/// </summary>
	public static bool isAvailableRunningEtap(int indexEventStartEtap, GameStoryLine.typeRunning _runningEtap = GameStoryLine.typeRunning.None)
	{
		if (indexEventStartEtap<0) return false;																			// Если индех эвента не найден
		GameStoryLine.typeRunning runningEtap = events[indexEventStartEtap].running;									// Текущее состояние эвент стартового списка
		if (_runningEtap!=GameStoryLine.typeRunning.None)runningEtap = _runningEtap;									// Если состояние эвента указано в параметрах функции, значит его нужно переопределить
		switch (runningEtap)																							// Если состояние эвента в списке {FinishedIndexEvent, FinishedAnyEventPreviousEtap, FinishedAllPreviousEtaps}
		{
		case GameStoryLine.typeRunning.FinishedIndexEvent : 
			return events[ events[indexEventStartEtap].indexEvent ].State ==  GameStoryLine.typeState.Finished;		//		Проверит состояние эвента (состоится ли данный эвент)-который нужно запустить
		case GameStoryLine.typeRunning.FinishedAnyEventPreviousEtap :
			int currentEtap =events[indexEventStartEtap].etap;																//		Текущий индех эвента к запуску
			for (int i = 0; i < indexEventStartEtap; i++) 
			{
				if (events[i].isHidden)continue;
				if (events[i].etap == currentEtap-1)
				{
					if (events[i].State == GameStoryLine.typeState.Finished) return true;									//		Проверит состояние всех эвентов предыдущего эварда (если состоится то вернет [истина]
				}
			}
			return false;
		case GameStoryLine.typeRunning.FinishedAllPreviousEtaps : 
			int etapEvent = events[indexEventStartEtap].etap;																//		Состояние всех предыдущих этапов кво предыдущих этапов
			for (int i = 0; i < indexEventStartEtap; i++) 
			{
				if (events[i].isHidden)continue;
				if (events[i].etap >= etapEvent)break;
				if (events[i].State != GameStoryLine.typeState.Finished)
					return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Matches id alone across all types and returns 0 when nothing matches.
	/// </summary>
	public static int GetIndexEvent(int idEvent)
	{
		for (int i = 0; i < events.Length; i++) 
		{
			if (events[i].id == idEvent)
			{
				return i;
			}
		}
		return 0;
	}
	
	public static int GetIndexEvent(int idEvent, GameStoryLine.typeEvent type)
	{
		for (int i = 0; i < events.Length; i++) 
		{
			if (events[i].type == type && events[i].id == idEvent)
			{
				return i;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Collects indices of unfinished events at etap, hidden ones included, into a 25-slot array;
	/// no match returns null, and more than 25 throws IndexOutOfRangeException.
	/// </summary>
	private static int [] findNewStoryLine(int etap)
	{
		int [] indexes = new int[MaxNewLines];
		int j=0;
		for (int i = 0; i < events.Length; i++) 
		{
			if (events[i].State!=typeState.Finished)
			{
				if (events[i].etap==etap)
				{
					indexes[j++]=i;
				}
			}
		}
		return j>0? indexes: null;
	}

	#endregion
	
	/// <summary>
	/// Resets every event to NotStarting, then loads the quest, story, unlock, add and squad lists
	/// and the localisation.
	/// </summary>
	public static void Loading()
	{
		events = XMLLoad.Deserialize<GameStoryLine.StoryLine>("Data","StoryLine").events;
		for (int i = 0; i <events.Length; i++) events [i].State = typeState.NotStarting;
		
		pQuest.Loading();
		pStory.Loading();
		pUnLock.Loading();
		pAddSomething.Loading();
		pAppearSquad.Loading();
		
		LangXML.LoadLocalizeXML(false, false);
	}
}
