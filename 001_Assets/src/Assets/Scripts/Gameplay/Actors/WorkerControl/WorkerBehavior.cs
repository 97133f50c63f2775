/*
 * Drives one worker on a cell grid. A per-frame coroutine chooses between four things: going to a
 * task, running it, reacting to a changed location, or idling with random rests and walks.
 * Movement is handed to WorkerMove, which reports each reached path index through NewIndexPath
 * (tracked in currentPoint) and the end of a path through InTarget. InTarget either starts the
 * task coroutine or ends a walk. A task arrives through ToProcess, which only sets flags that the
 * behavior loop picks up on its next frame; _Process then advances the shared ProcessData
 * progress, plays the matching animation and hands the result back to the world object. Initiate
 * must run first, since it fills the clip-name list, the coverage and the mover subscriptions
 * everything else relies on, and the static WorkerData class hands out random walkable cells per
 * location from a cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorkerBehavior : MonoBehaviour, _DataWorldObjects.StateData
{

    /*
          Worker management
      */

    [SerializeField]
    Transform cachedTransform;
    /// <summary>
    /// Prop renderers addressed by fixed index in StartAnimation and BuildAdditional; PlayAnimation
    /// switches all of them off before enabling the ones the new animation needs, so the array has
    /// to reach the highest index used.
    /// </summary>
    [SerializeField]
    Renderer[] animationUseRenderers;
    /// <summary>
    /// Particle effects, also addressed by fixed index in the animation methods and in
    /// FishingAdditional.
    /// </summary>
    [SerializeField]
    ParticleSystem[] animationUseEffects;

    public _DataLocation.ListLocation location;

    /// <summary>
    /// Grid coverage of the worker's location, looked up in Initiate; pathing, cell positions and
    /// walkability checks all read it.
    /// </summary>
    protected acCoverage place;

    public int id = 62;
    public bool addWorker = true;

    #region Create Special Workers

    /// <summary>
    /// Shared by all workers; Initiate uses and then increments it, so the first initiated worker
    /// is named Worker_0, the next Worker_1, and so on.
    /// </summary>
    private static int counterID = 0;
    /// <summary>
    /// Live worker count, raised in Start and lowered in OnDestroy, each time pushed to
    /// SetCountGirls.
    /// </summary>
    public static int CountWomans = 0;

    public int GetID { get { return id; } }
    public int GetLocation { get { return (int)this.location; } }

    /// <summary>
    /// Tag and name both depend only on addWorker: true gives Worker, false gives Shaman.
    /// </summary>
    public string GetTag { get { return (addWorker ? "Worker" : "Shaman"); } }
    public string GetName { get { return (addWorker ? "Worker" : "Shaman"); } }

    private void Start()
    {
        CountWomans++;
        SetCountGirls.Instance.UpdateCountGirls(CountWomans);
    }
    private void OnDestroy()
    {
        CountWomans--;
        SetCountGirls.Instance.UpdateCountGirls(CountWomans);
    }

    #endregion

    #region Worker controls

    [SerializeField]
    private Transform body;
    [SerializeField]
    private Transform current;
    [SerializeField]
    private Animation anim;

    /// <summary>
    /// Run speeds are used for trips to a task and walk speeds for idle wandering; the rotation
    /// speeds are turns per second for WorkerMove, so 6 completes a turn in about 1/6 s.
    /// </summary>
    private const float SpeedAnimationRun = 1.8f;
    private const float SpeedRun = 25f;
    private const float SpeedWalk = 5f;
    private const float SpeedRotateRun = 6f;
    private const float SpeedRotateWalk = 3f;
    public Transform GetTransform
    {
        get
        {
            // Unity's overloaded bool check re-fetches the transform whenever the cached reference
            // is null or destroyed.
            if (!cachedTransform) { cachedTransform = transform; }
            return cachedTransform;
        }
    }
    public bool isDebug = false;
    #region Data
    /*
         Сохранение
      */
    private bool isObjectProcess = false;
    /// <summary>
    /// Read together with isObjectProcess: true/false means a task was assigned but not yet acted
    /// on, true/true means the worker is on its way or working, so the loop stops re-issuing the
    /// path.
    /// </summary>
    private bool isMoveToProcessObject = false;
    /// <summary>
    /// Set by ChangedLocation and cleared by the behavior loop right after CheckCorrectPosition has
    /// run once.
    /// </summary>
    private bool isChangedLocation = false;
    /// <summary>
    /// Locked cells and fallback perimeter cells exist only from ChangedLocation until
    /// CheckCorrectPosition nulls them.
    /// </summary>
    private int[] lockPlaceCells;
    private int[] Perimetr;
    // check behavior
    private float timeCheckAutoBehavior;
    /// <summary>
    /// Seconds of walking left before the next rest roll in CheckRelax.
    /// </summary>
    private float timeCheckRelax = 1f;
    // использование работника при мобилизации
    [System.NonSerialized]
    public bool isFree = true;
    // движение
    private PathMove.DataPath PathMoving = default(PathMove.DataPath);
    // отдых
    private bool Relax = true;
    /// <summary>
    /// Rest countdown; the loop calls RelaxIsOver once it is below zero, so a value of 0 ends the
    /// rest on the second frame.
    /// </summary>
    private float timeRelax = 0f;
    [SerializeField]
    private WorkerMove Move;

    public void ApplySaveData()
    {
    }
    /// <summary>
    /// Saving keeps only the current cell. Assigning restores the worker by calling Initiate with
    /// the stored location and cell, so a loaded worker also subscribes to its mover and starts its
    /// behavior loop.
    /// </summary>
    public _DataWorldObjects.WorldObjectData DataSaving
    {
        get
        {
            return new _DataWorldObjects.WorldObjectData(currentPoint);
        }
        set
        {
            Initiate(
                (_DataLocation.ListLocation)value.indexLocation,
                value.index, "Untagged");
        }
    }

    #endregion
    #region Communication with the outside world
    /// <summary>
    /// Position held while MiningHide moves the worker onto the world object; StopAnimation puts it
    /// back.
    /// </summary>
    private Vector3 savePosition = Vector3.zero;
    /*
     * старт по требованию
    */
    public void Initiate(_DataLocation.ListLocation _location, int _indexCell, string _tag)
    {
        // Meant to run once per worker: a second call would add the clip names again and subscribe
        // the handlers and start the loop a second time.
        location = _location;
        gameObject.name = ("Worker_" + counterID++);
        this.gameObject.tag = _tag;
        // Clip names are collected in the Animation component's enumeration order; later code
        // indexes this list with animation enum values and fixed numbers, so that order has to
        // line up with them.
        foreach (AnimationState state in anim)
        {
            listAnimation.Add(state.name);
        }
        currentPoint = _indexCell;
        place = debugCoverage.GetCoverage(location);
        // WorkerMove reports reached path indices and the end of a path through these events.
        Move.InTarget += InTarget;
        Move.NewIndexPath += NewIndexPath;
        StartCoroutine(_Behavior());
    }
    private IEnumerator _Behavior()
    {
        // Loops every frame for the worker's life, and the order of checks sets priority: an
        // assigned task first, then a pending location change, then nothing while busy, and only a
        // free worker alternates rests and walks. Starting with Relax true and timeRelax at 0
        // makes the first walk begin within two frames.
        Relax = true;
        timeCheckAutoBehavior = 33f;
        float deltaTime = 0f;
        while (true)
        {
            yield return null;
            // For a task not yet handled, a fresh task paths to its cell, while a resumed one puts
            // the worker straight on the process cell and restarts _Process from the stored
            // progress.
            if (isObjectProcess && !isMoveToProcessObject)
            {
                if (!currentProcess.resume)
                {
                    FindPathToProcess(true);
                }
                else
                {
                    // если мы уже подошли к объекту
                    isMoveToProcessObject = true;
                    // Cleared so the resume shortcut takes effect only once.
                    currentProcess.resume = false;
                    current.position = place.positionCell(processPoint);
                    currentPoint = processPoint;
                    StartCoroutine(_Process());
                }
                continue;
            }
            if (isChangedLocation)
            {
                CheckCorrectPosition();
                isChangedLocation = false;
                continue;
            }
            // While isFree is false and no task flags are set, the worker neither rests nor walks.
            if (!isFree) continue;
            deltaTime = Time.deltaTime;
            if (!Relax)
            {
                // While walking, CheckRelax may interrupt with a rest each time the check timer
                // runs out; during a rest the countdown leads to RelaxIsOver, which starts the
                // next walk.
                if (timeCheckRelax < 0f)
                {
                    CheckRelax();
                }
                else
                {
                    timeCheckRelax -= deltaTime;
                }
            }
            else
            {
                if (timeRelax < 0f)
                {
                    RelaxIsOver();
                }
                else
                {
                    timeRelax -= deltaTime;
                }
            }
        }
    }
    private void CheckCorrectPosition()
    {
        // Decides after a location change whether the worker has to be moved or re-pathed.
        // forceUpdate stops the current movement, and isForceTeleport also relocates the worker
        // because its own cell is out of range or not walkable.
        bool forceUpdate = false;
        bool isForceTeleport = false;
        int i = currentPoint;
        if (i < 0 || i > place.cells.Length - 1 || !place.cells[i].isWalk)
        {
            isForceTeleport = true;
            forceUpdate = true;
        }
        else if (!forceUpdate && Move.isRun)
        {
            // Only path points after the last reported index are checked: first for cells that
            // became unwalkable, then for cells in the lock list, and the second scan is skipped
            // once the first has triggered.
            for (int j = (indexPointPath + 1); j < PathMoving.length; j++)
            {
                if (!place.cells[PathMoving.points[j]].isWalk)
                {
                    forceUpdate = true;
                    break;
                }
            }
            for (int j = (indexPointPath + 1); !forceUpdate && j < PathMoving.length; j++)
            {
                for (int k = lockPlaceCells.Length - 1; k >= 0; k--)
                {
                    if (PathMoving.points[j] == lockPlaceCells[k])
                    {
                        forceUpdate = true;
                        break;
                    }
                }
            }
        }

        if (forceUpdate)
        {
            if (Move.isRun)
            {
                Move.Stop();
            }
            if (isForceTeleport)
            {
                bool movedToPerimeter = false;
                // проверяем, есть ли запасные точки для автотелепорта
                if (Perimetr != null && Perimetr.Length > 0)
                {
                    // Perimeter cells are used only when the worker stands on a locked cell;
                    // otherwise, or without a perimeter, a random walkable cell from WorkerData is
                    // taken, and if that returns -1 the worker stays where it is.
                    bool onLockedCell = false;
                    for (int j = lockPlaceCells.Length - 1; j >= 0; j--)
                    {
                        if (i == lockPlaceCells[j])
                        {
                            onLockedCell = true;
                            break;
                        }
                    }
                    if (onLockedCell)
                    {
                        currentPoint = Perimetr[Random.Range(0, Perimetr.Length)];
                        current.position = place.positionCell(currentPoint);
                        movedToPerimeter = true;
                    }
                }
                if (!movedToPerimeter)
                {
                    i = WorkerData.randomCellWalk(location);
                    if (i > -1)
                    {
                        currentPoint = i;
                        current.position = place.positionCell(currentPoint);
                    }
                }
            }
            // A busy worker not yet working re-paths to its task, while a free worker takes a
            // short 0.5 to 1 s rest, after which RelaxIsOver picks a new walk.
            if (!isFree && !StartProcess)
            {
                FindPathToProcess();
            }
            else if (isFree)
            {
                StartRelax(0.5f, 1f);
            }
        }
        // Both arrays are dropped whether or not anything changed, so each accepted
        // ChangedLocation call feeds exactly one check.
        Perimetr = null;
        lockPlaceCells = null;
    }
    public void ChangedLocation(int[] _lockPlaceCells, int[] _Perimetr)
    {
        // Only one change is queued at a time: calls made before the loop handles the pending one
        // are dropped, as are calls with a null lock list.
        if (isChangedLocation || _lockPlaceCells == null) return;
        isChangedLocation = true;
        lockPlaceCells = null;
        Perimetr = null;
        Perimetr = _Perimetr;
        lockPlaceCells = _lockPlaceCells;
    }
    #endregion
    #region rest the worker
    /*
       отдых
    */
    private void CheckRelax()
    {
        // Random.value lies between 0 and 1, so a 2 to 4 s rest starts with about a 10% chance;
        // otherwise the next roll comes 5 s later.
        if (Random.value < 0.1f)
        {
            StartRelax(2f, 4f);
        }
        else
        {
            timeCheckRelax += 5;
        }
    }
    private void RelaxIsOver()
    {
        // If no walk path is found, the worker rests another 1 to 2.5 s and tries again.
        if (FindPathToWalk())
        {
            Relax = false;
        }
        else
        {
            StartRelax(1f, 2.5f);
        }
    }
    private void FindPathToProcess(bool teleport = false)
    {
        // Set first so the behavior loop does not issue this path again on the next frame.
        isMoveToProcessObject = true;
        PathMoving = FindPath(processPoint);
        // With a path the worker runs there and InTarget starts _Process on arrival; without one
        // it is placed on the process cell at once and starts working.
        if (PathMoving.exists)
        {
            PlayAnimation(_DataWorldObjects.animations.Run, 0.25f, SpeedAnimationRun);
            Move.Run(SpeedRun, SpeedRotateRun, place.GetListPositions(PathMoving.points));
        }
        else
        {
            current.position = place.positionCell(processPoint);
            currentPoint = processPoint;
            StartCoroutine(_Process());
        }
    }
    private void StartRelax(float minTime, float maxTime)
    {
        // Stopping the mover cancels any path in progress, so a rest can cut a walk short.
        timeRelax = Random.Range(minTime, maxTime);
        Relax = true;
        Move.Stop();
        PlayAnimation(_DataWorldObjects.animations.Idle, 1f);
    }
    #endregion
    #region Путь
    /*
       определение пути 
    */

    protected int currentPoint;

    private PathMove.DataPath FindPath(int targetPoint)
    {
        PathMove.DataPath path;
        path = new PathMove.DataPath();
        // error starts at -1. Bad target or start indices and a zero-length trip return early,
        // before any cell is touched; for example, going from cell 10 to cell 10 returns error 2
        // without running a grid search.
        path.error = -1;
        if (targetPoint < 0 || targetPoint >= place.countCell)
        {
            path.addError = 0;
            return path;
        }
        if (currentPoint < 0 || currentPoint >= place.countCell)
        {
            path.addError = 1;
            return path;
        }
        if (targetPoint == currentPoint)
        {
            path.error = 2;
            return path;
        }
        // An unwalkable start or target cell is marked Free for the search so the worker can leave
        // or enter an occupied cell, and the original statuses are kept for writing back.
        acCell.Status savedCurrent = place.cells[currentPoint].status;
        if (!place.cells[currentPoint].isWalk)
        {
            path.addError = 3;
            place.cells[currentPoint].status = acCell.Status.Free;
        }
        acCell.Status savedTarget = place.cells[targetPoint].status;
        if (!place.cells[targetPoint].isWalk)
        {
            path.addError = 4;
            place.cells[targetPoint].status = acCell.Status.Free;
        }
        // The grid search returns a fresh DataPath, so the error and infoDebug gathered so far are
        // copied onto it.
        int savedError = path.error;
        string savedInfoDebug = path.infoDebug;
        path = ExtensionControlGrid.ExGrid.FindPath(currentPoint, targetPoint, place);
        path.error = savedError;
        path.infoDebug = savedInfoDebug;
        if (!path.exists)
        {
            path.addError = 5;
        }

        // The saved statuses are written back only when error ends above -1.
        if (path.error > -1)
        {
            place.cells[currentPoint].status = savedCurrent;
            place.cells[targetPoint].status = savedTarget;
        }

        return path;
    }
    /// <summary>
    /// Last path index reported by WorkerMove; CheckCorrectPosition checks only the points after
    /// it.
    /// </summary>
    private int indexPointPath = 0;
    private bool FindPathToWalk()
    {
        // A target of -1, returned when WorkerData is busy or no cell is walkable, fails the range
        // check in FindPath.
        int targetPoint = WorkerData.randomCellWalk(location);
        PathMoving = FindPath(targetPoint);
        if (!PathMoving.exists)
        {
            return false;
        }

        PlayAnimation(_DataWorldObjects.animations.Walk, 1f);
        Move.Run(SpeedWalk, SpeedRotateWalk, place.GetListPositions(PathMoving.points));
        return true;
    }
    #endregion
    #region communication with the WorkerMove
    /*
        при достижении цели через IEnumarotor
    */
    public void InTarget(int indexPath)
    {
        // WorkerMove passes -1 here at the end of every path. A task trip starts the work, while a
        // finished walk becomes a rest with a zero timer, so the next walk is chosen almost at
        // once.
        if (isMoveToProcessObject)
        {
            StartCoroutine(_Process());
        }
        else
        {
            Relax = true;
            timeRelax = 0f;
        }
    }
    /*
     * от worldObject
     * старт процесса
    */
    public void ToProcess(worldObject obj)
    {
        // Integer Random.Range excludes 101, so the roll is 1 to 100 and speech plays when it is
        // below ПроцентПриОтдачеПриказа.
        if (Random.Range(1, 101) < LanveriaDebug.Instance.ПроцентПриОтдачеПриказа) ShowSpeak();
        if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(13, false, SoundManager.SoundType.GameEvent);
        // The world object returns the cell to work at and fills its currentProcess; the flags set
        // last hand the task to the behavior loop on its next frame.
        processPoint = obj.ToProcess(this);
        currentProcess = obj.currentProcess;
        worldObjectProcess = obj;
        isObjectProcess = true;
        isMoveToProcessObject = false;
    }
    public void NewIndexPath(int indexPath)
    {
        try
        {
            // WorkerMove reports the index just reached, so currentPoint follows the worker along
            // PathMoving. An index outside the path is logged and resets indexPointPath to 0,
            // leaving currentPoint unchanged.
            indexPointPath = indexPath;
            currentPoint = PathMoving.points[indexPath];
        }
        catch
        {
            Debug.LogWarning("Момент с передвижение рабочего: indexPath " + indexPath);
            indexPointPath = 0;
        }
    }
    /*
       Автозадачи при подчинении
    */
    private void ToAutoAction(int typeAction)
    {
        // Clicks the nearest allowed world object whose tag matches tags[typeAction]. If none
        // match, it falls back through lower indices, e.g. 2 (Production), then 1 (Resource), then
        // 0 (Fishing), and does nothing after 0.
        List<worldObject> l = gDataLocations.GetObjects<worldObject>((int)location);
        List<worldObject> l2 = new List<worldObject>();
        string[] tags = new string[3] { "Fishing", "Resource", "Production" };
        int i = l.Count;
        worldObject obj = null;
        while (true)
        {
            string currentTag = tags[typeAction];
            while (i > 0)
            {
                obj = l[--i];
                if (currentTag.Equals(obj.Tag) && obj.isAllowAction)
                {
                    l2.Add(obj);
                }
            }
            int countObj = l2.Count;
            if (countObj > 0)
            {
                if (countObj > 1)
                {
                    // какой ближе
                    Vector3 centr = current.position;
                    // The comparer rounds the distance difference to an int, so objects whose
                    // distances differ by under half a unit sort as equal.
                    l2.Sort(delegate (worldObject a, worldObject b)
                    {
                        return Mathf.RoundToInt((centr - a.cachedTransform.position).magnitude - (centr - b.cachedTransform.position).magnitude);
                    });
                }
                obj = l2[0]; // выбор цели с наименьшей дистанцией
                obj.OnClickUp();
                break;
            }
            typeAction--;
            if (typeAction > -1)
            {
                l2.Clear();
                i = l.Count;
                continue;
            }
            break;
        }
        l2.Clear();
        l.Clear();
    }
    #endregion
    #region do the task
    /*
       Процесс.
    */
    [System.NonSerialized]
    public _DataWorldObjects.ProcessData currentProcess;
    /// <summary>
    /// Cell the worker has to stand on for the task, as returned by worldObject.ToProcess.
    /// </summary>
    private int processPoint = 0;
    [System.NonSerialized]
    public bool startProcess = false;
    [SerializeField]
    private Renderer myRend;
    private worldObject worldObjectProcess;
    [SerializeField]
    private Transform pivotProgressBar;
    public Renderer progressBar;
    public Renderer backgroundProgressBar;
    /// <summary>
    /// Requested animation before the Research/Upgrade remapping; StopAnimation and SpeedAnimation
    /// read it.
    /// </summary>
    private _DataWorldObjects.animations currentPlay = _DataWorldObjects.animations.Idle;
    /// <summary>
    /// Clip names filled in Initiate, indexed by animation enum value or by fixed numbers.
    /// </summary>
    private List<string> listAnimation = new List<string>();

    private void ShowSpeak()
    {
        if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(UnityEngine.Random.Range(151, 159), false, SoundManager.SoundType.GameEvent);
    }
    public bool StartProcess
    {
        get { return startProcess; }
        set
        {
            // вероятность окончания работы
            if (!value && Random.Range(1, 101) < LanveriaDebug.Instance.ПроцентПослеВыполненияРаботы) ShowSpeak();
            startProcess = value;
        }
    }

    /// <summary>
    /// Progress per second set by _Process: speed factor divided by the process time.
    /// </summary>
    [System.NonSerialized]
    public float rateProcess = 1.0f;
    [System.NonSerialized]
    public float timeEndProcces = 0f;



    public IEnumerator _Process()
    {
        // запуск интерфейса процесса
        StartProcess = true;
        // Speed-up gives a factor of 10, and Build and Upgrade also multiply by 1 plus the
        // SpeedBuilding skill value. For example, time 20 s, no speed-up and skill 0.5 give a rate
        // of 1.5 / 20 = 0.075 per second, about 13.3 s from zero progress.
        float speedFactor = 1f;
        if (currentProcess.wasSpeedUp) speedFactor = 10f;
        if (currentProcess.id == "Build" ||
            currentProcess.id == "Upgrade")
        {
            pSkills.dataSkill data = Player.GetSkill(pSkills.pID.SpeedBuilding);
            if (data != null)
            {
                speedFactor *= (1f + data.value);
            }
        }
        rateProcess = speedFactor / (currentProcess.time);
        PlayAnimation(currentProcess.animation, (currentProcess.wasSpeedUp ? 2.5f : 1f));
        body.eulerAngles = currentProcess.rotate;
        Vector3 valueProgressBar = pivotProgressBar.localScale;
        mQuest.MonitoringProcess(ProcessState.Start, currentProcess.tag);
        bool StartProcessInWorldObject = false;
        progressBar.enabled = true;
        backgroundProgressBar.enabled = true;
        // Progress continues from the stored valueProgress, so a resumed task only finishes its
        // remaining part; the last frame may push the value slightly past 1.
        while (currentProcess.valueProgress < 1f)
        {
            currentProcess.valueProgress += rateProcess * Time.deltaTime;
            valueProgressBar.x = currentProcess.valueProgress;
            pivotProgressBar.localScale = valueProgressBar;
            // The process window is updated only while it is open and shows this worker's object.
            if (mProcess.id.Equals(worldObjectProcess.instanceId) && myWin.isOpened(_WindowPanel.Window.Process))
            {
                mProcess.progressValue = currentProcess.valueProgress;
            }
            // The world object is told once, on the first frame, with the progress at which work
            // starts.
            if (!StartProcessInWorldObject)
            {
                StartProcessInWorldObject = true;
                worldObjectProcess.ProcentProcess = currentProcess.valueProgress;
                worldObjectProcess.StartProcess();
            }
            yield return null;
        }
        progressBar.enabled = false;
        backgroundProgressBar.enabled = false;
        if (mProcess.id.Equals(worldObjectProcess.instanceId))
        {
            myWin.Panel(_WindowPanel.Window.Process, false);
        }
        anim[listAnimation[0]].speed = 1f;
        worldObjectProcess.name = worldObjectProcess.prefabName;
        worldObjectProcess.EndProcess(this);
        worldObjectProcess = null;
        if (GameWorld.delayedRemoveWorkers > 0)
        {
            GameWorld.removeWorker();
        }
        mQuest.MonitoringProcess(ProcessState.End, currentProcess.tag);
        // Clearing the flags and setting a zero rest returns the worker to the idle cycle of the
        // behavior loop, and RunDelayedTaskWorker runs only after the worker is free again.
        StartProcess = false;
        isObjectProcess = false;
        isMoveToProcessObject = false;
        isFree = true;
        Relax = true;
        timeRelax = 0f;
        GameWorld.RunDelayedTaskWorker();
    }
    public enum ProcessState
    {
        None = -1,
        PreStarting,
        Start,
        End
    }
    #endregion
    #region animations
    private void PlayAnimation(_DataWorldObjects.animations t, float speed)
    {
        PlayAnimation(t, 0.5f, speed);
    }
    private void PlayAnimation(_DataWorldObjects.animations t, float fade, float speed)
    {
        // The previous animation is stopped first so its sounds, effects and coroutines end.
        // currentPlay keeps the requested value, while t is remapped so Research plays the Action
        // clip and Upgrade the Build clip.
        StopAnimation();
        currentPlay = t;
        switch (t)
        {
            case _DataWorldObjects.animations.Research: t = _DataWorldObjects.animations.Action; break;
            case _DataWorldObjects.animations.Upgrade: t = _DataWorldObjects.animations.Build; break;
            // MiningHide hides the worker at the world object's position and plays only sound, and
            // StopAnimation later returns it to savePosition; it returns before the clip lookup,
            // so no clip is faded in.
            case _DataWorldObjects.animations.MiningHide:
                myRend.enabled = false;
                animationUseEffects[6].enableEmission = false;
                animationUseEffects[6].enableEmission = false;
                savePosition = current.position;
                current.position = worldObjectProcess.cachedTransform.position;
                StartAnimation(t, false);
                return;
        }
        string anime = string.Empty;
        try
        {
            // An enum value beyond the clip list falls back to the first clip and logs the value.
            anime = listAnimation[(int)t];
        }
        catch
        {
            anime = listAnimation[0];
            Debug.LogError("error: " + t);
        }
        anim[anime].speed = speed;
        bool crossFade = true;
        // выключение рендеров анимаций с последующим их вклюением при необходимости
        for (int i = 0; i < animationUseRenderers.Length; i++)
        {
            // Every prop renderer is switched off so StartAnimation can enable just the ones for
            // the new animation.
            animationUseRenderers[i].enabled = false;
        }
        // Build and Fishing return false because their coroutines cross-fade the clips themselves.
        crossFade = StartAnimation(t, crossFade);
        if (crossFade)
        {
            anim.CrossFade(anime, fade);
        }
    }
    private bool StartAnimation(_DataWorldObjects.animations t, bool crossFade)
    {
        // Starts the looping sound, props and effects for t, with sounds only in the World
        // location apart from MiningHide; Walk, Idle and Run need nothing. The returned flag tells
        // the caller whether to cross-fade the clip.
        switch (t)
        {
            case _DataWorldObjects.animations.Collect:
                if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(4, true, SoundManager.SoundType.GameEvent);
                animationUseRenderers[9].enabled = true;
                break;
            case _DataWorldObjects.animations.Walk:
            case _DataWorldObjects.animations.Idle:
            case _DataWorldObjects.animations.Run:
                // не делать ничего
                break;
            case _DataWorldObjects.animations.Axe:
                if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(0, true, SoundManager.SoundType.GameEvent);
                animationUseRenderers[0].enabled = true;
                animationUseEffects[4].Play(true);
                break;
            case _DataWorldObjects.animations.Upgrade:
            case _DataWorldObjects.animations.Build:
                if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(1, true, SoundManager.SoundType.GameEvent);
                crossFade = false;
                StartCoroutine("BuildAdditional");
                break;
            case _DataWorldObjects.animations.Mining:
                if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(7, true, SoundManager.SoundType.GameEvent);
                animationUseRenderers[1].enabled = true;
                animationUseEffects[3].Play(true);
                break;
            case _DataWorldObjects.animations.PlantingSeeds:
                if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(6, true, SoundManager.SoundType.GameEvent);
                animationUseRenderers[4].enabled = true;
                animationUseEffects[5].enableEmission = true;
                break;
            case _DataWorldObjects.animations.Quest:
                Debug.LogError(_DataWorldObjects.animations.Quest + " ?");
                animationUseRenderers[3].enabled = true;
                break;
            case _DataWorldObjects.animations.Fishing:
                if (Manager.currentLocation == _DataLocation.ListLocation.World) SoundManager.StartSound(2, true, SoundManager.SoundType.GameEvent);
                animationUseRenderers[5].enabled = true;
                animationUseRenderers[6].enabled = true;
                animationUseRenderers[8].enabled = true;
                crossFade = false;
                StartCoroutine("FishingAdditional");
                break;
            case _DataWorldObjects.animations.MiningHide:
                // проигрывание только звука
                SoundManager.StartSound(7, true, SoundManager.SoundType.GameEvent);
                break;
        }
        return crossFade;
    }
    private void StopAnimation()
    {
        // Undoes what StartAnimation set up for the previous animation, and Axe also plays a
        // one-shot sound on stopping. Animations with no case here, such as Quest, keep their
        // props until PlayAnimation switches all renderers off.
        switch (currentPlay)
        {
            case _DataWorldObjects.animations.Upgrade:
            case _DataWorldObjects.animations.Build:
                SoundManager.StopSound(1);
                StopCoroutine("BuildAdditional");
                break;
            case _DataWorldObjects.animations.Fishing:
                SoundManager.StopSound(2);
                StopCoroutine("FishingAdditional");
                break;
            case _DataWorldObjects.animations.Mining:
                SoundManager.StopSound(7);
                animationUseEffects[3].Stop(false);
                break;
            case _DataWorldObjects.animations.Axe:
                SoundManager.StopSound(0);
                SoundManager.StartSound(35, false, SoundManager.SoundType.GameEvent);
                animationUseEffects[4].Stop(true);
                break;
            case _DataWorldObjects.animations.MiningHide:
                SoundManager.StopSound(7);
                current.position = savePosition;
                myRend.enabled = true;
                animationUseEffects[6].enableEmission = true;
                animationUseEffects[6].enableEmission = true;
                break;
            case _DataWorldObjects.animations.PlantingSeeds:
                SoundManager.StopSound(6);
                animationUseEffects[5].enableEmission = false;
                break;
            case _DataWorldObjects.animations.Walk:
            case _DataWorldObjects.animations.Idle:
            case _DataWorldObjects.animations.Run:
                break;
            case _DataWorldObjects.animations.Collect:
                SoundManager.StopSound(4);
                break;
        }
    }
    private IEnumerator BuildAdditional()
    {
        // Cycles three clips, with renderer swaps between them, until StopAnimation stops it by
        // name; each step waits a full clip length after its 0.25 s cross-fade begins.
        string play0 = listAnimation[18];
        string play1 = listAnimation[8];
        string play2 = listAnimation[2];
        while (true)
        {
            // забивание
            animationUseRenderers[2].enabled = false;
            animationUseRenderers[10].enabled = true;
            anim.CrossFade(play0, 0.25f);
            yield return new WaitForSeconds(anim[play0].length);
            // в бок
            animationUseRenderers[10].enabled = false;
            animationUseRenderers[2].enabled = false;
            anim.CrossFade(play2, 0.25f);
            yield return new WaitForSeconds(anim[play2].length);
            animationUseRenderers[2].enabled = true;
            anim.CrossFade(play1, 0.25f);
            yield return new WaitForSeconds(anim[play1].length);
        }
    }
    private IEnumerator FishingAdditional()
    {
        // Each event fires once, on the first frame its time has been reached. Resuming starts t
        // from the stored progress, so progress 0.5 of a 20 s process gives t = 10, and the events
        // at 1.76 s and 2 s both fire on the first frame while the rest follow later. The loop
        // ends when t reaches the process time.
        string play0 = listAnimation[9];
        anim[play0].normalizedTime = currentProcess.valueProgress;
        anim.CrossFade(play0);
        bool[] flags = new bool[6] { false, false, false, false, false, false };
        float t = currentProcess.valueProgress * currentProcess.time;
        while (t < currentProcess.time)
        {
            yield return null;
            t += Time.deltaTime;
            if (!flags[2] && t >= 1.76f)
            {
                flags[2] = true;
                animationUseEffects[0].Play(true);
            }
            if (!flags[3] && t >= 2f)
            {
                flags[3] = true;
                animationUseEffects[1].enableEmission = true;
            }
            if (!flags[4] && t >= 13f)
            {
                flags[4] = true;
                animationUseEffects[1].enableEmission = false;
            }
            if (!flags[5] && t >= 14f)
            {
                flags[5] = true;
                animationUseEffects[2].Play(true);
            }
            if (!flags[0] && t >= 14.5f)
            {
                flags[0] = true;
                animationUseRenderers[7].enabled = true;
            }
            if (!flags[1] && t >= 16.4f)
            {
                flags[1] = true;
                animationUseRenderers[7].enabled = false;
            }
        }
    }
    public void SpeedAnimation(float speed)
    {
        // Uses the same Research/Upgrade remapping as PlayAnimation so the speed lands on the clip
        // PlayAnimation looked up.
        _DataWorldObjects.animations t = (currentPlay == _DataWorldObjects.animations.Research ? _DataWorldObjects.animations.Action : currentPlay == _DataWorldObjects.animations.Upgrade ? _DataWorldObjects.animations.Build : currentPlay);
        anim[listAnimation[(int)t]].speed = speed;
    }
    public Vector3 Position
    {
        get
        {
            return current.position;
        }
    }
    #endregion
    #endregion
    private IEnumerator Blendanim()
    {
        // Checks once a second and, when Time.time is past nextTime, blends in one of clips 3 to 6
        // (integer Random.Range excludes 7) at weight 0.5 over 0.25 s.
        float nextTime = 0f;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (Time.time > nextTime)
            {
                int index = Random.Range(3, 7);
                anim.Blend(listAnimation[index], 0.5f, 0.25f);
                nextTime += Time.time + Random.Range(3f, 5f);
            }
        }
    }
}

public static class WorkerData
{
    /// <summary>
    /// Per-location cache of walkable cell candidates, keyed by ListLocation.
    /// </summary>
    static Hashtable data = new Hashtable();
    /// <summary>
    /// Guards randomCellWalk against re-entry; a call made while it is set returns -1.
    /// </summary>
    static bool isBlock = false;
    public static void Reset()
    {
        isBlock = false;
        data = new Hashtable();
    }
    public static int randomCellWalk(_DataLocation.ListLocation location)
    {
        if (isBlock) return -1;
        isBlock = true;
        List<int> cells = new List<int>();
        int count = 0;
        bool haveKey = false;
        acCoverage place = debugCoverage.GetCoverage(location);
        int cell = -1;
        if (data.ContainsKey(location))
        {
            cells = (List<int>)data[location];
            count = cells.Count;
            haveKey = true;
        }
        bool found = false;
        // Cached candidates are drawn at random and removed as drawn until one is still walkable,
        // so each is handed out at most once per refill. For example, cache [4, 9, 12] with 9
        // drawn and not walkable, then 4 drawn and walkable, returns 4 and leaves [12].
        if (count > 0)
        {
            int index = 0;
            while (count > 0)
            {
                index = Random.Range(0, count);
                cell = cells[index];
                cells.RemoveAt(index);
                count--;
                if (place.cells[cell].isWalk)
                {
                    found = true;
                    break;
                }
            }
        }
        // With an empty or exhausted cache, the full list of walkable cells becomes the new cache
        // and one is picked without removal; with no walkable cells the result is -1.
        if (!found)
        {
            cells = place.AllWalkCell();
            count = cells.Count;
            cell = (count > 0 ? cells[Random.Range(0, count)] : -1);
        }

        // The list is stored back under the location whether it came from the cache or was
        // rebuilt.
        if (haveKey)
        {
            data[location] = cells;
        }
        else
        {
            data.Add(location, cells);
        }
        isBlock = false;
        return cell;
    }
}
