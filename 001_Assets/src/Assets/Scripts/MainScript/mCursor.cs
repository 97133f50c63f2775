/*
 * Draws a software mouse cursor with IMGUI, taking its texture, size and hot-spot offset from a
 * serialized table indexed by the typeAction value. The chosen look is kept in static fields, so
 * any code can switch it through SetCursor and test it through currentCursor. SetCursor reads the
 * table through the instance registered in Awake, so that Awake must have run first.
 */
using System;
using UnityEngine;

// Внешний вид курсора мыши, расположить на камере.

public class mCursor : MonoBehaviour
{
    [Serializable]
    class myCursor
    {
        public typeAction type;
        public Texture2D texture;
        public string   name            = string.Empty;
        public int      cursorSizeX     = 16;
        public int      cursorSizeY     = 16;
        public int      offsetX         = 27;
        public int      offsetY         = 27;
        /// <summary>
        /// Copies this entry into the shared static fields that OnGUI reads each frame.
        /// </summary>
        public void Init()
        {
            _cursorSizeX    = cursorSizeX;
            _cursorSizeY    = cursorSizeY;
            _offsetX        = offsetX;
            _offsetY        = offsetY;
            textureCursor   = texture;
        }
    }

    public static bool          Show     = true;
    private static mCursor      use;
    private bool                shortShowStandartCursor;
    private bool                outofboundsGameCursor;

    public static typeAction    cursor      = typeAction.None;

    // Текстура курсора
    private static Texture2D    textureCursor = null;

    // Размеры текстуры курсора
    private static int          _cursorSizeX    = 16;
    private static int          _cursorSizeY    = 16;

    // Смещение курсора относительно стратовой точки курсора
    // игрока(0.0 это левая верхняя точка)
    private static int          _offsetX        = 27;
    private static int          _offsetY        = 27;

    [SerializeField]
    private myCursor[]          cursors;

    public typeAction           startCursor;

    private Rect                drawRect;
    private Vector2             mousePos;

    void Awake()
    {
        use             = this;
        // Goes through the setter, so nothing is copied when startCursor equals the initial None
        // or is not a valid table index; in that case no texture is set.
        SetCursor       = startCursor;
    }

    public static typeAction SetCursor
    {
        set
        {
            if ( cursor != value )
            {
                // The enum's integer value is the table index, so the serialized array order must
                // follow typeAction; out-of-range values are ignored and the previous cursor
                // stays.
                int cur = (int)value;
                if ( cur > -1 && cur < use.cursors.Length )
                {
                    use.cursors[cur].Init();
                    cursor = value;
                }
            }
        }
    }

    void OnGUI()
    {
        if ( !Show ) return;

        mousePos        = Event.current.mousePosition;
        // GUI coordinates start at the top-left, so the image is drawn offset pixels left of and
        // above the pointer; with the defaults 27 and 16, the 16-pixel image spans x-27 to x-11.
        drawRect.Set( mousePos.x - _offsetX, mousePos.y - _offsetY, _cursorSizeX, _cursorSizeY );
        GUI.DrawTexture( drawRect, textureCursor );

        if ( Screen.fullScreen ) return;

        mousePos                = Input.mousePosition;
        // Input.mousePosition counts y from the bottom, so a value above Screen.height means the
        // pointer is above the window in windowed mode.
        outofboundsGameCursor   = mousePos.y > Screen.height;
        if ( !shortShowStandartCursor && outofboundsGameCursor )
        {
            shortShowStandartCursor = true;
        }
        else if ( shortShowStandartCursor && !outofboundsGameCursor )
        {
            shortShowStandartCursor = false;
        }
    }

    public static bool currentCursor(typeAction typeCompare)
    {
        return cursor == typeCompare;
    }
}
