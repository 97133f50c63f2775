/// <summary>
/// Объект-представление, предмет GUI
/// </summary>
public class pItemGUI : pItem
{
    /// <summary>
    /// Коллайдер, принимающий события
    /// </summary>
    public UnityEngine.Collider collider;

    /// <summary>
    /// Виджет, с фоном
    /// </summary>
    public UISprite background;

    /// <summary>
    /// Виджет, отображающий наименование
    /// </summary>
    public UILabel label;
    
    /// <summary>
    /// This item carries no content; it is fixed layout.
    /// </summary>
    public override void ApplyContent<T>(T data)
    {
        //do nothing
    }

    public override bool Show
    {
        set
        {
            collider.enabled = value;
            // Deactivating the GameObject also stops every script on it until Show is set back to
            // true.
            gameObject.SetActive(value);
        }
    }
}
