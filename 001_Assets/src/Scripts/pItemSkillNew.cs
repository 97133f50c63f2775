/*
 * Shows one learnable skill on the level-up screen. ApplyContent stores the skill, loads its icon
 * from Textures/pSkills by id, and makes the collider and icon visible; GetContent hands back the
 * stored skill.
 */
using UnityEngine;

public class pItemSkillNew : pItem
{
    [System.NonSerialized]
    public pSkills.dataSkill content;
    [SerializeField]
    private Collider colliderItem;
    [SerializeField]
    private UITexture icon;

    public override T GetContent<T>()
    {
        // Returns null if the stored skill is not a T.
        return content as T;
    }

    public override void editInitiate(string id)
    {
    }

    public override void ApplyContent<T>(T data)
    {
        content = data as pSkills.dataSkill;
        icon.mainTexture = Resources.Load<Texture>("Textures/pSkills/" + content.id.ToString());
        Show = true;
    }

    public override bool Show
    {
        set
        {
            colliderItem.enabled = value;
            icon.enabled = value;
        }
    }
}
