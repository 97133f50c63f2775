/*
 * Shows one skill in the player's skill book. ApplyContent loads the icon, renames the collider
 * for active skills and, while the skill is on cooldown, dims the icon and shows the remaining
 * count.
 */
using UnityEngine;

public class pItemSkillPlayerBook : pItem
{
    private pSkills.dataSkill content;

    public Collider collider;
    public UISprite iconCoolDown;
    public UITexture icon;
    public UILabel counter;

    public override T GetContent<T>()
    {
        return content as T;
    }

    public override void ApplyContent<T>(T data)
    {
        content = data as pSkills.dataSkill;
        icon.mainTexture = Resources.Load<Texture>("Textures/pSkills/" + content.id.ToString());

        if (content.active)
        {
            // For example, skill id 5 gives the collider the name "X_75".
            collider.name = "X_" + (70 + (int)content.id).ToString();
        }

        // A positive cooldown shows the overlay and counter and draws the icon at half opacity;
        // zero or less restores full opacity.
        if (content.coolDown > 0)
        {
            iconCoolDown.enabled = true;
            counter.text = content.coolDown.ToString();
            counter.enabled = true;
            icon.alpha = .5f;
        }
        else
        {
            icon.alpha = 1;
            iconCoolDown.enabled = false;
            counter.enabled = false;
        }
    }

    public override void editInitiate(string id)
    {
        // A name set here is replaced by ApplyContent for active skills.
        collider.name = id;
    }

    public override bool Show
    {
        set
        {
            collider.enabled = value;
            icon.enabled = value;
            // Showing the item again does not bring back the cooldown parts; applying the content
            // again does.
            if (!value)
            {
                iconCoolDown.enabled = false;
                counter.enabled = false;
            }
        }
    }
}
