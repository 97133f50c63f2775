/// <summary>
/// Объект-представление, семена и растения
/// </summary>
public class pItemSeed : pItem
{
    //ограничения на количество требуемых материалов
    //def = 1
    private const int maxRequired = 1;
    
    /// <summary>
    /// Colour that an affordable requirement label is set back to. In this class it is never
    /// reassigned, so it stays white.
    /// </summary>
    private UnityEngine.Color colorLabel = UnityEngine.Color.white;
    
    /// <summary>
    /// Содержимое предмета
    /// </summary>
    [System.NonSerialized]
    public pShop.ItemContent content;

    /// <summary>
    /// Кнопка купить
    /// </summary>
    public myNGUIClasses.gButton_v2_1 buttonBuy;

    /// <summary>
    /// Иконки, ресурсы
    /// </summary>
    [UnityEngine.SerializeField]
    private UISprite[] sprites;

    /// <summary>
    /// Текстовые виджеты, имя, количество
    /// </summary>
    [UnityEngine.SerializeField]
    private UILabel[] labels;

    /// <summary>
    /// Коллайдеры, для кликабельных элементов: кнопки
    /// </summary>
    [UnityEngine.SerializeField]
    private UnityEngine.Collider[] colliders;
    
#region initiate structure data

    /// <summary>
    /// Заполнение виджетов
    /// </summary>
    /// <param name="data">Содержимое</param>
    public override void ApplyContent<T>(T data)
    {
        // The `as` cast gives null for any type other than pShop.ItemContent, and the next line
        // dereferences content, so callers must pass that type.
        content = data as pShop.ItemContent;
        ID = content.ID;

        // A name matching one of these fixed literals is replaced by a localized label. The
        // replacement is written into the shared data object itself, so other readers of content
        // also see the new name.
        if(content.name == "Виноград")
			content.name = LangXML.Label(84);
        
        #region name

        switch(content.name)
        {
            case "Лимон":
                content.name = LangXML.Label(82);
                break;
            case "Подсолнух":
                content.name = LangXML.Label(83);
                break;
            case "Кукуруза":
                content.name = LangXML.Label(85);
                break;
        }
        // Label slots are used as follows: 4 is the name, 0 is the requirement count, 1 is the
        // duration, 2 and 3 are bonuses, and 5 is the level message.
        labels[4].text = content.name;
        #endregion

        #region icon

        sprites[4].spriteName = content.icon;
        #endregion

        //общее время выращивания или создания
        labels[0].text = content.time.ToString();

        bool canBuy = true;
        // This is the level gate. With Player.Level 5 and LevelPlayer 6 it is false: requirement
        // widgets are hidden, the buy button is hidden, and labels[5] shows the level text.
        bool availableByLevel = content.LevelPlayer <= Player.Level;

        // Only the first maxRequired (one) of the countRequired requirements is drawn and checked.
        // Any further requirement does not affect canBuy.
        int countRequired = content.resourcesCount;

        if (availableByLevel)
        {
            #region structure from

            // When a requirement exists, this loop overwrites the time text written to labels[0]
            // above with the requirement count.
            for (int i = 0; i < maxRequired; i++)
            {
                if (i < countRequired)
                {
                    // Mathf.Abs shows the count without its sign, whatever sign it is stored with.
                    labels[i].text = UnityEngine.Mathf.Abs(content.resourcesRequired[i].count).ToString();
                    sprites[i].spriteName = content.resourcesRequired[i].type.ToString();

                    // A single unaffordable requirement disables buying and turns its label red.
                    if (!Player.isEnough(content.resourcesRequired[i], false))
                    {
                        canBuy = false;
                        labels[i].color = UnityEngine.Color.red;
                    }
                    else
                        labels[i].color = colorLabel;

                    sprites[i].enabled = true;
                    labels[i].enabled = true;
                }
                else
                {
                    // Widgets are reused between items, so unused slots must be hidden explicitly.
                    sprites[i].enabled = false;
                    labels[i].enabled = false;
                }
            }
            #endregion
        }
        else
            for (int i = 0; i < maxRequired; i++)
                sprites[i].enabled = labels[i].enabled = false;

        //длительность этапа, выращивания или создания
        labels[1].text = content.time.ToString();

        //бонусы
        labels[2].text = "+" + content.bonus[0].count;
        // labels[3] may be left unassigned. When it is assigned, bonus must hold at least two
        // entries.
        if(labels[3] != null)
            labels[3].text = content.bonus[1].count.ToString();

        labels[5].enabled = !availableByLevel;
        // The button appears only once the level is reached. It is active and clickable only if
        // every shown requirement is affordable.
        buttonBuy.Show = availableByLevel;
        if (!availableByLevel)
            labels[5].text = LangXML.Label(51) + content.LevelPlayer;
        else
        {
            buttonBuy.Active = canBuy;
            buttonBuy.collider.enabled = canBuy;
        }
    }
    #endregion


    /// <summary>
    /// Every non-null widget and collider in the three arrays follows the visibility flag. Null
    /// slots are skipped.
    /// </summary>
    public override bool Show
    {
        set
        {            
            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i] != null)
                    sprites[i].enabled = value;
            }
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i] != null)
                    labels[i].enabled = value;
            }

            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i] != null)
                    colliders[i].enabled = value;
            }

            // A hidden item gets the placeholder ID, so it no longer carries the ID of the content
            // it last showed.
            if(!value)
                ID = "uniqID";
        }
    }
    
    public override void editInitiate(string idButton)
    {
        // Collider slot 0 is expected to be the buy button, which receives the given id as its
        // name.
        colliders[0].name = idButton;
    }
}
