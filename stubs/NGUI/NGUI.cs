// Stand-in for the NGUI plug-in (NGUI 3.x API as the game uses it): widgets that keep their state, buttons, slider, input, event listener.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100, mHeight = 100, mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    // Smallest width the sprite can take (NGUI: from the sprite's borders); the Host may set it.
    public int minWidth { get; set; } = 2;
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public int numberOfSteps;
    // The slider's event, wired in the inspector: functionName(value) is sent to eventReceiver when the value changes.
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    // 0..1, snapped to the steps when numberOfSteps > 1.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (mValue == v) return;
            mValue = v;
            if (eventReceiver != null) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    // Stand-in only: the input that has the keyboard focus (the Host's `type` command writes into it).
    public static UIInput selection;

    public UILabel label;
    public OnValidate onValidate;
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; if (label != null) label.text = mValue; }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }

    // Stand-in only: types the characters one by one as the keyboard would ('\b' erases), each passed through onValidate.
    public void Type(string text)
    {
        foreach (char typed in text)
        {
            if (typed == '\b') { if (mValue.Length > 0) value = mValue.Substring(0, mValue.Length - 1); continue; }
            char c = onValidate != null ? onValidate(mValue, mValue.Length, typed) : typed;
            if (c != '\0') value = mValue + c;
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    [SerializeField] Color mDefaultColor = Color.white;
    public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
}

public class UIButton : UIButtonColor { }

public class UIButtonScale : MonoBehaviour { }

public class UIAnchor : MonoBehaviour { void Update() { } }   // NGUI places the widget in Update (the game sends "Update" to its panels)

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    [NonSerialized] public VoidDelegate onClick;
    [NonSerialized] public BoolDelegate onHover;
    [SerializeField] int ownerId; // Unity does not copy delegates: a copy made by Instantiate starts without handlers

    void Awake() { if (ownerId != GetInstanceID()) { onClick = null; onHover = null; ownerId = GetInstanceID(); } }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        listener.ownerId = listener.GetInstanceID();
        return listener;
    }
}
