/*
 * Shows a warrior skill icon. The collider name encodes clickable active skills as "X_" plus the
 * id offset by 30, and any other skill as its plain enum name. Hovering shows the skill's name and
 * description in the default tooltip.
 */
using UnityEngine;

public class pItemSkillWarrior : pItem
{
    private SkillsBattleUnits.SkillBase content;
    public Collider collider;
    public UISprite background;
    public UITexture icon;
    public bool _clickableItem = true;

    public override void ApplyContent<T>(T data)
    {
        content = data as SkillsBattleUnits.SkillBase;
        icon.mainTexture = content.Icon;
        // For example, an active skill with id 2 on a clickable item is named "X_32". When clicks
        // are turned off, or the skill is inactive, the name is the skill id's name.
        collider.name = _clickableItem && content.active ? ("X_" + ((int)content.id + 30)) : content.id.ToString();
    }

    void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            mTooltipDefault.Initiate(BrameroLocalizNames.GetSkillName(content.id), BrameroLocalizNames.GetSkillDescription(content.id), new Vector2(75, 75), GetTransform.position, true);
        }
        // Runs on both entering and leaving, so the tooltip closes when the pointer leaves.
        myWin.Panel(_WindowPanel.Window.TooltipDefault, isOver);
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onHover += OnHoverEvent;
    }

    public override bool Show
    {
        set
        {
            collider.enabled = value;
            icon.enabled = value;
            background.enabled = value;
        }
    }
}
