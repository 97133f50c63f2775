using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Static tuning for trader spawning, prices and offers.
/// </summary>
public static class ConfigTrade {

    /// <summary>
    /// каждые _N секунд проводится процесс проверки на появление торговцев
    /// Configured appearance every _N seconds is carried out the process of verification on the appearance of merchants
    /// </summary>
    public static readonly float timeIntervalCheckAppearTraider =  3;

    /// <summary>
    /// Шанс появления торговца будет увеличиватся с течением времени игры
    /// The chance of a merchant appeared will increase over the gaming time
    /// </summary>
    public static readonly float kefChanceAppearTraider = 1.02f;

    /// <summary>
    /// шанс полуения артефакта у торговца
    /// chance of getting artifact merchant
    /// </summary>
    public static readonly float chanceGetArtefact = 0.018f;

    /// <summary>
    /// мин/макс отклонение стоимости товаров
    /// min / max deviation of the value of the goods
    /// </summary>
    public static readonly float minRangeCost = 0.4f;
    /// <summary>
    /// Bounds of the random price factor drawn by KefConvertCost.
    /// </summary>
    public static readonly float maxRangeCost = 2.4f;

    /// <summary>
    /// шанс и сумма уменьшения стоимости предмета 
    /// Chance and value to reduce the cost of the item
    /// </summary>
    public static readonly float minReduceCost = 1.5f;
    /// <summary>
    /// A factor above minReduceCost has a chanceReduceCost chance of losing valueReduce.
    /// </summary>
    public static readonly float chanceReduceCost = 0.6f;
    public static readonly float valueReduce = 1.1f;


    /// <summary>
    /// отклонение стоимости предъявляемого предмета торговцу
    /// deviation limit, is presented to the merchant value
    /// </summary>
    public static readonly float minRangeOffering = 0.4f;
    /// <summary>
    /// Multiplier range for the size of a non-artefact offer.
    /// </summary>
    public static readonly float maxRangeOffering = 1f;

    /// <summary>
    /// определяет, какие ресурсы могут быть затребованы от игрока 
    /// Defines what resources may be required from the players
    /// </summary>
    public static readonly cResource[] costResources = new cResource[]{
        new cResource(EntitiesDataPlayer.pResources.Money, 1),
        new cResource(EntitiesDataPlayer.pResources.Food, 3),
        new cResource(EntitiesDataPlayer.pResources.Stones, 9),
        new cResource(EntitiesDataPlayer.pResources.Skins, 12),
        new cResource(EntitiesDataPlayer.pResources.Wood, 6),
        new cResource(EntitiesDataPlayer.pResources.Crystals, 200),
    };


    /// <summary>
    /// определяет сколько игроку придется за товаром прийти
    /// determines how much the player will come for the goods
    /// </summary>
    public struct RelationPlayerLevel
    {
        /// <summary>
        /// Shared across all instances. GetDataTraider sets it to the band matching the player's
        /// level, and ManagerTrade uses it as the trader cap.
        /// </summary>
        public static int NeedTraiders = 0;

        public int maxLevel;
        public int needTraiders;
        /// <summary>
        /// levelBoad определяет какой корабль будет для торговцев
        /// levelBoad defines what ship will be waiting for merchants for
        /// </summary>
        public int levelBoad;


        public int countOffering;

        

        public RelationPlayerLevel(int _max, int _levelBoad, int _count, int _countOffering)
        {
            maxLevel = _max;
            levelBoad = _levelBoad;
            needTraiders = _count;
            countOffering = _countOffering;
        }
    }

    /// <summary>
    ///  параметры для создания торговцев, 
    ///  parameters for the creation of merchants
    /// </summary>
    public static readonly RelationPlayerLevel[] settingsTraiders = new RelationPlayerLevel[] {
        new RelationPlayerLevel(_max: 11, _levelBoad: 0, _count: 1, _countOffering: 1),
        new RelationPlayerLevel(_max: 21, _levelBoad: 1, _count: 3, _countOffering: 2),
        new RelationPlayerLevel(_max: 50, _levelBoad: 2, _count: 3, _countOffering: 2),
        new RelationPlayerLevel(_max: 99, _levelBoad: 3, _count: 4, _countOffering: 3)
    };


    /// <summary>
    /// Сонстанта для преобразование сложности товара в количество заработанного опыта
    /// сonstanta for converting the complexity of the product into the amount of experience earned
    /// </summary>
	public static readonly float kefConvertToMoney = 30;
	public static readonly float kefConvertToExp = 0.33f;
    public static readonly float kefTimeMakeDeal = 0.33f;


    public static readonly float[] speedToTrade = new float[] {6, 11, 12, 14};
    public static readonly float[] speedFromTrade = new float[] {6, 8, 9, 12};
    public static readonly float[] speedToRotate = new float[] { 0.19f, 0.2f, 0.15f, 0.1f };

    public static readonly float finishTimeTrade = 10;

    /// <summary>
    /// количество выставляемых сделок для торговцев
    /// number of deals put forward for the merchants
    /// </summary>
    public static readonly int[] countGoods = new int[] {4, 5, 6, 6 };

    /// <summary>
    /// время стоянки торгового корабля
    /// </summary>
    public static readonly int[] timesParking = new int[] { 180, 200, 220, 240 };

    /// <summary>
    /// рандомом выбирается тип торговца, в зависимости от уровня игрока
    /// randomly selected type of trader, depending on the player's level
    /// </summary>
    /// <returns>структру с типом корабля и количеством мерчантов </returns>
    public static RelationPlayerLevel GetDataTraider()
    {
        // count type of traiders
        List<RelationPlayerLevel> availableSettings = new List<RelationPlayerLevel>();

        // Bands are tried in ascending maxLevel order. The first band whose maxLevel exceeds the
        // level stops the search, and one of it and all lower bands is returned at random. At
        // level 15, entries 0 and 1 are equally likely. At level 99 or higher no band matches and
        // the method throws.
        for (int i = 0; i < settingsTraiders.Length; i++)
        {
            RelationPlayerLevel data = settingsTraiders[i];
            availableSettings.Add(data);

            if (Player.Level < data.maxLevel)
            {
                // NeedTraiders follows the player's band, not the randomly returned entry.
                RelationPlayerLevel.NeedTraiders = data.needTraiders;
                int index = Random.Range(0, availableSettings.Count);
                return availableSettings[index];
            }
        }
        availableSettings.Clear();
        throw new System.ExecutionEngineException("не найдены настройки для TradeManager");

    }

    /// <summary>
    /// высчитывает коэфициенты предлагаемых позиций.
    /// </summary>
    public static float KefConvertCost
    {
        get
        {
            // The value is uniform between 0.4 and 2.4. For example, 2.0 exceeds 1.5 and has a 60%
            // chance of dropping to 0.9. The lowest possible result after a reduction is 1.5 - 1.1
            // = 0.4.
            float value = minRangeCost + Random.value * (maxRangeCost - minRangeCost);

            // chance reduce cost
            if (value > minReduceCost && Random.value < chanceReduceCost)
            {
                value -= valueReduce;
            }

            if(value < 0.05f) value = 0.05f;

            return value;
        }
    }


    /// <summary>
    /// генерирует предложение торговцу.
    /// </summary>
    /// <param name="levelPlayer">уровень игрока</param>
	public static cResource[] GenerateOffering(int levelPlayer)
    {

        // define artefact
        cResource offer = new cResource(EntitiesDataPlayer.pResources.Artefact, 1);

        // Returns [offered goods, price, experience]. InterfaceTrader reads the entries in this
        // order.
        float roll = Random.value;
        // An artefact is offered only on a 1.8% roll, and only when the level has a random
        // artefact.
        bool isArtefact = roll < chanceGetArtefact && pDataArtefacts.GetRandomArtefacts(Player.Level) != pArtefacts.pIdArtefact.None;

        float chanceGetDoubleResource = 0.1f;
        int indexCost = -1;
        int indexReturn = 0;

        float countPayRes = 0;


        // define costResource
        if(!isArtefact)
        {
            // Each costResources count is the worth of one unit, with Money at 1. Level 10 gives a
            // worth of 300. If Food (3) is drawn with multiplier 0.5, the offer is 300 / 3 × 0.5 =
            // 50 Food.
            float avaregeMoney = (levelPlayer * kefConvertToMoney);

            indexCost = Random.Range(0, costResources.Length);
            // 10% chance to get gold payment
            if (Random.Range(0F, 1F) < chanceGetDoubleResource) indexCost = 0;
            // Index 0 is the entry favoured by both the 10% and 20% rolls.
            offer = new cResource(costResources[indexCost]);
            // Get count art
            offer.count = Mathf.RoundToInt( avaregeMoney / offer.count * Random.Range(minRangeOffering, maxRangeOffering));
            if (offer.count < 1) offer.count = 1;

            // The offer's total worth in units: 3 × 50 = 150 in the Food example.
            countPayRes = costResources[indexCost].count * offer.count;

        }else
        {
            pArtefacts.dataArtefact artefact = pDataArtefacts.Get(pDataArtefacts.GetRandomArtefacts(Player.Level));

            countPayRes = artefact.price;

            offer.id = (int)artefact.artefact;


        }


        // define paymentResource
        int attempts = 100;
        // Chooses a payment resource different from the offered one, but gives up after 100 draws.
        // For artefacts indexCost is -1, so the first draw always passes. The 20% bias toward
        // index 0 applies only when the offer is not already index 0.
        do
        {
            indexReturn = Random.Range(0, costResources.Length);
            attempts--;
            // 20% chance to get gold payment
            if (indexCost != 0 && Random.Range(0F, 1F) < chanceGetDoubleResource * 2) indexReturn = 0;

        } while (indexCost == indexReturn && attempts > 0);

        cResource cPayment = new cResource(costResources[indexReturn]);


        countPayRes *= KefConvertCost;

        // For example, 150 × factor 1.2 = 180 worth. Paid in Wood (6), that is 30 Wood, plus
        // round(180 × 0.33) = 59 experience.
        cPayment.count = Mathf.RoundToInt( countPayRes / cPayment.count );

        if (cPayment.count < 1) cPayment.count = 1;

        cResource cExpPayment = new cResource(EntitiesDataPlayer.pResources.Exp, Mathf.RoundToInt( countPayRes * kefConvertToExp ));



        return new cResource[]{ offer, cPayment, cExpPayment };
    }
}
