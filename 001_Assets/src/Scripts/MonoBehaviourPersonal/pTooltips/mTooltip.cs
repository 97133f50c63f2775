/*
 * Abstract base for tooltip panels that either follow the mouse or stay at a world point, always
 * kept inside the MainGUICamera viewport. Each frame, Update checks Fixing. When Fixing is false
 * and the mouse has moved, Update turns the mouse position into a world point and passes it to
 * UpdatePlace. UpdatePlace moves the transform to that point and adds the pixel offsets in local
 * space. It then pulls the result back inside a margin at each viewport edge. Subclasses fill
 * their own labels and can call UpdatePlace directly to pin the panel at a given point.
 */
using UnityEngine;

public abstract class mTooltip : MonoBehaviour
{
    protected Transform _cachedTransform;
    public bool Fixing;
    /// <summary>
    /// Starts at zero, so the first Update where the mouse is not at screen origin triggers a
    /// placement.
    /// </summary>
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 mousePosition = Vector3.zero;
    /// <summary>
    /// Margins as fractions of the viewport; 0.1 keeps the panel's viewport x within 0.1 to 0.9.
    /// </summary>
    public float Width_ViewportPoint = 0.1f;
    public float Height_ViewportPoint = 0.05f;
    public float offsetX = 20f;
    public float offsetY = -20f;

    protected Transform cachedTransform
    {
        get
        {
            if (!this._cachedTransform)
            {
                this._cachedTransform = base.transform;
            }
            return this._cachedTransform;
        }
    }

    /// <summary>
    /// Offsets are added in local space after the world move, so they follow the parent's scale and
    /// orientation rather than world units.
    /// </summary>
    protected virtual void UpdatePlace(Vector3 posWorld)
    {
        this.cachedTransform.position = posWorld;
        Vector3 localPosition = this.cachedTransform.localPosition;
        localPosition.z = -200f;
        localPosition.y += this.offsetY;
        localPosition.x += this.offsetX;
        this.cachedTransform.localPosition = localPosition;
        bool isClamped = false;
        Vector3 screenPoint = gCamera.Get("MainGUICamera").WorldToScreenPoint(this.cachedTransform.position);
        Vector3 viewportPoint = gCamera.Get("MainGUICamera").ScreenToViewportPoint(screenPoint);
        // Example: a viewport x of 0.95 with a margin of 0.1 becomes 0.9 and marks the point as
        // clamped.
        if (viewportPoint.x < this.Width_ViewportPoint)
        {
            viewportPoint.x = this.Width_ViewportPoint;
            isClamped = true;
        }
        else if (viewportPoint.x > (1f - this.Width_ViewportPoint))
        {
            viewportPoint.x = 1f - this.Width_ViewportPoint;
            isClamped = true;
        }
        if (viewportPoint.y < this.Height_ViewportPoint)
        {
            viewportPoint.y = this.Height_ViewportPoint;
            isClamped = true;
        }
        else if (viewportPoint.y > (1f - this.Height_ViewportPoint))
        {
            viewportPoint.y = 1f - this.Height_ViewportPoint;
            isClamped = true;
        }
        // Writes back only when clamped, so an in-bounds panel keeps its exact offset position.
        // The converted world point replaces z, which is why local z is forced to -200 again.
        if (isClamped)
        {
            this.cachedTransform.position = gCamera.Get("MainGUICamera").ViewportToWorldPoint(viewportPoint);
            this.cachedTransform.LocalSetZ(-200f);
        }
    }

    public void Update()
    {
        if (!this.Fixing)
        {
            this.mousePosition = Input.mousePosition;
            // Skipping an unchanged mouse position avoids re-placing the panel every frame while
            // the cursor rests.
            if (this.mousePosition != this.lastMousePosition)
            {
                this.lastMousePosition = this.mousePosition;
                this.UpdatePlace(gCamera.PointSToW("MainGUICamera", this.mousePosition));
            }
        }
    }
}
