/*
 * Text tooltip with a title and a description, shared through one static instance. One overload
 * leaves the panel following the mouse with a 50-unit upward offset. One pins the panel at a
 * point. One pins it there or lets it follow the mouse afterwards, depending on its last argument.
 * StartInitiate lets a scene object register itself so the panel lookup is skipped.
 */
using UnityEngine;

public class mTooltipDefault : mTooltip
{
    [SerializeField]
    private UILabel label_description;
    [SerializeField]
    private UILabel label_title;
    private static mTooltipDefault current;

    public static void Initiate(string title, string description)
    {
        if (!current)
        {
            current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipDefault).GetComponent<mTooltipDefault>();
        }
        // Mouse-driven placement resumes only once the cursor next moves, because Update ignores
        // an unchanged position.
        current.Fixing = false;
        current.offsetX = 0f;
        current.offsetY = 50f;
        current.label_description.text = description;
        current.label_title.text = title;
        current.Fixing = false;
    }

    public static void Initiate(string title, string description, Vector2 offset, Vector3 positionInitiate, bool fixing)
    {
        if (!current)
        {
            current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipDefault).GetComponent<mTooltipDefault>();
        }
        // Setting Fixing first stops Update from moving the panel while this call places it.
        current.Fixing = true;
        current.offsetX = offset.x;
        current.offsetY = offset.y;
        current.UpdatePlace(positionInitiate);
        current.label_description.text = description;
        current.label_title.text = title;
        // With fixing false, the panel was placed at positionInitiate above but starts following
        // the mouse as soon as the cursor moves.
        current.Fixing = fixing;
        current.offsetX = offset.x;
        current.offsetY = offset.y;
        if (fixing)
        {
            current.UpdatePlace(positionInitiate);
        }
    }

    public static void Initiate(string title, string description, Vector2 offset, Vector3 positionInitiate)
    {
        if (!current)
        {
            current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipDefault).GetComponent<mTooltipDefault>();
        }
        // Fixing stays true here, so the panel remains at positionInitiate until another overload
        // clears it.
        current.Fixing = true;
        current.offsetX = offset.x;
        current.offsetY = offset.y;
        current.UpdatePlace(positionInitiate);
        current.label_description.text = description;
        current.label_title.text = title;
    }

    /// <summary>
    /// Overwrites the shared static reference; all three Initiate overloads then use this instance.
    /// </summary>
    public void StartInitiate(mTooltipDefault _current)
    {
        current = _current;
    }
}
