/// <summary>
/// Объект-представление для отоброжения данных о наградах
/// </summary>
public class pItemAward : pItem
{
    /// <summary>
    /// Награда
    /// </summary>
    public cResource award;

    /// <summary>
    /// Виджет, отображающий количество награды
    /// </summary>
    public UILabel label;

    /// <summary>
    /// Виджет, фон
    /// </summary>
    public UISprite background;//= area reward

    /// <summary>
    /// Виджет, содержащий иконку
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// Виджет, содержащий иконку
    /// </summary>
    public UITexture icon_texture;

    /// <summary>
    /// Заполнение виджетов данными
    /// </summary>
    /// <param name="data">Награда</param>
    public override void ApplyContent<T>(T data)
    {
        award = data as cResource;
        label.text = award.count.ToString();
        // Ordinary resources use an atlas sprite named after the resource type; artefacts use a
        // texture found by award.id cast to an artefact id.
        if(award.type != EntitiesDataPlayer.pResources.Artefact)
        {
            icon.spriteName = award.type.ToString();
            icon_texture.enabled = false;
        }
        else
        {
            // For artefacts, only the texture widget stays visible.
            icon.enabled = false;
            icon_texture.mainTexture = pDataArtefacts.iconArtefact((pArtefacts.pIdArtefact)award.id);
            icon_texture.enabled = true;
        }
    }

    /// <summary>
    /// Переключатель отображения
    /// </summary>
    public override bool Show
    {
        set
        {
            // Show leaves icon_texture as ApplyContent set it.
            icon.enabled = value; // icon resource
            background.enabled = value; //grid
            label.enabled = value;
        }
    }
}
