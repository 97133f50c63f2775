using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Локация для квестовых битв.
/// </summary>
public class caveEntered : worldObject
{
    //BattleID для квестовых битв.
    public string BattleID = "CaveEnemies";

    //Десантируемая армия.
    public List<SquadOfEnemies.Content> defaultEnemies = new List<SquadOfEnemies.Content>();

    //Время рестарта.
    public float timeRestart = 360;

    //Локация для квестовых битв.
    public _DataLocation.ListLocation
        BattleLocation = _DataLocation.ListLocation.Battle1;

    /// <summary>
    /// Instance and the static fields outlive this object, so the restart countdown and enemies
    /// carry over between scene loads.
    /// </summary>
    public static caveEntered Instance;

    //Для обратного отсчета до рестарта.
    const float timeStepCoolDown = 0.25f;
    /// <summary>Десантированные враги в пещере.</summary>
    public static List<SquadOfEnemies.Content> enemies = new List<SquadOfEnemies.Content>();

    static bool isInitiate = false;
    /// <summary>Время обратного отчета до рестарта в пещере.</summary>
    static float balanceTimeRestart = 0f;
    /// <summary>Полное время перезарядки для пещеры. Используется для анимации процесса.</summary>
    public static float allTimeRestart = 1f;
    /// <summary>Перезаряжается ли пещера.</summary>
    bool isRestarting { get { return (balanceTimeRestart > 0f); } }

    /// <summary>
    /// A full restart always counts down from timeRestart.
    /// </summary>
    void _Restart() { StartCoroutine(DelayRestart(timeRestart, timeRestart)); }

    /// <summary>Начало перезарядки.</summary>
    public static void Restart()
    {
        enemies = mArmy.Instance.RandomSquadOfEnemies;
        if (Instance != null && !Instance.isRestarting) Instance._Restart();
        // The countdown value is reset even when a restart is already running, which starts it
        // over from the full time.
        balanceTimeRestart = allTimeRestart;
    }

    void Start()
    {
        Instance = this;
        if (!isInitiate)
        {
            // Default enemies are used only on the first start, so later instances keep the
            // enemies picked by Restart.
            enemies = defaultEnemies;
            isInitiate = true;
        }
        allTimeRestart = timeRestart;
        // Resumes a countdown that was still running when the last instance went away.
        if (balanceTimeRestart > 0f) StartCoroutine(DelayRestart(balanceTimeRestart, timeRestart));
    }

    /// <summary>Задержка до рестарта пещеры.</summary>
    IEnumerator DelayRestart(float _balanceTimeRestart, float _timeRestart)
    {
        balanceTimeRestart = _balanceTimeRestart;

        while (balanceTimeRestart > 0f)
        {
            yield return new WaitForSeconds(timeStepCoolDown);
            // Ticks every 0.25 s, so 360 s takes 1440 steps. The clamp below stops at 0.
            balanceTimeRestart -= timeStepCoolDown;
            if (balanceTimeRestart < 0f) balanceTimeRestart = 0f;

            if (mTooltipGameObject.idProcess.Equals(instanceId) && myWin.isOpened(_WindowPanel.Window.TooltipWorldObject))
            {
                // Shows progress only in this cave's open tooltip. After 90 s of 360 it shows
                // 0.25.
                mTooltipGameObject.valueProcess = (1f - balanceTimeRestart / _timeRestart);
            }
        }

        if (mTooltipGameObject.idProcess.Equals(instanceId)) myWin.Panel(_WindowPanel.Window.TooltipWorldObject, false);
    }

    /// <summary> checks whether object is selected ilibd, clicked by mouse, touched on android phone and if so handles it accordingly</summary>
    public override bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
    {
        if (isRestarting) { BrameroSpeak.ShowMessage(LangXML.Label(96)); return false; }

        Instance = this;
        // The other target is cleared, so the attack window refers to this cave.
        globalMapFlag.Instance = null;
        myWin.Panel(_WindowPanel.Window.AttackEnemy, true);

        return false;
    }

    /// <summary> called when cursor goes over / out of this game object </summary>
    public override void OnHoverPointer(bool _isOver)
    {
        if (!isRestarting) mCursor.SetCursor = (_isOver ? cursorAction : typeAction.Main);
        else
        {
            if (_isOver)
            {
                var value = (balanceTimeRestart > 0f ? 1f - balanceTimeRestart / timeRestart : 0f);
                mTooltipGameObject.Initiate(string.Empty, true, value, instanceId);
            }
            myWin.Panel(_WindowPanel.Window.TooltipWorldObject, _isOver);
        }
    }
}
