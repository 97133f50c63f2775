// Stand-in for the Unity engine (UnityEngine): Input (mouse, keys, axes) fed by the Host, and KeyCode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse, lastMouse, mouseDelta;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static GameObject hovered;

        // ---- stand-in-only hooks (Host) ----
        public static void SetMousePosition(Vector3 p) { mouse = new Vector3(p.x, p.y, 0f); }
        /// Press (down=true) or release a mouse button; the Down/Up edge is seen during the next frame.
        public static void SetMouseButton(int button, bool isDown)
        {
            if (isDown && !held[button]) down[button] = true;
            if (!isDown && held[button]) up[button] = true;
            held[button] = isDown;
        }
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && keysHeld.Add(key)) keysDown.Add(key);
            if (!isDown && keysHeld.Remove(key)) keysUp.Add(key);
        }
        /// Fixes an axis value (overrides the keys/mouse for that axis); NaN removes the override.
        public static void SetAxis(string name, float value) { if (float.IsNaN(value)) axes.Remove(name); else axes[name] = value; }

        /// Called by EngineLoop before Update: mouse delta, and OnMouseEnter/OnMouseOver/OnMouseExit to the
        /// collider under the mouse as seen by Camera.main.
        public static void BeginFrame()
        {
            mouseDelta = mouse - lastMouse; lastMouse = mouse;
            GameObject now = null;
            Camera cam = Camera.main;
            if (cam != null)
            {
                RaycastHit hit;
                if (Physics.Raycast(cam.ScreenPointToRay(mouse), out hit, float.PositiveInfinity, cam.cullingMask & Physics.DefaultRaycastLayers))
                    now = hit.collider.gameObject;
            }
            if (hovered != null && hovered != now) EngineLoop.SendMessage(hovered, "OnMouseExit", null, false);
            if (now != null && hovered != now) EngineLoop.SendMessage(now, "OnMouseEnter", null, false);
            hovered = now;
            if (now != null) EngineLoop.SendMessage(now, "OnMouseOver", null, false);
        }
        /// Called by EngineLoop at the end of the frame: clears the Down/Up edges.
        public static void EndFrame()
        {
            Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
            keysDown.Clear(); keysUp.Clear();
        }

        // ---- game-facing API ----
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        /// "Horizontal"/"Vertical" from arrows and WASD; "Mouse X"/"Mouse Y" from the mouse movement of this frame.
        public static float GetAxisRaw(string name)
        {
            if (axes.TryGetValue(name, out float v)) return v;
            switch (name)
            {
                case "Horizontal": return Pair(KeyCode.RightArrow, KeyCode.D) - Pair(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Pair(KeyCode.UpArrow, KeyCode.W) - Pair(KeyCode.DownArrow, KeyCode.S);
                case "Mouse X": return mouseDelta.x * 0.1f;
                case "Mouse Y": return mouseDelta.y * 0.1f;
            }
            throw new ArgumentException("Input Axis " + name + " is not setup.");
        }
        public static float GetAxis(string name) => GetAxisRaw(name);
        static float Pair(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
