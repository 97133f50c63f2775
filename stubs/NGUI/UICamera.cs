// Stand-in for the NGUI plug-in: UICamera, put by the Host on each GUI camera; sends OnHover(bool)/OnClick to the collider under the mouse.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> cameras = new List<UICamera>();
    static GameObject pressed;

    // The object under the mouse (nearest hit of the deepest GUI camera that hits something), or null.
    public static GameObject hoveredObject;

    Camera cachedCamera;

    void OnEnable() { cameras.Add(this); }
    void OnDisable() { cameras.Remove(this); }

    void Update()
    {
        // The first enabled UICamera handles the events for all of them, once per frame.
        if (cameras.Count == 0 || cameras[0] != this) return;

        GameObject hit = Raycast(Input.mousePosition);
        if (hit != hoveredObject)
        {
            if (hoveredObject != null) Send(hoveredObject, "OnHover", false);
            hoveredObject = hit;
            if (hit != null) Send(hit, "OnHover", true);
        }

        if (Input.GetMouseButtonDown(0))
        {
            pressed = hoveredObject;
            UIInput input = pressed != null ? pressed.GetComponent<UIInput>() : null;
            if (input != null) input.isSelected = true;
            else if (UIInput.selection != null) UIInput.selection.isSelected = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (pressed != null && pressed == hoveredObject) Send(pressed, "OnClick", null);
            pressed = null;
        }
    }

    static GameObject Raycast(Vector3 mouse)
    {
        List<UICamera> sorted = new List<UICamera>(cameras);
        sorted.Sort((a, b) => b.Cam.depth.CompareTo(a.Cam.depth));
        foreach (UICamera ui in sorted)
        {
            Camera cam = ui.Cam;
            if (cam == null || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(mouse), out hit, float.PositiveInfinity, cam.cullingMask))
                return hit.collider.gameObject;
        }
        return null;
    }

    Camera Cam { get { if (cachedCamera == null) cachedCamera = GetComponent<Camera>(); return cachedCamera; } }

    static void Send(GameObject go, string message, object arg)
    {
        if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }
}
