/*
 * A 3D progress bar that shows a value by scaling a pivot along x. Showing it applies the colour,
 * and both showing and hiding reset the value to 0.
 */
using UnityEngine;

public class pSlider : MonoBehaviour {

    [SerializeField]
    [HideInInspector]
    private Transform pivotProgressBar;

    [HideInInspector]
    [SerializeField]
    private Renderer progressBar;
    [SerializeField]
    [HideInInspector]
    private Renderer backgroundProgressBar;

    public Color color = Color.blue;


    public bool Show
    {
        set
        {
            if (value)
            {
                progressBar.material.color = color;
            }
            sliderValue = 0;
            progressBar.enabled = value;
            backgroundProgressBar.enabled = value;
        }
    }

    private float mValue;
    private Vector3 scale = Vector3.one;

    public float sliderValue
    {
        get
        {
            return mValue;
        }
        set
        {
            mValue = value;

            // The stored value is not clamped, but the scale is: 0.02 gives 0.05 and 1.3 gives 1.
            scale.x = mValue < 0.05f ? 0.05f : mValue > 1 ? 1 : mValue;

            pivotProgressBar.localScale = scale;
        }
    }
}
