/*
 * Coordinates workers and ambient growth in locations. Static methods count the workers flagged
 * addWorker and decide whether a job can start, be queued or is refused. WorkerToProcess gives a
 * world object to the nearest free worker, or else appends it to a static delayed queue that
 * RunDelayedTaskWorker drains one entry at a time. The queue drops destroyed objects whenever its
 * size is read. Separately, a coroutine started in Start periodically spawns random resource
 * prefabs in free visible grid cells of the main location and grows them from quarter scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameWorld : MonoBehaviour {
    public resourceReUsableObject[] listRandom;

    public struct TaskWorker {
        /// <summary>
        /// The properties below compare these values numerically: FreeWorker -1, NotAvailableQueue
        /// 1, MaxQueue 2, ToQueue 3.
        /// </summary>
        public enum info {
            FreeWorker=-1,
            NotAvailableQueue = 1,
            MaxQueue,
            ToQueue
        }
        public worldObject obj;
        public string action;
        public WorkerBehavior worker;
        public info message;

        public TaskWorker(worldObject _obj, string _action) {
            obj = _obj;
            action = _action;
            worker = null;
            message = info.FreeWorker;
        }

        public void Reset() {
            this.message = info.FreeWorker;
            this.worker = null;
            this.obj = null;
            this.action = string.Empty;
        }

        /// <summary>
        /// True for NotAvailableQueue and MaxQueue, when a job can neither start nor be queued. A
        /// default struct has message 0, which also reads as true here.
        /// </summary>
        public bool NoAction {
            get { return message > info.FreeWorker && message < info.ToQueue; }
        }

        /// <summary>
        /// True for FreeWorker and ToQueue.
        /// </summary>
        public bool AllowAction {
            get { return message <= info.FreeWorker || message > info.MaxQueue;  }
        }

        public bool FreeWorker {
            get { return message <= info.FreeWorker; }
        }
    }

	public int minRandom = 1;
	public int maxRandom = 3;
	public int minTimeGrow = 25;
	public int maxTimeGrow = 50;
	public float timeRandom = 10f;

    public static bool isGlobalMap = false;

    private static List<TaskWorker> delayedTasksWorkers = new List<TaskWorker>();

    public delegate void Changed();
    public static event Changed OnFinishedBuilding;

    // ---- STATICK METHODS ----
    public static List<WorkerBehavior> workers(_DataLocation.ListLocation location) {
        return gDataLocations.GetObjects<WorkerBehavior>((int)location).FindAll(x=>x.addWorker==true);
    }

    public static TaskWorker AvailableWorker(_DataLocation.ListLocation loc) {
        return FindAvailableWorker(loc,true);
    }

    public static TaskWorker FindAvailableWorker(_DataLocation.ListLocation loc,bool showMessage)
    {
        return ShowMessageAction(CalculateWorkers(loc),showMessage);
    }

    /// <summary>
    /// count[0] is all workers and count[1] the free ones. Any free worker leaves FreeWorker,
    /// because Reset replaces the default message 0. Otherwise the result is NotAvailableQueue if
    /// queueing is still locked, MaxQueue if the queue already holds as many tasks as there are
    /// workers, and ToQueue if not. Example: 3 busy workers with 2 queued gives ToQueue, and with 3
    /// queued gives MaxQueue.
    /// </summary>
    static TaskWorker ShowMessageAction(int[] count,bool showMessage) {
        TaskWorker task = new TaskWorker();
        task.Reset();
        if (count[1] < 1) {
            if (!pUnLock.IsUnLock("DelayedTasks", GameUnLock.typeUnLock.Actions)) {
                task.message = TaskWorker.info.NotAvailableQueue;
                if (showMessage)
                    BrameroSpeak.ShowMessage(LangXML.Label(88));
            }

            else    if (GetCountDelayedTasks() >= count[0]) {
                task.message = TaskWorker.info.MaxQueue;
                if (showMessage)
                    BrameroSpeak.ShowMessage(LangXML.Label(89));

            }
            else {
                task.message = TaskWorker.info.ToQueue;
                if (showMessage)
                    BrameroSpeak.ShowMessage(LangXML.Label(90));
            }
        } //count[1]

        return task;
    }

    /// <summary>
    /// Scans the list from the end and keeps the free worker with the smallest straight-line
    /// distance. With equal distances, the first one found, the highest index, wins. The worker is
    /// marked busy before ToProcess. With no free worker the task is queued with a sound, and the
    /// queue length is not checked here.
    /// </summary>
    public static void WorkerToProcess(worldObject wobj) {
        Vector3 newPos = wobj.currentTransform.position;
        List<WorkerBehavior> listWorkers = workers(wobj.location);
        int countWorkers = listWorkers.Count;


        float minDistance = float.MaxValue;
        WorkerBehavior freeWorker = null;
        WorkerBehavior tmpworker = null;
        while (countWorkers > 0) {
            tmpworker = listWorkers[--countWorkers];
            if (!tmpworker.isFree)
                continue;

            float distance = (newPos - tmpworker.Position).magnitude;
            if (distance < minDistance) {
                minDistance = distance;
                freeWorker = tmpworker;
            }

        } //countWorkers

        if (freeWorker != null) {
            freeWorker.isFree = false;
            freeWorker.ToProcess(wobj);
        } else {
           TaskWorker task = new TaskWorker(wobj, wobj.currentProcess.id);
            SoundManager.StartSound(27, false, SoundManager.SoundType.GameEvent);

            delayedTasksWorkers.Add(task);
        }
        
    }

    private static int[] CalculateWorkers(_DataLocation.ListLocation location) {
        int[] count = new int[2];
        List<WorkerBehavior> listWorkers = workers(location);
        int countWorkers = listWorkers.Count;
        WorkerBehavior tmpworker = null;

        while (countWorkers > 0) {
            tmpworker = listWorkers[--countWorkers];
            if (tmpworker.isFree) {
                count[1]++;
            }
            count[0]++;
        } //countWorkers

        return count;
    }

    // ---- END STATICK METHODS ----

    public static void RunDelayedTaskWorker() {
        if (GetCountDelayedTasks() > 0) {
            TaskWorker task = delayedTasksWorkers[0];
            delayedTasksWorkers.RemoveAt(0);
            WorkerToProcess(task.obj);
        }
    }

    public static int GetCountDelayedTasks() {
        return UpdateDelayedTasks();
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not skip entries. It drops tasks whose object is null,
    /// which includes destroyed Unity objects, and those matching removeWObj, then returns the
    /// remaining count.
    /// </summary>
    public static int UpdateDelayedTasks(worldObject removeWObj = null) {
        int delayedCount = delayedTasksWorkers.Count;
        if (delayedCount > 0) {
            int index = delayedCount;
            TaskWorker task;
            while (index > 0) {
                task = delayedTasksWorkers[--index];
                if (task.obj == null || (removeWObj != null && task.obj == removeWObj)) {
                    delayedTasksWorkers.RemoveAt(index);
                    delayedCount--;

                }
            } //index
        }
        return delayedCount;
    }

    void Start() {
        StartCoroutine(RandomGrowEnvironment());
    }

    /// <summary>
    /// The wait is random between half and all of timeRandom, divided by 1 plus the plant bonus and
    /// floored at 0.1 s. Example: 8 s with bonus 0.6 gives 5 s. The skill is fetched until found,
    /// then kept.
    /// </summary>
    IEnumerator RandomGrowEnvironment() {
        float startScale = .25f;
        pSkills.dataSkill dataPlantBonus = null;
        while (true) {
            yield return null;
            float delayTime = UnityEngine.Random.Range(timeRandom * 0.5f, timeRandom);
            if (dataPlantBonus == null) {
                dataPlantBonus = Player.GetSkill(pSkills.pID.PlantsBonus);

            }
            if (dataPlantBonus != null) {
                delayTime /= (1 + dataPlantBonus.value);
                if (delayTime < 0.1f)
                    delayTime = 0.1f;
            }



            yield return new WaitForSeconds(delayTime);
            // Spawning needs more than 5 s since the location loaded and the main location. This
            // is re-checked before each spawn, and a failed check ends the batch.
            if (Time.realtimeSinceStartup - Manager.timeLoadingLocation > 5 && Manager.currentLocation == _DataLocation.ListLocation.Main) {
                // The integer Random.Range excludes its maximum, so 1 and 3 yield one or two
                // objects.
                int rndCount = UnityEngine.Random.Range(minRandom, maxRandom);
                int left = debugCoverage.indexVisibleArea(Screen.width * 0.25f, Screen.height * 0.75f);// bottom left
                int right = debugCoverage.indexVisibleArea(Screen.width * 0.75f, Screen.height * 0.75f);// top right
                int bottom = debugCoverage.indexVisibleArea(Screen.width * 0.25f, Screen.height * 0.25f);// bottom left
                int gridWidth = debugCoverage.Width;

                // Turns the three sampled cell indexes into a rectangle. Example: gridWidth 100,
                // left 1520 (row 15), right 1575 moved to row 15, bottom 2520 (row 25). That gives
                // width 56 and height 11.
                int yCurrent = Mathf.FloorToInt(left / gridWidth);

                int offsetRight = right % gridWidth;
                right = gridWidth * yCurrent + offsetRight;

                int yBottom = Mathf.FloorToInt(bottom / gridWidth);

                int width = right - left + 1;
                int height = yBottom - yCurrent + 1;

                for (int i = 0; i < rndCount; i++) {
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.25f, 3f));
                    if (Time.realtimeSinceStartup - Manager.timeLoadingLocation > 5 && Manager.currentLocation == _DataLocation.ListLocation.Main) {
                        resourceReUsableObject prefab = listRandom[UnityEngine.Random.Range(0, listRandom.Length)];
                        // A negative index means no free spot of the prefab's size, so that spawn
                        // is skipped.
                        int startSetIndex = debugCoverage.GetFreePlace(left, width, height, prefab.placeSet.width, prefab.placeSet.height);
                        if (startSetIndex < 0) {
                            continue;

                        }
                        // The clone is created at a far-off point, given save data carrying the
                        // found cell index, registered for saving, then grown from quarter scale
                        // over a random time.
                        resourceReUsableObject clone = Creator.Instantiate<resourceReUsableObject>(prefab, new Vector3(-10000, 10000, 0));
                        clone.currentTransform.localScale = Vector3.one * startScale;
                        clone.DataSaving = new _DataWorldObjects.WorldObjectData(startSetIndex, (int)Manager.currentLocation);

                        gDataLocations.AddSavingObject(clone);

                        clone.Grow(startScale, (UnityEngine.Random.Range(minTimeGrow, maxTimeGrow)));
                        clone.tag = "World";
                    } else {
                        break;
                    }

                } //i

            } //Manager.currentLocation
        } //while true
    }


    /// <summary>
    /// Count of workers still to remove. removeWorker destroys only free main-location workers, and
    /// whatever count is left waits for a later call.
    /// </summary>
    public static int delayedRemoveWorkers = 0;

    public static void removeWorker() {
        List<WorkerBehavior> listWorkers = workers(_DataLocation.ListLocation.Main);
        WorkerBehavior worker = null;
        int countWorkers = listWorkers.Count;

        while (countWorkers > 0 && delayedRemoveWorkers > 0) {
            worker = listWorkers[--countWorkers];
            if (worker.isFree) {
                delayedRemoveWorkers--;
                Destroy(worker.gameObject);
            }
        }
    }

    /// <summary>
    /// Raises OnFinishedBuilding only when it has subscribers.
    /// </summary>
    public static void SetBuilding() {
        if (OnFinishedBuilding != null)
            OnFinishedBuilding();
    }
}
