using UnityEngine;

public class pTooltipItem : MonoBehaviour
{
    private pItem item;
    public Vector2 offset = Vector2.zero;

    private void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            if (!this.item)
            {
                this.item = base.gameObject.GetComponent<pItem>();
            }
            string[] localize = this.item.GetLocalize();
            pItemShop component = go.GetComponent<pItemShop>();
            if (component != null)
            {
                string str = string.Empty;
                switch (component.ID)
                {
                    case "Totem4":
                        str = "Totem1";
                        break;

                    case "Totem3":
                        str = "Totem2";
                        break;

                    case "Totem1":
                        str = "Totem3";
                        break;

                    case "Totem2":
                        str = "Totem4";
                        break;

                    case "OreMine":
                        str = "Ore_mine";
                        break;

                    case "Ore_mine":
                        str = "Gold_mine";
                        break;

                    default:
                        str = component.ID;
                        break;
                }
                localize[0] = BrameroLocalizNames.GetStructureName(component.content.name);
                localize[1] = BrameroLocalizNames.GetStructureDescription(str, 0);
            }
            mTooltipDefault.Initiate(localize[0], localize[1], this.offset, base.transform.position);
        }
        myWin.Panel(_WindowPanel.Window.TooltipDefault, isOver);
    }

    private void Start()
    {
        UIEventListener.Get(base.gameObject).onHover += new UIEventListener.BoolDelegate(this.OnHoverEvent);
    }
}
