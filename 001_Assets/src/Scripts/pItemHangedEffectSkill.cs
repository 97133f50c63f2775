/*
 * Shows one effect hanging on a battle unit. ApplyContent stores the info, loads the icon from the
 * warrior-skill folder or the player-skill folder, and shows the stack count only above one. Start
 * subscribes a hover handler that builds the tooltip text and opens or closes the default tooltip
 * panel.
 */
using UnityEngine;

public class pItemHangedEffectSkill : pItem
{
    public EntitiesDataBattle.infoHangingEffectSkill content;
    public Collider collider;
    public UISprite background;
    public UITexture icon;
    public UILabel label;

    void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            // The player-skill branch is taken whenever skillPlayer is not None; otherwise the
            // warrior skill's name and description are shown.
            if (content.effect.skillPlayer != pSkills.pID.None)
            {
                pSkills.dataSkill skillEntity = worldBattle.GetPlayerSkill(content.effect.skillPlayer);

                string text = string.Empty;
                for (int i = 0; i < skillEntity.influences.Length; i++)
                {
                    // Influences without the effect flag are skipped. Each remaining one adds its
                    // localised name and text for the skill's current level.
                    if (!skillEntity.influences[i].effect) continue;
                    string[] textBuff = skillEntity.influences[i].localize(skillEntity.levelCurrent);
                    text += textBuff[0] + ": " + "\n" + textBuff[1] + "\n" + "\n";
                }
            
                // A turn count below 100 is printed as a number, and 100 or more shows ∞. For
                // example, 3 prints "3" and 100 prints "∞".
                text += "Ходов: " + (content.effect.balanceTurns < 100 ? "" + content.effect.balanceTurns : "∞");
                mTooltipDefault.Initiate(BrameroLocalizNames.GetSkillName(skillEntity.id), text, new Vector2(75, 75), GetTransform.position, true);
            }
            else
            {
                SkillsBattleUnits.SkillBase skillEntity = SkillsBattleUnits.WarriorDataSkills.GetData(content.effect.skillWarrior);
                mTooltipDefault.Initiate(BrameroLocalizNames.GetSkillName(skillEntity.id), BrameroLocalizNames.GetSkillDescription(skillEntity.id), new Vector2(75, 75), GetTransform.position, true);
            }
        }
        // Runs on both entering and leaving, so moving off the cell closes the tooltip.
        myWin.Panel(_WindowPanel.Window.TooltipDefault, isOver);
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onHover += OnHoverEvent;
    }

    public override void ApplyContent<T>(T data)
    {
        content = data as EntitiesDataBattle.infoHangingEffectSkill;

        // The icon checks skillWarrior first, while the hover handler checks skillPlayer first.
        string path = content.effect.skillWarrior != SkillsBattleUnits.WarriorSkill.None ? "Textures/WarriorSkills/" + content.effect.skillWarrior.ToString() : "Textures/pSkills/" + content.effect.skillPlayer.ToString();

        icon.mainTexture = Resources.Load<Texture>(path);
        // A single stack hides the count label.
        label.enabled = content.count > 1;
        label.text = content.count.ToString();
    }

    public override bool Show
    {
        set
        {
            collider.enabled = value;
            icon.enabled = value;
            background.enabled = value;
            label.enabled = value;
        }
    }
}
