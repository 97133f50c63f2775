using UnityEngine;

public abstract class mTooltip : MonoBehaviour
{
    protected Transform _cachedTransform;
    public bool Fixing;
    private Vector3 lastMousePosition = Vector3.zero;
    private Vector3 mousePosition = Vector3.zero;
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

    protected virtual void UpdatePlace(Vector3 posWorld)
    {
        this.cachedTransform.position = posWorld;
        Vector3 localPosition = this.cachedTransform.localPosition;
        localPosition.z = -200f;
        localPosition.y += this.offsetY;
        localPosition.x += this.offsetX;
        this.cachedTransform.localPosition = localPosition;
        bool flag = false;
        Vector3 vector2 = gCamera.Get("MainGUICamera").WorldToScreenPoint(this.cachedTransform.position);
        Vector3 position = gCamera.Get("MainGUICamera").ScreenToViewportPoint(vector2);
        if (position.x < this.Width_ViewportPoint)
        {
            position.x = this.Width_ViewportPoint;
            flag = true;
        }
        else if (position.x > (1f - this.Width_ViewportPoint))
        {
            position.x = 1f - this.Width_ViewportPoint;
            flag = true;
        }
        if (position.y < this.Height_ViewportPoint)
        {
            position.y = this.Height_ViewportPoint;
            flag = true;
        }
        else if (position.y > (1f - this.Height_ViewportPoint))
        {
            position.y = 1f - this.Height_ViewportPoint;
            flag = true;
        }
        if (flag)
        {
            Vector3 vector4 = gCamera.Get("MainGUICamera").ViewportToWorldPoint(position);
            this.cachedTransform.position = vector4;
            this.cachedTransform.LocalSetZ(-200f);
        }
    }

    public void Update()
    {
        if (!this.Fixing)
        {
            this.mousePosition = Input.mousePosition;
            if (this.mousePosition != this.lastMousePosition)
            {
                this.lastMousePosition = this.mousePosition;
                this.UpdatePlace(gCamera.PointSToW("MainGUICamera", this.mousePosition));
            }
        }
    }
}
