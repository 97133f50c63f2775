/*
 * Forwards clicks to the OnClick subscribers and returns their result, or false when there are
 * none. On hover, it fills and shows the default tooltip window with the text given to Initiate,
 * and hides it when the pointer leaves.
 */
using UnityEngine;

public class pTooltipDefault : MonoBehaviour, Clickable {
  public delegate bool Message(int id, bool autoClick = false, bool getProductOnly = false);
  public event Message OnClick;
  
  private string title = string.Empty;
  private string description = string.Empty;

  public void Initiate(string _title, string _description) {
    title = _title;
    description = _description;
  }

  public bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false) {
    if(OnClick != null) {
      return OnClick(id, autoClick, getProductOnly);
    }

    return false;
  }

  public void OnHoverPointer(bool isOver) {
    if(isOver) {
      mTooltipDefault.Initiate(title, description);
      myWin.Panel(_WindowPanel.Window.TooltipDefault, true);
    } else {
      myWin.Panel(_WindowPanel.Window.TooltipDefault, false);
    }
  }
}
