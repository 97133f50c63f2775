/*
 * Skill tooltip showing the skill name with a one-based level, a level-specific description and up
 * to four name/value parameter rows, one per influence. The background height grows with the
 * number of rows. Unused rows are disabled. The panel is then placed at the given point with the
 * given offset. A null data argument leaves the panel untouched. The component is resolved once
 * and shared through a static field.
 */
using UnityEngine;

public class mTooltipSkillPlayer : mTooltip
{
    private static mTooltipSkillPlayer current;
    public UILabel label_description;
    public UILabel label_title;
    public UILabel[] labels_parameters = new UILabel[4];
    public UILabel[] labels_valuesParameters = new UILabel[4];
    public UISprite icon_Background;
    public UISprite icon_coolDown;
    public UILabel label_coolDown;
    public UISprite icon_lineSplit;

    public static void Initiate(pSkills.dataSkill data, int levelData, Vector3 positionInitiate, Vector2 offset)
    {
        if (data != null)
        {
            if (!current)
            {
                current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipSkillPlayer).GetComponent<mTooltipSkillPlayer>();
            }
            string skillName = BrameroLocalizNames.GetSkillName(data.id);
            // levelData is zero-based; the title shows levelData + 1.
            current.label_title.text = skillName + " " + LangXML.Label(412) + " " + (levelData + 1);
            current.label_description.text = BrameroLocalizNames.GetSkillDescription(data.id, levelData);
            int length = data.influences.Length;
            // Assumes no more influences than parameter labels (four by default), otherwise
            // indexing fails.
            for (int i = 0; i < length; i++)
            {
                // Each influence returns a pair: element 0 is the parameter name and element 1 its
                // value.
                string[] parameterTexts = data.influences[i].localize(levelData);
                current.labels_parameters[i].text = parameterTexts[0];
                current.labels_valuesParameters[i].text = parameterTexts[1];
                current.labels_parameters[i].enabled = true;
                current.labels_valuesParameters[i].enabled = true;
            }
            // Base height of 135 plus 18 per row; three influences give 135 + 54 = 189.
            current.icon_Background.height = 0x87 + (length * 0x12);
            length = current.labels_parameters.Length;
            // Starts after the last used row and disables the rest, so rows from an earlier,
            // longer skill disappear.
            for (int j = data.influences.Length; j < length; j++)
            {
                current.labels_parameters[j].enabled = false;
                current.labels_valuesParameters[j].enabled = false;
            }
            current.offsetX = offset.x;
            current.offsetY = offset.y;
            current.UpdatePlace(positionInitiate);
        }
    }
}
