/*
 * Makes a world icon clickable by passing hover and click events to its worldObject. Initiate
 * stores that object and sizes the box collider, and Start puts the icon on layer 17.
 */
using UnityEngine;

public class ClickIconInWorld : MonoBehaviour, Clickable {
    public const int layerClickable = 17;

    [SerializeField]
    private worldObject _object;

    public void Initiate(worldObject wObject) {
        _object = wObject;
        BoxCollider collider = this.gameObject.GetComponent<BoxCollider>();
        collider.center = new Vector3(0, 0, -7);
        collider.size = new Vector3(19, 1, 25);
    }

    private void Start() {
        this.gameObject.layer = layerClickable;
    }

    /// <summary>
    /// Any exception from hover handling is swallowed and logged with the names of this object and
    /// its grandparent.
    /// </summary>
    public void OnHoverPointer(bool isOver) {
        try {
            _object.OnHoverPointer(isOver);
          
        } catch {
            Debug.LogWarning(this.gameObject.name + "..  " + this.gameObject.transform.parent.parent.name);
             }
    }

        /// <summary>
        /// Clicks are ignored while the game is paused. getProductOnly is accepted but not passed
        /// on.
        /// </summary>
        public bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false) {
        if (Time.timeScale == 0) {
            return false;
        }
        return _object.OnClickUp(id, autoClick);
    }

    
}
