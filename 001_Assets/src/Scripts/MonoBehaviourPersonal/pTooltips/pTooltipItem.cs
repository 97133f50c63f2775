/*
 * Hover handler that shows the default tooltip for an item, pinned at the item's position. The
 * title and description come from the item's own localization. When the hovered object also has a
 * shop component, both are replaced with structure texts. The structure name comes from the shop
 * content. The description key comes from the shop ID, which some IDs remap to another key.
 */
using UnityEngine;

public class pTooltipItem : MonoBehaviour
{
    private pItem item;
    public Vector2 offset = Vector2.zero;

    private void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            // Resolved lazily on first hover and then kept.
            if (!this.item)
            {
                this.item = base.gameObject.GetComponent<pItem>();
            }
            // Always fetched, even though a shop component overwrites both entries below.
            string[] localize = this.item.GetLocalize();
            pItemShop itemShop = go.GetComponent<pItemShop>();
            if (itemShop != null)
            {
                string descriptionId = string.Empty;
                // Totem1 and Totem4 swap keys, as do Totem2 and Totem3. OreMine maps to Ore_mine
                // and Ore_mine to Gold_mine. Any other ID is used unchanged.
                switch (itemShop.ID)
                {
                    case "Totem4":
                        descriptionId = "Totem1";
                        break;

                    case "Totem3":
                        descriptionId = "Totem2";
                        break;

                    case "Totem1":
                        descriptionId = "Totem3";
                        break;

                    case "Totem2":
                        descriptionId = "Totem4";
                        break;

                    case "OreMine":
                        descriptionId = "Ore_mine";
                        break;

                    case "Ore_mine":
                        descriptionId = "Gold_mine";
                        break;

                    default:
                        descriptionId = itemShop.ID;
                        break;
                }
                localize[0] = BrameroLocalizNames.GetStructureName(itemShop.content.name);
                localize[1] = BrameroLocalizNames.GetStructureDescription(descriptionId, 0);
            }
            mTooltipDefault.Initiate(localize[0], localize[1], this.offset, base.transform.position);
        }
        // Runs for both hover start and end, so leaving hides the panel.
        myWin.Panel(_WindowPanel.Window.TooltipDefault, isOver);
    }

    private void Start()
    {
        UIEventListener.Get(base.gameObject).onHover += new UIEventListener.BoolDelegate(this.OnHoverEvent);
    }
}
