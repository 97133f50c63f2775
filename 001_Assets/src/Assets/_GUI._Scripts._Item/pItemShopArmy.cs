/// <summary>
/// Объект-представление, добавление воинов в войско
/// </summary>
public class pItemShopArmy : pItem
{
    //Кнопка  купить
    public myNGUIClasses.gButton_v2_0 button;

    /// <summary>
    /// Данные юнита для покупки
    /// </summary>
    [System.NonSerialized]
    public EntitiesDataBattle.Warrior content;

    /// <summary>
    /// Виджет "имя юнита"
    /// </summary>
    public UILabel label;

    /// <summary>
    /// Виджет, фон иконки юнита
    /// </summary>
    public UISprite background;
    /// <summary>
    /// Виджет, содержащий иконку юнита
    /// </summary>
    public UITexture icon;
    /// <summary>
    /// Виджет, содержащий иконку ресурса покупки
    /// </summary>
    public UISprite iconResource;
    /// <summary>
    /// Виджет, содержащий информацию о стоимости юнита
    /// </summary>
    public UILabel price;
    /// <summary>
    /// Виджет, содержащий информацию о требуемых условиях или макслимите юнитов
    /// </summary>
    public UILabel message;
    /// <summary>
    /// Виджет, содержащий информацию о доступности
    /// </summary>
    public UILabel info;

    public override void editInitiate(string id)
    {
        button.collider.name = id;
    }

    public override bool Show
    {
        // Setting Show has no effect on any widget of this item.
        set{}
    }

    /// <summary>
    /// Применить данные к виджетам
    /// </summary>
    /// <param name="data">Данные юнита для покупки</param>
    public override void ApplyContent<T>(T data)
    {
        content = data as EntitiesDataBattle.Warrior;
        // The unit icon is loaded by the enum name of content.tag.
        icon.mainTexture = UnityEngine.Resources.Load<UnityEngine.Texture>("Textures/IconUnits/" + content.tag);
        // The localized name overwrites content.buy.name in place.
        content.buy.name = BrameroLocalizNames.GetWarriorName(content.buy.name);

        label.text = content.buy.name; // warrior name
        // Shows label 67, then available/maximum, for example "3/10".
        info.text = LangXML.Label(67) + " " + content.countAvailable + "/" + content.countMaxPossible;

        bool withMessage = false;
        // maxCountCanAdd below 1 means no unit can be added: a message replaces the price,
        // resource icon and button.
        if (content.maxCountCanAdd < 1)
        {
            if(content.countRequiredBuilding < 1)
            {
                // Tags not listed here keep whatever message text was set before.
                switch(content.tag)
                {
                    case EntitiesDataBattle.WarriorTag.Defender:
                    case EntitiesDataBattle.WarriorTag.Hunter:
                        message.text = LangXML.Label(53) + " " + LangXML.Label(178);
                        break;

                    case EntitiesDataBattle.WarriorTag.Shaman:
                    case EntitiesDataBattle.WarriorTag.Jagular:
                        message.text = LangXML.Label(53) + " " + LangXML.Label(179);
                        break;
                    
                    case EntitiesDataBattle.WarriorTag.Leader:
                    case EntitiesDataBattle.WarriorTag.AncientSnake:
                        message.text = LangXML.Label(53) + " " + LangXML.Label(180);
                        break;
                }
            }
            else
                message.text = LangXML.Label(69);

            withMessage = true;
        }
        else
        {
            // priceWarrior is applied to the base price, and the result is shown as a magnitude.
            price.text = UnityEngine.Mathf.Abs(mArmy.priceWarrior(content.buy.price.count)).ToString();
            price.color = content.enoughFunds ? UnityEngine.Color.white : UnityEngine.Color.red;

            iconResource.spriteName = content.buy.price.type.ToString();
            // Active is set only in this branch; with a message shown, the hidden button keeps its
            // previous state.
            button.Active = content.enoughFunds;
        }

        message.enabled = withMessage;
        price.enabled = !withMessage;
        iconResource.enabled = !withMessage;
        button.Show = !withMessage;
        // The collider follows enoughFunds even when the button is hidden because of a message.
        button.collider.enabled = content.enoughFunds;
    }
}
