using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Торговый процессор.
/// </summary>
public class ManagerTrade : MonoBehaviour {
	#region KEY

    public const string QuestTradeOperation = "TradeOperation";
    public const string QuestTradeOperationCount = "TradeOperationCount";
	public const string AvailableTraidingID = "AvailableTraiding";
	#endregion

	#region STATIC

	private const string PathPrefabTraider = "Prefabs/Trade/TradeBoat_lvl";
	private static ManagerTrade Instance;
	#endregion

	/// <summary>
	/// count create new traiders
	/// </summary>
	public static List<Trader> traders = new List<Trader>();
    /// <summary>
    /// PathTrader instances add and remove themselves here on enable and disable.
    /// </summary>
    private static List<PathTrader> pathes = new List<PathTrader>();
    public static List<PathTrader> Pathes
    {
        get { return pathes; }
        set { pathes = value; }
    }

    /// <summary>
    /// Return trade to their pool. but if _trade will be destroy = erase _trade from pool;
    /// </summary>
    /// <param name="trader">Traider.</param>
    public static void ReturnTrader(Trader trader, bool SelfDestroy = false)
    {
        // Frees the path and drops the trader from the list. The object is destroyed here unless
        // SelfDestroy says the caller is already destroying it.
        trader.path.isFree = true;
        traders.Remove(trader);
        if (!SelfDestroy && trader != null) Object.Destroy(trader.gameObject);
    }

    /// <summary>
    /// торговцеы появляются в соответствии с уровнем игрока
    /// merchants are arriving in accordance with the level of the player
    /// </summary>
    public static void InitiateTraders(int PlayerLevel)
    {
        // настройки для создания торговцев
		ConfigTrade.RelationPlayerLevel settingsTraider = ConfigTrade.GetDataTraider();
        // filter free
        List<PathTrader> freePathes = Pathes.FindAll(delegate (PathTrader x) { return x.isFree; });

        // GetDataTraider has just refreshed NeedTraiders, so it must run first. At most one trader
        // spawns per call.
        if (traders.Count < ConfigTrade.RelationPlayerLevel.NeedTraiders && freePathes.Count > 0)
        {
            //select first or rndom free
            int ind = Random.Range(0, freePathes.Count);
            ind = 0;
            PathTrader path = freePathes[ind];
            // A path with an unset end has no positions. Returning before marking it busy keeps it
            // free.
            if (path.positions.Length == 0) return;
            freePathes.RemoveAt(ind);
            path.isFree = false;

            // The prefab path ends with levelBoad, for example TradeBoat_lvl2. The trader spawns
            // at the path start.
            Trader _trader = Creator.InstantiateGet<Trader>(Resources.Load(PathPrefabTraider + settingsTraider.levelBoad), path.positions[0]);
            _trader.Initiate(settingsTraider.levelBoad, settingsTraider.countOffering, Player.Level, path);
            traders.Add(_trader);

        }
    }

	/// <summary>
    /// каждые _N секунд проводится процесс проверки на появление торговца
    /// chance of a merchant appeared will increase over the gaming time
	/// </summary>
	static IEnumerator Process()
	{
		while(true)
		{
		    // Checks every 3 seconds, and spawns only once the AvailableTraiding unlock is set.
		    yield return new WaitForSeconds(ConfigTrade.timeIntervalCheckAppearTraider);

            float chanceCreate = Player.Level * ConfigTrade.kefChanceAppearTraider;

            if (pUnLock.IsUnLock(AvailableTraidingID, GameUnLock.typeUnLock.Actions)) InitiateTraders(Player.Level);
		}
	}

	/// <summary>
	/// Создается новый инстанс, так как не ясно, в какой момент будет готов объект, а он может быть необходим в ссылке на InterfaceTrader.Instance
	/// A new instance is created as it is not clear at what point the object will be ready, and it may be referenced in InterfaceTrader.Instance.
	/// </summary>
	public static void Initiate()
	{
        // Can be called again. The single instance is kept, the list is emptied, all paths are
        // freed and the loop restarts without running twice.
        if (Instance == null)
        {
            Instance = new GameObject().AddComponent<ManagerTrade>();
            Instance.name = "_ManagerTrade";
        }
        
        traders.Clear();
        // освободить все пути
        for (int i = 0; i < Pathes.Count; i++) Pathes[i].isFree = true;

        Instance.StopAllCoroutines();
		Instance.StartCoroutine(Process());
	}
}
