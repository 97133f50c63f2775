/// <summary>
/// Объект-представление, умеление игрока
/// </summary>
public class pItemSkillPlayer : pItem
{
    //показывать ли данные крайнего уровня
    public bool showNextLevelData;

    //данные умения
    //для показа крайнего уровня или показов при прокачке
    private int levelData;
    
    /// <summary>
    /// Данные умения
    /// </summary>
    [System.NonSerialized]
    public pSkills.dataSkill content;

    /// <summary>
    /// Виджет с количественным значением пассивки или количество выделяемых войнов на усиление
    /// </summary>
    public UILabel label_level;

    //кликабельная область панели
    public UnityEngine.Collider item_collider;
    //main icon
    public UITexture texture_icon;
    /// <summary>
    /// This offset is passed to the tooltip together with the item position.
    /// </summary>
    public UnityEngine.Vector2 showOffsetTooltip = new UnityEngine.Vector2(150f, 150f);//локальная координата окот иконки

    public override T GetContent<T>()
    {
        // Returns null when content cannot be cast to T.
        return content as T;
    }

    void OnHoverEvent(UnityEngine.GameObject go, bool isOver)
    {
        if (isOver)
            mTooltipSkillPlayer.Initiate(this.content, levelData, this.GetTransform.position, showOffsetTooltip);

        myWin.Panel(_WindowPanel.Window.TooltipSkillPlayer, isOver);
    }

	void Start()
	{
        UIEventListener.Get(gameObject).onHover += OnHoverEvent;
	}

    /// <summary>
    /// Заполнение виджетов данными
    /// </summary>
    /// <param name="data">Данные юнита</param>
    public override void ApplyContent<T>(T data)
    {
        content = data as pSkills.dataSkill;
        texture_icon.mainTexture = UnityEngine.Resources.Load<UnityEngine.Texture>("Textures/pSkills/" + content.id.ToString());
        levelData = showNextLevelData == false ? content.levelCurrent : content.levelUpgrade;
        // Levels are zero-based, so level 0 is displayed as "1".
        label_level.text = (levelData + 1).ToString();
    }

    public override void editInitiate(string id)
    {
        item_collider.name = id;
    }

    public override bool Show
    {
        set
        {
            // Show leaves item_collider enabled, so a hidden item still receives hover events.
            texture_icon.enabled = value;
            label_level.enabled = value;
        }
    }
}
