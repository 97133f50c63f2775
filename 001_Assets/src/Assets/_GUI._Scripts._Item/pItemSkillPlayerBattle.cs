/// <summary>
/// Объект-представление, умеление игрока
/// </summary>
public class pItemSkillPlayerBattle : pItemSkillPlayer
{
    //скилл на кулдауне
    public UISprite sprite_cooldown;

    //id префикс кликабельной области
    //например player_choice_pattern_1, стандартно нужно удлинить префикс
    public string idClickable = "X_";

    public override void ApplyContent<T>(T data)
    {
        base.ApplyContent<T>(data);
        // This runs on every fill and replaces any name set by editInitiate. For example, id 2
        // with the default prefix gives "X_72".
        item_collider.name = idClickable + (70 + (int)content.id).ToString();

        // A positive cooldown dims the icon to half alpha and shows the cooldown sprite.
        if(content.coolDown > 0)
        {
            sprite_cooldown.enabled = true;
            texture_icon.alpha = .5f;
        }
        else
        {
            texture_icon.alpha = 1f;
            sprite_cooldown.enabled = false;
        }
    }
}
