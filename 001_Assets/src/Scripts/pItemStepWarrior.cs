/*
 * Shows one unit in the battle turn-order bar. ApplyContent picks the enemy or friend background,
 * colours the unit that is taking its step, loads its icon, shows its creature count except for
 * the main hero, and enables the scale effect only for enemies. Select highlights the cell and
 * enlarges it to 1.15, and Reset restores the colour saved by ApplyContent and the normal scale.
 * Hover is passed on to worldBattle.
 */
using UnityEngine;

public class pItemStepWarrior : pItem
{
    public Unit warrior;
    public UIButtonScale effectScale;
    public UILabel label;
    public UISprite background;
    public UITexture icon;
    public Collider cachedCollider;

    /// <summary>
    /// Saved so that Reset restores the step colour for the acting unit instead of always the
    /// default colour.
    /// </summary>
    private Color currentColor = Color.white;

    private static Vector3 selectedScaleItem = new Vector3(1.15f, 1.15f, 1.15f);

    public override void Select()
    {
        background.color = mGUIBattle.colorCurrentIconStep;
        GetTransform.localScale = selectedScaleItem;
    }

    public override void Reset()
    {
        background.color = currentColor;
        GetTransform.localScale = UnityEngine.Vector3.one;
    }

    public override void ApplyContent<T>(T data)
    {
        warrior = data as Unit;
        background.spriteName = warrior.isEnemy ? "Win_battle_enemy" : "Win_battle_firend";
        currentColor = warrior.myStep ? mGUIBattle.colorCurrentIconStep : mGUIBattle.colorDefaultIconStep;
        background.color = currentColor;
        icon.mainTexture = Resources.Load<Texture>("Textures/IconUnits/" + warrior.main.tag);
        // Fetched lazily when the field was not assigned.
        if (!effectScale) effectScale = gameObject.GetComponent<UIButtonScale>();
        effectScale.enabled = warrior.isEnemy;
        if (!warrior.MainHero)
        {
            label.text = ""+warrior.currentCountCreatures;
            label.enabled = true;
        }
        else label.enabled = false;
    }

    void Start()
    {
        // Assigning with = replaces any other hover handler on this object, unlike the += used by
        // the other items.
        UIEventListener.Get(this.gameObject).onHover = OnHoverItem;
    }

    void OnHoverItem(GameObject go, bool isOver)
    {
        worldBattle.ItemStepWarriorOnHover(warrior, isOver);
    }

    public override bool Show
    {
        set
        {
            icon.enabled = value;
            background.enabled = value;
            label.enabled = value;
        }
    }
}
