/*
 * Shows one warrior statistic entry: ApplyContent loads the unit icon by tag, writes the count in
 * red and makes the cell visible. Show always hides the totem label, so ShowTotemCount has to be
 * called after ApplyContent to display it.
 */
using UnityEngine;

public class pItemInfoWarrior : pItem
{
    public UILabel label;
    public UILabel labelTotem;
    public UISprite background;
    public UITexture icon;

    public override void ApplyContent<T>(T data)
    {
        var content = data as EntitiesDataBattle.Statistic.StataWarrior;

        icon.mainTexture = Resources.Load<Texture>("Textures/IconUnits/" + content.tag.ToString());
        label.text = content.count.ToString();
        label.color = Color.red;
        Show = true;
    }

    public void ShowTotemCount()
    {
        labelTotem.gameObject.SetActive(true);
        labelTotem.enabled = true;
    }

    public override bool Show
    {
        set
        {
            // The totem label is optional on this item.
            if (labelTotem != null) labelTotem.enabled = false;

            label.enabled = value;
            icon.enabled = value;
            background.enabled = value;
        }
    }
}
