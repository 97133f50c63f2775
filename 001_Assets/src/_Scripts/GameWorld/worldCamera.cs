/*
 * Moves the world camera over the map in LateUpdate. It combines keyboard axes, right-mouse
 * dragging with inertia after release, screen-edge scrolling and a smoothed glide to a point set
 * through ToTargetMoved. Every step goes through CorrectingOffset, which clamps x and z to the
 * limits in currentAspect. _ApplyAspectWindow derives those limits from a map plane's renderer
 * bounds or from the supplied aspect. Most movement state is static and reached through the
 * Instance set in Awake, so Awake must run before any static member is used. Reset clears that
 * state, and stopped, isGUIWindow or a zero timeScale suspend all movement.
 */
using UnityEngine;
using System.Reflection;
using System;

public class worldCamera : MonoBehaviour {
	/// <summary>
	/// ToTargetMoved builds its target with this height, keeping y at 160 and folding the point's
	/// height into z. Example: point (10, 40, 50) gives (10, 160, 50 + 40 - 160 = -70).
	/// </summary>
	public const float currentHeight = 160f;

    public BoundsAspect currentAspect;
    Camera thisCamera;
    /// <summary>
    /// The right button must be held this many seconds before dragging starts to move the camera.
    /// </summary>
    public float DelayTimeDragged = 0.15f;

	public bool ScrollMoved = true;
    public bool DraggedMoved = true;
    public bool DraggedInertion = true;

	public int ScrollArea = 25;
	public int ScrollSpeed = 25;

    public int SpeedOffsetX = 10;
    public int SpeedOffsetY = 10;

    /// <summary>
    /// The raw mouse axes are multiplied by these values and by smoothDeltaTime to get the drag
    /// step.
    /// </summary>
    public int DragSpeedX = 400;
    public int DragSpeedY = 600;

    /// <summary>
    /// On release the peak mouse delta is multiplied by the negative of these factors. Dragging
    /// subtracts the mouse delta, so the inertia keeps moving in the same direction as the drag.
    /// </summary>
    public float InertionX = 0.1f;
    public float InertionY = 0.2f;
    /// <summary>
    /// Scales the time since release into the Slerp factor that shrinks the inertia step.
    /// </summary>
    public float InertionDuration = .04f;
    /// <summary>
    /// ToTargetMoved backdates the glide start by this many seconds, so the first Slerp factor is
    /// already 2 * 0.04 = 0.08 instead of 0.
    /// </summary>
    public float ReactionMoveToTarget = 2f;
    /// <summary>
    /// After arriving, toTarget stays true for this many seconds before the glide state is cleared.
    /// </summary>
    float TimeBlockShowTarget = 1f;
    /// <summary>
    /// Length of the window for sampling the peak drag delta. It is also how long edge scrolling
    /// waits after a right-button release.
    /// </summary>
    float InertionTime = 0.15f;    
    
    float timeUpMouse;
    float lastTimeMouseDown;
    float delayDraggedTime;
    private bool mouseDown;
    /// <summary>
    /// Keyboard axis scales, set to SpeedOffset * 0.01. A value of 10 gives 0.1 units per frame at
    /// full axis.
    /// </summary>
    float Ofx,Ofy;
    float lastUpTimeMouse;

    private static Vector3 offset;
    /// <summary>
    /// During a drag this holds the largest raw mouse delta in the current window. After release it
    /// holds the shrinking inertia step.
    /// </summary>
    static Vector3 draggedInertion;
    private static Vector3 mousePos;
    private Vector3 directionMouseXY = Vector3.zero;

    public static worldCamera Instance;

#region Cached

	private Transform cachedTransform;

	/// <summary>
	/// Ofx and Ofy are read only here, so later changes to SpeedOffsetX or SpeedOffsetY have no
	/// effect. Instance is overwritten by whichever camera wakes last.
	/// </summary>
	private void Awake() {
		cachedTransform = this.transform;
		Ofx = SpeedOffsetX * 0.01f;
		Ofy = SpeedOffsetY * 0.01f;
        Instance = this;
	}

	public static Transform current {
		get {
			return Instance.cachedTransform;
		}
	}
#endregion
    public static void ApplyAspectWindow(BoundsAspect mainAspect) {
        Instance._ApplyAspectWindow(mainAspect);
    }

    /// <summary>
    /// The vertical limits are always copied from mainAspect, and the horizontal ones depend on
    /// whether a map plane exists. The main location looks for one plane object and other locations
    /// for another.
    /// </summary>
    public void _ApplyAspectWindow(BoundsAspect mainAspect) {
        float screenAspect = 16f / 9f;
        screenAspect = (float)Screen.currentResolution.width / (float)Screen.currentResolution.height;

        currentAspect.minDown = mainAspect.minDown;
        currentAspect.maxUp = mainAspect.maxUp;

        if (thisCamera == null)
            thisCamera = GetComponent<Camera>();

        GameObject globalMapPlane = null;
        if (Manager.currentLocation == _DataLocation.ListLocation.Main)
            globalMapPlane = GameObject.Find("_Location_all_2048");
        else
            globalMapPlane = GameObject.Find("Global_map_plane");

        // One ray is cast from the screen centre and one from the bottom-left corner. The x
        // distance between the hits is half the visible ground width, and the plane bounds are
        // shrunk by it so the screen edges stay on the plane. Example: centre hit 100, corner hit
        // 40, bounds -500..500 give limits -440..440. If either ray misses, or the centre hit is
        // exactly 0, the limits are left unchanged.
        if (globalMapPlane != null) {
            MeshRenderer mrRenderer = globalMapPlane.GetComponent<MeshRenderer>();
            RaycastHit hit;
            var ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            float xCenter = 0;
            if (Physics.Raycast(ray, out hit, 1000)) {
                xCenter = hit.point.x;
            } // INITIAL POSITION

            ray = Camera.main.ScreenPointToRay(Vector2.zero);

            if (Physics.Raycast(ray, out hit, 1000) && xCenter != 0) {
                currentAspect.minLeft = mrRenderer.bounds.min.x + (xCenter - hit.point.x);
                currentAspect.maxRight = mrRenderer.bounds.max.x - (xCenter - hit.point.x);
                xCenter = 0;
            } // INITIAL POSITION ORTHO

        } else {
            // Without a plane, the full-screen preference (default 1) widens each side by
            // (ValueAspect - screenAspect) * 85. Example: 1.778 against a 4:3 monitor gives about
            // 37.8 per side. A wider monitor makes the value negative and narrows the limits.
            // screenAspect comes from the monitor resolution, not the window.
            float additActiveAspect = 0;
            if (BrameroPlayerPrefs.Instance.GetInt(BrameroPlayerPrefs.SaveKey.FullScreen.ToString(), 1, false) == 1)
                additActiveAspect = (mainAspect.ValueAspect - screenAspect) * 85f;

            currentAspect.minLeft = mainAspect.minLeft - additActiveAspect;
            currentAspect.maxRight = mainAspect.maxRight + additActiveAspect;
        }
    }

    /// <summary>
    /// Write-only and ignored while IgnoryRunCamera is set. The target is clamped by
    /// CorrectingOffset, and tempVector holds the remaining gap that LateUpdate shrinks toward
    /// zero.
    /// </summary>
    public static Vector3 ToTargetMoved {
        set {
            if (IgnoryRunCamera == false) {
                Vector3 offsetToTarget = - (Instance.transform.position - new Vector3(value.x, currentHeight, value.z + value.y - currentHeight));

                targetPosition = Instance.transform.position + Instance.CorrectingOffset(offsetToTarget);
				startTimeMoved = Time.time - Instance.ReactionMoveToTarget;
                tempVector = targetPosition - current.position;
				stopMovedToTarget = false;
                toTarget = true;
            }
        }
    }

    public static void ResetInertion() {
        inertion = false;
        draggedInertion = Vector3.zero;
    }

    /// <summary>
    /// Clears every movement flag, but not stopped's effect on other callers or isGUIWindow.
    /// </summary>
    public static void Reset() {
        toTarget = false;
        stopped = false;
        stopMovedToTarget = false;
        StopDraggedMoved = false;
        ResetInertion();
    }

    public static bool StopDraggedMoved {
        set {
            stopDraggedMoved = value;
        }
        get { return stopDraggedMoved; }
    }
    public static bool IgnoryRunCamera = false;
    public static bool isGUIWindow = false;

    static bool inertion = false;
    static bool stopDraggedMoved = false;
    public static bool isCheckClickGUI = false;
	static bool toTarget = false;
	static bool stopMovedToTarget = false;
    static Vector3 targetPosition = Vector3.zero;
	static float startTimeMoved = 0;
	static float tempTime= 0;
	static Vector3 tempVector = Vector3.zero;

	public static bool stopped = false;

	// Update is called once per frame
	void LateUpdate () {
        if (stopped) return;

        if (isGUIWindow == true)
            return;

        if (Time.timeScale == 0) 
            return;

        // Each frame the gap is slerped toward zero, with a factor of 0.04 per second since the
        // backdated start. The camera is placed at target minus gap. Once within 1 unit it holds
        // for TimeBlockShowTarget before toTarget ends. Keyboard and edge offsets below still
        // apply during the glide.
        if (toTarget) {
			if (!stopMovedToTarget) {
				if ((targetPosition - cachedTransform.position).magnitude > 1) {
					float time = (Time.time - startTimeMoved) * 0.04f;
					
					tempVector = Vector3.Slerp(tempVector, Vector3.zero, time);

					cachedTransform.position = targetPosition - tempVector;
				} else {
					tempTime = Time.time + TimeBlockShowTarget;
					stopMovedToTarget = true;
				}
			} else {
				if (Time.time > tempTime) {
					toTarget = false;
					stopMovedToTarget = false;
                }
			}
		}

		offset = Vector3.zero;
		offset += new Vector3 (Input.GetAxis("Horizontal") * Ofx, 0, Input.GetAxis("Vertical") * Ofy); //kezelo
        // Releasing the left button clears the GUI-click guard and cancels any inertia.
        if (Input.GetMouseButtonUp(0)) {
            isCheckClickGUI = false;
            ResetInertion();
        }

        // On right-button release, inertia starts only if the peak delta exceeds 0.05.
        // lastUpTimeMouse then blocks edge scrolling for InertionTime.
        if (Input.GetMouseButtonUp(1))  //mouse up
        {
            isCheckClickGUI = false;
            mouseDown = false;
            if (DraggedInertion && draggedInertion.magnitude > 0.05f) {
                timeUpMouse = Time.time;
                lastUpTimeMouse = timeUpMouse + InertionTime;
                draggedInertion.x *= -InertionX;
                draggedInertion.z *= -InertionY;
                inertion = true;
            } //draggedInertion
        }//mouse up

        // Holding the right button drags unless dragging is disabled, blocked, or the press began
        // on GUI. A drag cancels both inertia and any glide to a target.
        if (DraggedMoved && StopDraggedMoved == false && !isCheckClickGUI && Input.GetMouseButton(1)) {

            inertion = false;
            toTarget = false;
            if (!mouseDown)  //mouse down
            {
                mouseDown = true;
                delayDraggedTime = Time.time + DelayTimeDragged;
            } // mouse down

            // The peak sample resets every InertionTime seconds, so release inertia reflects the
            // latest motion, not the fastest moment of the whole drag.
            if (Time.time > lastTimeMouseDown)
            {
                lastTimeMouseDown = Time.time + InertionTime;
                draggedInertion = Vector3.zero;
            }

            if (Time.time > delayDraggedTime)
            {
                directionMouseXY = new Vector3(Input.GetAxisRaw("Mouse X"), 0, Input.GetAxisRaw("Mouse Y"));
                if (draggedInertion.magnitude < directionMouseXY.magnitude)
                {
                    draggedInertion = directionMouseXY;
                } //compare

                directionMouseXY.x *= DragSpeedX;
                directionMouseXY.z *= DragSpeedY;

                // Subtracting makes the map follow the mouse.
                offset -= directionMouseXY * Time.smoothDeltaTime;
            } //Time.time

        }
        else
		{
            // Scrolling triggers within ScrollArea pixels of an edge. The left and bottom tests
            // use <, the right test uses >= and the top test uses >.
            if (ScrollMoved && Time.time > lastUpTimeMouse)
            {
                mousePos = Input.mousePosition;
                if (mousePos.x < ScrollArea)
                {
                    offset += Vector3.right * -ScrollSpeed * Time.deltaTime;
                }
                else if (mousePos.x >= Screen.width - ScrollArea)
                {
                    offset += Vector3.right * ScrollSpeed * Time.deltaTime;
                }

                if (mousePos.y < ScrollArea)
                {
                    offset += Vector3.forward * -ScrollSpeed * Time.deltaTime;
                }
                else if (mousePos.y > Screen.height - ScrollArea)
                {
                    offset += Vector3.forward * ScrollSpeed * Time.deltaTime;
                }

            } //Time.time

            // The inertia step is clamped and applied on its own translate, separate from offset.
            // It stops once it falls below 0.05.
            if (inertion)
            {
                float time = (Time.time - timeUpMouse) * InertionDuration;

                draggedInertion = Vector3.Slerp(draggedInertion, Vector3.zero, time);

                draggedInertion = CorrectingOffset(draggedInertion);
                cachedTransform.Translate(draggedInertion, Space.World);

                if (draggedInertion.magnitude < 0.05f)
                {
                    inertion = false;
                }
            } //inertion end
        } //if mouse


        cachedTransform.Translate(CorrectingOffset(offset), Space.World);
	}

    /// <summary>
    /// Drops y and trims each axis so the end position lies within the limits. Example: x at 430,
    /// maxRight 440, offset 25 gives 10. A camera already outside a limit is pulled back to it in
    /// one step.
    /// </summary>
    public Vector3 CorrectingOffset(Vector3 offset) {
        offset.y = 0f;
        Vector3 currentPos = cachedTransform.position;
        Vector3 endPos = currentPos + offset;
        if (endPos.x < currentAspect.minLeft) {
            offset.x = currentAspect.minLeft - currentPos.x;
        } else if (endPos.x > currentAspect.maxRight) {
            offset.x = currentAspect.maxRight - currentPos.x;
        }
        if (endPos.z < currentAspect.minDown) {
            offset.z = currentAspect.minDown - currentPos.z;
        } else if (endPos.z > currentAspect.maxUp) {
            offset.z = currentAspect.maxUp - currentPos.z;
        }

        return offset;
    }

    /// <summary>
    /// Looks up the internal GameView type by name, so it works only where the UnityEditor assembly
    /// is loaded.
    /// </summary>
    public static Vector2 GetMainGameViewSize()
    {
        return (Vector2)Type.GetType("UnityEditor.GameView,UnityEditor").GetMethod("GetSizeOfMainGameView",
			BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    }

    /// <summary>
    /// Glides to the selected building and shows the prompt. It adds an arrow only if none named
    /// ArrowWorld is already a child, so repeated calls do not stack arrows.
    /// </summary>
    internal static void BuildQuestion() {
        ToTargetMoved = (Build.Selected.transform.position);
        BrameroSpeak.ShowMessage(Player.ProfileName + " " + LangXML.Label(425));

        if (Build.Selected.transform.FindChild("ArrowWorld") == null) {
            pHelp.CreateArrow(false, Build.Selected.transform, new Vector3(0, 23f, 12), Vector3.zero);
        }
    }
}
