/*
 * Hover handler for a GUI element. On hover it shows the default tooltip, pinned at the element's
 * position with a configurable offset. Title and description come from LangXML ids, with the
 * serialized strings passed alongside.
 */
using UnityEngine;

public class pTooltipDefaultGUI : MonoBehaviour
{
    [SerializeField]
    private string title = "title";
    [SerializeField]
    private string description = "description";
    public int idXMLDescription = -1;
    public int idXMLTitle = -1;
    public Vector2 offset = Vector2.zero;

    private void OnHoverEvent(GameObject go, bool isOver)
    {
        if (isOver)
        {
            mTooltipDefault.Initiate(LangXML.Label(this.idXMLTitle, this.title), LangXML.Label(this.idXMLDescription, this.description), this.offset, base.transform.position);
        }
        // Runs for both hover start and end, so leaving the element hides the panel.
        myWin.Panel(_WindowPanel.Window.TooltipDefault, isOver);
    }

    private void Start()
    {
        UIEventListener.Get(base.gameObject).onHover += new UIEventListener.BoolDelegate(this.OnHoverEvent);
    }
}
