/*
 * Shows one enemy squad in a grid: ApplyContent displays the squad count and loads an icon named
 * by its tag from Textures/IconUnits, and Show switches every visual part and the collider
 * together.
 */
using UnityEngine;

public class pItemEnemy : pItem
{
    [SerializeField]
    private Collider colliderItem;
    [SerializeField]
    private UISprite background;
    [SerializeField]
    private UITexture icon;
    [SerializeField]
    private UILabel label;

    public override void ApplyContent<T>(T data)
    {
        // data must be a SquadOfEnemies.Content, because its fields are read right away.
        var content = data as SquadOfEnemies.Content;
        label.text = content.count.ToString();
        icon.mainTexture = Resources.Load<Texture>("Textures/IconUnits/" + content.tag.ToString());
    }

    public override bool Show
    {
        set
        {
            icon.enabled = value;
            background.enabled = value;
            colliderItem.enabled = value;
            label.enabled = value;
        }
    }
}
