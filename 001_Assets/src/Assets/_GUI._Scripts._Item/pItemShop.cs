/// <summary>
/// Объект-представление, таверна
/// </summary>
public class pItemShop : pItem
{
    //ограничения на количество требуемых материалов
    //def = 2
    private const int maxRequired = 2;
	/// <summary>
	/// Optional tutorial object. The first ApplyContent destroys it, and after that Unity's null
	/// comparison treats it as null.
	/// </summary>
	public UnityEngine.GameObject helpArrow;
    public pShop.ItemContent content;
    /// <summary>
    /// The first ApplyContent sets this flag through Initiate.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Initiate replaces this white default with the prefab colour of labels[0], so affordable
    /// labels return to their designed colour.
    /// </summary>
    private UnityEngine.Color colorLabel = UnityEngine.Color.white;

    /// <summary>
    /// Кнопка купить
    /// </summary>
    public myNGUIClasses.gButton_v2_0 buttonBuy;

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

    //координаты отображения требуемых ресурсов (одного, второго)
    private static UnityEngine.Vector3[] positionIconsRequired = new UnityEngine.Vector3[3] { new UnityEngine.Vector3(42.06f, -35.57f, 0f), new UnityEngine.Vector3(-21.29f, -35.57f, 0f), new UnityEngine.Vector3(16.106f, -35.57f, 0f)};
    /// <summary>
    /// Indices 0 and 1 hold the default places of the two requirement slots. Index 2 holds the
    /// place for slot 0 when it is the only requirement.
    /// </summary>
    private static UnityEngine.Vector3[] positionLabelsRequired = new UnityEngine.Vector3[3] { new UnityEngine.Vector3(28.85f, -35.57f, 0f), new UnityEngine.Vector3(-34.08645f, -35.57f, 0f), new UnityEngine.Vector3(2.897f, -35.57f, 0f) };

    public override void editInitiate(string idButton)
    {
        colliders[0].name = idButton;
    }

    public override string[] GetLocalize()
    {
        // Requires ApplyContent to have set content, with idXML holding at least two label ids.
        return new string[] { LangXML.Label(content.idXML[0]), LangXML.Label(content.idXML[1]) };
    }

#region initiate structure data

    /// <summary>
    /// Заполнение виджетов
    /// </summary>
    /// <param name="data">Содержимое</param>
    public override void ApplyContent<T>(T data)
    {
        // Initiate must run before the loop below recolours labels[0]. Otherwise red from an
        // unaffordable item could be captured as the normal colour.
        if (!isInit)
            Initiate();

        content = data as pShop.ItemContent;
        //если был обучающий элемент
        if(helpArrow != null)
            UnityEngine.Object.Destroy(helpArrow);

        ID = content.ID;
        // The localized name is written back into the shared content object.
        content.name = BrameroLocalizNames.GetStructureName(content.name);
        labels[4].text = content.name;
        sprites[4].spriteName = content.icon;

        bool canBuy = true;
        bool availableByLevel = content.LevelPlayer <= Player.Level;

        int countRequired = content.resourcesCount;
        // There are up to two requirement slots. Each one is filled and checked when it exists,
        // and hidden otherwise.
        for (int i = 0; i < maxRequired; i++)
        {
            if (i < countRequired)
            {
                labels[i].text = UnityEngine.Mathf.Abs(content.resourcesRequired[i].count).ToString();
                sprites[i].spriteName = content.resourcesRequired[i].type.ToString();

                // Any unaffordable requirement disables the purchase and shows its count in red.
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
                sprites[i].enabled = false;
                labels[i].enabled = false;
            }
        }

        //Если один требуемый ресурс тогда положени первого
        if (countRequired == 1)
        {
            // With exactly one requirement, slot 0 moves to the single-item position. For example,
            // countRequired 1 moves the label to x 2.897 and the icon to x 16.106.
            labels[0].cachedTransform.localPosition = positionLabelsRequired[2];
            sprites[0].cachedTransform.localPosition = positionIconsRequired[2];
        }
        else // по умолчанию
        {
            // Zero or two requirements restore the default layout. Widgets are reused, so a
            // single-requirement layout from a previous item would otherwise remain.
            labels[0].cachedTransform.localPosition = positionLabelsRequired[0];
            sprites[0].cachedTransform.localPosition = positionIconsRequired[0];

            labels[1].cachedTransform.localPosition = positionLabelsRequired[1];
            sprites[1].cachedTransform.localPosition = positionIconsRequired[1];
        }

        labels[5].enabled = !availableByLevel;
        if (!availableByLevel)
        {
            // Shows the level text followed by the required level number.
            labels[5].text = LangXML.Label(51) + content.LevelPlayer;
            buttonBuy.Show = false;
        }
        else
        {
            buttonBuy.Show = availableByLevel;
            // The button stays visible but is inactive and unclickable when any shown requirement
            // is unaffordable.
            buttonBuy.Active = canBuy;
            buttonBuy.collider.enabled = canBuy;
        }
    }
    #endregion
    
    void Initiate()
    {
        isInit = true;
        // Captures the designer-set colour of the first requirement label before any item
        // recolours it.
        colorLabel = labels[0].color;
    }


    /// <summary>
    /// Toggles every non-null sprite, label and collider in the arrays.
    /// </summary>
    public override bool Show
    {
        set
        {     
            for (int i = 0; i < sprites.Length; i++)
            {
                if(sprites[i] != null)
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

            // A hidden item drops its content ID in favour of the placeholder.
            if(!value)
                ID = "uniqID";
        }
    }
}
