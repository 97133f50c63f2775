/// <summary>
/// Объект-представление, предмет GUI
/// </summary>
public class pItemArtefactUsed : pItem
{
    /// <summary>
    /// Содержимое предмета
    /// </summary>
    [System.NonSerialized]//скрытые NGUI события иначе сериализуют объект
    public pArtefacts.dataArtefact content;

    /// <summary>
    /// Коллайдер, принимающий события
    /// </summary>
    public UnityEngine.Collider collider;

    /// <summary>
    /// Виджет, фон
    /// </summary>
    public UISprite background;

    /// <summary>
    /// Виджет, содержащий иконку с рамкой по умолчанию
    /// </summary>
    public UISprite defaultIcon;

    /// <summary>
    /// Виджет, содержащий иконку
    /// </summary>
    public UITexture icon;

    private void Start()
    {
        UIEventListener listener = UIEventListener.Get(gameObject);
        listener.onHover += new UIEventListener.BoolDelegate(this.OnItemHover);
    }

    private void OnItemHover(UnityEngine.GameObject go, bool isOver)
    {
        // An empty slot after Reset has null content, so hovering it neither fills the tooltip nor
        // opens or closes its panel.
        if (content == null)
            return;

        if (isOver)
            mTooltipArtefact.Initiate(this.content, this.transform.position);
        myWin.Panel(_WindowPanel.Window.TooltipArtefact, isOver);
    }

    public override void editInitiate(string id)
    {
        collider.name = id;
    }

    /// <summary>
    /// Сброс предмета
    /// </summary>
    public override void Reset()
    {
        // An empty slot shows the default framed icon and the background in the default slot
        // colour; ApplyContent switches these back.
        icon.enabled = false;
        defaultIcon.enabled = true;
        background.enabled = true;
        content = null;
        background.color = mInventory.defaultColorSlot;
    }

    /// <summary>
    /// Заполнение виджетов содержимым
    /// </summary>
    /// <param name="data">Содержимое предмета</param>
    public override void ApplyContent<T>(T data)
    {
        content = data as pArtefacts.dataArtefact;
        ID = content.artefact.ToString();
        // The texture is looked up by the artefact's enum name under Resources; a missing file
        // leaves the icon without a texture.
        icon.mainTexture = UnityEngine.Resources.Load<UnityEngine.Texture>("Textures/pArtefacts/" + content.artefact.ToString());

        icon.enabled = true;
        // A filled slot hides both default widgets, mirroring Reset.
        background.enabled = false; // default artefacts 
        defaultIcon.enabled = false;// default artefacts 
    }
    
    /// <summary>
    /// Отображение виджетов, видимость предмета
    /// </summary>
    public override bool Show
    {
        set
        {
            // Show enables or disables all four widgets together, regardless of whether the slot
            // is filled or empty.
            collider.enabled = value;
            icon.enabled = value;
            background.enabled = value;
            defaultIcon.enabled = value;
        }
    }
}
