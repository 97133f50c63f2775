/*
 * Runs a garden plot's plant-and-harvest cycle and defines the save and process data types used by
 * world objects. PlantSeed picks the seed, checks the player's resources, writes the seed's cost
 * and time into the "Planting" process and prepares it. PreStartProcess sets the seed count from
 * Level and plays the planting particles. StartProcess launches Grow, which spawns one plant per
 * grow point and animates it until the process time runs out. EndProcess marks the product ready,
 * and a later click calls Gathering, which pays each seed's bonus and removes the plants. The
 * _DataWorldObjects namespace holds location and object records that turn into separator-delimited
 * text, plus XML-serializable process definitions that ListProcesses looks up by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using pShop;

////////////////////////////////////////////////////////
///////-------One Plot----------//////////////////////
//////////////////////////////////////////////////////
public class Plot : Build
{
    /// <summary>
    /// Seed being grown: set by PlantSeed, or defaulted in PreStartProcess. Grow, Gathering and
    /// updateProcessID read it, and Gathering pays no bonus while it is null.
    /// </summary>
    ItemContent currentSeed;
    /// <summary>
    /// Backing field for the isReadyProduct override. It is true from the end of a "Planting"
    /// process until Gathering.
    /// </summary>
    bool _isReadyProduct;
    /// <summary>
    /// Set in PreStartProcess for "Planting" and cleared by EndProcess or CanceledProcess. While it
    /// is set, clicks only show a message and PlantSeed returns 0.
    /// </summary>
    bool isProcessPlanting = false;
    /// <summary>
    /// Handle to the running Grow coroutine, so EndProcess can stop it when the process was sped
    /// up.
    /// </summary>
    IEnumerator growing;
    /// <summary>
    /// One grow point per planted seed. Grow and Gathering index entries 0 to countPlantingSeeds-1,
    /// so it must hold up to four entries at the highest Level.
    /// </summary>
    [HideInInspector,SerializeField]
    Transform[]
        pointsGrow;
    /// <summary>
    /// An indexSeed of -1 means no seed has been chosen yet. countPlantingSeeds is recalculated
    /// from Level in PreStartProcess.
    /// </summary>
    int
        indexSeed = -1,
        countPlantingSeeds = 1;
    /// <summary>
    /// plants holds the models spawned by the last Grow, which Gathering destroys. prefabPlants
    /// caches one loaded prefab per seed IdObject, so IdObject must be below 5.
    /// </summary>
    GameObject[]
        plants = new GameObject[]{},
        prefabPlants = new GameObject[5];

    public Plot() { }

    /// <summary>
    /// Plot whose menu was opened most recently; it is also copied into Build.Selected.
    /// </summary>
    public static Plot selected = null;

    void Start()
    {
        isReadyProduct = false;
        ShowIconAward = false;
    }

    /// <summary>
    /// Handles a click in priority order: paused game, ready harvest, planting in progress, busy
    /// worker, and otherwise opening the plot menu. Every path returns false.
    /// </summary>
    public override bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
    {
        // A timeScale of 0 means the game is paused, and the click is ignored.
        if (Time.timeScale == 0) return false;

        // Copies the ready state into the base class before base.OnClickUp runs.
        isReadyProductParent = isReadyProduct;
        if (isReadyProduct)
        {
            base.OnClickUp(0, autoClick);
            // With getProductOnly the harvest runs through GetProductRoutine after a random delay
            // of 0 to 0.8 seconds instead of immediately.
            if (!getProductOnly) Gathering();
            else StartCoroutine(GetProductRoutine());
            return false;
        }

        // A collect-only click on a plot with nothing ready stops here, without opening any menu.
        if (getProductOnly) return false;

        if (isProcessPlanting)
        {
            BrameroSpeak.ShowMessage(LangXML.Label(80));
            return false;
        }

        // While a worker process is active, the click goes to the base class with id 0.
        if (isWorkerProcess)
        {
            base.OnClickUp(0, autoClick);
            return false;
        }

        selected = this;
        Build.Selected = selected;
        myWin.Panel(_WindowPanel.Window.MenuPlot, true);

        return false;
    }

    /// <summary>
    /// Waits a random 0 to 0.8 seconds, then harvests.
    /// </summary>
    IEnumerator GetProductRoutine()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.8f));
        Gathering();
    }

    public override void CanceledProcess()
    {
        // Clears the planting flag before the base cancel, so the plot can be clicked and planted
        // again.
        isProcessPlanting = false;
        base.CanceledProcess();
    }

    /// <summary>
    /// Set on the Process.preFinish
    /// </summary>
    public override void PreStartProcess()
    {
        switch (currentProcess.id)
        {
            case "Planting":
                //Сколько семян будет посажено.
                if (indexSeed < 0)
                {
                    // If no seed was chosen, the first "ShopSeeds" item is used, cast to
                    // pItemSeed.
                    indexSeed = 0;
                    currentSeed = (BaseShop.Get("ShopSeeds").container[indexSeed] as pItemSeed).content;
                }

                isProcessPlanting = true;
                // Level 0 gives 1 seed, Level 1 gives 2, and any other Level gives 4.
                countPlantingSeeds = (Level == 0 ? 1 : (Level == 1 ? 2 : 4));
                // Each seed owns a group of three particle systems. Offset 0 plays at planting,
                // offset 1 when growth finishes, and offset 2 at harvest. The inner loop plays
                // indices 0, 3, 6, 9, and the outer loop repeats that pass countPlantingSeeds
                // times. With 4 seeds, useParticles needs 12 entries, because Gathering reaches
                // index 11.
                for (int i = 0; i < countPlantingSeeds; i++)
                {
                    int particleIndex = 0;
                    for (int k = 0; k < countPlantingSeeds; k++)
                    {
                        useParticles[particleIndex].Play(true);
                        particleIndex += 3;
                    }
                }
                break;
        }

        // The base runs only after the seed and count are set, since updateProcessID and Grow
        // depend on them.
        base.PreStartProcess();
    }

    public override void StartProcess()
    {
        switch (currentProcess.id)
        {
            case "Planting":
                    // Grow receives ProcentProcess before it is reset to 0 below. Only the
                    // animated seeds use it, to start their Grow clip part-way through.
                    StartCoroutine(growing = Grow(ProcentProcess));
                break;
            default:

                break;
        }

        base.StartProcess();

        ProcentProcess = 0f;

    }

    public override void EndProcess(WorkerBehavior worker, bool isFishing = false, bool needAward = true)
    {

        switch (currentProcess.id)
        {
            case "Planting":
                // On a speed-up, Grow is stopped, so its final scale or texture stage and the
                // offset-1 particles are skipped.
                if (currentProcess.wasSpeedUp) StopCoroutine(growing);
                isProcessPlanting = false;

                // The product becomes ready and the award icon shows, so the next click harvests.
                isReadyProduct = true;
                ShowIconAward = true;
                break;
        }
        // The base always gets isFishing false and the default needAward, whatever was passed in.
        base.EndProcess(worker, false);

    }

    protected override bool isReadyProduct
    {
        get { return _isReadyProduct; }
        set
        {
            _isReadyProduct = value;
        }
    }

    /// <summary>
    /// Does nothing unless a product is ready. Otherwise it resets the ready state first, so a
    /// second call cannot award twice.
    /// </summary>
    public void Gathering()
    {
        if (isReadyProduct )
        {
            isReadyProduct = false;
            ShowIconAward = false;

            // Index 2, 5, 8, ... selects the third particle of each seed's group.
            int particleIndex = 2;
            for (int i = 0; i < countPlantingSeeds; i++)
            {
                // Each grow point awards the seed's bonus at its position; null points are
                // skipped.
                if (pointsGrow[i] != null && currentSeed != null) myAwards.BonusWorld(currentSeed.bonus, pointsGrow[i].position);
                // plants may be shorter than the seed count, for example the empty initial array
                // when Grow never ran, so the index is checked first.
                if (plants.Length > i && plants[i] != null) Destroy(plants[i]);

                useParticles[particleIndex].Play(true);
                particleIndex += 3;
            }

            if (currentSeed != null)
            {
                SoundManager.StartSound(27, false);
                // Advances the quest condition "GatheringPlant_" plus IdObject by the number of
                // seeds.
                mQuest.UpdateConditions("GatheringPlant_" + currentSeed.IdObject, countPlantingSeeds);
            }

            mCursor.SetCursor = typeAction.Main;
        }
    }

    /// <summary>
    /// Returns 0 when planting is already under way, 2 when the player lacks the seed's resources,
    /// and -1 otherwise, including when PreparingProcess fails. The seed and index are stored
    /// before the resource check, so a refused attempt still changes the chosen seed.
    /// </summary>
    public int PlantSeed(ItemContent _seed, int _indexSeed)
    {
        if (isProcessPlanting) return 0;

        currentSeed = _seed;
        indexSeed = _indexSeed;

        if (!Player.isEnough(_seed.resourcesRequired)) return 2;

        // Copies the seed's cost into the "Planting" process. The process time is replaced only
        // when the seed time is above 0.
        listProcesses.UpdateData("Planting", currentSeed.resourcesRequired, currentSeed.time);
        if (PreparingProcess("Planting")) mQuest.UpdateConditions("PlantSeed_" + currentSeed.IdObject, countPlantingSeeds);

        return -1;

    }

    /// <summary>
    /// While planting, appends the seed IdObject to the process tag; for example, seed 3 turns tag
    /// "X" into "X3".
    /// </summary>
    public override void updateProcessID()
    {
        base.updateProcessID();
        if (isProcessPlanting && currentProcess != null && currentSeed != null) currentProcess.tag += currentSeed.IdObject;
    }

    /// <summary>
    /// Loads the prefab for the seed: id 0 is Lemon, id 2 is Grape, and any other id is the generic
    /// plant. It places one copy under each grow point. Lemon and Grape play a "Grow" clip
    /// stretched over the seed time. Other seeds scale their points from 0.7 to 1.55 and step
    /// through texture stages.
    /// </summary>
    IEnumerator Grow(float startProgress)
    {

        float timeGrow = currentSeed.time;
        // Local copies keep this run's values fixed if PlantSeed later changes currentSeed.
        int countSeeds = countPlantingSeeds, seedId = currentSeed.IdObject;

        if (!prefabPlants[seedId])
        {//Загружаем соответствующую посадку.
            switch (seedId)
            {
                case 0:
                    prefabPlants[seedId] = Resources.Load<GameObject>("Prefabs/Parts/Lemon");
                    break;
                case 2:
                    prefabPlants[seedId] = Resources.Load<GameObject>("Prefabs/Parts/Grape");
                    break;
                default:
                    prefabPlants[seedId] = Resources.Load<GameObject>("Prefabs/Parts/PlantPlot");
                    break;
            }
        }

        // The prefab's own rotation and position are reused as the local pose under each grow
        // point.
        Quaternion rot = prefabPlants[seedId].transform.rotation;
        Vector3 pos = prefabPlants[seedId].transform.position;

        Vector3 startScale = new Vector3(0.7f, 0.7f, 0.7f);
        Vector3 endScale = new Vector3(1.55f, 1.55f, 1.55f);

        int etap = 1;
        // Vertical texture offset chosen per seed: seed 1 gives 0.5 and seed 3 gives 1.0.
        float offsetY = (seedId + 1) * 0.25f;

        Animation[] anim = new Animation[countSeeds];
        plants = new GameObject[countSeeds];
        for (int i = 0; i < countSeeds; i++)
        {
            // Resets the point's scale before parenting, so the plant's local scale is not skewed
            // by a previous growth.
            pointsGrow[i].localScale = Vector3.one;
            Transform seed = Creator.InstantiateGet<Transform>(prefabPlants[seedId], pointsGrow[i].position);
            seed.parent = pointsGrow[i];
            seed.localPosition = pos;
            seed.localRotation = rot;
            seed.localScale = prefabPlants[seedId].transform.localScale;
            plants[i] = seed.gameObject;

            switch (seedId)
            {
                case 0:
                case 2:
                    anim[i] = seed.GetComponent<Animation>();
                    // Clip speed is length divided by growth time, so the clip spans the whole
                    // process. For example, a 2-second clip with a 20-second seed time gets speed
                    // 0.1. A startProgress of 0.5 starts the clip at 1 second.
                    anim[i]["Grow"].speed = anim[i]["Grow"].length / timeGrow;
                    anim[i]["Grow"].time = anim[i]["Grow"].length * startProgress;
                    break;
                default:
                    // Stores the plant renderer in the base class's useRenderers at the seed's
                    // index. The first stage shows horizontal offset 0.25.
                    useRenderers[i] = seed.FindChild("Plant").GetComponent<Renderer>();
                    useRenderers[i].material.mainTextureOffset = new Vector2(etap * 0.25f, offsetY);
                    pointsGrow[i].localScale = startScale;
                    break;
            }
        }

        switch (seedId)
        {
            case 0:
            case 2:
                for(int i = 0; i < countSeeds; i++) anim[i].Play("Grow");
                // Waits the full seed time whatever startProgress was, then switches both seed
                // kinds to the "idle_grape" clip.
                yield return new WaitForSeconds(timeGrow);
                for (int i = 0; i < countSeeds; i++) if (anim[i] != null) anim[i].Play("idle_grape", PlayMode.StopAll);
                break;
            default:
                // t goes from 0 to 1 over timeGrow seconds, and all grow points share the lerped
                // scale.
                float t = 0;
                float rate = 1 / timeGrow;
                Vector3 buf = startScale;
                bool[] stageDone = new bool[4];

                while (t < 1)
                {
                    yield return null;
                    t += rate * Time.deltaTime;

                    buf = Vector3.Lerp(startScale, endScale, t);
                    for (int i = 0; i < countSeeds; i++)
                    {
                        pointsGrow[i].localScale = buf;
                    }

                    // The stage advances once per quarter. Past t 0.25, etap 2 sets offset 0.5;
                    // past 0.5, 0.75; past 0.75, 1.0. The etap < 4 check caps the stage.
                    if (t > 0.25f * etap && !stageDone[etap - 1] && etap < 4)
                    {
                        stageDone[etap - 1] = true;
                        etap++;

                        for (int i = 0; i < countSeeds; i++)
                            useRenderers[i].material.mainTextureOffset = new Vector2(etap * 0.25f, offsetY);
                    }
                }
                break;
        }

        // Plays each group's offset-1 particle once growth has finished.
        int particleIndex = 1;
        for (int i = 0; i < countSeeds; i++)
        {
            useParticles[particleIndex].Play(true);
            particleIndex += 3;
        }
    }
}
////////////////////////////////////////////////////////
///////--------Нужные сохранения-------/////////////////
//////////////////////////////////////////////////////
namespace _DataWorldObjects
{
    /// <summary>Структура хранения информации об локации и объектах на ней.</summary>
    public struct DataLocation
    {
        /*Структура для хранения данных о положении объекта на сцене, о его состояниях.*/

        public int id;
        /// <summary>
        /// Rows of object records. Both constructors deep-copy them through TempCopyData.
        /// </summary>
        public WorldObjectData[][] data;

        public DataLocation(int _indexLocation, WorldObjectData[][] _data)
        {
            id = _indexLocation;
            // A struct constructor must assign every field before calling an instance method, so
            // data is set to null before TempCopyData runs.
            data = null;
            data = TempCopyData(_data);
        }

        public DataLocation(DataLocation location)
        {
            id = location.id;
            data = null;
            data = TempCopyData(location.data);
        }

        /// <summary>Задана ли информации по локации.</summary>
        public bool isContent
        {
            // True for any non-null data, even when it has no rows.
            get { return (data != null); }
        }

        WorldObjectData[][] TempCopyData(WorldObjectData[][] _data)
        {
            if (_data == null) return null;
            // On a jagged array, GetLength(0) equals Length. Every row must be non-null, and each
            // record is copied through WorldObjectData's copy constructor.
            int count = _data.GetLength(0);
            WorldObjectData[][] buf = new WorldObjectData[count][];
            for (int i = 0; i < count; i++)
            {
                int c = _data[i].Length;
                buf[i] = new WorldObjectData[c];
                for (int j = 0; j < c; j++) buf[i][j] = new WorldObjectData(_data[i][j]);
            }
            return buf;
        }

        //строка для записи в файл.
        public string SaveData
        {
            get
            {
                // Format: '?' and id, a newline, then each row's records each followed by ','.
                // Each row ends with a newline. For id 3 with rows {A,B} and {C}, the result is
                // "?3\nA,B,\nC,\n".
                char r = '?', spl = ',';
                string buf = r.ToString() + id + "\n";
                if (data != null)
                {
                    for (int i = 0, count = data.GetLength(0); i < count; i++)
                    {
                        for (int j = 0, jc = data[i].Length; j < jc; j++) buf += data[i][j].SaveData + spl;
                        buf += '\n';
                    }
                }
                return buf;
            }
        }

        public override string ToString()
        {
            return
            (" Index Location: " + id +
            " Save data: " + SaveData);
        }
    }

    /// <summary>Структура сохранения какого то объекта на локации.</summary>
    [Serializable]
    public struct WorldObjectData
    {
        /*Структура для хранения данных о конкретном объектаз на сцене*/
        const char spl = '/'; //разделение в писых данных.
        /// <summary>
        /// '/' ends each number in a row, and '&lt;' starts each row.
        /// </summary>
        const char spl2 = '<'; //разделение между списками.

        public int indexLocation; //на какой игровой локации данный объект.
        public int index;
        public int[][] data;
        public bool isProcess, isAddData; //процесс и дополнительные данные.

        public WorldObjectData(int _index, int _indexLocation)
        {
            // A struct constructor has to assign every field.
            data = null;
            indexLocation = _indexLocation;
            index = _index;
            isProcess = isAddData = false;
        }

        /// <summary>
        /// Uses location 0.
        /// </summary>
        public WorldObjectData(int _index) : this(_index, 0) { }

        public WorldObjectData(WorldObjectData clone)
        {
            index = clone.index; isProcess = clone.isProcess; isAddData = clone.isAddData; indexLocation = clone.indexLocation;
            // Deep copy: a null data stays null, and each row gets its own array.
            int l1 = (clone.data != null ? clone.data.GetLength(0) : 0); data = (clone.data != null ? new int[l1][] : null);
            for (int i = 0; i < l1; i++)
            {
                int l2 = clone.data[i].Length; data[i] = new int[l2];
                clone.data[i].CopyTo(data[i], 0);
            }
        }

        public WorldObjectData(int _index, int[][] _data, bool _isProcess, bool _isAddData)
        {
            // Keeps the passed array itself, not a copy, and sets the location to 0.
            data = _data;
            index = _index;
            isProcess = _isProcess;
            isAddData = _isAddData;
            indexLocation = 0;
        }

        string GetLine(string add, int index)
        {
            int[] arr = data[index];
            // Appends every number of the row followed by '/', writing negative values as empty.
            // For example, {5,-1,2} gives "5//2/".
            for (int i = 0; i < arr.Length; i++) add += ((arr[i] > -1 ? arr[i].ToString() : string.Empty) + spl);
            return add;
        }

        //строка для записи в файл.
        public string SaveData
        {
            get
            {
                // Without flags, only the index is written. Otherwise it writes '<' and row 0 for
                // a process, then '<' and row 1 for additional data. Index 7 with process {0,40,1}
                // and additional {3} gives "7<0/40/1/<3/"; additional data only gives "7<<3/".
                // Additional data always lives in row 1.
                bool plus = isProcess || isAddData;
                if (!plus) return index.ToString();

                string add = (plus ? spl2.ToString() : string.Empty);
                if (isProcess) add = GetLine(add, 0);
                if (isAddData) { add += spl2; add = GetLine(add, 1); }
                return index + add;
            }
        }

        /// <summary>
        /// Row 0 is returned only when isProcess is set, and row 1 only when isAddData is set;
        /// otherwise null.
        /// </summary>
        public int[] dataProcess { get { return isProcess ? data[0] : null; } }

        public int[] dataAdd { get { return isAddData ? data[1] : null; } }

        public override string ToString()
        {
            return
            (" Index Cell: " + index) +
            (" Is Process: " + isProcess) +
            (" Is Additional Data: " + isAddData);
        }
        string LogData
        {
            get
            {
                string str = string.Empty;
                // Reports "empty" for zero rows, and otherwise prints one line per row.
                if (data.Length < 1) return "empty";

                for (int i = 0; i < data.GetLength(0); i++)
                {
                    string minilog = string.Empty;
                    for (int j = 0; j < data[i].Length; j++) minilog = minilog + data[i][j] + " ";
                    str = str + minilog + "\n";
                }

                return str;
            }
        }

    }

    /// <summary>Cтруктура хранения информации об объектах на локации.</summary>
    [Serializable]
    public class ObjectsLocation
    {
        /*Класс для хранения данных об объектах которые расположены на локации.*/
        public int id;
        /// <summary>
        /// Object indexes of one row; count is 0 when they are null.
        /// </summary>
        public int[] indexes;

        public ObjectsLocation() { }

        //Количество объектов
        public int count { get { return (indexes != null ? indexes.Length : 0); } }
    }

    /// <summary>Структура для хранения информации об внутриигровых объектах на уровне.</summary>
    [Serializable]
    public class AdditionalObjectsLocation
    {
        /*Класс для хранения данных об объектах которые расположены на локации.*/
        public Vector3 position;
        public string name = string.Empty;

        public AdditionalObjectsLocation()
        {
        }
    }

    /// <summary>Cтруктура хранения информации об объектах на локации.</summary>
    [Serializable]
    public class GameLocation
    {
        /*Класс для хранения данных об игровой локации.*/
        public string Id = "Location";
        /// <summary>
        /// constant and update drive the clean, save and focus properties below.
        /// </summary>
        public bool constant, update;
        public _DataLocation.TypeLocation Type;
        public Vector3 startPositionCamera = Vector3.zero;
        public ObjectsLocation[] objects;
        public WorldObjectData[][] listObjects;
        public AdditionalObjectsLocation[] addobjects;
        public BoundsAspect mainAspect;

        //конструктор
        public GameLocation(GameLocation clone)
        {
            Id = clone.Id;
            constant = clone.constant; update = clone.update; Type = clone.Type;
            // Array.Clone is shallow: the outer array is new, but the rows are shared with the
            // source.
            listObjects = (clone.listObjects != null ? (WorldObjectData[][])clone.listObjects.Clone() : null);

            // Requires non-null objects in the source. The ObjectsLocation instances themselves
            // are shared, not copied.
            objects = new ObjectsLocation[clone.objects.Length];
            clone.objects.CopyTo(objects, 0);

            startPositionCamera = clone.startPositionCamera;

            addobjects = (clone.addobjects != null ? new AdditionalObjectsLocation[clone.addobjects.Length] : null);
            if (addobjects != null) clone.addobjects.CopyTo(addobjects, 0);

            // Uses BoundsAspect's copy constructor.
            mainAspect = new BoundsAspect(clone.mainAspect);
        }

        public GameLocation() { }


        /// <summary>
        /// Builds one ObjectsLocation per data row, with id set to the row index, then drops rows
        /// with no indexes. Surviving ids keep their original numbers: with rows {1,2}, {}, {4},
        /// the ids are 0 and 2.
        /// </summary>
        public GameLocation(int[][] data, GameObject[] find)
        {
            //Выставляем объекты.
            int count = (data == null ? 0 : data.Length);
            objects = new ObjectsLocation[count];
            for (int i = 0; i < count; i++)
            {
                objects[i] = new ObjectsLocation();
                objects[i].id = i;
                objects[i].indexes = data[i];
            }

            List<ObjectsLocation> list = new List<ObjectsLocation>();
            foreach (var o in objects) if (o.count > 0) list.Add(o);

            objects = list.ToArray();

            //Выставляем внутриигровые объекты.
            addobjects = null;
            // Records each found object's name and world position; with no find array, addobjects
            // stays null.
            if (find != null)
            {
                AdditionalObjectsLocation[] arr = new AdditionalObjectsLocation[find.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i] = new AdditionalObjectsLocation();
                    arr[i].name = find[i].name;
                    arr[i].position = find[i].transform.position;
                }
                addobjects = arr;
            }
        }

        /// <summary>
        /// clean means neither flag is set, save means either is set, and focus is true for
        /// anything not constant.
        /// </summary>
        public bool clean { get { return (!update && !constant); } }
        public bool save { get { return (constant || update); } }
        public bool focus { get { return (!constant); } }

        public int count { get { return (listObjects != null ? listObjects.GetLength(0) : 0); } }
    }

    /// <summary>Cтруктура хранения игрового процесса.</summary>
    [System.Xml.Serialization.XmlRoot("Data_World_Objects")]
    public class ListData
    {
        /// <summary>
        /// Serialized as repeated elements under the root "Data_World_Objects".
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public DataWorldObject[] data;

        public ListData() { }
    }

    /// <summary>Cтруктура хранения игрового процесса.</summary>
    public class DataWorldObject
    {
        [System.Xml.Serialization.XmlElement]
        public ListProcesses data;

        /// <summary>
        /// Written as an attribute; it defaults to an empty string.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string assetPath = string.Empty;

        public DataWorldObject(ListProcesses _data, string _assetPath)
        {
            data = _data;
            assetPath = _assetPath;
        }

        public DataWorldObject() { }
    }

    /// <summary>Cтруктура хранения игрового процесса.</summary>
    [Serializable]
    public class ListProcesses
    {
        [System.Xml.Serialization.XmlElement]
        public ProcessData[] data;

        public ListProcesses() { }

        /// <summary>
        /// Cache for Self: -2 means not yet searched, -1 means there is no entry without a worker,
        /// and 0 or more is the found index.
        /// </summary>
        int indexSelfProcess = -2; //-1 - not process self

        public ProcessData Self
        {
            get
            {
                // The first call scans from the last entry toward the first, stamping each entry's
                // index. It caches and returns the first entry found whose worker is false. Later
                // calls use the cache.
                if (indexSelfProcess > -1) return data[indexSelfProcess];
                if (indexSelfProcess == -1) return null;

                indexSelfProcess = -1;
                ProcessData temp = null;

                int c = (data != null ? data.Length : 0);
                while (c > 0)
                {
                    temp = data[--c];
                    temp.index = c;

                    if (!temp.worker)
                    {
                        indexSelfProcess = c;
                        return temp;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Stamps the entry's position into its index before returning it.
        /// </summary>
        public ProcessData Get(int index)
        {
            data[index].index = index;
            return data[index];
        }

        public ProcessData Get()
        {
            return Get(string.Empty);
        }

        /// <summary>
        /// Matches entries whose id equals str, or with empty str, entries whose worker is true. It
        /// returns the first unfinished match, otherwise the last match. With no match it logs and
        /// falls back to data[0], and for empty data it returns null. For example, A finished, A
        /// open, A open returns the second A. If all are finished, it returns the last one.
        /// </summary>
        public ProcessData Get(string str)
        {
            int count = data.Length;
            if (count < 1) return null;

            ProcessData p = null;
            ProcessData[] matching = new ProcessData[count];
            int countMatching = 0;

            ProcessData[] unfinished = new ProcessData[count];
            int countUnfinished = 0;

            for (int i = 0; i < count; i++)
            {
                p = data[i];
                // The entry is skipped when str is given and the id differs, or when str is empty
                // and the entry has no worker.
                if (!(string.IsNullOrEmpty(str) || p.id.Equals(str)) || (string.IsNullOrEmpty(str) && !p.worker)) continue;

                //Initiate
                p.index = i;
                matching[countMatching++] = p;

                //Last data is not end
                if(!p.finish) unfinished[countUnfinished++] = p;
            }

            if (countUnfinished > 0) p = unfinished[0];
            else if (countMatching > 0) p = matching[countMatching - 1];
            else p = null;

            if (p == null)
            {
                Debug.Log("Don't find object process: " + str);
                p = data[0];
                p.index = 0;
            }

            unfinished = null;
            matching = null;

            return p;
        }

        /// <summary>
        /// Copies each cost item into the process found by Get. A time of 0 or less keeps the
        /// current time. An unknown action therefore updates data[0].
        /// </summary>
        public void UpdateData(string action, cResource[] cost, float time)
        {
            var pr = Get(action);

            int count = cost.Length;
            pr.cost = new cResource[count];
            while (count > 0) { count--; pr.cost[count] = new cResource(cost[count]); }

            if (time > 0) pr.time = time;
        }
    }

    /// <summary>Cтруктура хранения информации отдельных процессов.</summary>
    [Serializable]
    public class ProcessData
    {
        [System.Xml.Serialization.XmlAttribute]
        public string
            id;
        /// <summary>
        /// resume, index, valueProgress and wasSpeedUp are ignored by both the XML serializer and
        /// Unity serialization, so they are runtime-only.
        /// </summary>
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        public bool resume;
        [System.Xml.Serialization.XmlAttribute]
        public bool finish;
        [System.Xml.Serialization.XmlAttribute]
        public string tag = string.Empty;
        [System.Xml.Serialization.XmlAttribute]
        public float time = 20f;
        [System.Xml.Serialization.XmlAttribute]
        public bool worker = true;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        public int index = 0;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        public float valueProgress = 0;
        [System.Xml.Serialization.XmlAttribute]
        public animations animation = animations.Action;
        [System.Xml.Serialization.XmlElement]
        public Vector3 rotate = Vector3.zero;
        [System.Xml.Serialization.XmlAttribute]
        public bool allowSpeedUp = false;
        [System.NonSerialized, System.Xml.Serialization.XmlIgnore]
        public bool wasSpeedUp = false;
        [System.Xml.Serialization.XmlElement]
        public cResource[]
            costSpeedUp;
        [System.Xml.Serialization.XmlElement]
        public cResource[]
            cost;
        [System.Xml.Serialization.XmlElement]
        public cResource[]
            bonus;
        [System.Xml.Serialization.XmlAttribute]
        public bool getSelfBonus = true;

        public ProcessData() { }

        //Для сохранения данных.
        public int[] dataSave
        {
            // Saves { index, progress percent or -1 when there is no progress yet, speed-up 0 or 1
            // }. For example, valueProgress 0.456 gives 45.
            get
            {
                /*
                  0 - index
                  1 - valuePercent
                  2 - wasSpeedUp 0/1
                */

                int[]
                data =
                {
                    index, (valueProgress > 0 ? Mathf.RoundToInt(progressPercent) : -1), (wasSpeedUp ? 1 : 0)
                };
                return data;
            }
        }

        /// <summary>
        /// Remaining seconds: time 20 at progress 0.25 leaves 15.
        /// </summary>
        public float balanceTime { get { return (1 - valueProgress) * time; } }

        /// <summary>
        /// Rounds down to whole percent.
        /// </summary>
        public float progressPercent { get { return Mathf.FloorToInt(100 * valueProgress); } }

        /// <summary>
        /// Returns fresh copies, or null when empty, so callers cannot change the stored cost.
        /// </summary>
        public cResource[] Cost
        {
            get
            {
                int count = (cost != null ? cost.Length : 0);
                if (count < 1) return null;
                cResource[] arr = new cResource[count];
                for (int i = 0; i < count; i++) arr[i] = new cResource(cost[i]);
                return arr;
            }
        }

        public cResource[] Bonus
        {
            get
            {
                int count = (bonus != null ? bonus.Length : 0);
                if (count < 1) return null;
                cResource[] arr = new cResource[count];
                for (int i = 0; i < count; i++) arr[i] = new cResource(bonus[i]);
                return arr;
            }
        }

        public bool hasCost { get { return (cost != null && cost.Length > 0); } }

        /// <summary>
        /// A bonus counts only when getSelfBonus is also true.
        /// </summary>
        public bool hasBonus { get { return (getSelfBonus && bonus != null && bonus.Length > 0); } }

        /// <summary>
        /// Lets callers write !process as a null test.
        /// </summary>
        public static bool operator !(ProcessData pr) { return (pr == null); }
    }

}
