/*
 * Starts the game and switches between locations. Start runs LoadGame, which loads skills,
 * artefacts, the story line, the player and trade, and only then sets isLoading. Load tears down
 * the current location's object containers and restores what the previous location type changed.
 * It then records the new location and branches on its type to load data, set panels, camera and
 * music, and add starting units. The static fields typeCurrentLocation and currentLocation carry
 * the current location from one Load call to the next, and the next Load reads them.
 */
using UnityEngine;
using GameStoryLine;
using _DataLocation;
using pArtefacts;

/// <summary>
/// Загрузчик игры, также работает с локациями
/// </summary>
public class Manager : MonoBehaviour {

    public static Manager Instance { get; private set; }

    //Событие когда произошла загрузка чего либо
    public delegate void MessageToAll();

    public static StoryLine storyLine;
    public GameObject mapInfo;
    public static float timeLoadingLocation = 0;

    void Awake() {
        Instance = this;
        QualitySettings.SetQualityLevel(1);
        QualitySettings.maximumLODLevel = 300;        
    }

    void Start() {
        LoadGame();
    }

    //Загрузка игры
    public static void LoadGame() {
        ExDebug.Log(ExDebug.Color.lavender, "Загрузка игры");

        pDataSkills.Loading(false);
        pDataArtefacts.Loading(false);
        pStoryLine.Loading();
        Player.Initiate(false);
        ManagerTrade.Initiate();
        isLoading = true;
    }


    //должна сохранить данные о локации (в том числе и состояние)
    public static TypeLocation typeCurrentLocation = TypeLocation.None;
    public static ListLocation currentLocation = ListLocation.None;

    /// <summary>
    /// Looks up the location type by the location's enum name, so each ListLocation passed here
    /// needs a TypeLocation member with the same name. Otherwise Enum.Parse throws.
    /// </summary>
    public static void Load(ListLocation location) {
        TypeLocation type = (TypeLocation)System.Enum.Parse(typeof(TypeLocation), location.ToString());
        Load(type, location);
    }

    public static void Load(TypeLocation typeLocation, ListLocation location) {
        // No location change happens while time is stopped.
        if (Time.timeScale == 0) return;

        if (Build.Selected != null) {
            myInput.ClickBtnCancel = true;
            Build.Selected = null;
        }

        //Если игрок убежал с локации 4 тотемов
        if (typeCurrentLocation == TypeLocation.Battle_Totem4)
        {
            int[] totemCounts = gDataLocations.CountObjects(new string[] { "Totem4" });
            mWinLostBattle.CountTotem4 = totemCounts[0];
        }

        if (location == ListLocation.Main && !mMainMenu.Activate)
            Camera.main.orthographicSize = 90;
        else
            Camera.main.orthographicSize = 85;

        Instance.mapInfo.SetActive(location == ListLocation.Map);

        // Containers 0 and 1 survive every switch; every container from index 2 up is destroyed
        // before the new location loads.
        for (int i = 2; i < gDataLocations.ContainerWorldObjects.Length; i++) {
            if (gDataLocations.ContainerWorldObjects[i] != null)
                Destroy(gDataLocations.ContainerWorldObjects[i].gameObject);
        }


        // A battle request does not name a battle scene; one is drawn from the allowed list below.
        if (typeLocation == TypeLocation.Battle) {
            int lastEtap = BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.LastEtap, 0, true);
            // Values are read per profile by prefixing the save key with Player.ProfileName.
            if (lastEtap == 18) UIPanelHintsInfo.Show(5);
            
            int frostBoltCount = BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Skill + pSkills.pID.FrostBolt, 0, true);
            // A profile with no saved FrostBolt gets the skill before its battle.
            if (frostBoltCount < 1)
                Player.AddSkill(pSkills.pID.FrostBolt);

            myWin.Panel(_WindowPanel.Window.Army, false);
            myWin.Panel(_WindowPanel.Window.AttackEnemy, false);
            int[] battleLocations = { 2, 9, 10, 11, 12, 14, 15, 16, 19 };

                int randomResult = battleLocations[Random.Range(0, battleLocations.Length)];

                // A debug choice of -1 means none. A choice outside the allowed list is ignored
                // with an error, and the random pick is kept.
                if (BrameroDebug.Instance.BattleLocation != -1) {
                    if (ArrayTools.amContains(battleLocations, BrameroDebug.Instance.BattleLocation))
                        randomResult = BrameroDebug.Instance.BattleLocation;
                    else
                        Debug.LogError ( "Локация " + BrameroDebug.Instance.BattleLocation + " запрещена для загрузки. Гружу локацию " + randomResult);
                }

                // Music follows the drawn scene: 2, 9 and 10 play 43; 11, 12 and 14 play 46; 15
                // and 16 play 44; 19 plays 47.
                if (randomResult < 11) SoundManager.StartSound(43, true, SoundManager.SoundType.GameEventHold);
                else if (randomResult < 15) SoundManager.StartSound(46, true, SoundManager.SoundType.GameEventHold);
                else if (randomResult < 19) SoundManager.StartSound(44, true, SoundManager.SoundType.GameEventHold);
                else SoundManager.StartSound(47, true, SoundManager.SoundType.GameEventHold);


                // From here the drawn battle scene replaces the requested location, so
                // indexLocation and currentLocation use the real scene.
                location = (_DataLocation.ListLocation)randomResult;
        }
        
        timeLoadingLocation = Time.realtimeSinceStartup;     
        // Input is blocked for half a second after the switch.
        myInput.blockedTimeInputs = 0.5f;
        int indexLocation = (int)location;
        worldCamera.Reset();        
        mCursor.SetCursor = typeAction.Main;
        currentLocation = location;

        if (typeCurrentLocation == TypeLocation.Map  && mapUnit.Instance != null) {
            if(mapUnit.Instance.isAttacked)
            mapUnit.Instance.BreakAttacked();
        }

        // Undoes the battle setup from the Battle case (perspective camera, hidden main GUI,
        // stopped camera) when leaving a battle.
        if (typeCurrentLocation == TypeLocation.Battle) {

            Camera.main.orthographic = true;
            Camera.main.orthographicSize = 85;
            Camera.main.transform.localEulerAngles = new Vector3(45, 0, 0);

            myWin.ShowMainGUI = true;
            mGUIBattle.ActivateInterface = false;
            mQuest.ShowListIcons = true;

            worldBattle.isPlay = false;
            worldCamera.stopped = false;
            mStory.Up = 0;
        }

        // Every previous-location check must come before this assignment; after it,
        // typeCurrentLocation already names the new location.
        typeCurrentLocation = typeLocation;

        switch (typeLocation) {

            case TypeLocation.FirstRun:
                // A first run is stored as the Main type, so later Loads treat it as leaving Main.
                typeCurrentLocation = TypeLocation.Main;
                GameWorld.isGlobalMap = false;
                myWin.Panel(_WindowPanel.Window.ActiveArmy, false);

                gDataLocations.Load((int)ListLocation.Main);
                gDataLocations.Load((int)ListLocation.Map, false);

                // The FirstRun flag is per profile and set to 1 before the units are added.
                // Starting workers, shaman and map unit are therefore added only once.
                if (BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.FirstRun, 0, true) == 0) {
                    BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.FirstRun, 1, true);

                    gDataLocations.AddUnit(ListLocation.Main, "Worker", new int[] {6428, 6435 });
                    gDataLocations.AddUnit(ListLocation.Main, "Shaman", new int[] { 6427 });
                    Debug.LogError("mapUnit");
                    gDataLocations.AddUnit(ListLocation.Map, "mapUnit", new int[]{607});
                }
                
                SoundManager.StartSound(9, true, SoundManager.SoundType.GameEventHold);
                // Both Main and Map were loaded above, so the player's data is updated from both.
                Player.UpdateGameLocation(gDataLocations.GetDataLocation((int)ListLocation.Main));
                Player.UpdateGameLocation(gDataLocations.GetDataLocation((int)ListLocation.Map));
                break;

            case TypeLocation.Main:
                myWin.ShowPanelResources = true;
                gDataLocations.Load((int)ListLocation.Main);
                GameWorld.isGlobalMap = false;
                GameWorld.RunDelayedTaskWorker();
                SoundManager.StartSound(9, true, SoundManager.SoundType.GameEventHold);
                myWin.Panel(_WindowPanel.Window.ActiveArmy, false);
                break;

            case TypeLocation.Map:
                //Подсказка о путешествии на карте
                if (BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.FirstMapLoad.ToString(), 0, true) == 0) {
                    BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.FirstMapLoad.ToString(), 1, true);
                    pHelp.ToShow(34, 1);
                }
                mArmy.LoadArmy();

                myWin.ShowPanelResources = true;
                myWin.Panel(_WindowPanel.Window.ActiveArmy, true);
                gDataLocations.Load((int)ListLocation.Map);
                GameWorld.isGlobalMap = true;
                // Raises the quest condition "LoadingMap".
                mQuest.UpdateConditions("Loading" + typeLocation, 1);
                SoundManager.StopAllSounds();
                SoundManager.StartSound(40, true, SoundManager.SoundType.GameEventHold);
                break;

            case TypeLocation.Additional:
                myWin.ShowPanelResources = true; myWin.Panel(_WindowPanel.Window.ActiveArmy, true);
                gDataLocations.Load((int)location);
                // Two random workers always go to the cave entry, whichever Additional location
                // was loaded.
                gDataLocations.AddRandomUnit(ListLocation.Additional_CaveEntry, "Worker", 2);
                GameWorld.isGlobalMap = false;
                break;

            case TypeLocation.Battle:
                debugCoverage.UpdateCoverages(true);
                worldCamera.stopped = true;
                myWin.ShowPanelResources = false;
                myWin.ShowMainGUI = false;
                mQuest.ShowListIcons = false;
                myWin.Panel(_WindowPanel.Window.ActiveArmy, false);
                mGUIBattle.ActivateInterface = true;
                // The battle gets the drawn scene index before that scene's data loads and the
                // battle object is created.
                worldBattle.IndexLocation = indexLocation;
                gDataLocations.Load((int)location);
                Creator.InstantiateGet<worldBattle>(Resources.Load("Prefabs/Battle/battleTest", typeof(GameObject)),
                    "Battle");
                GameWorld.isGlobalMap = false;

                //Для лучшего просмотра локации
                Camera.main.orthographic = false;
                // A narrow perspective view replaces the orthographic camera for battles. The
                // block for leaving a battle restores it.
                Camera.main.fieldOfView = 9;
                Camera.main.transform.localEulerAngles = new Vector3(35, 0, 0);

                break;
        }
        

        myWin.UpdateMainButtons();

        // Raises a per-scene quest condition, for example "LoadLocation_9" for scene 9.
        mQuest.UpdateConditions("LoadLocation" + "_" + indexLocation, 1);

        // Outside battles, every active main GUI panel is sent "Update" so it redraws for the new
        // location.
        if (typeCurrentLocation != TypeLocation.Battle) {
            for (int i = 0; i < myWin.Instance.PanelMainGUI.Length; i++)
                if (myWin.Instance.PanelMainGUI[i].gameObject.activeSelf)
                    myWin.Instance.PanelMainGUI[i].SendMessage("Update");
        }

        WindowedAspects.UpdateWindowedAspect(null);
    }     
    

    public static bool isLoading = false;
    /// <summary>
    /// True only when both this loader and the window system report loading.
    /// </summary>
    public static bool isGameLoading {
        get { return isLoading && myWin.isLoading; }
    }
}
