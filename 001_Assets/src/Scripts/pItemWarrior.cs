/*
 * Shows one army slot holding an AvailableSquad. Setting AvailableWarrior switches isFree and
 * visibility, and ApplyContent also looks up the Warrior through mArmy and shows "count/max".
 * Press starts a drag: it sets the static Selected, hides this slot and copies the squad into
 * mArmy.draggedItemWarrior at the same position. OnDragged moves an item with z fixed at -0.3, and
 * clearing Selected resets worldCamera.StopDraggedMoved.
 */
using UnityEngine;
using myNGUIClasses;

public class pItemWarrior : pItem
{
    private Transform trans;

    [System.NonSerialized]
    public AvailableSquad availableWarrior;
    [System.NonSerialized]
    public EntitiesDataBattle.Warrior warrior;

    public UILabel label;
    public UISprite background;
    public UITexture icon;
    public gButton_v3 button;

    public bool isFree = true;

    /// <summary>
    /// One selection is shared by all instances.
    /// </summary>
    private static pItemWarrior selected = null;

    public override void editInitiate(string id)
    {
        button.collider.name = id;
    }

    public static pItemWarrior Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
            // Only null resets the camera flag; a non-null value leaves it unchanged here.
            if (value == null) worldCamera.StopDraggedMoved = false;
        }
    }

    public Transform current
    {
        get
        {
            // The Transform is looked up once and then cached.
            if (!trans) trans = GetComponent<Transform>();
            return trans;
        }
    }

    public AvailableSquad AvailableWarrior
    {
        get
        {
            return availableWarrior;
        }
        set
        {
            if (value == null)
            {
                isFree = true;
                Show = false;
            }
            else
            {
                isFree = false;
                Show = true;
            }

            availableWarrior = value;
        }
    }

    public int countWarriors
    {
        get
        {
            // 0 for a free slot or one without a squad.
            return !isFree && AvailableWarrior != null ? AvailableWarrior.count : 0;
        }
    }

    public void UpdateContent()
    {
        if (!isFree)
        {
            // A slot marked as used but holding no squad is marked free again, and its label is
            // left as it was.
            if (AvailableWarrior == null)
            {
                isFree = true;
                return;
            }
            // For example, 7 of a possible 10 shows "7/10".
            label.text = AvailableWarrior.count + "/" + mArmy.GetWarrior(AvailableWarrior.IndexWarrior).countMaxPossible;
        }
    }

    public override void ApplyContent<T>(T data)
    {
        // data must be a non-null AvailableSquad, because its IndexWarrior is read on the next
        // line.
        AvailableWarrior = data as AvailableSquad;
        warrior = mArmy.GetWarrior(AvailableWarrior.IndexWarrior);

        icon.mainTexture = Resources.Load<Texture>("Textures/IconUnits/" + warrior.tag.ToString());

        label.text = AvailableWarrior.count + "/" + warrior.countMaxPossible;
        isFree = false;
        Show = true;
    }

    public void OnDragged(Vector3 position)
    {
        // Keeps the dragged item at a fixed depth wherever the pointer goes.
        position.z = -.3f;
        current.position = position;
    }

    public  void Press(bool isPressed)
    {
        // Presses on free slots do nothing, and a release is not handled here.
        if (isPressed && !isFree)
        {
            Selected = this;
            Show = false;
            mArmy.draggedItemWarrior.ApplyContent(AvailableWarrior);
            mArmy.draggedItemWarrior.current.position = current.position;
            mArmy.draggedItemWarrior.gameObject.SetActive(true);
            myInput.isObjectDragged = true;
        }
    }

    public override bool Show
    {
        set
        {
            label.enabled = value;
            icon.enabled = value;
            button.Show = value;
        }
    }
}
