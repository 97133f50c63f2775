/*
 * Base for UI windows: an id that UIController matches windows by, a type tag, and Show and Close,
 * which only toggle the GameObject's active state.
 */
using UnityEngine;

public abstract class UIWindowAbstract : MonoBehaviour {

    /// <summary>
    /// ID интерфейса
    /// </summary>
	[Tooltip("Уникальный id")]
    public string Id = "window_id";

	public UIWindowType type;

    #region API
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }
    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region System
    protected void OnEnable()
    {
    }
    protected void OnDisable()
    {
    }
    #endregion
}
