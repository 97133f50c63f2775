/*
 * Runs the game's whole window layer as a single scene object whose Awake stores it in the static
 * Instance, which every static member below reads, so no static call may come before that Awake.
 * Every open or close goes through Panel: it plays a sound, refreshes the window's content, and
 * looks the window up in the list array by the Window value's integer index. Only one window typed
 * Main may be shown at a time; later requests wait in a queue that CloseWindow drains one entry
 * per close. Tooltip windows open only after a 0.6 second Invoke delay. It also positions and
 * sizes the main panel buttons for the current location type, and it updates resource labels, the
 * experience bar and level-up effects whenever the player's resources change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using myNGUIClasses;
using UnityEngine;
using _WindowPanel;
using Object = UnityEngine.Object;
/// <summary>
/// Global script of interface
/// Controls all windows in UI
/// </summary>
public class myWin : MonoBehaviour
{
    // structure of initialize windows 
    [Serializable]
    public class StartInitWindow
    {
        /// <summary>
        /// InitWindows calls a setup method on most of these references in a fixed order, so each
        /// reference it touches must be assigned in the Inspector.
        /// </summary>
        public mTooltipDefault _mTooltipWorldDefault;
        public mTooltipTrader _mTooltipTrader;
        public mProcess _mProcess;
        public mHelpPromt_notUsed _mHelp;
        public SellSlider _mSellSlider;
        public BaseShop _mShop;
        public BaseShop _mSeed;
        public mLevelNew _mLevelNew;
        public mStory _mStory;
        public mInventory _mInventory;
        public mQuest _mQuest;
        public mArmy _mArmy;
        public mWinLostBattle _mWinLostBattle;
        public mDetachmentEnemies _mmDetachmentEnemies;
        public mGUIBattle _mGUIBattle;
        public mPlayerInfo _mPlayerInfo;
        public UIWindowComics windowComics;
        public PauseMenu _pauseMenu;
        public UIPanelHintsInfo _hintsInfo;
    }
    // default header windows
    [SerializeField]
    private myWindowsGUI[] list;
    

    /// <summary>
    /// UpdateMainButtons sets this background's width to about 66.67 per visible button and turns
    /// its collider on when at least one button shows.
    /// </summary>
    [SerializeField]
    private UISprite backgroundMainPanelButtons;
    // instance for prevention many instances 
    public static myWin Instance;
    /// <summary>
    /// GetButtonTransfrom searches these battle buttons last, after the main panel and window
    /// buttons.
    /// </summary>
    [SerializeField]
    private mGUIBattle guiBattle;
    /// <summary>
    /// Turned on by ShowMainGUI in both directions, and by ShowPanelResources only when the panel
    /// is shown.
    /// </summary>
    public UIAnchor menuBtnAnchor;
    [SerializeField]
    private gButton[] buttonsMainPanel = new gButton[5];
    [SerializeField]
    private gButton[] buttonsWindows = new gButton[1];
    public GameObject[] useObjectsGUI;
    public StartInitWindow listStartingWindows;
    [SerializeField]
    private UILabel txtQuestion;
    public GameObject[] buttonsBottomPanel;
    [SerializeField]
    private UILabel[] labelsGameResource;
    [SerializeField]
    private UISprite currentExpNextLevel;
    [SerializeField]
    private UILabel[] labels;
    [SerializeField]
    private UISprite[] sprites;
    [SerializeField]
    private UILabel[] useTooltipLabels;
    [SerializeField]
    private Transform[] panelMainGUI = new Transform[3];
    [SerializeField]
    private ParticleSystem[] effects;
    [SerializeField]
    private UISprite[] resourcesIcon = new UISprite[6];
    // currnet window tooltip
    public static Window currentTooltipWindow = Window.None;
    // last opened window
    public static Window lastWindow = Window.None;
    // list of buuton available to player
    public static List<gButton> listAvailableButtons = new List<gButton>();
    /// <summary>
    /// list IDs main panel GUI buttons
    /// </summary>
    private static readonly string[] listMainPanelGUIButtons = new[]
    {
        "Shop", "Awards", "Inventary", "Army", "Map", "MainLocation"
    };

    /// <summary>
    /// Awake replaces this with an array the same length as buttonsMainPanel. UpdateMainButtons
    /// gives the first sorted button the last slot, the second button the slot before it, and so
    /// on.
    /// </summary>
    private static Vector3[] positionButtonMainPanel = new Vector3[5];
    /// <summary>
    /// This objects is disabled when open the window
    /// </summary>
    public static Window[] hidePanels =
    {
        Window.Story,
        Window.Inventary,
        Window.Shop,
        Window.Army
    };
    /// <summary>
    /// array of windows with the main window (main window: icon menu, tooltip...)
    /// </summary>
    public static Window[] mainPanels =
    {
        Window.StoryMain,
        Window.MenuBuild,
        Window.MenuPlot,
        Window.Inventary,
        Window.Shop,
        Window.ShopSeeds,
        Window.GetLevel,
        Window.Options,
        Window.Awards,
        Window.DataPlayer,
        Window.Army,
        Window.Quest,
        Window.FinishQuest,
        Window.BattleFinish,
        Window.AttackEnemy
    };
    public static Window[] subPanels =
    {
        Window.Debug,
        Window.Sell,
        Window.Story,
        Window.TooltipWorldObject,
        Window.ActiveArmy,
        Window.ActiveArmy
    };
    /// <summary>
    /// This non-generic Queue holds boxed Window values. Contains compares them by value, so a
    /// window waiting in the queue is never added a second time.
    /// </summary>
    private static Queue defferedWindows = new Queue();
    /// <summary>
    /// check show main window (main window: icon menu, tooltip...)
    /// </summary>
    public static bool isShowMainWindow;
    public static bool isLoading;

    /// <summary>
    /// Holds the id passed to QuestionOpen so that code handling the Question window can read it
    /// later.
    /// </summary>
    public static string idQuestionWin = string.Empty;

    /// <summary>
    /// One tween slot per resource icon index. The tween is passed back into mTweenColorScale.Play
    /// on the next blink, so an icon index above 9 has no slot.
    /// </summary>
    private static mTweenColorScale[] cachedTweens = new mTweenColorScale[10];
    /// <summary>
    /// Sets where TooltipInventory appears. Panel adds an offset of (-2,-2,0) before converting to
    /// GUI space, while ShowTooltip type 2 uses the value directly as a local position with z
    /// forced to -200.
    /// </summary>
    public static Vector3 savePositionObject = Vector3.zero;

    // Max percent of screen opening the radial menu
    // Макс. процент расположения радиального меню относительно экрана
    private static float maxRatioRadialMenu = 0.75f;

    /// <summary>
    /// delay run tooltip (for optimize run event MouseOver)
    /// </summary>
    void DelayRunTooltip()
    {
        // Called by name through Invoke 0.6 seconds after Panel schedules it. If Panel or
        // HideTooltips set currentTooltipWindow back to None in the meantime, the call does
        // nothing.
        if (currentTooltipWindow != Window.None)
        {
            // An mTooltip on the window root gets its Update called before the window becomes
            // visible, so its content is current when it appears.
            if (Instance.list[(int)currentTooltipWindow].parent.GetComponent<mTooltip>() != null)
            {
                Instance.list[(int)currentTooltipWindow].parent.GetComponent<mTooltip>().Update();
            }
            // запуск окна по таймеру с задержкой входа на кнопку
            // manual on the clock with a delay of admission to the button
            Instance.list[(int)currentTooltipWindow].Active = true;
            // Cleared so the same tooltip is not shown again until Panel schedules it anew.
            currentTooltipWindow = Window.None;
        }
    }

    /// <summary>
    /// Changed state window helper to mMainMenu
    /// </summary>
    /// <param name="idPanel"></param>
    /// <param name="state"></param>
    public static void ChangedStateWindow(string idPanel, bool state)
    {
        // Enum.Parse throws for an id that is not a Window name. The empty catch then ignores the
        // request, and it also swallows any exception thrown inside Panel.
        try
        {
            var parseWindow = (Window)Enum.Parse(typeof(Window), idPanel);
            Panel(parseWindow, state);
        }
        catch { }
    }

    /// <summary>
    /// Shorthand that always opens the window.
    /// </summary>
    public static void Panel(Window id)
    {
        Panel(id, true);
    }

    public static void Panel(Window id, bool show)
    {
        // While the game is paused with timeScale 0, every request except Options is dropped, for
        // opening and closing alike, and nothing is queued.
        if (Time.timeScale == 0 && id != Window.Options) return;

        string nameWindow = id.ToString();
        // Chooses the sound by the window's enum name. Quest has its own sound, the listed tooltip
        // and battle windows stay silent, MenuBuild plays a sound only on open, and every other
        // window plays sound 16 on both open and close.
        switch (nameWindow)
        {
            case "Quest":
                SoundManager.StartSound(31, false, SoundManager.SoundType.GameEvent);
                break;
            case "TooltipGetResource":
            case "TooltipWorldObject":
            case "Story":
            case "ActiveArmy":
            case "TooltipMapScroll":
            case "TooltipAttackedEnemy":
            case "TooltipArtefact":
            case "TooltipLabel":
            case "TooltipDefault":
            case "TooltipQuestProgress":
            case "TooltipSkillPlayer":
            case "BattleBookHeroSkills":
            case "BattleHeroInfo":
            case "BattleWarriorInfo":
            case "StoryMain":
                break;
            case "MenuBuild":
                if (show) { SoundManager.StartSound(16, false, SoundManager.SoundType.GameEvent); }
                break;
            default:
                SoundManager.StartSound(16, false, SoundManager.SoundType.GameEvent);
                break;
        }

        // Set before the main-window check, so lastWindow also names a request that ends up
        // deferred.
        lastWindow = id;

        // The list must be ordered like the Window enum, because the enum value is used directly
        // as the array index.
        myWindowsGUI win = Instance.list[(int)id];
        bool isMainWindow = win.type == typeWindow.Main;

        // Any tooltip still waiting for its delay is cancelled on every call, so it cannot pop up
        // over the window being opened or closed.
        if (currentTooltipWindow != Window.None)
        {
            currentTooltipWindow = Window.None;
            Instance.CancelInvoke("DelayRunTooltip");
        }
        if (show)
        {
            // Opening any window first deactivates every tooltip window.
            HideTooltips();
            if (isMainWindow)
            {
                // While another Main window is shown, this request joins the deferred queue at
                // most once and the method returns before any content refresh or activation; its
                // sound has already played.
                if (isShowMainWindow)
                {
                    // Блокирования основного окна меню.
                    // Если включены окна - то остальные не могут открыться
                    if (!defferedWindows.Contains(id))
                    {
                        defferedWindows.Enqueue(id);
                    }
                    return;
                }
                // Marks the main slot as taken, puts the world camera into GUI mode and switches
                // the cursor. CloseWindow undoes the first two when this window closes.
                isShowMainWindow = true;
                worldCamera.isGUIWindow = true;
                mCursor.SetCursor = typeAction.Main;
            }
            // Per-window preparation that runs before the window is activated below.
            switch (id)
            {
                case Window.BattleBookHeroSkills:
                    SoundManager.StartSound(58, false, SoundManager.SoundType.GameEvent);
                    break;
                case Window.Options:
                    mMainMenu.Panel(id.ToString(), show);
                    break;
                case Window.FinishQuest:
                    GetEffect(3).Play();
                    break;
                case Window.AttackEnemy:
                    mDetachmentEnemies.UpdateContent();
                    break;
                case Window.Inventary:
                    mInventory.UpdateContent();
                    break;
                case Window.Shop:
                    BaseShop.Get("Shop").UpdateContent();
                    break;
                case Window.ShopSeeds:
                    BaseShop.Get("ShopSeeds").UpdateContent();
                    break;
                case Window.PlayerInfo:
                    mPlayerInfo.OpenedWindow(Player.ProfileName, Player.Level, Player.Exp, Player.ExpNextLevel, 1, Player.skills.Count, "Новичек");
                    break;
                case Window.GetLevel:
                    mLevelNew.UpdateData();
                    break;
                case Window.Story:
                    // The story window gets an Up value of 100 during a battle and 0 otherwise.
                    mStory.Up = worldBattle.isPlay ? 100 : 0;
                    break;
                case Window.Army:
                    UIPanelHintsInfo.Show(UIPanelHintsInfo.TypeHint.Fraction);
                    mArmy.UpdateContent();
                    // This nested Panel call runs the full open path for ActiveArmy, including its
                    // sound and the tooltip hiding, before the army is loaded.
                    Panel(Window.ActiveArmy, true);
                    mArmy.LoadArmy();
                    break;
                case Window.TooltipInventory:
                    // Converts the saved world point, shifted by (-2,-2,0), from the MainCamera
                    // view into the MainGUICamera view, then positions the window there with
                    // clamping to the screen.
                    Vector3 setPos = gCamera.PointWSToSW("MainGUICamera", "MainCamera", savePositionObject + new Vector3(-2, -2, 0));
                    Instance.setPosWindow((int)id, setPos, true);
                    break;

                case Window.MenuPlot:
                    // The plot menu shows the SowSeed button, while OpenmenuBuild hides it for the
                    // plain MenuBuild window.
                    GetButton("SowSeed").Show = true;
                    OpenmenuBuild(id);
                    break;

                case Window.MenuBuild:
                    OpenmenuBuild(id);
                    break;
            }
        }
        // Windows flagged as tooltips are not shown at once; they are remembered and activated by
        // DelayRunTooltip after 0.6 seconds. Closing a tooltip goes to the else branch and
        // deactivates it immediately.
        if (show && Instance.list[(int)id].tooltip)
        {
            currentTooltipWindow = Instance.list[(int)id].window;
            Instance.Invoke("DelayRunTooltip", 0.6f);
        }
        else
        {
            Instance.list[(int)id].Active = show;
        }

        // Reports a help event named from the enum value, for example "Window_ShopOpen" or
        // "Window_ShopClose".
        pHelp.RegisterEvent("Window_" + id + (show ? "Open" : "Close"));
        if (!show)
        {
            // Cleanup runs after the window has been deactivated, and its last step may open a
            // deferred window.
            CloseWindow(id, isMainWindow);
        }
    }
    /// <summary>
    /// open radial menu build
    /// </summary>
    /// <param name="id"></param>
    static void OpenmenuBuild(Window id)
    {
        // Places the radial menu under the selected building, offset by (-2,-12.5,0) in world
        // space, and clamps it to the middle of the screen.
        Vector3 setPos = gCamera.PointWSToSW("MainGUICamera", "MainCamera", Build.Selected.transform.position + new Vector3(-2, -12.5f, 0));
        Instance.setPosWindow((int)id, setPos, true);
        bool canUpgrade = pUnLock.IsUnLock("UpgradeBuild", GameUnLock.typeUnLock.GUIButton);
        int lvl = Build.Selected.Level;
        // The upgrade is offered only below level 2: level 0 or 1 shows the cost, and level 2
        // shows "Max".
        bool show = lvl < 2;

        // totem not up
        if (Build.Selected.prefabName == "Totem1" ||
            Build.Selected.prefabName == "Totem2" ||
            Build.Selected.prefabName == "Totem3" ||
            Build.Selected.prefabName == "Totem4")
        {
            // Buildings whose prefabName is Totem1 to Totem4 never offer an upgrade.
            show = false;
        }
        // Names the next upgrade step: a building at level 1 looks up the process "Upgrade2".
        lvl += 1;

        //sell
        Instance.labels[3].text = GetCostSell(Build.Selected.name).ToString();
        // The sell icon's sprite name is the name of the resource type in the building's sell
        // cost.
        Instance.sprites[0].spriteName = Build.Selected.dataProgress.costSell.type.ToString();

        canUpgrade = true;
        // up
        if (canUpgrade)
        {
            cResource resUp;
            // Reads the first cost of the next upgrade process. If the process or its cost is
            // missing and the lookup throws, a Money cost of -10 is used instead.
            try
            {
                resUp = Build.Selected.listProcesses.Get("Upgrade" + lvl).cost[0];
            }
            catch
            {
                resUp = new cResource(EntitiesDataPlayer.pResources.Money, -10);
            }
            // Abs turns a stored cost such as -10 into the displayed 10.
            int cost = Mathf.Abs(resUp.count);
            Instance.labels[4].text = show ? cost.ToString() : "Max";
            // The cost turns red when the player holds less of that resource than the cost.
            Instance.labels[4].color = (cost > Player.Get(resUp.type)) ? Color.red : Color.white;

            if (show)
            {
                Instance.sprites[1].enabled = true;
                Instance.sprites[1].spriteName = resUp.type.ToString();
                Instance.labels[4].enabled = true;
            }
            else
            {
                // At max level, or for totems, the upgrade icon and cost label are hidden.
                Instance.sprites[1].enabled = false;
                Instance.labels[4].enabled = false;
            }
        }
        else
        {
            Instance.sprites[1].enabled = false;
            Instance.labels[4].enabled = false;
        }

        // show button up
        GetButton("UpgradeBuild").Show = show;

        // common
        if (id == Window.MenuBuild)
        {
            // The build menu hides SowSeed, which only the plot menu shows.
            GetButton("SowSeed").Show = false;
        }
    }

    /// <summary>
    /// Returns a fixed sell price looked up by exact structure name; OpenmenuBuild passes the
    /// selected building's name. Any other name returns 0 and logs an error.
    /// </summary>
    public static int GetCostSell(string nameStructure)
    {
        int cost = 0;

        switch (nameStructure)
        {
            case "Barrack":
                cost = 100;
                break;
            case "Barrack2":
                cost = 500;
                break;
            case "Elders_tent":
                cost = 1600;
                break;
            case "Gold_mine":
                cost = 450;
                break;
            case "Hunters":
                cost = 120;
                break;
            case "Hut":
                cost = 60;
                break;
            case "Ore_mine":
                cost = 200;
                break;
            case "Plot":
                cost = 75;
                break;
            case "Totem1":
                cost = 300;
                break;
            case "Totem2":
                cost = 1000;
                break;
            case "Totem3":
                cost = 800;
                break;
            case "Totem4":
                cost = 4000;
                break;
            default:
                cost = 0;
                Debug.LogError("Неизвестная постройка " + nameStructure);
                break;
        }

        return cost;
    }
    /// <summary>
    /// panel Closer
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isMainWindow"></param>
    private static void CloseWindow(Window id, bool isMainWindow)
    {
        // Frees the main-window slot so the next queued Main window can open.
        if (isMainWindow)
        {
            isShowMainWindow = false;
            worldCamera.isGUIWindow = false;
        }
        switch (id)
        {
            case Window.BattleWarriorInfo:
                // Battle actions are unblocked 0.3 seconds later through BlockActionFalse, not
                // immediately, and the warrior info collider is updated with false.
                Instance.StartCoroutine(Instance.BlockActionFalse());
                BrameroColliderInfoWarrior.UpdateCollider(false);
                break;
            case Window.Options:
                break;
            case Window.BattleFinish:
            case Window.BattleBookHeroSkills:
                if (id == Window.BattleBookHeroSkills)
                {
                    SoundManager.StartSound(58, false, SoundManager.SoundType.GameEvent);
                }
                Instance.StartCoroutine(Instance.BlockActionFalse());
                break;
            case Window.BattleHeroInfo:
                // Each of these nested close calls also runs CloseWindow, including its
                // deferred-queue step at the end.
                Panel(Window.TooltipSkillPlayer, false);
                Panel(Window.TooltipDefault, false);
                Panel(Window.TooltipAttackedEnemy, false);
                worldBattle.isBlockActions = false;
                break;
            case Window.Story:
                break;
            case Window.AttackEnemy:
                break;
            case Window.MenuBuild:
            case Window.MenuPlot:
                Panel(Window.ActiveArmy, false);
                break;
            case Window.ShopSeeds:
                // Clears the selected plot before the seed shop closes its window.
                Plot.selected = null;
                BaseShop.Get("ShopSeeds").CloseWindow();
                break;
            case Window.Shop:
                BaseShop.Get("Shop").CloseWindow();
                break;
            case Window.Army:
                // ActiveArmy is closed with the Army window only on the main location.
                if (Manager.currentLocation == _DataLocation.ListLocation.Main)
                {
                    Panel(Window.ActiveArmy, false);
                }
                break;
            case Window.Process:
                // Clears the process id when the Process window closes.
                mProcess.id = string.Empty;
                break;
            case Window.FinishQuest:
                BrameroPlayerPrefs prefs = BrameroPlayerPrefs.Instance;
                // When the last finished story stage is 36 and this profile's saved flag is still
                // 0, the flag is set to 1 and the finish comics is shown, so it appears only once
                // per profile.
                if (pStoryLine.LastFinishEtap == 36 && prefs.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.ShowFifishComics, 0) == 0)
                {
                    prefs.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.ShowFifishComics, 1);
                    UIController.Instance.ShowFinishComics();
                }
                break;
        }
        // Every close, of a Main window or any other, opens the oldest deferred window. If a Main
        // window is still shown, that request goes back to the end of the queue.
        if (defferedWindows.Count > 0)
        {
            Panel((Window)defferedWindows.Dequeue(), true);
        }
    }
    /// <summary>
    /// Started on Instance so the short delay runs through Unity's coroutine scheduler.
    /// </summary>
    IEnumerator BlockActionFalse()
    {
        yield return new WaitForSeconds(0.3f);
        worldBattle.isBlockActions = false;
    }
    /// <summary>
    /// panel hidden tooltips
    /// </summary>
    private static void HideTooltips()
    {
        // Clearing the pending id stops an already scheduled DelayRunTooltip from showing
        // anything.
        currentTooltipWindow = Window.None; // delay panel
        // Walks the list backward and deactivates every entry flagged as a tooltip.
        int index = Instance.list.Length;
        while (index > 0)
        {
            if (Instance.list[--index].tooltip)
                Instance.list[index].Active = false;
        }
    }
    /// <summary>
    /// Remove buttons from a list
    /// </summary>
    /// <param name="list">list buttons</param>
    /// <param name="id">ID deletion buttons</param>
    private static void RemoveButtons(ref List<gButton> list, params string[] id)
    {
        // Walks the list from the end so that RemoveAt never shifts an element that has not been
        // checked yet. Each button matching any id is removed, and the search stops once as many
        // buttons as ids have been removed. Example: with [Shop, Map, Army] and ids (Map, Shop),
        // Army stays, Map is removed, and Shop is removed, which returns at a count of 2.
        int indexCurrent = list.Count;
        int countRemove = id.Length;
        int count = 0;
        while (indexCurrent > 0)
        {
            gButton currentButton = list[--indexCurrent];
            int indexRemove = countRemove;
            while (indexRemove > 0)
            {
                if (id[--indexRemove] == currentButton.id)
                {
                    list.RemoveAt(indexCurrent);
                    if (++count == countRemove)
                        return;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// update main buttons
    /// </summary>
    public static void UpdateMainButtons()
    {
        // Works on a copy so that listAvailableButtons keeps every unlocked button whatever the
        // location.
        List<gButton> listToDraw = new List<gButton>(listAvailableButtons);
        // The current location type decides which buttons to hide. In a battle all of them are
        // hidden.
        switch (Manager.typeCurrentLocation)
        {
            case _DataLocation.TypeLocation.FirstRun:
            case _DataLocation.TypeLocation.Main:
                RemoveButtons(ref listToDraw, "MainLocation");
                break;
            case _DataLocation.TypeLocation.Map:
                RemoveButtons(ref listToDraw, "Map", "Shop");
                break;
            case _DataLocation.TypeLocation.Additional:
                RemoveButtons(ref listToDraw, "Shop");
                break;
            case _DataLocation.TypeLocation.Battle:
                listToDraw.Clear();
                break;
        }
        // Hides all main panel buttons first; only those in listToDraw are shown again below. An
        // empty list returns here and leaves the background's width and collider unchanged.
        Instance.MainPanelButtons = false; // hidden buttons
        int count = listToDraw.Count;
        if (count < 1)
        {
            return;
        }
        // sort
        listToDraw.Sort(delegate(gButton x, gButton y)
        {
            int xOrder = 0;
            switch (x.id)
            {
                case "Shop":
                    xOrder = 6;
                    break;
                case "Awards":
                    xOrder = 5;
                    break;
                case "Inventary":
                    xOrder = 4;
                    break;
                case "Army":
                    xOrder = 3;
                    break;
                case "Map":
                    xOrder = 2;
                    break;
                case "MainLocation":
                    xOrder = 1;
                    break;
            }

            int yOrder = 0;
            switch (y.id)
            {
                case "Shop":
                    yOrder = 6;
                    break;
                case "Awards":
                    yOrder = 5;
                    break;
                case "Inventary":
                    yOrder = 4;
                    break;
                case "Army":
                    yOrder = 3;
                    break;
                case "Map":
                    yOrder = 2;
                    break;
                case "MainLocation":
                    yOrder = 1;
                    break;
            }
            return xOrder - yOrder;
        });

        // position and active
        int indexList = 0;
        foreach (var gButton in listToDraw)
        {
            indexList++;
            // Slots are filled from the last one backward, so listToDraw must not hold more
            // buttons than there are slots.
            gButton.collider.transform.localPosition = positionButtonMainPanel[positionButtonMainPanel.Length - indexList];
            gButton.Show = true;
        }
        count = listToDraw.Count;
        // Example: 3 buttons give CeilToInt(3 × 66.67) = CeilToInt(200.01) = 201.
        Instance.backgroundMainPanelButtons.width = count > 0 ? Mathf.CeilToInt(count * 66.67f) : 10;
        Instance.backgroundMainPanelButtons.GetComponent<Collider>().enabled = count > 0;
    }

    public static void UnLockGuiButton(string idButton)
    {
        gButton button = GetButton(idButton);
        if (button != null)
        {
            // Checks whether the id is one of the main panel ids. Such a button is added to the
            // available list only once and the panel is laid out again; any other button, or one
            // already available, is simply shown.
            int indexButton = listMainPanelGUIButtons.Length;
            bool allowedInMain = false;
            while (indexButton > 0)
            {
                if (listMainPanelGUIButtons[--indexButton].Equals(idButton))
                {
                    allowedInMain = true;
                    break;
                }
            }
            if (allowedInMain && !listAvailableButtons.Contains(button))
            {
                listAvailableButtons.Add(button);
                UpdateMainButtons();
            }
            else
            {
                button.Show = true;
            }
        }
        else
        {
            // No button in the main panel or window arrays has this id.
            Debug.LogError("Problem with adding gui button: " + idButton);
        }
    }

    public bool MainPanelButtons
    {
        set
        {
            // Applies the value to every main panel button.
            int index = buttonsMainPanel.Length;
            while (index > 0)
            {
                buttonsMainPanel[--index].Show = value;
            }
        }
    }
    /// <summary>
    /// get transform from panel
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static Transform GetTransformPanel(Window id)
    {
        return Instance.list[(int)id].parent.transform;
    }

    public static UILabel GetLabel(int index)
    {
        return Instance.labels[index];
    }

    public static gButton GetButton(string idButton)
    {
        // Linear search of the main panel buttons and then the window buttons. The first id match
        // wins, and null means no match.
        int countButtons = Instance.buttonsMainPanel.Length;
        for (int indexButton = 0; indexButton < Instance.buttonsMainPanel.Length; indexButton++)
        {
            if (idButton.Equals(Instance.buttonsMainPanel[indexButton].id))
            {
                return Instance.buttonsMainPanel[indexButton];
            }
        }
        countButtons = Instance.buttonsWindows.Length;
        for (int indexButton = 0; indexButton < countButtons; indexButton++)
        {
            if (idButton.Equals(Instance.buttonsWindows[indexButton].id))
            {
                return Instance.buttonsWindows[indexButton];
            }
        }
        return null;
    }
    /// <summary>
    /// get button transform
    /// </summary>
    /// <param name="idButton">id button</param>
    /// <returns></returns>
    public static Transform GetButtonTransfrom(string idButton)
    {
        // These three ids belong to items of the army window, so their transforms come from mArmy
        // instead of the button arrays.
        switch (idButton)
        {
            case "RandomActiveItem":
            case "RandomReserveItem":
            case "SplitWarriors":
                return mArmy.GetTransformItem(idButton);
        }
        int countButtons = Instance.buttonsMainPanel.Length;
        for (int indexButton = 0; indexButton < Instance.buttonsMainPanel.Length; indexButton++)
        {
            if (idButton.Equals(Instance.buttonsMainPanel[indexButton].id))
            {
                return Instance.buttonsMainPanel[indexButton].collider.transform;
            }
        }
        countButtons = Instance.buttonsWindows.Length;
        for (int indexButton = 0; indexButton < countButtons; indexButton++)
        {
            if (idButton.Equals(Instance.buttonsWindows[indexButton].id))
            {
                return Instance.buttonsWindows[indexButton].collider.transform;
            }
        }
        countButtons = Instance.guiBattle.buttons.Length;
        for (int indexButton = 0; indexButton < countButtons; indexButton++)
        {
            if (idButton.Equals(Instance.guiBattle.buttons[indexButton].id))
            {
                return Instance.guiBattle.buttons[indexButton].collider.transform;
            }
        }
        return null;
    }
    /// <summary>
    /// verification main window
    /// </summary>
    /// <param name="window"></param>
    /// <returns></returns>
    public static bool isMain(Window window)
    {
        // Linear membership test against mainPanels.
        for (int index = 0; index < mainPanels.Length; index++)
        {
            if (mainPanels[index] == window)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// is open or close window
    /// </summary>
    /// <param name="window"></param>
    /// <returns></returns>
    public static bool isOpened(Window window)
    {
        // Reads the Active state of the window's list entry.
        return Instance.list[(int)window].Active;
    }
    /// <summary>
    /// panel main gui
    /// </summary>
    public Transform[] PanelMainGUI
    {
        get
        {
            return this.panelMainGUI;
        }
    }
    /// <summary>
    /// show or hide resources panel
    /// </summary>
    public static bool ShowPanelResources
    {
        set
        {
            // Shows the resources panel at local zero or hides it off-screen at local x 3000.
            Instance.panelMainGUI[2].localPosition = value ? Vector3.zero : new Vector3(3000, 0, 0);
            if (value)
            {
                Instance.menuBtnAnchor.enabled = true;
            }
        }
    }
    /// <summary>
    /// show or hide mainUI panel
    /// </summary>
    public static bool ShowMainGUI
    {
        set
        {
            // Moves panels 0 and 2 together, and the anchor is enabled whether showing or hiding.
            Instance.panelMainGUI[0].localPosition = value ? Vector3.zero : new Vector3(3000, 0, 0);
            Instance.panelMainGUI[2].localPosition = value ? Vector3.zero : new Vector3(3000, 0, 0);
            Instance.menuBtnAnchor.enabled = true;
        }
    }
    private void Awake()
    {
        // Assigned first, because InitWindows and everything after it reach the windows through
        // Instance.
        Instance = this;

        // Localization is loaded before the windows are set up, so their setup can use it.
        LangXML.LoadLocalizeXML(true, false);
        // initialize windows
        InitWindows();
        // change window state to main window;
        mMainMenu.OnChangedStateWindow += ChangedStateWindow;

        // load resources from main profile
        Player.ResetResource();

        // Records each main panel button's starting local position as a layout slot. A button
        // without an icon leaves its slot at the zero vector.
        int indexButton = 0;
        positionButtonMainPanel = new Vector3[buttonsMainPanel.Length];
        foreach (gButton button in buttonsMainPanel)
        {
            if (button.icon != null)
            {
                positionButtonMainPanel[indexButton] = button.collider.transform.localPosition;
            }
            indexButton++;
        }
        // Event change resource
        Player.OnChangedDetailResources += OnChangedResources;

        // Set once Awake has finished its setup.
        isLoading = true;
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// initialize all windws
    /// </summary>
    public void InitWindows()
    {
        
        // Runs each window's setup in this order. Several of them receive their own reference as
        // the argument.
        listStartingWindows._mTooltipTrader .StartInitiate(listStartingWindows._mTooltipTrader );
        listStartingWindows._mProcess.StartInit();      
        listStartingWindows._mSellSlider.StartUpdate(listStartingWindows._mSellSlider);
        listStartingWindows._mShop.StartInitiate(listStartingWindows._mShop);
        listStartingWindows._mSeed.StartInitiate(listStartingWindows._mSeed);
        listStartingWindows._mLevelNew.StartInit();
        listStartingWindows._mStory .StartInit();
        listStartingWindows._mQuest.StartInit();
        listStartingWindows._mInventory.StartInit();
        listStartingWindows._mArmy.StartInit();
        listStartingWindows._mWinLostBattle.StartInit();
        listStartingWindows._mmDetachmentEnemies.StartInit();
        listStartingWindows._mGUIBattle.StartInit();
        listStartingWindows._mPlayerInfo.StartInit(listStartingWindows._mPlayerInfo);
        listStartingWindows._pauseMenu.StartInit();        
        listStartingWindows._hintsInfo.StartInit();
    }

    /// <summary>
    /// reset to default resource and exp
    /// </summary>
    public static void ResetPanelResurces()
    {
        // Every resource label whose index is below Exp shows "0", the Exp label, which displays
        // the level, shows "1", and the experience bar is emptied.
        for (int index = 0; index < (int)EntitiesDataPlayer.pResources.Exp; index++)
        {
            LabelText(index, "0");
        }
        LabelText((int)EntitiesDataPlayer.pResources.Exp, "1");
        SliderProgressExp(0);
    }

    /// <summary>
    /// update ui resources
    /// </summary>
    /// <param name="type">resource type</param>
    /// <param name="newcount">new count resource</param>
    /// <param name="addcount">added or retracted count</param>
    private void OnChangedResources(EntitiesDataPlayer.pResources type, int newcount, int addcount)
    {
        // Subscribed in Awake to Player.OnChangedDetailResources, and called with the resource
        // type and its new total.
        switch (type)
        {
            case EntitiesDataPlayer.pResources.Exp:
                // The level saved for this profile, defaulting to 1, is compared below with the
                // newly computed level to detect a level-up.
                int lastLevel = BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Level, 1);
                // level
                Player.Level = (Player.LevelPlayer(newcount));
                // progress
                float progress = Player.Level < Player.maxCountLevel ?
                    (newcount - Player.LevelTable[Player.Level]) * 1f / (Player.LevelTable[Player.Level + 1] - Player.LevelTable[Player.Level])
                    : 0;
                // Progress is the fraction of the way from the current level's threshold to the
                // next one. Example: thresholds 100 and 300 and 150 exp give 50/200 = 0.25, so the
                // bar is CeilToInt(109.5) = 110 wide. At the top level the bar is empty.
                LabelText((int)type, Player.Level.ToString());
                SliderProgressExp(progress);
                // A level-up plays effect 2 and opens GetLevel; otherwise effects 0 and 1 each
                // emit one particle.
                if (Player.Level > lastLevel)
                {
                    GetEffect(2).Play();
                    Panel(Window.GetLevel, true);
                }
                else
                {
                    GetEffect(0).Emit(1);
                    GetEffect(1).Emit(1);
                }
                // panel stats
                ExpBar.Instance.SetExpCount(newcount);
                break;
            default:
                // Any other resource shows its new total in its own label.
                LabelText((int)type, newcount.ToString());
                break;
        }
    }
    /// <summary>
    /// Initiates myTooltip to open trader window
    /// </summary>
    /// <param name="type">type tooltip</param>
    /// <param name="title">title tooltip</param>
    /// <param name="desciption">text tooltip</param>
    public static void ShowTooltip(int type, string title, string desciption)
    {
        // Type 0 fills the trade labels and opens ActiveArmy. Type 1 opens TooltipInventory
        // through Panel, which positions it. Type 2 skips Panel and places and activates the
        // window directly, with no sound, delay or main-window check. Any other type does nothing.
        switch (type)
        {
            case 0:// trade
                Instance.useTooltipLabels[2].text = title;
                Instance.useTooltipLabels[3].text = desciption;
                Panel(Window.ActiveArmy, true);
                break;
            case 1:// inventory
                mInventory.InitiateTooltip(title, desciption);
                Panel(Window.TooltipInventory, true);
                break;
            case 2: // winlost
                mInventory.InitiateTooltip(title, desciption);
                myWindowsGUI win = Instance.list[(int)Window.TooltipInventory];
                savePositionObject.z = -200;
                win.parent.transform.localPosition = savePositionObject;
                win.Active = true;
                break;
        }
    }
    /// <summary>
    /// panel question for save game and plays round
    /// </summary>
    /// <param name="message">message</param>
    /// <param name="id">ID pressed OK</param>
    public static void QuestionOpen(string message, string id)
    {
        // Stores the id before the window opens, so it is set when the player answers.
        idQuestionWin = id;
        Instance.txtQuestion.text = message;
        Panel(Window.Question, true);
    }
    /// <summary>
    /// newText to label resources
    /// </summary>
    /// <param name="index"></param>
    /// <param name="text"></param>
    public static void LabelText(int index, string text)
    {
        // Skips resource slots that have no label assigned.
        if (Instance.labelsGameResource[index] != null)
        {
            Instance.labelsGameResource[index].text = text;
        }
    }
    /// <summary>
    /// width sliderbar exp
    /// </summary>
    /// <param name="val"></param>
    public static void SliderProgressExp(float val)
    {
        // A value of 0 gives width 0 and a value of 1 gives the full 438.
        Instance.currentExpNextLevel.width = Mathf.CeilToInt(val * 438);
    }
    // label 
    public static UILabel Label(int index)
    {
        return Instance.labels[index];
    }
    /// <summary>
    /// Do blink if missing resource
    /// </summary>
    /// <param name="index"></param>
    public static void notEnoughResource(int index)
    {
        // An icon slot left null gets no blink.
        if (GetResourceIcon(index) == null)
        {
            return;
        }
        // Replaces the cached tween for this index with the one Play returns, so repeated blinks
        // of one icon share a slot.
        cachedTweens[index] = mTweenColorScale.Play(cachedTweens[index], GetResourceIcon(index).cachedGameObject,Color.red,1.2f,0.2f);
    }

    public static UISprite GetResourceIcon(int index)
    {
        return Instance.resourcesIcon[index];
    }
    /// <summary>
    /// Set position to window
    /// </summary>
    /// <param name="indexPanel"></param>
    /// <param name="setPos"></param>
    /// <param name="checkedAspectOffset"></param>
    private void setPosWindow(int indexPanel, Vector3 setPos, bool checkedAspectOffset)
    {
        // Moves the window root to the given world position, applies a local offset of (7.39,
        // 31.3), forces local z to -200, and then optionally clamps it on screen.
        Transform parent = Instance.list[indexPanel].parent.transform;
        parent.position = setPos;
        Vector3 setLocalPos = parent.localPosition;
        setLocalPos.z = -200;
        setLocalPos.x += 7.39f;
        setLocalPos.y += 31.3f;
        parent.localPosition = setLocalPos;
        if (!checkedAspectOffset)
        {
            return;
        }
        // Offset panel for maximum ratio screen
        Vector3 screenPos = gCamera.Get("MainGUICamera").WorldToScreenPoint(parent.position);
        bool tempOffsetUpY = false;

        // Only a clamped position is converted back to world space. The z from WorldToScreenPoint
        // keeps the same depth in the round trip.
        if (isOffsetCorrectAspectRatio(ref screenPos, maxRatioRadialMenu, ref tempOffsetUpY))
        {
            parent.position = gCamera.Get("MainGUICamera").ScreenToWorldPoint(screenPos);
        }
    }
    /// <summary>
    /// Offset pos screen for maximum ratio screen
    /// </summary>
    /// <param name="posScreen">set end pos</param>
    /// <param name="maxRatio">max ratio</param>
    /// <param name="isOffsetUpY">is offset up</param>
    /// <returns>offset this object?</returns>
    public static bool isOffsetCorrectAspectRatio(ref Vector3 posScreen, float maxRatio, ref bool isOffsetUpY)
    {
        // Clamps a screen point into the middle band between (1 - maxRatio) and maxRatio of each
        // screen axis. Example: with width 1000 and ratio 0.75, x 900 becomes 750 and x 100
        // becomes 250. isOffsetUpY is set to true only when y is clamped from the top and is never
        // reset to false. The method returns true if either axis moved.
        bool isOffset = false;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // offset X position
        if (posScreen.x > screenWidth * maxRatio)
        {
            isOffset = true;
            posScreen.x = screenWidth * maxRatio;
        }
        else if (posScreen.x < screenWidth * (1 - maxRatio))
        {
            isOffset = true;
            posScreen.x = screenWidth * (1 - maxRatio);
        }
        // offset Y position
        if (posScreen.y > screenHeight * maxRatio)
        {
            isOffset = true;
            posScreen.y = screenHeight * maxRatio;
            isOffsetUpY = true;
        }
        else if (posScreen.y < screenHeight * (1 - maxRatio))
        {
            isOffset = true;
            posScreen.y = screenHeight * (1 - maxRatio);
        }
        return isOffset;
    }
    /// <summary>
    /// show particle
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static ParticleSystem GetEffect(int index)
    {
        // Static access to the effects array through the Instance.
        return Instance._GetEffect(index);
    }
    /// <summary>
    /// show particle
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ParticleSystem _GetEffect(int index)
    {
        return effects[index];
    }
}
