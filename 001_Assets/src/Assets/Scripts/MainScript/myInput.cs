/*
 * Handles mouse and keyboard input each frame. Update first deals with Escape and a start-up block
 * timer, then tracks pointer and camera movement. It sends button releases over the GUI layer to
 * isCheckHitMainGUI and presses in the world to CheckHitGameWorld, keeps a hover highlight on
 * world objects, and on release either ends a building drag or confirms a click on the world
 * object pressed earlier. GUI colliders carry their action in their name, which guiHit decodes.
 * Much state, such as the drag flags and the hovered object, is shared through static fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class myInput : MonoBehaviour
{
    /// <summary>
    /// Input sample for one pointer; mInput holds a single entry whose position and change since
    /// the last frame Update refreshes.
    /// </summary>
    public class DataInput
    {
        // 2D положение
        public Vector2      pos;
        // Дельта 
        public Vector2      delta;
        // По чем было нажатие
        public GameObject   current;
    }

    // For GUI
    // 0 - Левая кнопка мышки
    private int         idButtonDown = -1;

    private RaycastHit  currentHit;

    private Vector2     lastPosition;

    /// <summary>
    /// Update copies Time.deltaTime here; it drives the countdown of blockedTimeInputs.
    /// </summary>
    private float       deltaTime;

    /// <summary>
    /// Set on each left press, but kept only when the press lands on a layer 14 world object;
    /// cleared when a GUI release or an open window takes the click. A release acts on the world
    /// only while this is set.
    /// </summary>
    private bool        isCheckUpEventWorld;

    /// <summary>
    /// Comparing camera positions between frames lets hover be worked out again when the camera
    /// scrolls under a still pointer.
    /// </summary>
    private Vector3     lastPositionGameCamera  = Vector3.zero;
    private Vector3     positionGameCamera      = Vector3.one;

    private static Dictionary<string, int> gs;
    private static Dictionary<string, int> gt;

    #region Макросы

    public LayerMask eventMask;
    public LayerMask eventMaskGameWorld;

    // На какой слой нажата клавиша в данный момент
    public int layerInput = -1;

    // Нажатие кнопки отмены
    public static bool          ClickBtnCancel              = false;

    /// <summary>
    /// Both hover fields change together: the collider tells what is under the pointer, and the
    /// Clickable, which may be null, gets OnHoverPointer(true) and later (false).
    /// </summary>
    private static Clickable    _hoveredClickableObject     = null;
    // Объект, над которым находится курсор мыши
    public static Collider      _hoveredCollider            = null;

    // Время, которое запоминает момент нажатия кнопки
    private static float        currentTime = 0;
    // Задержка между обработчиками событий
    public static float         blockedTimeInputs = 1;
    #endregion

    #region Работа с прокруткой и перемещением объектов игрового мира
    // Старт прокрутки камерой поля
    private Vector3 posMouseDown = Vector3.zero;
    // Есть ли объекты, влияющие на перемещение
    private static DataInput[] mInput       = new DataInput[]{ new DataInput() };
    /// <summary>
    /// Backing field of isModeDragged; writing it directly skips the renderer and idObjectDragged
    /// updates that the property makes.
    /// </summary>
    public static bool _isModeMoved         = false;
    // Объект был в перетаскиваемом режиме или нет
    public static bool isObjectDragged      = false;
    // Id перетаскиваемого объекта
    public static string idObjectDragged     = string.Empty;

    #endregion

    /// <summary>
    /// Set in Awake; the last myInput to wake is the one returned.
    /// </summary>
    public static myInput Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// World object pressed on the last left press, from layer 14 only; a release counts as a click
    /// only when the same object is under the pointer again.
    /// </summary>
    private static worldObject inputWorldObject = null;

    /// <summary>
    /// realtimeSinceStartup at the last left press, used for the one-second click limit.
    /// </summary>
    public static float startTimeDownEvent = 0;
    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Handles buttons placed in the world on layer 9, chosen by exact collider name, and expects a
    /// non-null collider. Any other name does nothing.
    /// </summary>
    public void GUIWorldClick(Collider _collider = null)
    {
        switch ( _collider.name )
        {
            case "DenyProcess":
                // The button sits two levels below the worldObject whose process it cancels.
                _collider.transform.parent.parent.GetComponent<worldObject>().CanceledProcess();
                break;
            case "Ok":
                Build.Selected.SetBuild();
                break;
            case "Deny":
                ClickBtnCancel = true;
                Build build = Build.Selected;
                // For a finished building, Deny only closes the accept panel and lays the roads
                // again; an unfinished one is removed from the location and destroyed.
                if ( build.finishedBuilding )
                {
                    ClickBtnCancel = false;
                    build.PanelAccept = false;
                    MainLocation.UpdateLayingRoads();
                }
                else
                {
                    MainLocation.DeleteBuild( build.gameObject );
                    Destroy( build.gameObject );
                    mQuest.helpArrowWorld = null;
                }
                // Build.Selected is cleared before isModeDragged is set, so that setter only
                // resets the flag here and leaves the Moved renderer untouched.
                Build.Selected = null;
                idObjectDragged = string.Empty;
                isModeDragged = false;
                isObjectDragged = false;
                worldCamera.StopDraggedMoved = false;
                break;
        }
    }

    #region Основные события

    /// <summary>
    /// Order matters: comics and the main menu stop all input, and Escape is checked before the
    /// main-menu return. blockedTimeInputs silences everything after that point; starting at 1, it
    /// counts down by frame time, so input is ignored for about one second, and again whenever
    /// other code raises it.
    /// </summary>
    void Update()
    {
      if ( UIWindowComics.ShowComics ) return;

        if ( Input.GetKeyUp( KeyCode.Escape ) && !myWin.Instance.listStartingWindows._pauseMenu.gameObject.activeSelf && !UIWindowComics.ShowComics )
        {
            //Генерация меню, вызываемого при клавише Esc
            myWin.Instance.listStartingWindows._pauseMenu.Show();
        }
        if ( mMainMenu.Activate ) return;

        currentTime = Time.realtimeSinceStartup;
        deltaTime = Time.deltaTime;
        if ( blockedTimeInputs > 0 )
        {
            blockedTimeInputs -= deltaTime;
            return;
        }

        mInput[0].pos = Input.mousePosition;

        positionGameCamera = worldCamera.current.position;
        // True when the pointer or the camera moved since the last frame; it gates the drag and
        // hover work below.
        bool isUpdateMoved = mInput[0].pos != lastPosition || positionGameCamera != lastPositionGameCamera;
        lastPositionGameCamera = positionGameCamera;

        mInput[0].delta = mInput[0].pos - lastPosition;
        // lastPosition now holds the current pointer position, which the drag code below converts
        // through the GUI camera.
        lastPosition = mInput[0].pos;

        // Меню для напуска юнитов
        if ( Input.GetMouseButtonUp( 1 ) )
        {
            // On a right release over the GUI, names that do not parse (id 'e') and names starting
            // with J refresh the warrior info collider; a parsed J name also passes its number to
            // the enemy detachment as a click.
            RaycastHit hitInputGUI = getInputHitGUI;
            if ( hitInputGUI.collider )
            {
                guiHit guiButton = new guiHit( hitInputGUI.collider.name );
                if ( guiButton.id == 'e' || guiButton.id == 'J' )
                {
                    BrameroColliderInfoWarrior.UpdateCollider();
                }

                if ( guiButton.num > -1 && guiButton.id == 'J' )
                {
                    //на кого нажали
                    mDetachmentEnemies.IgnoryCloseAttackEnemy = true;//для того что б закрыть меню отпускания юнитов если они были открыты
                    mDetachmentEnemies.Click = guiButton.num;
                }
            }
        }

        // 1 only in the frame the right button is released, otherwise 0; the army and inventory
        // handlers get it to tell the buttons apart.
        idButtonDown = Input.GetMouseButtonUp( 1 ) ? 1 : 0;
        //Обработка нажатия на GUI
        if ( ( Input.GetMouseButtonUp( 0 ) || idButtonDown > 0 ) && isCheckHitMainGUI )
        {
            // Reached only on a left or right release, because && evaluates isCheckHitMainGUI, and
            // so runs its action, only then. A GUI hit makes the camera ignore the click, resets
            // its inertia and drops the pending world release.
            worldCamera.isCheckClickGUI = true;
            worldCamera.ResetInertion();
            isCheckUpEventWorld = false;
        }
        if ( Input.GetMouseButtonDown( 0 ) )
        {
            posMouseDown = worldCamera.Instance.transform.position;
            RaycastHit hitInputGUI = getInputHitGUI;
            if ( hitInputGUI.collider )
            {
                guiHit guiButton = new guiHit( hitInputGUI.collider.name );
                // Выбор юнита
                if ( guiButton.id == 'T' )
                {
                    // idButtonDown is 0 here unless the right button was released in the same
                    // frame.
                    mArmy.Click( guiButton.num, idButtonDown );
                }
                else if ( guiButton.id == 'D' && hitInputGUI.collider.name == "D_0" )
                {
                    // Only the exact name D_0 links the battle to the current global map flag.
                    worldBattle.CurrentMapFlag = globalMapFlag.Instance;
                }
            }

            isCheckUpEventWorld = true;

            // The press time is stored before CheckHitGameWorld; only a layer 14 object keeps the
            // later release armed.
            startTimeDownEvent = currentTime;
            CheckHitGameWorld();
            if ( !inputWorldObject ) isCheckUpEventWorld = false;

            // With a main window open, or on a right release, the rest of this frame is skipped,
            // hover and release handling included.
            if ( myWin.isShowMainWindow || idButtonDown > 0 ) return;
        }

        // Курсор был перемещен?
        if ( isUpdateMoved )
        {
            bool isCheck            = true;

            // Перетаскивание объекта
            if ( isObjectDragged )
            {
                if ( Build.Selected != null && !myWin.isShowMainWindow )
                {
                    Build.Selected.OnDragged();
                }
                else if ( pItemWarrior.Selected != null )
                {
                    // The dragged item gets the pointer converted to world space by the GUI
                    // camera, and worldCamera.StopDraggedMoved is set.
                    mArmy.draggedItemWarrior.OnDragged(gCamera.Get("MainGUICamera").ScreenToWorldPoint(lastPosition) );
                    worldCamera.StopDraggedMoved  = true;
                }
                // While something is dragged, the hover highlight is left as it is.
                isCheck             = false;
            }

            // Проверка наведения курсора на GUI объект
            if ( isCheck && !myWin.isShowMainWindow )
            {
                Ray rayInputGameWorld   = Camera.main.ScreenPointToRay( mInput[0].pos );
                // Layer 9, the in-world buttons, is masked out (1 << 9 is 512), so hovering them
                // never highlights anything.
                if ( Physics.Raycast( rayInputGameWorld, out currentHit, Mathf.Infinity, eventMaskGameWorld & ~(1 << 9)) )
                {
                    // A GUI collider under the pointer freezes the highlight as it is instead of
                    // clearing it.
                    if ( !getInputHitGUI.collider )
                    {
                        // Отключение подсвечивания объекта
                        if ( _hoveredClickableObject != null && _hoveredCollider != currentHit.collider )
                        {
                            // Moving to another collider first turns off the old highlight, so at
                            // most one object is lit.
                            _hoveredClickableObject.OnHoverPointer(false);
                            _hoveredClickableObject = null;
                            _hoveredCollider        = null;
                        }

                        // Подсвечивание объекта, над которым был курсор мышки
                        if ( _hoveredCollider != currentHit.collider )
                        {
                            _hoveredCollider            = currentHit.collider;
                            _hoveredClickableObject     = _hoveredCollider.GetComponent(typeof(Clickable)) as Clickable;
                            if ( _hoveredClickableObject != null ) _hoveredClickableObject.OnHoverPointer(true);
                        }
                    }
                }
                else if ( _hoveredClickableObject != null )
                // Курсор вышел за края объекта
                {
                    _hoveredClickableObject.OnHoverPointer(false);
                    _hoveredClickableObject = null;
                    _hoveredCollider        = null;
                }
            }
        }

        // Разрешение нажатий не только для игровой камеры
        if ( Manager.currentLocation != _DataLocation.ListLocation.Main && Manager.currentLocation != _DataLocation.ListLocation.Map && Manager.currentLocation != _DataLocation.ListLocation.MapBattle ) return;

        // Клавиша мыши была оторвана
        if ( Input.GetMouseButtonUp( 0 ) )
        {
            // A release while a window is open or a warrior item is held never reaches the world.
            // A held item is dropped on whatever GUI collider is under the pointer, which may be
            // none.
            if ( myWin.isShowMainWindow || pItemWarrior.Selected != null )
            {
                if ( pItemWarrior.Selected != null )
                {
                    mArmy.ClickUp( getInputHitGUI.collider );
                }

                isCheckUpEventWorld = false;
                return;
            }

            if ( isCheckUpEventWorld )
            {
                // Отличие: Перетаскивание объекта или нажатие на объект
                // Конец перетаскивания
                if ( isModeDragged )
                {
                    // Ends a drag: isModeDragged stays true, but object dragging stops and the
                    // accept panel appears, so the Ok or Deny buttons can settle the move.
                    isObjectDragged = false;
                    worldCamera.StopDraggedMoved = false;

                    if ( Build.Selected != null )
                    {
                        // Есть ли объект в очереди, по которому была нажата клавиша мыши
                        // Защита от сбоя, при котором был нажат на другое здание без окончательного сохранения компоновки
                        if ( inputWorldObject != null && !inputWorldObject.Equals(Build.Selected) )
                        {
                            worldCamera.BuildQuestion();
                        }
                        Build.Selected.PanelAccept = true;
                    }
                    inputWorldObject = null;
                    return;
                }

                // Если с момента нажатия прошла 1сек или отсутсвует последний нажатый объект
                // Отклонение действия
                if ( currentTime - startTimeDownEvent >= 1 || !inputWorldObject )
                {
                    // Example: a press at 10.2 s and a release at 10.9 s passes with 0.7 s, while
                    // a release at 11.3 s is dropped. Both times are realtimeSinceStartup.
                    inputWorldObject = null;
                    return;
                }

                // Луч проходит по объекту
                RaycastHit hitWorld = getInputHitGameWorld;
                // The click fires only if the release ray hits the same worldObject that got
                // OnClickDown, so leaving the object before release cancels it.
                if ( hitWorld.collider != null )
                {
                    worldObject clickedObject = hitWorld.collider.gameObject.GetComponent<worldObject>();
                    if ( clickedObject != null && inputWorldObject != null && inputWorldObject.Equals( clickedObject ) )
                    {
                        inputWorldObject.OnClickUp(0, true);
                    }
                }
                // Cleared on every way out of the release, so the next press starts fresh.
                inputWorldObject = null;
            }
        }
    }
    
    #endregion

    #region Геттеры, сеттеры

    /// <summary>
    /// Setting this also shows or hides the selected building's Show/Moved renderer and stores or
    /// clears its instanceId; with no selected building, only the flag changes.
    /// </summary>
    public static bool isModeDragged
    {
        get { return _isModeMoved; }
        set
        {
            _isModeMoved        = value;
            if ( Build.Selected != null )
            {
                Build.Selected.transform
                    .FindChild( "Show" )
                    .FindChild( "Moved" )
                    .GetComponent<Renderer>()
                        .enabled        = value;
                idObjectDragged         = value ? Build.Selected.instanceId : string.Empty;
            }
        }
    }

    /// <summary>
    /// More than a query: each read raycasts the GUI layer and, on a hit, plays click sounds and
    /// runs the action coded in the collider name. It returns false only when no GUI collider is
    /// under the pointer. Any GUI hit, parsed or not, returns true and so takes the click.
    /// </summary>
    bool isCheckHitMainGUI
    {
        get
        {
            RaycastHit hitInputGUI  = getInputHitGUI;
            // Не вошел в GUI объект
            if ( !hitInputGUI.collider ) return false;

            guiHit guiButton        = new guiHit(hitInputGUI.collider.name);
            // Unparsed names take the click with no sound or action. guiHit sets an id only
            // together with a number, so every case below sees num of 0 or more.
            if ( guiButton.num < 0 ) return true;

            // Защита на нежелание воспроизомдить данный звук
            if ( hitInputGUI.collider.name != "X_8" && 
                hitInputGUI.collider.name != "X_9" &&
                hitInputGUI.collider.name != "X_201" )
            {
                // X_8, X_9 and X_201 stay silent for both the general click sound 11 and the close
                // sound 135.
                SoundManager.StartSound( 11, false, SoundManager.SoundType.GameEvent );
            }

            switch ( guiButton.id )
            {
                // Закрытие окна
                case 'X':
                {
                    if ( hitInputGUI.collider.name != "X_8" && 
                        hitInputGUI.collider.name != "X_9" &&
                        hitInputGUI.collider.name != "X_201" )
                    {
                        SoundManager.StartSound( 135, false, SoundManager.SoundType.GameEvent );
                    }
                }
                    break;

                    // Открытие информации об игроке
                case 'E':
                    mPlayerInfo.Click = guiButton.num;
                    break;

                    // Вход в магазин
                case 'B':
                    BaseShop._Click( guiButton.num );
                    break;

                    // Действия из информации о противнике
                case 'D':
                    mDetachmentEnemies.Click = guiButton.num;
                    break;

                    // Выбор уровней
                case 'K':
                    mLevelNew.Click( guiButton.num );
                    break;

                case 'S':
                    SellSlider.Click = guiButton.num;
                    break;

                    // Выбор предмета из инвентаря
                case 'I':
                    mInventory.Click( guiButton.num, idButtonDown );
                    break;

                    // Клик во время процесса создания объектов
                case 'P':
                    switch ( guiButton.num )
                    {
                        // Ускорить процесс создания
                        case 0:

                        {
                            // If the player can cover costSpeedUp, the process is marked as sped
                            // up, and a running worker gets ten times the rate with its animation
                            // at 2.5. The quest counter for SpeedUp plus the prefab name
                            // (SpeedUpMill for a prefab named Mill) grows by one.
                            if ( Player.isEnough( worldObject.Selected.currentProcess.costSpeedUp, true ) )
                            {
                                SoundManager.StartSound( 21, false, SoundManager.SoundType.GameEvent );

                                worldObject.Selected.currentProcess.wasSpeedUp = true;
                                if ( worldObject.Selected.worker != null )
                                {
                                    if ( worldObject.Selected.worker.StartProcess )
                                    {
                                        worldObject.Selected.worker.rateProcess *= 10;

                                        worldObject.Selected.worker.SpeedAnimation( 2.5f );
                                    }
                                }
                                mProcess.use.buttonSpeedUp.Show = false;
                                Player.Add( worldObject.Selected.currentProcess.costSpeedUp );
                                mQuest.UpdateConditions( "SpeedUp" + worldObject.Selected.prefabName, 1 );
                                myWin.Panel( _WindowPanel.Window.Process, false );
                            }
                            else
                            {
                                mProcess.notEnoughSpeedUp();
                            }
                        }
                            break;
                    }
                    break;

                    // Взаимодействие в мировой карты
                case 'M':
                    switch ( guiButton.num )
                    {
                        // Вернуться в убежище
                        case 0: Manager.Load( _DataLocation.ListLocation.Map );
                            break;

                        // Вернуться на основную карту игры
                        // 3 Не 0, а 3, так как нажатие вне границ игрового окна также вызывает
                        // guiButton.num = 0;
                        case 3: Manager.Load( _DataLocation.ListLocation.Main );
                            break;

                        // Кнопка, вызывающая панель, в случае проигрыша боя
                        case 1:
                        case 2:
                            mWinLostBattle.Click = guiButton.num;
                            break;
                    }
                    break;

                case 'A':
                    switch ( guiButton.num )
                    {
                        // Открытие панели по добавлению семени в постройку в случае неактивности
                        case 5:

                            myWin.Panel( _WindowPanel.Window.MenuBuild, false );
                            myWin.Panel( _WindowPanel.Window.ShopSeeds, true );

                            break;

                        // Кнопка по удалению построек
                        case 4:
                            myWin.Panel( _WindowPanel.Window.MenuBuild, false );
                            // Opens a question with id sellBuild. The sale runs only when O_7
                            // confirms it, and C_7 reopens the build menu if it is declined.
                            myWin.QuestionOpen(
                                string.Format(
                                    LangXML.Label( 419 ),
                                    myWin.GetCostSell( Build.Selected.name ).ToString()
                                ),
                                "sellBuild"
                            );
                            break;

                        // Starts moving the selected building: drag mode on, accept panel marked,
                        // and DraggedStart called; the release branch in Update ends the drag.
                        case 3:
                            myWin.Panel( _WindowPanel.Window.MenuBuild, false );
                            isModeDragged = true;

                            idObjectDragged = Build.Selected.instanceId;

                            // Не вызывается информация о постройке ( кирпичи слетают )
                            Build.Selected.PanelAccept = true;

                            Build.Selected.DraggedStart();
                            break;

                        case 2:
                            {
                                Build build = Build.Selected;
                                // Level 2 is the highest reached here. From level 1 the process is
                                // Upgrade2, whose cost must be affordable before PreparingProcess
                                // starts it.
                                if ( build.Level >= 2 )
                                {
                                    BrameroSpeak.ShowMessage( LangXML.Label( 97 ) );
                                    break;
                                }

                                if ( !Player.isEnough( build.listProcesses.Get( "Upgrade" + ( build.Level + 1 ) ).cost, true ) )
                                {
                                    BrameroSpeak.ShowMessage( LangXML.Label( 108 ) );
                                    break;
                                }

                                build.PreparingProcess( "Upgrade" + ( build.Level + 1 ) );
                                myWin.Panel( _WindowPanel.Window.MenuBuild, false );
                            }
                            break;
                    }
                    break;

                case 'O':
                    switch ( guiButton.num )
                    {
                        case 8: myWin.Panel( _WindowPanel.Window.PlayerInfo, true );
                            break;

                        case 9:
                        {
                            myWin.Panel( _WindowPanel.Window.Inventary, true );
                            UIPanelHintsInfo.Show(1);
                        }
                            break;

                        case 0: myWin.Panel( _WindowPanel.Window.Shop, true );
                            break;

                        // Кнопка выхода
                        case 2:
                            myWin.Instance.listStartingWindows._pauseMenu.Show();
                            break;

                        case 3: myWin.Panel( _WindowPanel.Window.Awards, true );
                            break;

                        case 4: myWin.Panel( _WindowPanel.Window.DataPlayer, true );
                            break;

                            // Кнопка, открывающая окно с армией
                        case 5: myWin.Panel( _WindowPanel.Window.Army, true );
                            break;

                            // Кнопка, начинающая диалог с квестом 
                        case 6:
                            mStory.Click();
                            break;

                        // Confirm button of the question window: the action depends on which
                        // question was opened, and the window closes afterwards for any id.
                        case 7:
                            switch ( myWin.idQuestionWin )
                            {
                                case "BuyArtefactTrader":
                                    InterfaceTrader.Instance.MakeDeal();
                                    break;

                                case "SellArtefact":
                                    mInventory.SellArtefact();
                                    break;

                                case "sellBuild":
                                    // The sale price is read through Build.Selected.name before
                                    // Build.Selected is cleared.
                                    Build build = Build.Selected;
                                    Player.Add( EntitiesDataPlayer.pResources.Money, myWin.GetCostSell( Build.Selected.name ) );
                                    Build.Selected = null;
                                    SoundManager.StartSound( 17, false, SoundManager.SoundType.GameEvent );
                                    // A building that added a worker removes one through
                                    // GameWorld's delayed counter.
                                    if ( build.isAddWorker )
                                    {
                                        GameWorld.delayedRemoveWorkers++;
                                        GameWorld.removeWorker();
                                    }
                                    build.FreePlace();
                                    MainLocation.DeleteBuild( build.gameObject );
                                    myWin.Panel( _WindowPanel.Window.MenuBuild, false );
                                    MainLocation.UpdateLayingRoads();
                                    break;


                                case "enterLocation":
                                    // Walks the hero to the entrance cell, the perimeter entry at
                                    // enterIndex of the current map object; on arrival, InTarget
                                    // loads that location.
                                    mapUnit.Instance.ToMoved(globalMapObject.current.placeSet.perimetr[globalMapObject.current.placeSet.enterIndex]
                                    );
                                    break;

                                case "exitBattle":
                                    mWinLostBattle.Click = 0;
                                    break;

                                case "restartBattle":
                                    mWinLostBattle.Click = 1;
                                    break;
                            }
                            // Закрыть окно вопросов
                            myWin.Panel( _WindowPanel.Window.Question, false );

                            break;

                        case 1:
                            // Toggles the debug panel.
                            myWin.Panel( _WindowPanel.Window.Debug, !myWin.isOpened( _WindowPanel.Window.Debug ) );

                            break;
                    }
                    break;

                case 'Q':
                    // Обработка нажатия приняты\отклонены задания
                    mQuest.Click = guiButton.num;
                    break;

                // The number is also the window to close, cast to the window enum; numbers 0 and 2
                // first drop the selected building.
                case 'C':
                    switch ( guiButton.num )
                    {
                        case 0:
                        case 2:
                            Build.Selected = null;
                            break;
                    }

                    myWin.Panel( (_WindowPanel.Window)guiButton.num, false );

                    switch ( guiButton.num )
                    {
                        // Закрыть окно вопроса
                        case 7:

                            // Открыть предыдущее окно, в случае отказа от подтверждения
                            // Производится сброс переменных на null, так как объекта вызова утерян
                            if ( myWin.idQuestionWin.Equals( "sellBuild" ) )
                            {
                                myWin.Panel( _WindowPanel.Window.MenuBuild, true );
                            }
                            else if ( myWin.idQuestionWin.Equals( "BuyArtefactTrader" ) )
                            {
                                InterfaceTrader.Instance = null;
                            }
                            break;
                    }
                    break;
            }
            return true;
        }
    }

    /// <summary>
    /// Handles a left press in the world by the layer of the hit collider. Clickable icons fire on
    /// the press itself. Layer 9 buttons run both GUIWorldClick and any ClickIconInWorld. Layer 14
    /// world objects only get OnClickDown and are kept for the release. Other layers set layerInput
    /// to -1.
    /// </summary>
    private void CheckHitGameWorld()
    {
        RaycastHit hitInputGameWorld    = getInputHitGameWorld;
        // Нет нажатия на какой либо объект
        if ( !hitInputGameWorld.collider ) return;

        // Сохранение текущего Layer
        layerInput                      = hitInputGameWorld.collider.gameObject.layer;

        // Cleared before the switch, so a press on anything but layer 14 leaves no object for the
        // release to click.
        inputWorldObject = null;
        switch( layerInput )
        {
            case ClickIconInWorld.layerClickable:
                hitInputGameWorld.collider.gameObject.GetInterface<Clickable>().OnClickUp(0, true);
                break;

            case 9:
                GUIWorldClick(hitInputGameWorld.collider);
                ClickIconInWorld clickIcon  = hitInputGameWorld.collider.GetComponent<ClickIconInWorld>();
                if ( clickIcon != null )
                {
                    clickIcon.OnClickUp(0);
                }
                break;

            case 14:
                inputWorldObject    = hitInputGameWorld.collider.gameObject.GetComponent<worldObject>();
                inputWorldObject.OnClickDown();
                break;
            default:
                layerInput      = -1;
                break;
        }
    }
    #endregion

    /// <summary>
    /// Returns a default RaycastHit, whose collider is null, when nothing on eventMaskGameWorld is
    /// hit; callers test collider for that.
    /// </summary>
    public RaycastHit getInputHitGameWorld
    {
        get
        {   
            Ray ray = Camera.main.ScreenPointToRay( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0 ) );
            RaycastHit hit = new RaycastHit();
            Physics.Raycast(ray, out hit, Mathf.Infinity, eventMaskGameWorld);
            return hit;
        }
    }

    public static RaycastHit getInputHitGUI
    {
        get
        {
            Ray ray = gCamera.Get("MainGUICamera").ScreenPointToRay( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0 ) );
            RaycastHit hit = new RaycastHit();
            // Only layer 11, mask 2048, counts as GUI.
            Physics.Raycast(ray, out hit, Mathf.Infinity, (1 << 11));
            return hit;
        }
    }

    /// <summary>
    /// Decodes GUI collider names of 3 to 5 characters: a capital letter, an underscore, then
    /// digits. X_201 gives id X and num 201, and D_0 gives D and 0. Any other name, such as Ok,
    /// leaves num -1 and id 'e'.
    /// </summary>
    public struct guiHit
    {
        public int num;
        public char id;

        public guiHit(string str)
        {
            num = -1;
            id = 'e';

            int len = str.Length;
            if ( len > 2 && len < 6 )
            {
                if ( str[1] == '_' )
                {
                    char charID = str[0];
                    // 65 to 90 is the ASCII range of A to Z.
                    if ( charID > 64 && charID < 91 )
                    {
                        num = 0;
                        for( int i = 2; i < len; i++ )
                        {
                            // Builds the number digit by digit, subtracting 48, the code of '0':
                            // for 201 the value goes 0, 2, 20, 201.
                            num = 10 * num + ( (int)str[i] - 48 );
                        }
                        id = charID;
                    }
                }
            }
        }
    }
}
