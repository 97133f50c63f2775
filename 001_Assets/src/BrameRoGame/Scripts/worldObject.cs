/*
 * Base for placeable world objects that run processes either on a timer of their own or through a
 * worker sent by GameWorld. PreparingProcess picks a process, charges its cost and starts one of
 * the two paths. The worker path goes through PreStartProcess, ToProcess, StartProcess and then
 * EndProcess or CanceledProcess, while the self path runs the _SelfProcess coroutine until
 * progress reaches 1. Save data holds the process slot and the level, and ApplySaveData resumes
 * from them. The object also keeps its footprint on the coverage grid, a cached unlock check, the
 * hover cursor and the award, pointer and cancel icons.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class worldObject : MonoBehaviour, _DataWorldObjects.StateData, Clickable
{
	public const string Button_DenyProcess = "DenyProcess";

	public string Tag = string.Empty;
	public int Id = -1;
	public int Level = 0;
		
	public string instanceId = string.Empty;
	public string prefabName = string.Empty;

	/// <summary>
	/// Artefact drop chance passed to the award call at the end of a rewarded process.
	/// </summary>
	public float _chanceGetArtefact = 0.02F;

	public typeAction cursorAction = typeAction.Hand;

	/// <summary>
	/// True while the timed self process runs. DataSaving treats it like a worker process, so its
	/// progress is saved.
	/// </summary>
	protected bool isSelfProcess = false;
	
	[HideInInspector]public string pathContainsObject = string.Empty;
	public Transform cachedTransform;

	/// <summary>
	/// Stored by the DataSaving setter and read later by ApplySaveData, so the setter must run
	/// first.
	/// </summary>
	protected _DataWorldObjects.WorldObjectData dataState;

	public _DataLocation.ListLocation location;
	public float ProcentProcess = 0;

	/// <summary>
	/// True once the self process has ended or none exists; subclasses use it to allow clicks.
	/// </summary>
	protected bool isEndSelfProcess = false;

	protected int _NumSound = 0;
	[NonSerialized]
	public WorkerBehavior worker;

	public GameObject DenyProcess;	// отмена процесса
	public GameObject IconPointer;	// иконка указателя

	[SerializeField] MovedPingPong IconAward;

	public Transform pointCreateAward;
	
	[NonSerialized]
	public _DataWorldObjects.ProcessData currentProcess;

    #region define process and list
    public _DataWorldObjects.ListProcesses listProcesses;

	
	public Collider cachedCollider;

	/// <summary>
	/// Cached unlock result. Once true, isUnLock stops querying pUnLock.
	/// </summary>
	bool _isUnlock = false;

	/// <summary>
	/// Locked objects are only marked ready. data[1][0] holds the level, and data[0] holds the
	/// process index, the progress percent and a speed-up flag above zero.
	/// </summary>
	public virtual void ApplySaveData()
	{
		if (!isUnLock)
		{
			isEndSelfProcess = true;
			isSelfProcess = false;
			return;
		}

		if (dataState.isAddData)
			Upgrade(dataState.data[1][0]);

		if (dataState.isProcess)
		{
			ResumeProcess(dataState.data[0][0], dataState.data[0][1], dataState.data[0][2] > 0); 	// если данные были, то обновляем процесс
			// A saved worker process sends a worker again. A saved self process continues from the
			// restored progress, because ResumeProcess set resume.
			if (currentProcess.worker)
			{
				PreStartProcess();
				// отправляем воркера к процессу
				GameWorld.WorkerToProcess(this);
			}else
				StartSelfProcess();
		}else
		{
			// Without a saved process, the Self process restarts unless it is finished. Objects
			// with no Self process are simply marked ready.
			currentProcess = listProcesses.Self;
			if (currentProcess != null)
			{
                if (!currentProcess.finish)
                    StartSelfProcess();
                else
                    EndSelfProcess();
			}else
			{
				isEndSelfProcess = true;
				isSelfProcess = false;
			}
		}
	}

	IEnumerator _SelfProcess()
	{
		// Without a process the flags are reset so the object counts as ready, and the coroutine
		// ends.
		if (this == null || currentProcess == null)
		{
			isWorkerProcess = false;
			isSelfProcess = false;
			isEndSelfProcess = true;

			yield break;
		}

		float coefTimeProcessing = 0;

		// Skill level 1 or 2 cuts the time by 10 or 20 percent, so a 60 second process takes 54 or
		// 48 seconds. Other levels keep the full time.
		pSkills.dataSkill skill = Player.GetSkill(pSkills.pID.WorkerAutoBehavior);
		if (skill != null)
		{
			switch(skill.levelCurrent)
			{
			case 1: coefTimeProcessing = 0.1F;
				break;
			case 2: coefTimeProcessing = 0.2F;
				break;
			}
		}

		float timeProcess = currentProcess.time - (currentProcess.time * coefTimeProcessing);
		
		float rate = 1 / timeProcess;
		// Progress rises by deltaTime divided by the process time each frame, from wherever it was
		// set (0 or resumed). The tooltip follows only while it shows this instance.
		while (currentProcess.valueProgress < 1)
		{
			if (IconAward != null)
				if (IconAward.gameObject.activeSelf) ShowIconAward = false;

			yield return null;
			currentProcess.valueProgress += rate * Time.deltaTime;
			
			// Обновляем информацию в подсказке, если она отображается для текущего объекта
			if (mTooltipGameObject.idProcess.Equals(instanceId) && myWin.isOpened(_WindowPanel.Window.TooltipWorldObject))
				mTooltipGameObject.valueProcess = currentProcess.valueProgress;
		}

		
		// Скрываем подсказку при завершении
		if (mTooltipGameObject.idProcess.Equals(instanceId))
			myWin.Panel(_WindowPanel.Window.TooltipWorldObject, false);

		EndSelfProcess();
		yield return null;
	}
        
	/// <summary>
	/// Stopping by name works because StartSelfProcess starts the coroutine with the same string.
	/// Both flags end up false, so the object is neither running nor ready.
	/// </summary>
	protected void BreakSelfProcess()
	{
		StopCoroutine("_SelfProcess");
		
		isSelfProcess = false;
		isEndSelfProcess = false;

		// Скрываем подсказку
		if (mTooltipGameObject.idProcess.Equals(instanceId))
			myWin.Panel(_WindowPanel.Window.TooltipWorldObject, false);
	}

	protected virtual void PreStartSelfProcess()
	{
		isSelfProcess = true;
		isEndSelfProcess = false;
		
		if (currentProcess != null && !currentProcess.resume) currentProcess.valueProgress = 0;	// возобновлённый (ResumeProcess) идёт дальше
		// Clearing the flag means the next start of this process begins at 0 again.
		if (currentProcess != null) currentProcess.resume = false;
	}

	protected virtual void EndSelfProcess()
	{
		myInput._hoveredCollider = null;

		isSelfProcess = false;
		isEndSelfProcess = true;
	}

	protected void StartSelfProcess()
	{
		PreStartSelfProcess();
		StartCoroutine("_SelfProcess");
	}

	/// <summary>
	/// A negative percent means no saved progress: the process starts at 0 without the resume flag.
	/// Otherwise 45 becomes 0.45, which PreStartSelfProcess keeps.
	/// </summary>
	public virtual void ResumeProcess(int index, int progressPercent, bool wasSpeedUp)
	{
		currentProcess = listProcesses.Get(index);
		if (progressPercent < 0)
			progressPercent = 0;
		else
			currentProcess.resume = true;

		currentProcess.valueProgress = 0.01F * progressPercent;
		currentProcess.wasSpeedUp = wasSpeedUp;
	}

	public bool PreparingProcess()
	{
		return PreparingProcess(string.Empty);
	}

	// подготавливаем процесс к выполнению
	public bool PreparingProcess(string idProcess)
	{
		// An empty id selects the default process. The worker check comes before any reset or
		// charge, so a failed check changes only currentProcess.
		currentProcess = listProcesses.Get(idProcess);
		if (!currentProcess) return false;
		
		if (currentProcess.worker)
			if (!GameWorld.FindAvailableWorker(location, true).AllowAction) return false;

		currentProcess.valueProgress = 0;
		currentProcess.wasSpeedUp = false;

		ResetSelected();
		
		// Сняли плату
		if (currentProcess.hasCost)
		{
			// Shows one floating number per cost entry, last entry first, then hands the whole
			// array to Player.Add. CanceledProcess adds the negated entries back.
			int countCost = currentProcess.cost.Length;
			while (countCost > 0) 	
			{
				cResource _cost = currentProcess.cost[--countCost];
				wNumberManager.Create(0.5F, instanceId, new wNumberManager.DataCreateNumber("BonusGameWorld", _cost.count, (int)_cost.type, pointCreateAward.position));
			}

			Player.Add(currentProcess.cost);
		}

		if (currentProcess.worker)
		{
			PreStartProcess();
			GameWorld.WorkerToProcess(this);
		}else
			StartSelfProcess();

		return true;
	}

	public virtual void PreStartProcess()
	{
		// Marks the object busy with a worker and ensures the process has a tag. The GameObject is
		// renamed to prefab name plus animation, which CanceledProcess undoes. The award icon is
		// hidden, and the pointer and cancel button are shown.
		isWorkerProcess = true;

		updateProcessID();
		gameObject.name = prefabName + currentProcess.animation.ToString();
		
		ShowIconAward = false;
		
		ShowIconPointer = true;
		ShowButtonDenyProcess = true;
	}

	public void ResetSelected()
	{
		OnHoverPointer(false);
		mCursor.SetCursor = typeAction.Main;

		myWin.Panel(_WindowPanel.Window.TooltipGetResource, false);
    }
	#endregion

	void OnEnable()

	{
		// Each enable builds a new id from the shared counter, for example Hut_7. Tooltips, number
		// popups and the process window match on it.
		instanceId = prefabName + "_" + uniqId;
		
		ShowButtonDenyProcess = false;
		ShowIconPointer = false;
	}

	static int mCounter = 0;
	/// <summary>
	/// Every read increments the counter, so each call yields a new value starting at 1.
	/// </summary>
	public static int uniqId { get { return ++mCounter; } }

	public int GetLocation { get { return (int)location; } }
	public int GetID { get { return Id; } }

	public string GetTag { get { return Tag; } }
	public string GetName { get { return prefabName; } }

	public Transform GetTransform { get { return currentTransform; } }

	public Transform currentTransform
	{
		get
		{
			if(!cachedTransform) cachedTransform = transform;
			return cachedTransform;
		}
	}

	public virtual void Upgrade(int newLevel)
	{
	}
	public virtual _DataWorldObjects.WorldObjectData DataSaving
	{
		get
		{
			
			// Slot 0 holds the process save data and slot 1 the level. With a level there are two
			// slots, slot 0 staying null if no process runs; with only a process there is one
			// slot; with neither the array is null. Level 2 without a process gives null and {2}.
			int[][] data = null;

			bool hasLevel = (Level > 0);
			bool hasProcess = (isWorkerProcess || isSelfProcess);
			if (hasLevel)
				data = new int[2][];
			else
				if (hasProcess)
					data = new int[1][];
			
			
			if (hasLevel)
				data[1] = new int[] {Level};
			if (hasProcess)
                data[0] = currentProcess.dataSave;

			return new _DataWorldObjects.WorldObjectData(placeSet.startIndexCoverage, data, hasProcess, hasLevel);
		}

		set
		{
			// Stores the data for ApplySaveData, moves the object to its saved cell, locks its
			// cells and hides the placement grid.
			dataState = value;
			
			location = (_DataLocation.ListLocation)value.indexLocation;
			Set(value.index);
			UpdatePlace();
			
			placeSet.Show = false;
			gameObject.name = prefabName;
		}
	}

    /// <summary>
    /// Shifts the object horizontally so its first placement cell sits on the given coverage cell
    /// of this location, then sets its height to the coverage height.
    /// </summary>
    public void Set(int index)
    {
        placeSet.startIndexCoverage = index;

        Vector3 posStart = debugCoverage.positionCell(location, placeSet.startIndexCoverage);
        Vector3 subV3 = posStart - placeSet.cells[0].transform.position;
        subV3.y = 0.0F;
        Vector3 pos = currentTransform.position;
        pos += subV3;
        pos.y = debugCoverage.HeightYCoverage;
        currentTransform.position = pos;
    }

	public void UpdatePlace()
	{
		// StatusPlace marks the footprint as Lock and returns its cells. Unless LockPlaceCells is
		// set, the perimeter is marked PerimetrBuild. lockcells then gets the footprint cells
		// still in Lock, in an array sized as footprint count minus perimeter count. With
		// LockPlaceCells set, every footprint cell counts as locked.
		placeSet.allcells = debugCoverage.StatusPlace(location, acCell.Status.Lock, placeSet.startIndexCoverage, placeSet.width, placeSet.height);
		if (!placeSet.LockPlaceCells)
		{
			placeSet.perimetr = debugCoverage.StatusPerimetr(location, acCell.Status.PerimetrBuild, placeSet.startIndexCoverage, placeSet.width, placeSet.height);
			placeSet.saveStartIndex = placeSet.startIndexCoverage;

			int size = placeSet.allcells.Length - placeSet.perimetr.Length;
			int[] lockcell = new int[size];
			
			int index = 0;
			for (int i = 0; i < placeSet.allcells.Length; i++)
				if (debugCoverage.Cell(location, placeSet.allcells[i]).status == acCell.Status.Lock)
				{
					lockcell[index] = placeSet.allcells[i];
					index++;
				}
			
			placeSet.lockcells = lockcell;
		}else
		{
			placeSet.lockcells = new int[placeSet.allcells.Length];
			placeSet.lockcells = placeSet.allcells;
		}
	}

    public virtual bool isAllowAction { get { return !isWorkerProcess && isUnLock; } }
    public bool isUnLock
    {
        get
        {
            // Looks up the unlock index once by prefab name, and objects not listed stay unlocked
            // for good. Until unlocked, every read asks pUnLock again, and the first read that
            // finds it unlocked calls UnLocked. Setting the property skips UnLocked.
            if (_isUnlock) return true;

            if (indexUnLockData < 0)
            {
                indexUnLockData = pUnLock.IndexOf(prefabName, GameUnLock.typeUnLock.WorldObject);
                if (indexUnLockData < 0)
                {
                    _isUnlock = true;
                    return true;
                }
            }

            _isUnlock = pUnLock.IsUnLock(indexUnLockData);

            if (_isUnlock) UnLocked();

            return _isUnlock;
        }

        set { _isUnlock = value; }
    }

    [NonSerialized]
    public bool isWorkerProcess = false;

    #region interface methods

    /// <summary>
    /// Called when a worker takes the job. It hides the cancel button, keeps the worker, reports to
    /// the quest and help systems, and returns placeSet.pointWorker.
    /// </summary>
    public virtual int ToProcess(WorkerBehavior _worker)
    {
        ShowButtonDenyProcess = false;
        worker = _worker;

        mQuest.MonitoringProcess(WorkerBehavior.ProcessState.PreStarting, currentProcess.tag);
		
		pHelp.RegisterEvent("GameObject_" + gameObject.name);

        return placeSet.pointWorker;
    }

    public virtual void StartProcess()
    {
        ShowIconPointer = false;
    }

    public virtual void EndProcess(WorkerBehavior worker, bool isFishing = false, bool needAward = true)
    {
        // Marks the process finished. When there is a bonus and needAward is set, fishing sets the
        // first bonus count to 30, or 40 with the FishermanRod artefact in use, before the award.
        // The data of location 0 is refreshed in every case.
        myInput._hoveredCollider = null;

		isWorkerProcess = false;
        currentProcess.finish = true;
        
        if (currentProcess.hasBonus && needAward)
        {
           
            if (isFishing)
            {
                currentProcess.bonus[0].count = 30;
                // Если фишинг, то выдаём доп результат
                for (int i = 0; i < Player.usedArtefacts.Length; i++)
                {
                    if (Player.usedArtefacts[i] == null) continue;
                    if (Player.usedArtefacts[i].artefact == pArtefacts.pIdArtefact.FishermanRod)
                    {
                        currentProcess.bonus[0].count = 40;
                        break;
                    }
                }
            }
            
            // Выдача артефакта
            myAwards.BonusWorld(currentProcess.Bonus, pointCreateAward.position, _chanceGetArtefact, 6F);
        }
        
        Player.UpdateGameLocation(gDataLocations.GetDataLocation(0));
    }

    public virtual void OnHoverPointer(bool _isOver)
    {
        // Shows the object's cursor only while hovered and not busy with a worker.
        isOver = _isOver;
        mCursor.SetCursor = (_isOver && !isWorkerProcess ? cursorAction : typeAction.Main);
    }

    /// <summary>
    /// Activates the icon for either value, passes the value to Play and binds the icon's click
    /// handler to this object.
    /// </summary>
    protected bool ShowIconAward { set { if (IconAward != null) { if (!IconAward.gameObject.activeSelf) IconAward.gameObject.SetActive(true); IconAward.Play(1.8F, value); IconAward.GetComponent<ClickIconInWorld>().Initiate(this); } } }
    protected bool ShowButtonDenyProcess { set { if (DenyProcess != null) DenyProcess.SetActive(value); } }
    protected bool ShowIconPointer { set { if (IconPointer != null) IconPointer.SetActive(value); } }

    /// <summary>
    /// Acts only during a worker process. It lets GameWorld update its delayed tasks, hides the
    /// icons, restores the name, adds back each cost entry and shows the hover state again.
    /// </summary>
    public virtual void CanceledProcess()
    {
        if (!isWorkerProcess) return;

        isWorkerProcess = false;
        GameWorld.UpdateDelayedTasks(this);
        ShowIconPointer = false;
        ShowButtonDenyProcess = false;

        gameObject.name = prefabName;

        if (currentProcess.hasCost)
        {
            int countCost = currentProcess.cost.Length;
            while (countCost > 0)
                Player.Add(-currentProcess.cost[--countCost], false);
        }

        OnHoverPointer(true);
    }

    /// <summary>
    /// Only fills an empty tag, so an existing tag is kept; the default is animation plus prefab
    /// name.
    /// </summary>
    public virtual void updateProcessID()
    {
        if (string.IsNullOrEmpty(currentProcess.tag))
            currentProcess.tag = currentProcess.animation.ToString() + prefabName;
    }

    public virtual void UnLocked()
    {
    }

    public virtual void OnClickDown() 	{  }
    #endregion
    
    static worldObject selected;
    
    public static worldObject Selected
    {
        get { return selected; }
        set { selected = value; }
    }

    /// <summary>
    /// When true, an auto click on this object also clicks the other objects of the same name.
    /// </summary>
    protected bool isReadyProductParent = false;

    public bool OnClickUp()
    {
        return OnClickUp(0, true);
    }

    /// <summary>
    /// Returns true when the click is taken here: locked, or busy with a worker. With the worker
    /// skill, an auto click on a ready parent clicks every other object of the same name as
    /// product-only. Hut and Gold_mine also click each other's objects. Those calls pass autoClick
    /// false, so they do not spread further.
    /// </summary>
    public virtual bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false) // true - открывается окно действия с объектом
    {
            
        if (autoClick)
        {
            if (isReadyProductParent)
            {
                pSkills.dataSkill skill = Player.GetSkill(pSkills.pID.WorkerAutoBehavior);
                if (skill != null)
                {
                    List<worldObject> objs = gDataLocations.GetGameObjects<worldObject>(name);
                    objs.Remove(this);

                    switch (name)
                    {
                        case "Plot":
                        case "Hunters":
                        case "Hut":
                        case "Ore_mine":
                        case "Gold_mine":

                            SetClickProductOnly(id, objs);

                            if (name == "Hut")
                            {
                                objs = gDataLocations.GetGameObjects<worldObject>("Gold_mine");
                                SetClickProductOnly(id, objs);
                            }
                            else if (name == "Gold_mine")
                            {
                                objs = gDataLocations.GetGameObjects<worldObject>("Hut");
                                SetClickProductOnly(id, objs);
                            }

                            break;

                        default: Debug.LogWarning(name + " skil " + skill.levelCurrent);
                            break;
                    }



                }
            }

        }

        if (!isUnLock) return true;

        // While a worker works, the click selects this object. If speed-up is allowed, it also
        // fills and opens the process window with the current progress and the speed-up cost.
        if (isWorkerProcess)
        {
            Build.Selected = this as Build;
            Selected = this;
            
            if (currentProcess.allowSpeedUp)
            {
                mProcess.id = instanceId;
                mProcess.progressValue = currentProcess.valueProgress;
                mProcess.SetSpeedUpResource(currentProcess.costSpeedUp, !currentProcess.wasSpeedUp);
                
                myWin.Panel(_WindowPanel.Window.Process, true);
            }

            return true;
        }
        return false;
    }

    static void SetClickProductOnly(int id, List<worldObject> list)
    {
        for (int i = 0; i < list.Count; i++)
            list[i].OnClickUp(id, false, true);
    }

    /// <summary>
    /// Marks the footprint cells of this location Free again.
    /// </summary>
    public void FreePlace()
    {
        debugCoverage.StatusPlace(location, acCell.Status.Free, placeSet.startIndexCoverage, placeSet.width, placeSet.height);
    }

    //====выравниваем объект
    [ContextMenu("Выровнять")]
    public void Alignment()
    {
        // Editor menu command. It takes child 0 as the first cell if none is set, then moves the
        // object by the full offset to the nearest coverage cell, height included.
        if (placeSet.cells == null || placeSet.cells.Length < 1)
        {
            placeSet.cells = new Renderer[1];
            placeSet.cells[0] = placeSet.transform.FindChild("0").GetComponent<Renderer>();
        }

        placeSet.startIndexCoverage = debugCoverage.IndexCell(placeSet.cells[0].transform.position.x, placeSet.cells[0].transform.position.z);

        Vector3 posStart = debugCoverage.positionCell(placeSet.startIndexCoverage);
        Vector3 subV3 = posStart - placeSet.cells[0].transform.position;
        transform.position += subV3;
	}


	/// <summary>
	/// Index into the unlock data, -1 until isUnLock looks it up.
	/// </summary>
	int indexUnLockData = -1;

	public bool isAllowDragged = false;
	public bool isTooltip = false;
	public bool isIcon = false;

	/// <summary>
	/// Footprint data (cells, size, start index, worker point) used by Set, UpdatePlace, FreePlace
	/// and Alignment.
	/// </summary>
	public acPlaceBuild placeSet;
	public Renderer cachedRenderer;

	[NonSerialized]
	public bool isOver = false;
}
