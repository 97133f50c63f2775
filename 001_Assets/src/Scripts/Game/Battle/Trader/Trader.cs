/*
 * A trading boat that sails from the first point of its path to the second, shows its trade
 * interfaces while parked, and then sails back. Initiate must run first: it sets the level, fills
 * the interfaces with offers, stores the path and transform, and starts the Move coroutine that
 * drives the whole visit. MakeDeal is called after each trade; it shortens the stay and ends it
 * when no interface has goods left. The trader hands itself back to ManagerTrade once, either when
 * Move finishes or from OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EntitiesDataPlayer;

public class Trader : MonoBehaviour, Clickable
{
    /// <summary>
    /// Becomes true when every interface has sold out; this ends the parking countdown in Move.
    /// </summary>
    private bool nothingforsale = false;
    /// <summary>
    /// True when any offer's first resource is an artefact; the trader then stays parked while
    /// InterfaceTrader.Instance exists.
    /// </summary>
    bool IHaveArtefact = false;
    /// <summary>
    /// Index 0 plays while sailing, 1 on arrival, and 2 while parked.
    /// </summary>
    public  string[] clips = new string[]{ "Trade_Boat_#0_Float" , "Trade_Boat_#1_Dry_Paddle" , "Trade_Boat_#1_Idle" };
    public Animator mAnimator;
    [System.NonSerialized]
    public PathTrader path;
    public int level = 0;

    private float timeParking = 10;

    private int countGoods = 1;

    /// <summary>
    /// Always reports the click as handled without doing anything.
    /// </summary>
    public bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
    {
        return true;
    }

    public void OnHoverPointer(bool isOver)
    {
        // The tooltip only appears between arrival and departure.
        if (!startTrade)
            return;
        if (isOver)
        {
            mTooltipTrader.Initiate(LangXML.Label(55) + " ", TimeParking);
            myWin.Panel(_WindowPanel.Window.TooltipTrader, true);
        }
        else
        {
            myWin.Panel(_WindowPanel.Window.TooltipTrader, false);
        }
    }

    public float TimeParking
    {
        get { return timeParking; }
        set { timeParking = value; }
    }

    [SerializeField]
    private InterfaceTrader[] interfaces = new InterfaceTrader[1];

    public void MakeDeal()
    {
        // Scans the interfaces from last to first and stops at the first one that still has goods.
        int count = interfaces.Length;
        bool finish = true;
        while (count > 0)
        {
            if (interfaces[--count].currentCountGoods > 0)
            {
                finish = false;
                break;
            }
        }
        if (finish)
            nothingforsale=true;

        // Each deal scales the remaining stay by the configured factor.
        TimeParking *= ConfigTrade.kefTimeMakeDeal;
        //update quest conditions
        mQuest.UpdateConditions(ManagerTrade.QuestTradeOperation, 1);
    }

    public void Initiate(int _level, int countOffering, int levelPlayer, PathTrader _path)
    {
        IHaveArtefact = false;
        level = _level;
        TimeParking = ConfigTrade.timesParking[level];
        countGoods = ConfigTrade.countGoods[level];

        // Fills interfaces from index countOffering-1 downwards, so countOffering must not exceed
        // the interface count.
        while (countOffering > 0)
        {
            InterfaceTrader currentInterface = interfaces[--countOffering];
            cResource[] currentOffering = ConfigTrade.GenerateOffering(levelPlayer);
            if (currentOffering[0].type == pResources.Artefact)
            {
                IHaveArtefact = true;
            }
            // Artefact offers get a quantity of 1; other offers get the level's goods count.
            currentInterface.Initiate(this, currentOffering,
                  currentOffering[0].type != pResources.Artefact ? countGoods : 1);
        }

        path = _path;

        // Move uses cachedTransform, so it must be set before the coroutine starts.
        cachedTransform = transform;

        StartCoroutine(Move());

        name = typeof(Trader).Name;
        gameObject.tag = "BrameroDelete";
    }

    Transform cachedTransform;
    bool startTrade = false;
    bool isSetDestroy = false;

    IEnumerator Move()
    {
        Vector3[] positions = path.positions;
        #region Перемещение в точку 
        Vector3 start = positions[0], target = positions[1], offset = Vector3.zero;

        cachedTransform.position = start;

        Vector3 position = transform.position;

        float near = 0f;
        // The empty for loop hides every interface; the decrement happens in its iterator.
        for (int i = interfaces.Length; i > 0; interfaces[--i].Show = false) ;

        cachedTransform.rotation = Quaternion.LookRotation((target - start).normalized);

        if (mAnimator != null && clips != null)
        {
            mAnimator.Play(clips[0]);
        }

        Vector3 directionMove = (target - position).normalized;
        // Each Totem1 object adds 20% speed; base speed 5 with 2 totems gives 5 + 5*0.2*2 = 7.
        int[] counter = gDataLocations.CountObjects(new string[] { "Totem1" });
        do
        {
            yield return null;

            near = (target - position).magnitude;

            float Speed = ConfigTrade.speedToTrade[level];
            if (counter[0] > 0)
                Speed += Speed * 0.2f * (counter[0]);

            offset = directionMove * Time.deltaTime * Speed;
            // If a step would leave the boat farther from the target than before, it has passed
            // the target, so the boat snaps onto it and the loop ends.
            if ((target - (position + offset)).magnitude > near)
            {
                offset = target - position;
                near = 0;
            }

            position += offset;
            cachedTransform.position = position;
        } while (near > 0.1f);

        #endregion

        for (int i = interfaces.Length; i > 0; interfaces[--i].Show = true) ;
        if (Manager.typeCurrentLocation == _DataLocation.TypeLocation.MapOfBattle)
        {
            BrameroSpeak.ShowMessage(LangXML.Label(485));
        }
        SoundManager.StartSound(150, false, SoundManager.SoundType.GameEvent, 0);

        if (mAnimator != null && clips != null)
        {
            mAnimator.CrossFade(clips[1], 0.2f);

            // Waits for the length of the controller's second clip, which is indexed in the
            // controller and not looked up by the name in clips[1].
            yield return new WaitForSeconds(this.mAnimator.runtimeAnimatorController.animationClips[1].length);

            mAnimator.CrossFade(clips[2], 0.1f);
        }
        startTrade = true;

        // The stay counts down in 0.25 s steps and ends early once everything is sold.
        while (!nothingforsale && TimeParking > 0)
        {
            TimeParking -= 0.25f;
            yield return new WaitForSeconds(0.25f);
        }
        while (InterfaceTrader.Instance != null && IHaveArtefact)
        {
            yield return new WaitForSeconds(0.2f);
        }
        startTrade = false;

        for (int i = interfaces.Length; i > 0; interfaces[--i].Show = false) ;
        nothingforsale = true;

        float finishTimeTrade = nothingforsale ? 0 : ConfigTrade.finishTimeTrade;
        if (mAnimator != null && clips != null)
        {
            mAnimator.CrossFade(clips[0], 0.1f);
            yield return new WaitForSeconds(0.5f);
        }
        // The return path points from the arrival position back to the start.
        directionMove = (start - position).normalized;

        #region Перемещение из точки   

        do
        {
            yield return null;

            if (!nothingforsale && finishTimeTrade > 0)
            {
                finishTimeTrade -= Time.deltaTime;
                if (finishTimeTrade <= 0)
                {
                    int count = interfaces.Length;
                    nothingforsale = true;
                    while (count > 0)
                    {
                        interfaces[--count].Show = false;
                    }
                }
            }

            // Turns gradually towards the return heading until within 5 degrees of it.
            if (Quaternion.Angle(cachedTransform.rotation, Quaternion.LookRotation(directionMove)) > 5f)
            {
                cachedTransform.rotation = Quaternion.Slerp(cachedTransform.rotation, Quaternion.LookRotation(directionMove), Time.deltaTime * ConfigTrade.speedToRotate[level]);
            }

            near = (start - position).magnitude;
            offset = directionMove * Time.deltaTime * ConfigTrade.speedFromTrade[level];
            if ((start - (position + offset)).magnitude > near)
            {
                offset = start - position;
                near = 0;
            }

            position += offset;
            cachedTransform.position = position;

        } while (near > 0.1f);

        #endregion

        // isSetDestroy ensures ManagerTrade receives the trader only once, whether from here or
        // from OnDestroy.
        if (!isSetDestroy)
        {
            isSetDestroy = true;
            ManagerTrade.ReturnTrader(this);
        }

        yield return null;
    }

    void OnDestroy()
    {
        if (!isSetDestroy)
        {
            // The true flag marks a trader destroyed before its return trip finished.
            ManagerTrade.ReturnTrader(this,true);
        }
    }
}
