/*
 * Pulses an object's color and scale out to a target and back, once. The static Play finds or adds
 * the component, Initiate records the base color and scale on first use, and the Play coroutine
 * runs from base to target over duration, then back to base over the same duration. Color goes to
 * the UISprite when the object is on the NGUI layer, and to the renderer's material otherwise.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// анимация изменения цвета и размера
/// </summary>
public class mTweenColorScale : MonoBehaviour {

    private bool isSprite;
    private UISprite sprite;
    private Material material;
    private Color fromColor = Color.white;
	private Color toColor = Color.black;
	private Color color
    {
        get
        {
           return sprite != null ? sprite.color : material.color;
        }
        set
        {
           if(sprite == null) material.color = value;
           else sprite.color = value; 
        }
    }

    private float fromScale = 1;
    private float toScale = 1;
    private float scale
    {
        set
        {
			TransformEx.LocalSetScale(cachedTransform, value);
        }
    }

    private float duration = 1f;
    private Transform cachedTransform;

    private bool isPlay;

    IEnumerator Play()
    {
        isPlay = true;
        float t = 0f;
        float rate = 1f / duration;

        // One repeat means one forward pass plus one return pass: a scale of 1.2 on base 1 goes 1
        // → 1.2 → 1 over twice the duration.
        int repeat = 1;


        // The endpoints are copied here, so a Play call during a running pulse only updates fields
        // that this pass does not read again.
        Color cFrom = fromColor;
        Color cTo = toColor;

        float sFrom = fromScale;
        float sTo = toScale;


        while (true)
        {
            while(t < 1f)
            {
                yield return null;
                t += (Time.deltaTime * rate);
                color = Color.Lerp(cFrom, cTo, t);
                scale = Mathf.Lerp(sFrom, sTo, t);
            }

            if (repeat <= 0) break;

            repeat--;
            t = 0;

            cTo = fromColor;
            cFrom = toColor;

            sTo = fromScale;
            sFrom = toScale;
        }

        isPlay = false;
    }

    /// <summary>
    /// Disabling stops the coroutine, so isPlay is cleared to let the next Play start a new one.
    /// </summary>
    void OnDisable()
    {
        isPlay = false;
    }

    public static mTweenColorScale Play(mTweenColorScale tween, GameObject go, Color color, float scale, float duration)
    {
        mTweenColorScale mTween = (tween != null) ? tween : go.GetComponent<mTweenColorScale>();

        if(mTween == null) mTween = go.AddComponent<mTweenColorScale>();

        mTween.Initiate();

        mTween.duration = duration;

        mTween.toColor = color;
        // The target is relative to the base scale recorded once in Initiate, not to the current
        // scale.
        mTween.toScale = mTween.fromScale * scale;

        if (!mTween.isPlay) mTween.StartCoroutine(mTween.Play());

        return mTween;
    }

    bool _isInitiate = false;
    private void Initiate()
    {
        // The base values are taken only once, so later calls keep the original base even when
        // made in the middle of a pulse.
        if (_isInitiate) return;
        _isInitiate = true;

        cachedTransform = transform;
        fromScale = cachedTransform.localScale.x;
        isSprite = LayerMask.NameToLayer("NGUI") == gameObject.layer;
        if (!isSprite) material = GetComponent<Renderer>().material;
        else sprite = gameObject.GetComponent<UISprite>();

        fromColor = color;
    }
}
