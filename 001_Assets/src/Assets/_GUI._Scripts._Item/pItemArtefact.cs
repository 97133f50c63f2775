/// <summary>
/// Объект-представление, предмет GUI
/// </summary>
public class pItemArtefact : pItem
{
    /// <summary>
    /// Содержимое предмета
    /// </summary>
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
        // The tooltip is filled only on hover-in, while the panel is opened or closed on both
        // hover-in and hover-out.
        if(isOver )
            mTooltipArtefact.Initiate(this.content, this.transform.position);
       
        myWin.Panel(_WindowPanel.Window.TooltipArtefact, isOver);
    }

    public override void editInitiate(string id)
    {
        collider.name = id;
    }
    
    /// <summary>
    /// Заполнение виджетов содержимым
    /// </summary>
    /// <param name="data">Содержимое предмета</param>
    public override void ApplyContent<T>(T data)
    {
        // data must be a dataArtefact; any other type leaves content null and the next line
        // throws.
        content = data as pArtefacts.dataArtefact;
        ID = content.artefact.ToString();
        icon.mainTexture = pDataArtefacts.iconArtefact(content.artefact);
    }
    
    /// <summary>
    /// Отображение виджетов, видимость предмета
    /// </summary>
    public override bool Show
    {
        set
        {
            // Only the collider and icon are toggled; the background stays as it is.
            collider.enabled = value;
            icon.enabled = value;
        }
    }
}
