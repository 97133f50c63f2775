/*
 * Runs the main menu. One MonoBehaviour stores itself in the static Instance and files its seven
 * serialized windows into a static array indexed by WindowID, so static helpers such as Panel,
 * state and Activate can reach them. Each left-button release becomes a raycast, and the hit
 * collider's name goes to every active window's InputButton. Each window matches that name against
 * its own button constants. Windows open and close one another through Panel and share profile,
 * volume, cursor and screen settings through Player, SoundManager and BrameroPlayerPrefs. Static
 * members that touch Instance or the windows array need Start to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class mMainMenu : MonoBehaviour {
  /// <summary>
  /// Start applies this value through the state setter; true shows the menu on launch.
  /// </summary>
  [SerializeField] private bool StartShow;
  public GameObject NoCardPanel;
  [SerializeField] private Renderer Logo;

  public delegate void ChangedStateWindow(string panelID, bool state);

  /// <summary>
  /// Raised only by Panel, and only when the options window is closed, with the panel name and
  /// false.
  /// </summary>
  public static ChangedStateWindow OnChangedStateWindow;

  /// <summary>
  /// Start fills this in WindowID order. Index i must hold the window whose WindowID value is i,
  /// because Panel and Update index it that way.
  /// </summary>
  private static IInput[] windows = new IInput[7];
  [SerializeField] private GameObject Main_menuBack;
  public UISlider soundValue;
  public UISlider musicValue;
  private static bool NoCard = false;

  /// <summary>
  /// Loads the game for the current Player.ProfileName, so the name must already be set, as
  /// InitProfiles and profile selection do. In order, it marks the game as loaded, loads that
  /// profile's data, loads the player's skills and parameters, loads the main location as a first
  /// run, and loads the profile's story line.
  /// </summary>
  public static void LoadMain() {
    gDataLocations.GameIsLoad = true;
    debugCoverage.UpdateCoverages(false);
    gDataLocations.Instance.LoadProfileData(Player.ProfileName);
    Player.LoadSkillsAndParameters();
    Manager.Load(_DataLocation.TypeLocation.FirstRun, _DataLocation.ListLocation.Main);
    gDataLocations.LoadStoryLine(Player.ProfileName);
  }

  /// <summary>
  /// Records the no-sound-card flag and shows the warning panel at once when it is true. False only
  /// clears the flag and leaves an open panel as it is.
  /// </summary>
  void NotCard(bool noCard) {
    NoCard = noCard;
    ShowNoSoundCardPanel();
  }

  public static void ShowNoSoundCardPanel() {
    if(NoCard)
      Instance.NoCardPanel.SetActive(true);
  }

  /// <summary>
  /// Set when the sound slider moves. Update plays one sample sound on the next left-button release
  /// and clears it, so a drag gives one preview.
  /// </summary>
  private bool ChangeSound;
  [SerializeField] private WindowProfiles window_profiles;
  [SerializeField] private WindowNewProfile window_newProfile;
  [SerializeField] private WindowQuestion window_question;
  [SerializeField] private WindowAttention window_attention;
  [SerializeField] private WindowOptions window_options;
  [SerializeField] private WindowMainPanel window_mainPanel;
  [SerializeField] private WindowCredits window_credits;

  public GameObject goCursor;

  /// <summary>
  /// Assigned in Start; the static members below reach the serialized windows through it.
  /// </summary>
  public static mMainMenu Instance = null;

  [SerializeField] private LayerMask inputMask;
  [SerializeField] private Camera inputCamera;
  private RaycastHit hit = new RaycastHit();

  /// <summary>
  /// Order matters here: Instance and the windows array are set before InitProfiles and state,
  /// which reach the windows through them.
  /// </summary>
  private void Start() {
    Instance = this;
    windows[0] = window_mainPanel;
    windows[1] = window_profiles;
    windows[2] = window_newProfile;
    windows[3] = window_question;
    windows[4] = window_attention;
    windows[5] = window_options;
    windows[6] = window_credits;
    SoundManager.StartSound(45, true, SoundManager.SoundType.GameEventHold);
    InitProfiles();

    // The state setter also toggles the menu object, the world camera and the menu backdrop.
    state = StartShow;

    // A missing pref counts as 1, so a first launch runs full screen.
    bool fullScreen = BrameroPlayerPrefs.Instance.GetInt(BrameroPlayerPrefs.SaveKey.FullScreen.ToString(), 1) == 1;

    window_options.ShowFullScreen(fullScreen);
    // When windowed, the screen passes through full screen first. ShowFullScreen(true) records the
    // current resolution into gDataLocations.ScreenX and ScreenY while they are still -1, and the
    // windowed call then sets the final mode.
    if (!fullScreen) {
      window_options.ShowFullScreen(true);
      window_options.ShowFullScreen(false);
    }
    window_options.ShowGameCursor(BrameroPlayerPrefs.Instance.GetInt(BrameroPlayerPrefs.SaveKey.Cursor.ToString(), 1) == 1);

    // Copies SoundManager's current volumes onto the menu sliders a tenth of a second later; the
    // string must match the SetSlidValue method name.
    Invoke("SetSlidValue",0.1f);

    SoundManager.StartSound(0, false, SoundManager.SoundType.Music);
    Splash();
  }

  public void ShowFullScreen(bool full) {
    window_options.ShowFullScreen(full);
  }

  /// <summary>
  /// Starts the splash if a SplashManager exists. While it exists, Panel and the main panel ignore
  /// input.
  /// </summary>
  static void Splash() {
    if (SplashManager.Instance != null) {
      SplashManager.Instance.Init();
    }
  }

  void SetSlidValue() {
    Instance.UpdateSound();
  }

  /// <summary>
  /// Builds the profile list from the save folder, where each profile is one top-level .txt file
  /// named after it. For example, "Hero.txt" becomes "Hero" once the last four characters are
  /// dropped. The folder is created when absent, so the list can be empty on a first run.
  /// </summary>
  public static void InitProfiles() {
    List<string> profileNames = new List<string>();
    string path = gDataLocations.GetSavePath();
    if (!Directory.Exists(path)) {
      // Try to create the directory.
      Directory.CreateDirectory(path);
    }
    var info = new DirectoryInfo(path);
    foreach (var fileInfo in info.GetFiles("*.txt", SearchOption.TopDirectoryOnly)) {
      var profileName = fileInfo.Name.Substring(0, fileInfo.Name.Length - 4);
      profileNames.Add(profileName);
    }
    string[] profiles = new string[profileNames.Count];
    profileNames.CopyTo(profiles);

    // The last chosen profile, or the localized default name when none was saved.
    string curProfile = BrameroPlayerPrefs.Instance.GetString(BrameroPlayerPrefs.SaveKey.StartProfileName.ToString(), LangXML.Label(151), false);

    // With no profile files at all, all PlayerPrefs entries are deleted and the default name
    // replaces the saved one.
    if (profiles.Length == 0) {
      PlayerPrefs.DeleteAll();
      curProfile = LangXML.Label(151);
    }

    Player.ProfileName = curProfile;
    BrameroPlayerPrefs.Instance.UniqIdUser = -1;

    // Stored volumes default to 0.5, and the cursor and full-screen flags default to on (1).
    float sound = BrameroPlayerPrefs.Instance.GetFloat(BrameroPlayerPrefs.SaveKey.Sound.ToString(), 0.5f);
    float music = BrameroPlayerPrefs.Instance.GetFloat(BrameroPlayerPrefs.SaveKey.Music.ToString(), 0.5f);
    bool gameCursor = BrameroPlayerPrefs.Instance.GetInt(BrameroPlayerPrefs.SaveKey.Cursor.ToString(), 1) == 1;
    bool fullScreen = BrameroPlayerPrefs.Instance.GetInt(BrameroPlayerPrefs.SaveKey.FullScreen.ToString(), 1) == 1;

    Initiate(curProfile, profiles, LangXML.Label(151), sound, music, gameCursor, fullScreen);
  }

  /// <summary>
  /// Pushes the loaded profile and settings into the windows. The profiles window gets the array as
  /// a new list, the main panel's profile button shows Player.ProfileName, and the credits window
  /// receives this menu.
  /// </summary>
  public static void Initiate(string _currentProfile, string[] _profiles, string defaultProfileName, float _valueSound, float _valueMusik, bool _gameCursor, bool _fullScreen) {
    Instance.window_profiles.Initiate(_currentProfile, new List<string>(_profiles));
    Instance.window_mainPanel.button_Profiles.label.text = Player.ProfileName;
    Instance.window_newProfile.defaultProfileName = defaultProfileName;
    Instance.window_options.Initiate(_gameCursor, _fullScreen, _valueSound, _valueMusik);
    Instance.window_credits.Initiate(Instance);
  }

  /// <summary>
  /// Entry point for callers that know a window only by name. The name must match a WindowID member
  /// exactly, e.g. "Options"; a name that does not parse is ignored and nothing changes.
  /// </summary>
  public static void Panel(string panelID, bool state) {
    try {
      WindowID winID = (WindowID)Enum.Parse(typeof(WindowID), panelID);
      Panel(winID, state);
    } catch {
    }
  }

  /// <summary>
  /// Opens (true) or closes (false) a window, and does nothing while a splash exists. For Options
  /// it first turns off auto combat and clears Build.Selected, and it notifies OnChangedStateWindow
  /// on close. When the menu is hidden during play, it also toggles the whole menu object through
  /// Activate, so Update can route clicks to the options window.
  /// </summary>
  static void Panel(WindowID windowID, bool state) {
    if(SplashManager.Instance != null) {
      return;
    }
    switch (windowID) {
      case WindowID.Credits:
        Instance.window_credits.Active = !state;
        break;
      case WindowID.Options:
        mGUIBattle.autoCombat(false);
        Build.Selected = null;
        if (!state && OnChangedStateWindow != null) OnChangedStateWindow(windowID.ToString(), state);

        if (!_Show)
          Activate = state;
        else
          windows[(int)WindowID.Options].Active = state;

        break;
    }
    // Every ID ends here, so the window's own Active always follows state.
    windows[(int)windowID].Active = state;
  }

  /// <summary>
  /// Handles input only on a left-button release. A ray from inputCamera through the mouse is cast
  /// against inputMask, and the hit collider's name goes as a button ID to every active window. A
  /// window ignores names it does not know, so several open windows can share one click.
  /// </summary>
  private void Update() {
    if (!Activate) {
      return;
    }
    if (Input.GetMouseButtonUp(0)) {
      if (ChangeSound) {
        ChangeSound = false;
        SoundManager.StartSound(3, false, SoundManager.SoundType.GameEvent);
      }
      if (Physics.Raycast(inputCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, (int)inputMask)) {
        for (int i = 0, len = windows.Length; i < len; i++) {
          if (windows[i].Active) {
            windows[i].InputButton(hit.collider.name);
          }
        }
      }
    }
  }

  /// <summary>
  /// Besides storing the flag, this enables or disables the component and its GameObject; while
  /// false, Update does not run and the menu takes no input.
  /// </summary>
  public static bool Activate {
    get {
      return _Activate;
    }
    set {
      _Activate = value;
      Instance.enabled = value;
      Instance.gameObject.SetActive(value);
    }
  }

  /// <summary>
  /// Whether the menu is shown over the game. Setting it toggles every ShownGUI object and Activate
  /// to the same value, and the world camera to the opposite. Showing defers the camera move and
  /// backdrop swap to GoOutCamera; hiding swaps them at once. Activate is set before
  /// StartCoroutine, so the GameObject is already active when Unity starts the coroutine.
  /// </summary>
  public static bool state {
    get {
      return _Show;
    }
    set {
      _Show = value;
      int len = Instance.ShownGUI.Length;
      while (--len >= 0) {
        Instance.ShownGUI[len].SetActive(value);
      }
      Activate = value;
      worldCamera.Instance.enabled = !_Show;
      if (_Show)
        Instance.StartCoroutine(Instance.GoOutCamera(_Show));
      else {
        Instance.Main_menuBack.SetActive(_Show);
        gCamera.list[1].gameObject.SetActive(!_Show);
      }
    }
  }

  /// <summary>
  /// After the frame ends, moves the world camera to x = -3000. It then applies the backdrop and
  /// the second gCamera entry from _Show as it stands at that moment, not from the argument, so a
  /// hide in the same frame wins.
  /// </summary>
  System.Collections.IEnumerator GoOutCamera(bool value) {
    yield return new WaitForEndOfFrame();
    worldCamera.Instance.transform.position = new Vector3(-3000,0,0);
    Instance.Main_menuBack.SetActive(_Show);
    gCamera.list[1].gameObject.SetActive(!_Show);
  }

  public static void Save() {
  }

  private static bool _Activate = false;
  private static bool _Show = false;

  /// <summary>
  /// Objects shown and hidden together with the menu by the state setter.
  /// </summary>
  [SerializeField]
  private GameObject[] ShownGUI = new GameObject[3];

  void SetSound(float value) {
    soundValue.value = value;
  }
  void SetMusic(float value) {
    musicValue.value = value;
  }

  /// <summary>
  /// Called by the sound slider: marks ChangeSound for a preview on the next release, then applies
  /// and saves the value.
  /// </summary>
  public void SoundVolumeChanged(float value) {
    ChangeSound = true;
    _SoundVolumeChanged(value);
  }

  public void MusikVolumeChanged(float value) { 
    _MusikVolumeChanged(value);
  }
  /// <summary>
  /// Applies a sound volume to SoundManager and stores it under the Sound key, which InitProfiles
  /// reads back with 0.5 as its default.
  /// </summary>
  public static void _SoundVolumeChanged(float value) {
    SoundManager.Sound = value;
    BrameroPlayerPrefs.Instance.SetFloat(BrameroPlayerPrefs.SaveKey.Sound.ToString(), value);
  }

  public static void _MusikVolumeChanged(float value) {
    SoundManager.Music = value;
    BrameroPlayerPrefs.Instance.SetFloat(BrameroPlayerPrefs.SaveKey.Music.ToString(), value);
  }

  /// <summary>
  /// Copies SoundManager's current volumes back onto the two menu sliders.
  /// </summary>
  internal void UpdateSound() {
    SetSound(SoundManager.Sound);
    SetMusic(SoundManager.Music);
  }

  /// <summary>
  /// Values 0 to 6 are the windows array indexes used in Start, and Panel(string) parses these
  /// member names. Reordering members here must be matched there.
  /// </summary>
  enum WindowID {
    MainPanel = 0,
    Profiles,
    NewProfile,
    Question,
    Attention,
    Options,
    Credits
  }

  /// <summary>
  /// Shape shared by every window: Active shows or hides its panel, and InputButton receives the
  /// name of a clicked collider.
  /// </summary>
  public interface IInput {
    bool Active { get; set; }
    void InputButton(string ID);
  }

  [System.Serializable]
  class WindowCredits : IInput {
    private const string Close = "CreditsClose";
    public GameObject panel;
    public UILabel[] teamLocalized = new UILabel[0];
    [SerializeField] float topY = 100, timeMoved = 10;
    Vector3 startPosition = Vector3.zero;

    private MonoBehaviour init;

    private WindowCredits() { }

    public bool Active {
      get { return panel.activeSelf; }
      set { panel.SetActive(value); }
    }

    public void InputButton(string ID) {
      switch (ID) {
        case Close:
          Panel(WindowID.Credits, false);
          break;
      }
    }

    public void Initiate(MonoBehaviour _init) {
      init = _init;
    }
  }

  [System.Serializable]
  class WindowMainPanel : IInput {
    private const string buttonID_Profiles = "Profiles";
    public const string buttonID_Play = "Play";
    private const string buttonID_Options = "Options";
    private const string buttonID_Credits = "Credits";
    private const string buttonID_Exit = "Exit";

    public GameObject panel;

    public Button button_Profiles;
    public Button button_Play;
    public Button button_Options;
    public Button button_Credits;
    public Button button_Exit;

    private WindowMainPanel() { }

    public bool Active {
      get { return panel.activeSelf; }
      set { panel.SetActive(value); }
    }

    /// <summary>
    /// Buttons are ignored while a splash exists. Profiles rereads the list from disk before
    /// opening the profiles window, so the window starts from the saved state.
    /// </summary>
    public void InputButton(string ID) {
      if (SplashManager.Instance != null) {
        return;
      }
      switch (ID) {
        case buttonID_Profiles:
          InitProfiles();
          Panel(WindowID.Profiles, true);
          break;
        case buttonID_Play:
          // Play hides the menu first, then either starts the intro for a new profile or loads the
          // game.
          state = false;
          gDataLocations.DeleteContainers();
          // The first-load flag is kept per profile under the profile name followed by the key
          // name, e.g. "Hero" + "FirstLoadProfile". A value of 0 or a missing entry opens the
          // comic window and sets the flag to 1 for later runs.
          if (BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.FirstLoadProfile.ToString(), 0, true) == 0) {
            myWin.Instance.listStartingWindows.windowComics.gameObject.SetActive(true);
            BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.FirstLoadProfile.ToString(), 1, true);
            if (mStory.Instance != null) {
              mStory.Instance.gameObject.SetActive(false);
            }
          } else {
            LoadMain();
            // Switching the Game_GUI child named Panel off and on makes Unity call OnDisable and
            // OnEnable on its components after the load.
            Transform GUI_Panel = GameObject.Find("Game_GUI").transform.FindChild("Panel");
            GameObject go = GUI_Panel.gameObject;
            go.SetActive(false);
            go.SetActive(true);
          }
          break;
        case buttonID_Options:
          Panel(WindowID.Options, true);
          break;
        case buttonID_Credits:
          Panel(WindowID.Credits, true);
          break;
        case buttonID_Exit:
          // Opens the question window with id "ExitGame"; its OK button then quits the
          // application.
          Instance.window_question.Initiate(LangXML.Label(427), "ExitGame");
          break;
      }
    }

  }

  [System.Serializable]
  class WindowProfiles : IInput {
    private const string buttonID_NewProfile = "newProfile";
    private const string buttonID_RemoveProfile = "removeProfile";
    private const string buttonID_SelectProfile = "selectProfile";
    private const string buttonID_SelectProfile1 = "Profile1";
    private const string buttonID_SelectProfile2 = "Profile2";
    private const string buttonID_SelectProfile3 = "Profile3";
    private const string buttonID_SelectProfile4 = "Profile4";
    private const string buttonID_SelectProfile5 = "Profile5";
    private const string buttonID_SelectProfile6 = "Profile6";

    public GameObject panel;

    public Button button_newProfile;
    public Button button_removeProfile;
    public Button button_selectProfile;

    /// <summary>
    /// One button per profile slot. Six slots match the Profile1 to Profile6 IDs and the
    /// six-profile limit in InputButton.
    /// </summary>
    public Button[] buttons_Profiles = new Button[6];

    public Color colorSelectProfile = Color.green;
    Color defaultColor = Color.white;

    List<string> profiles = new List<string>();
    public UILabel[] labels_localize = new UILabel[0];

    /// <summary>
    /// Set by the first Initiate, which caches the button color components only once.
    /// </summary>
    bool startInitiate = false;
    /// <summary>
    /// The profile that was current when Initiate last ran with the window hidden, i.e. before it
    /// opened; isChangeProfile compares against it.
    /// </summary>
    string lastCurrentProfile = string.Empty;
    /// <summary>
    /// Time of the last selecting click, which Select uses to detect a second click within two
    /// seconds.
    /// </summary>
    float LastClickToCurProfile = 0.0f;

    UIButtonColor[] buttons_ColorProfiles = new UIButtonColor[0];

    private WindowProfiles() { }

    public bool Active {
      get { return panel.activeSelf; }
      set { panel.SetActive(value); }
    }

    public void InputButton(string ID) {
      switch (ID) {
        case buttonID_NewProfile:
          // A seventh profile is refused with a message, since only six slots exist.
          if (profiles.Count < 6)
            Instance.window_newProfile.Initiate();
          else
            Instance.window_attention.Initiate(LangXML.Label(475), string.Empty);
          break;
        case buttonID_SelectProfile:
          // Confirms the highlighted profile: shows it on the main panel, stores it as the start
          // profile and closes the window. Save runs only when the profile differs from the one
          // current at opening.
          BrameroPlayerPrefs.Instance.UniqIdUser = -1;
          int p = BrameroPlayerPrefs.Instance.UniqIdUser;
          Instance.window_mainPanel.button_Profiles.label.text = Player.ProfileName;
          BrameroPlayerPrefs.Instance.SetString(BrameroPlayerPrefs.SaveKey.StartProfileName.ToString(), Player.ProfileName, false);
          Panel(WindowID.Profiles, false);
          if (isChangeProfile)
            Save();
          break;
        case buttonID_RemoveProfile:
          Instance.window_question.Initiate(LangXML.Label(428) + " " + Player.ProfileName + " ?", "RemoveProfile");
          break;
        case buttonID_SelectProfile1:
          Select(0);
          break;
        case buttonID_SelectProfile2:
          Select(1);
          break;
        case buttonID_SelectProfile3:
          Select(2);
          break;
        case buttonID_SelectProfile4:
          Select(3);
          break;
        case buttonID_SelectProfile5:
          Select(4);
          break;
        case buttonID_SelectProfile6:
          Select(5);
          break;
      }
    }

    /// <summary>
    /// Returns -1 for an empty name or "base" in any letter case, and -2 when a name equal ignoring
    /// case already exists; for example, "HERO" is refused while "Hero" exists. Otherwise it copies
    /// the Base location file to the new profile's .txt file, selects the profile and returns 0.
    /// </summary>
    public int AddNewProfile(string newProfile) {
      if (string.IsNullOrEmpty(newProfile) || newProfile.ToLower() == "base") return -1;
      for (int i = 0; i < profiles.Count; i++) {
        if (profiles[i].ToLower() == newProfile.ToLower()) {
          return -2;
        }
      }
      File.Copy(GameLoaderData.pathFileLocation("Base"), gDataLocations.GetSavePath() + newProfile + ".txt");
      int index = profiles.Count;
      profiles.Add(newProfile);
      Select(index);
      return 0;
    }

    /// <summary>
    /// Deletes the current profile's stored prefs and save file, then selects the first remaining
    /// profile. Returns false, doing nothing, when one profile is left, and true otherwise. The
    /// list and selection change only when the save file exists.
    /// </summary>
    public bool Remove() {
      if (profiles.Count > 1) {
        BrameroPlayerPrefs.DeleteAllProfileData(Player.ProfileName);
        string path = gDataLocations.GetSavePath() + Player.ProfileName + ".txt";
        if (File.Exists(path)) {
          File.Delete(path);
          // Exact, case-sensitive match on Player.ProfileName.
          int removeProfileIndex = profiles.FindIndex(x => x.Equals(Player.ProfileName));
          profiles.RemoveAt(removeProfileIndex);
          Player.ProfileName = profiles[0];
          Initiate(Player.ProfileName, profiles);
          Instance.window_mainPanel.button_Profiles.label.text = Player.ProfileName;
          BrameroPlayerPrefs.Instance.SetString(BrameroPlayerPrefs.SaveKey.StartProfileName.ToString(), Player.ProfileName, false);
        }
        return true;
      } else
        return false;
    }

    /// <summary>
    /// True when the profile now current differs from the one current when the window opened.
    /// </summary>
    public bool isChangeProfile {
      get { return !Player.ProfileName.Equals(lastCurrentProfile); }
    }

    /// <summary>
    /// A click on the already current profile within two seconds of the previous selecting click
    /// acts as a double click and confirms. For example, a selecting click at t = 10.0 followed by
    /// one at 11.5 confirms. A follow-up at 12.5 only selects again and restarts the timer.
    /// </summary>
    public void Select(int index) {
      if (Player.ProfileName == profiles[index] && LastClickToCurProfile + 2f > Time.time) { //Double click
        Instance.window_profiles.InputButton(buttonID_SelectProfile);
      } else {
        LastClickToCurProfile = Time.time;
        Player.ProfileName = profiles[index];
        Initiate(Player.ProfileName, profiles);
      }
    }

    /// <summary>
    /// Adopts the given list itself, not a copy, and makes the given name current. Slot i then
    /// shows profile i, highlighted when current, and slots past the list's end are hidden. The
    /// first call caches each button's UIButtonColor and the first button's default color, so
    /// buttons_Profiles needs at least one entry.
    /// </summary>
    public void Initiate(string _currentProfile, List<string> _profiles) {
      if (!startInitiate) {
        startInitiate = true;

        buttons_ColorProfiles = new UIButtonColor[buttons_Profiles.Length];
        for (int i = 0, len = buttons_Profiles.Length; i < len; i++) {
          buttons_ColorProfiles[i] = buttons_Profiles[i].collider.GetComponent<UIButtonColor>();
        }
        defaultColor = buttons_ColorProfiles[0].defaultColor;
      }

      profiles = _profiles;

      Player.ProfileName = _currentProfile;
      // The isChangeProfile baseline is taken only while the window is hidden; selections made
      // while it is open leave it unchanged.
      if (!Active) lastCurrentProfile = Player.ProfileName;

      int cProfiles = _profiles.Count;
      for (int i = 0, len = buttons_Profiles.Length; i < len; i++) {
        if (i < cProfiles) {
          buttons_ColorProfiles[i].defaultColor = Player.ProfileName.Equals(profiles[i]) ? colorSelectProfile : defaultColor;
          buttons_Profiles[i].label.text = profiles[i];
          buttons_Profiles[i].Show = true;
        } else {
          buttons_Profiles[i].Show = false;
        }
      }
    }
  }

  [System.Serializable]
  class WindowNewProfile : IInput {
    private const string buttonID_Ok = "NewProfileOk";
    private const string buttonID_No = "NewProfileNo";

    public GameObject panel;
    public UIInput inputName;
    public Button button_ok;
    public Button button_cancel;

    public string defaultProfileName = string.Empty;

    private WindowNewProfile() { }

    public bool Active {
      get { return panel.activeSelf; }
      set { panel.SetActive(value); }
    }

    /// <summary>
    /// OK passes the typed name to AddNewProfile. Each error code shows its own message, and
    /// because of the "NewProfile" id, that message's OK reopens this window; success closes it.
    /// </summary>
    public void InputButton(string ID) {
      switch (ID) {
        case buttonID_Ok:
          int result = Instance.window_profiles.AddNewProfile(profileName);
          if (result < 0)
            Instance.window_attention.Initiate(result == -1 ? LangXML.Label(430) : LangXML.Label(429), "NewProfile");
          else
            Panel(WindowID.NewProfile, false);
          break;
        case buttonID_No:
          Panel(WindowID.NewProfile, false);
          break;
      }
    }

    public string profileName {
      get { return inputName.value; }
    }

    /// <summary>
    /// Accepts only digits, Latin letters and Cyrillic letters U+0410 to U+044F; returning '\0'
    /// rejects the typed character.
    /// </summary>
    private char Validate(string text, int pos, char ch) {
      if ((ch >= '0' && ch <= '9') ||
          (ch >= 'a' && ch <= 'z') ||
          (ch >= 'A' && ch <= 'Z') ||
          (ch >= '\u0430' && ch <= '\u044F') ||
          (ch >= '\u0410' && ch <= '\u042F')) {
        return ch;
      }
      return '\0';
    }
    /// <summary>
    /// Resets the field to the default name, attaches Validate once, opens the window and focuses
    /// the input.
    /// </summary>
    public void Initiate() {
      inputName.value = defaultProfileName;
      if (inputName.onValidate == null)
        inputName.onValidate = Validate;
      Panel(WindowID.NewProfile, true);
      inputName.isSelected = true;
    }
  }

  [System.Serializable]
  class WindowQuestion : IInput {
    public GameObject panel;

    public UILabel message;
    public Button button_ok;
    public Button button_cancel;

    private const string buttonID_Ok = "QuestionOk";
    private const string buttonID_No = "QuestionNo";

    [System.NonSerialized]
    public string id = string.Empty;

    private WindowQuestion() { }

    public bool Active {
      get { return panel.activeSelf; }
      set { panel.SetActive(value); }
    }

    public void InputButton(string ID) {
      switch (ID) {
        case buttonID_Ok:
          QuestionButtonOk();
          break;
        case buttonID_No:
          Panel(WindowID.Question, false);
          break;
      }
    }

    /// <summary>
    /// Acts on the id given to Initiate and then always closes the question; an unknown id only
    /// closes it. A refused removal of the last profile opens a message window.
    /// </summary>
    private void QuestionButtonOk() {
      switch (id) {
        case "RemoveProfile":
          if (Instance.window_profiles.Remove())
            Save();
          else
            Instance.window_attention.Initiate(LangXML.Label(431), string.Empty);
          break;
        case "ExitGame":
          Application.Quit();
          break;
      }
      Panel(WindowID.Question, false);
    }

    /// <summary>
    /// The id chosen here decides what OK does in QuestionButtonOk.
    /// </summary>
    public void Initiate(string _text, string _id) {
      id = _id;
      message.text = _text;
      Panel(WindowID.Question, true);
    }
  }
  [System.Serializable]
  class WindowAttention : IInput {
    private const string buttonID_Attention_Ok = "AttentionOk";
    public const string ID_NewProfile = "NewProfile";

    public GameObject panel;

    public UILabel message;
    public Button button_ok;

    [System.NonSerialized]
    public string id = string.Empty;

    private WindowAttention() { }

    public bool Active {
      get { return panel.activeSelf; }
      set { panel.SetActive(value); }
    }

    /// <summary>
    /// OK closes the message; with id "NewProfile" it then reopens the new-profile window so a name
    /// can be entered again.
    /// </summary>
    public void InputButton(string ID) {
      switch (ID) {
        case buttonID_Attention_Ok:
          Panel(WindowID.Attention, false);
          switch (id) {
            case ID_NewProfile:
              Instance.window_newProfile.Initiate();
              break;
          }
          break;
      }
    }

    public void Initiate(string _message, string _id) {
      id = _id;
      message.text = _message;
      Panel(WindowID.Attention, true);
    }
  }

  [System.Serializable]
  class WindowOptions : IInput {
    private const string buttonID_Close = "OptionsClose";
    private const string buttonID_FullScreen = "FullScreen";
    private const string buttonID_GameCursor = "GameCursor";
    private const string buttonID_SoundMinusVolume = "SoundMinusVolume";
    private const string buttonID_SoundOn = "SoundOn";
    private const string buttonID_SoundAddVolume = "SoundAddVolume";
    private const string buttonID_MusikMinusVolume = "MusikMinusVolume";
    private const string buttonID_MusikOn = "MusikOn";
    private const string buttonID_MusikAddVolume = "MusikAddVolume";
    private const string buttonID_MainMenu = "Menu";

    public GameObject panel;

    public Toggle toggle_gameCursor;
    public Toggle toggle_fullScreen;
    public UISlider slider_musik;
    public UISlider slider_sound;
    public Button button_mainmenu;

    private WindowOptions() { }

    public bool Active {
      get { return panel.activeSelf; }
      set {
        panel.SetActive(value);
        // When the window opens, the main-menu button is shown only while the menu itself is
        // hidden, i.e. when options is opened during play.
        if(value)
          button_mainmenu.Show = !state;
      }
    }

    public void InputButton(string ID) {
      switch (ID) {
        case buttonID_Close:
          Panel(WindowID.Options, false);
          break;
        case buttonID_MainMenu:
          break;
        case buttonID_FullScreen:
          // Flips the saved setting rather than the check mark; a missing pref counts as full
          // screen.
          bool fullScreen = BrameroPlayerPrefs.Instance.GetInt(BrameroPlayerPrefs.SaveKey.FullScreen.ToString(), 1) == 1;
          fullScreen = !fullScreen;
          toggle_fullScreen.Active = fullScreen;
          ShowFullScreen(fullScreen);
          break;
        case buttonID_GameCursor:
          // Flips the current check mark.
          bool gameCursor = true;
          if(toggle_gameCursor.Active)
            gameCursor = false;
          ShowGameCursor(gameCursor);
          break;
        case buttonID_SoundMinusVolume:
          // Each step is 1/numberOfSteps of the range, so with 10 steps a click moves 0.1.
          slider_sound.value -= (1.0f / slider_sound.numberOfSteps);
          break;
        case buttonID_SoundOn:
          // Mute switch: any volume above 0 becomes 0, and 0 becomes full volume 1.
          slider_sound.value = slider_sound.value > 0 ? 0 : 1;
          break;
        case buttonID_SoundAddVolume:
          slider_sound.value += (1.0f / slider_sound.numberOfSteps);
          break;
        case buttonID_MusikMinusVolume:
          slider_musik.value -= (1.0f / slider_musik.numberOfSteps);
          break;
        case buttonID_MusikOn:
          slider_musik.value = slider_musik.value > 0 ? 0 : 1;
          break;
        case buttonID_MusikAddVolume:
          slider_musik.value += (1.0f / slider_musik.numberOfSteps);
          break;
      }
    }

    /// <summary>
    /// Switches to ScreenManager's full-screen or windowed resolution, mirrors the mode on the
    /// toggle and saves it as 1 or 0. The first full-screen call while ScreenX is -1 records the
    /// current resolution there, which Start relies on.
    /// </summary>
    public void ShowFullScreen(bool FullScreen) {
      if (!FullScreen) {
        Screen.SetResolution(ScreenManager.WindowedModeResolution.width, ScreenManager.WindowedModeResolution.height, false);
      } else {
        Screen.SetResolution(ScreenManager.FullScreenResolution.width, ScreenManager.FullScreenResolution.height, true);
      }
      Screen.fullScreen = FullScreen;
      toggle_fullScreen.Active = FullScreen;
      BrameroPlayerPrefs.Instance.SetInt(BrameroPlayerPrefs.SaveKey.FullScreen.ToString(), FullScreen ? 1 : 0);
      if (FullScreen && gDataLocations.ScreenX == -1) {
        gDataLocations.ScreenX = Screen.currentResolution.width;
        gDataLocations.ScreenY = Screen.currentResolution.height;
      }
      WindowedAspects.UpdateWindowedAspect();
    }

    /// <summary>
    /// True shows the in-game cursor object and hides the system cursor, and false does the
    /// reverse; the choice is saved as 1 or 0 under the Cursor key.
    /// </summary>
    public void ShowGameCursor(bool visible) {
      toggle_gameCursor.Active = visible;
      Cursor.visible = !visible;
      int cur = 0;
      if (visible)
        cur = 1;
      BrameroPlayerPrefs.Instance.SetInt(BrameroPlayerPrefs.SaveKey.Cursor.ToString(), cur);
      Instance.goCursor.SetActive(visible);
    }

    /// <summary>
    /// Only the check marks are set here; SetSlidValue fills the volume sliders.
    /// </summary>
    public void Initiate(bool _gameCursor, bool _fullScreen, float _valueSound, float _valueMusik) {
      toggle_gameCursor.Active = _gameCursor;
      toggle_fullScreen.Active = _fullScreen;
    }
  }

  [System.Serializable]
  class Toggle {
    public UISprite background;
    public Collider collider;
    public UISprite checkMark;
    public UILabel label;

    private Toggle() { }

    public bool Active {
      get { return checkMark.enabled; }
      set { checkMark.enabled = value; }
    }

    public bool Show {
      set {
        background.enabled = value;
        collider.enabled = value;
        checkMark.enabled = value;
        label.enabled = value;
      }
    }
  }

  [System.Serializable]
  class Button {
    public UISprite background;
    public UILabel label;
    public Collider collider;

    private Button() { }

    public bool Show {
      set {
        if(background != null)
          background.enabled = value;
        if(label != null)
          label.enabled = value;

        if(collider != null)
          collider.enabled = value;
      }
    }
  }
}
