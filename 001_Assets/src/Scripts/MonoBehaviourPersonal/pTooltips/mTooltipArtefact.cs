/*
 * Fills the artefact tooltip with the artefact's price, its localized name and one description
 * line per influence, then places the panel at the given world point. A null data argument leaves
 * the panel untouched. The panel component is looked up once and kept in a static field, which
 * every later call shares.
 */
using UnityEngine;

public class mTooltipArtefact : mTooltip
{
    private static mTooltipArtefact current;
    public UILabel label_description;
    public UILabel label_price;
    public UILabel label_title;
    public UILabel[] labels;

    public static void Initiate(pArtefacts.dataArtefact data, Vector3 positionInitiate)
    {
        if (data != null)
        {
            // Unity's overloaded bool check also treats a destroyed component as missing, which
            // forces a fresh lookup.
            if (!current)
            {
                current = myWin.GetTransformPanel(_WindowPanel.Window.TooltipArtefact).GetComponent<mTooltipArtefact>();
            }
            current.label_price.text = string.Empty + data.price;
            current.label_title.text = string.Empty + BrameroLocalizNames.GetArtefactName(data.artefact);
            string text = string.Empty;
            for (int i = 0; i < data.influences.Length; i++)
            {
                // Each influence adds "description value" followed by a newline, so the text ends
                // with a trailing newline.
                text = string.Concat(new object[] { text, BrameroLocalizNames.GetArtefactDescription(data.influences[i].type), " ", data.influences[i].value, '\n' });
            }
            current.label_description.text = text;
            current.UpdatePlace(positionInitiate);
        }
    }
}
