/*
 * Turns mouse and touch input into UI-style events and moves an orthographic main camera over a 2D
 * map. mUpdate runs the pass once cameraInit reports it is ready. It chooses ProcessMouse or
 * ProcessTouches plus the matching ProccesMove_ method, then runs Parallax. Each pointer pass uses
 * Raycast to find the object under the pointer, checking the UI camera first and then 2D colliders
 * under the main camera. ProcessTouch then turns press, drag and release into static delegate
 * calls and SendMessage notifications through Notify. The move methods pan and zoom the camera
 * inside MoveBorderConstrain, and they read flags such as isDragged and onDraggedFromObject that
 * the event side sets, so the event pass must run before the movement pass.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Keeps nearly all of its state in public fields. The pointer-processing methods set currentTouch
/// before calling ProcessTouch and clear it afterwards, so any member that reads currentTouch only
/// works during such a pass.
/// </summary>
public class CameraHandler : MonoBehaviour 
{
    #region public declerations
    public CameraInit cameraInit;
    public CameraDataManager cameraDataManager;
    public Dictionary<string, CameraData> camerasData;
    /// <summary>
    /// Chooses the branch mUpdate takes. GAMEPAD runs neither pointer processing nor movement, only
    /// Parallax.
    /// </summary>
    public CameraInputState cameraInputState;
    /// <summary>
    /// While true, mUpdate skips input, movement and parallax entirely. CompleteAnimationMove sets
    /// it back to false when a camera tween finishes.
    /// </summary>
    public bool moveToArrow;
	public float mouseDragThreshold		= 4f;
	public float mouseClickThreshold	= 10f;
    /// <summary>
    /// ProcessTouch squares this and compares it with the total pointer movement in screen pixels.
    /// With 40, a held press is cancelled once it has moved more than 40 pixels (squared length
    /// above 1600).
    /// </summary>
    public float touchDragThreshold = 40f;
    public float touchClickThreshold = 40f;

    public bool printHoverObjectName = false;
    /// <summary>
	/// The maximum range for all raycasts. If set to anything lower than 0, the 'distance' parameter will be used for the Physics.Raycast function call.
	/// </summary>
	public float rangeDistance = -1f;
    /// <summary>
    /// The list index matters: Parallax derives each layer's speed and offset from its position in
    /// this list.
    /// </summary>
    [SerializeField] public List<Transform> parralaxObjects;
    public Camera mainCamera;
    public Camera uiCamera;


	/// <summary>
	/// Which layers will receive events.
	/// </summary>
	public LayerMask eventReceiverMask	= -1;
	public Ray ray;
	/// <summary>
	/// Filled only by the UI camera's 3D physics raycast. Hits found through the 2D main-camera
	/// path do not update it.
	/// </summary>
	public RaycastHit lastHit;

	/// <summary>
	/// Whether the tooltip will become sticky when it appears (when the mouse hasn't moved for tooltipDelay seconds).
	/// </summary>
	public bool stickyTooltip = true;
      
	/// <summary>
	/// Delay time in seconds before the tooltip becomes sticky or hides (if stickyTooltip is set to 'false').
	/// </summary>
	public float tooltipDelay = 1f;
    /// <summary>
    /// Holds a key code derived from the mouse button index while that button's ProcessTouch runs,
    /// and returns to None right after.
    /// </summary>
    public KeyCode currentKey = KeyCode.None;
    /// <summary>
    /// The object that last received OnHover true. ProcessMouse sends it OnHover false and clears
    /// it when the pointer moves to another object, and ProcessTouch reassigns it on release.
    /// </summary>
    public GameObject mHover;
	public bool allowMultiTouch;
    /// <summary>
    /// The pointer record being processed right now. It is non-null only inside a mouse or touch
    /// pass, so code called from event handlers can reach the active pointer through it.
    /// </summary>
    public MouseOrTouch currentTouch;
    public GameObject hoveredObject;
    /// <summary>
    /// Used as the hovered object whenever Raycast finds nothing. If it is null, mGenericHandler is
    /// used instead.
    /// </summary>
    public GameObject fallThrough;
    /// <summary>
    /// Besides being the last fallback hover target, it receives a copy of every Notify message
    /// that is sent to a different object.
    /// </summary>
    public GameObject mGenericHandler;
    #endregion
    #region delegates
    public delegate void VoidDelegate (GameObject go);
    /// <summary>
    /// The event delegates are static, so every handler added to them is shared across all
    /// instances. In ProcessTouch each delegate is invoked just before the matching SendMessage
    /// notification.
    /// </summary>
    public static VoidDelegate onClick;
    public static VoidDelegate onDoubleClick;
    public delegate void BoolDelegate (GameObject go, bool state);
    public static BoolDelegate onHover;
    public static BoolDelegate onPress;
    public static BoolDelegate onSelect;
    public delegate void FloatDelegate (GameObject go, float delta);
    public static FloatDelegate onScroll;
    public delegate void VectorDelegate (GameObject go, Vector2 delta);
    public static VectorDelegate onDrag;
    public static VoidDelegate onDragStart;
    public delegate void ObjectDelegate (GameObject go, GameObject obj);
    public static ObjectDelegate onDragOver;
    public static ObjectDelegate onDragOut;
    public static VoidDelegate onDragEnd;
    public static ObjectDelegate onDrop;
    public delegate void KeyCodeDelegate (GameObject go, KeyCode key);
    public static KeyCodeDelegate onKey;
    public static BoolDelegate onTooltip;
    public delegate void MoveDelegate (Vector2 delta);
	public static MoveDelegate onMouseMove;
    /// <summary>
    /// Whether something is currently being dragged.
    /// </summary>
    public static bool isDragging = false;
    #endregion

    public Camera currentCamera;
    public GameObject mTooltip;
    /// <summary>
    /// ProcessMouse sets it to the current time plus tooltipDelay when the hovered object changes.
    /// ShowTooltip and any held or pressed button reset it to 0, and moving while it is 0 hides an
    /// open tooltip.
    /// </summary>
    public float mTooltipTime = 0f;

    
    /// <summary>
    /// The earliest time an idle mouse may raycast again. ProcessMouse pushes it 0.02 s ahead on
    /// each raycast, which caps idle raycasts at about 50 per second.
    /// </summary>
    public float mNextRaycast = 0f;
    /// <summary>
    /// Set when a held press exceeds the drag threshold. ProcessTouch clears it at its own end, so
    /// it only suppresses the release OnPress and the click handled in that same call.
    /// </summary>
    public bool dragIsCanceled;

    #region singleton
    public static CameraHandler get 
    {
        get 
        {
            return Singleton<CameraHandler>.Instance;
        }
    }
    #endregion
    /// <summary>
    /// Must run before mUpdate does anything, because mUpdate stays idle until cameraInit.inited
    /// becomes true.
    /// </summary>
    public void Initialization()
    {
        cameraInit.Do_Load();
    }
    public CameraDataManager data 
    {
        get 
        {
            return cameraDataManager;
        }
    }
    #region for mToUpdate()
    public bool cameraLock = false;
    public float mNextUpdate;
    public bool pressedAbort = false;
    /// <summary>
    /// Desktop pan state. On the first frame the left button is held it only records the start
    /// position; later frames compute the pan delta; button-up resets it.
    /// </summary>
    public bool moveStartCamera;
    /// <summary>
    /// The inertia decay rate. Lerp toward zero keeps (1 - deltaTime * rate) of moveDelta each
    /// frame; with 5 at 60 fps about 92% remains per frame, so a flick coasts to a stop.
    /// </summary>
    public float moveSlowDownTime;
    public Vector2 moveTouchPosition;
    public Vector2 moveTouchDelta;
    /// <summary>
    /// Pan in world units for the current frame. The camera is moved by its negative so the map
    /// follows the pointer, and it keeps decaying after release to give inertia.
    /// </summary>
    public Vector2 moveDelta;

    public Vector3 cameraAniamationStartPosition;
    /// <summary>
    /// Half-extents of the area the camera view is clamped into. ProccesMove_Mobile sets each axis
    /// to mapItemSize times 4 divided by 2, so a mapItemSize.x of 500 gives 1000.
    /// </summary>
    public Vector2 moveConsrainBorder;
    /// <summary>
    /// Centre of the clamping area. ProccesMove_Mobile fills in a fixed value whenever it is still
    /// zero.
    /// </summary>
    public Vector2 mapOffset;
    public Vector2 mapItemSize;
    /// <summary>
    /// Multiplies both the centre and the half-extents in MoveBorderConstrain; a value of 1 leaves
    /// the rectangle unchanged.
    /// </summary>
    public float borderConstrainMultiplier;

    /// <summary>
    /// Together with the percent fields below, these bound the orthographic size in
    /// ZoomDistanceConstrain. With zoomMin 400 and zoomMinPercent 10 the lower limit becomes 400 -
    /// 40 = 360, and the upper limit is widened the same way.
    /// </summary>
    public float zoomMin;
    public float zoomMax;
    public float zoomDefault;
    public float zoomSpeed;
    public float zoomMinPercent;
    public float zoomMaxPercent;
    /// <summary>
    /// The last orthographic size returned by ZoomDistanceConstrain.
    /// </summary>
    public float zoomCurrent;
    public bool zoomMinMaxReturnOnceTriger;
    #endregion
    /// <summary>
    /// Does nothing until initialization is done, and nothing while a tween started with
    /// moveToArrow is running.
    /// </summary>
    public void mUpdate()
    {
        if (cameraInit.inited && !moveToArrow)
        {
            // Event processing runs before movement, so the isDragged and onDraggedFromObject
            // values that ProccesMove_Desktop reads come from this frame's events.
            if (cameraInputState == CameraInputState.DESKTOP)
            {
                ProcessMouse();
                ProccesMove_Desktop();
            }
            else if (cameraInputState == CameraInputState.MOBILE)
            {
                // When there are no touches and useMouse is set, ProcessTouches falls back to
                // ProcessMouse, so mouse events still work in mobile mode.
                ProcessTouches();
                ProccesMove_Mobile();
            }
            else if (cameraInputState == CameraInputState.GAMEPAD)
            {

            }
            // Runs in every input state after initialization, GAMEPAD included.
            Parallax();
        }
    }
    /// <summary>
    /// Handles each active touch the same way a mouse button is handled: it updates the touch
    /// record, raycasts, and then runs ProcessTouch.
    /// </summary>
    public void ProcessTouches()
    {
        for (var i = 0; i < Input.touchCount; i++)
        {
            var touch = Input.GetTouch(i);
            // Without multi-touch every finger maps to id 1, and the loop breaks after the first
            // touch, so only touch index 0 is ever processed.
            currentTouchID = allowMultiTouch ? touch.fingerId : 1;
            // GetTouch creates a new record with touchBegan set on first sight. This makes pressed
            // true even when the Began phase was never seen.
            currentTouch = GetTouch(currentTouchID);

            // Only the first pass after a record is created sees touchBegan, because the next line
            // clears it.
            bool pressed = (touch.phase == TouchPhase.Began) || currentTouch.touchBegan;
            bool unpressed = (touch.phase == TouchPhase.Canceled) || (touch.phase == TouchPhase.Ended);

            currentTouch.touchBegan = false;

            // Delta is zeroed on a press so the first frame does not jump from the record's old
            // position.
            currentTouch.delta = pressed ? Vector2.zero : touch.position - currentTouch.pos;
            currentTouch.pos = touch.position;

            // Send out the touch events
            if (!Raycast(currentTouch.pos)) hoveredObject = fallThrough;

            if (hoveredObject == null) hoveredObject = mGenericHandler;

            // last keeps the object under this touch on the previous pass. ProcessTouch compares
            // it with current to detect moving off the pressed object.
            currentTouch.last = currentTouch.current;
            currentTouch.current = hoveredObject;
            lastTouchPosition = currentTouch.pos;

            // We don't want to update the last camera while there is a touch happening
            if (pressed) currentTouch.pressedCam = currentCamera;
            else if (currentTouch.pressed != null) currentCamera = currentTouch.pressedCam;

            // Double-tap support
            if (touch.tapCount > 1) currentTouch.clickTime = RealTime.time;
            // When other code has set pressedAbort, this pass skips ProcessTouch once and clears
            // the flag, dropping exactly one event pass.
            if (!pressedAbort) ProcessTouch(pressed, unpressed);
            else pressedAbort = false;

            // Remove the touch when all is finished
            if (unpressed) RemoveTouch(currentTouchID);

            // Clearing currentTouch ends the pass, so anything reading it between passes sees
            // null.
            currentTouch.last = null;
            currentTouch = null;

            // Don't consider other touches
            if (!allowMultiTouch) break;
        }

        // Fall back to mouse input when there are no touches
        if (Input.touchCount == 0 && useMouse) ProcessMouse();
    }
    /// <summary>
    /// Drives the left mouse button through the touch steps, reusing mMouse[0] as the record. It
    /// does nothing unless the button went down, is held or went up this frame.
    /// </summary>
    private void ProcessFakeTouches()
    {
        var pressed = Input.GetMouseButtonDown(0);
        var unpressed = Input.GetMouseButtonUp(0);
        var held = Input.GetMouseButton(0);

        if (pressed || unpressed || held)
        {
            currentTouchID = 1;
            currentTouch = mMouse[0];

            // Process the mouse events
            currentTouch.touchBegan = pressed;

            Vector2 pos = Input.mousePosition;

            currentTouch.delta = pressed ? Vector2.zero : pos - currentTouch.pos;
            currentTouch.pos = pos;

            // We still need to check the raycast in order for NGUI's hover events to work
            if (!Raycast(currentTouch.pos)) hoveredObject = fallThrough;

            if (hoveredObject == null) hoveredObject = mGenericHandler;

            currentTouch.last = currentTouch.current;
            currentTouch.current = hoveredObject;
            lastTouchPosition = currentTouch.pos;

            // We don't want to update the last camera while there is a touch happening
            if (pressed) currentTouch.pressedCam = currentCamera;
            else if (currentTouch.pressed != null) currentCamera = currentTouch.pressedCam;

            // Process the events from these touches
            if (!pressedAbort) ProcessTouch(pressed, unpressed);
            else pressedAbort = false;

            // If the touch has ended, remove it from the list
            if (unpressed) RemoveTouch(currentTouchID);

            currentTouch.last = null;
            currentTouch = null;
        }
    }
    /// <summary>
    /// The last screen position handled, written by the mouse pass, the touch passes and the pan
    /// code.
    /// </summary>
    public Vector2 lastTouchPosition = Vector2.zero;
    /// <summary>
    /// The world point of the last Raycast hit, or of the 2D plane intersection when the main
    /// camera path was taken.
    /// </summary>
    public Vector3 lastWorldPosition = Vector3.zero;
    public bool useTouch = true;
    public bool useMouse = true;
    /// <summary>
    /// Percent of the screen width that forms the edge bands in DragObject. The vertical bands are
    /// also sized from width.
    /// </summary>
    public Vector2 objectDragBorderPer = new Vector2(10, 10);
    /// <summary>
    /// World units added to the camera per call for each edge band the pointer is in.
    /// </summary>
    public float objectDragMoveSpeed = 10;

    /// <summary>
    /// Updates the three mouse-button records, which share one position, and raycasts when needed.
    /// It handles hover and tooltip changes and runs ProcessTouch once per button. Hover-out is
    /// sent before the buttons are processed and hover-in after them.
    /// </summary>
    public void ProcessMouse()
    {
        lastTouchPosition = Input.mousePosition;
        // mMouse[0] keeps the pointer position for all buttons, so the delta is measured from the
        // previous call.
        mMouse[0].delta = lastTouchPosition - mMouse[0].pos;
        mMouse[0].pos = lastTouchPosition;
        // Any move larger than about 0.03 pixels (squared length above 0.001) counts as movement
        // for raycasts and tooltips.
        bool highlightChanged = mMouse[0].delta.sqrMagnitude > 0.001f;

        // Buttons 1 and 2 copy the position and delta from button 0, because the mouse has a
        // single pointer.
        for (int i = 1; i < 3; ++i)
        {
            mMouse[i].pos = mMouse[0].pos;
            mMouse[i].delta = mMouse[0].delta;
        }

        bool needsRaycast = false;
        bool unpressed = false;

        // Do an initial raycast to make sure the proper events get sent
        {
            // A button that went down this frame sets unpressed and needsRaycast; a button that is
            // only held sets just needsRaycast.
            for (int touch = 0; touch < 3; ++touch)
            {
                if (Input.GetMouseButtonDown(touch))
                {
                    unpressed = true;
                    needsRaycast = true;
                }
                else if (Input.GetMouseButton(touch))
                {
                    needsRaycast = true;
                }
            }

            // Only do an actual raycast when we need to
            if (needsRaycast || highlightChanged || mNextRaycast < RealTime.time)
            {
                mNextRaycast = RealTime.time + 0.02f;

                if (!Raycast(Input.mousePosition)) hoveredObject = fallThrough;

                if (hoveredObject == null) hoveredObject = mGenericHandler;
                // All three buttons share the hovered object, so each button's ProcessTouch sees
                // the same current.
                for (int i = 0; i < 3; ++i) mMouse[i].current = hoveredObject;
            }

            // True when the object under the pointer differs from the previous call. It drives
            // both hover-out and hover-in.
            bool needum = mMouse[0].last != mMouse[0].current;

            // A held or pressed button stops the tooltip timer. Otherwise, movement with a
            // non-sticky tooltip or a new object restarts a running timer, or hides the tooltip if
            // no timer is running.
            if (needsRaycast)
            {
                mTooltipTime = 0f;
            }
            else if (highlightChanged)
            {
                if (!stickyTooltip || needum)
                {
                    if (mTooltipTime != 0f)
                    {
                        mTooltipTime = RealTime.time + tooltipDelay;
                    }
                    else if (mTooltip != null) ShowTooltip(false);
                }
            }

            // Send out notifications directly, before Input.GetMouse is called. This is critical in order for
            // scripts that show tooltips or buttons that appear under the mouse to get OnHover events.
            if (onMouseMove != null)
            {
                currentTouch = mMouse[0];
                onMouseMove(currentTouch.delta);
                currentTouch = null;
            }

            // Process the mouse events
            if ((unpressed || !needsRaycast) && mHover != null && needum)
            {
                currentTouch = mMouse[0];
                if (mTooltip != null) ShowTooltip(false);
                if (onHover != null) onHover(mHover, false);
                Notify(mHover, "OnHover", false);
                mHover = null;
            }

            // Update all touches
            for (int i = 0; i < 3; ++i)
            {
                bool pressed = Input.GetMouseButtonDown(i);
                bool unp = Input.GetMouseButtonUp(i);

                currentTouch = mMouse[i];
                // Mouse ids are negative: buttons 0, 1 and 2 get -1, -2 and -3. GetTouch maps them
                // back through -id - 1 to mMouse indices 0, 1 and 2.
                currentTouchID = -1 - i;
                // Casts 323 plus the button index to a KeyCode, so the three buttons map to three
                // consecutive key codes.
                currentKey = (KeyCode)(323 + i);

                // We don't want to update the last camera while there is a touch happening
                if (pressed) currentTouch.pressedCam = currentCamera;
                else if (currentTouch.pressed != null) currentCamera = currentTouch.pressedCam;

                // Process the events from these mouse buttons
                if (!pressedAbort) ProcessTouch(pressed, unp);
                else pressedAbort = false;

                currentKey = KeyCode.None;
            }

            // Hover-in is sent only when nothing is held and the object changed, and it starts the
            // tooltip delay.
            if (!needsRaycast && needum)
            {
                mTooltipTime = RealTime.time + tooltipDelay;

                mHover = mMouse[0].current;
                currentTouch = mMouse[0];

                if (onHover != null) onHover(mHover, true);
                Notify(mHover, "OnHover", true);
            }

            currentTouch = null;

            // Update the last value
            mMouse[0].last = mMouse[0].current;
            for (int i = 1; i < 3; ++i) mMouse[i].last = mMouse[0].last;

           
        }
    }
    /// <summary>
    /// On desktop this is true on a frame where the scroll wheel moved. On mobile it is true once a
    /// two-finger pinch has captured its starting state.
    /// </summary>
    public bool zoomStart;
    /// <summary>
    /// True while a one-finger mobile pan is under way, after its first frame recorded the start
    /// position.
    /// </summary>
    public bool dragStart;
    /// <summary>
    /// Set on a double click and cleared when a camera tween completes. While true, the tween
    /// methods may start a new move even if another tween id is still stored.
    /// </summary>
    public bool moveToObject = false;
    /// <summary>
    /// Zooms on the wheel, pans with the held left button with inertia after release, and
    /// edge-scrolls while an object is being dragged. Every resulting position goes through
    /// MoveBorderConstrain.
    /// </summary>
    void ProccesMove_Desktop()
    {
        Vector2 moveCorrection = new Vector2();

        if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward
        {
            // Dividing the size by the scale zooms around the cursor: forward turns 500 into 500 /
            // 1.05 ≈ 476.2 (zoom in), and backward turns it into 500 / 0.95 ≈ 526.3.
            ZoomToPosition(mainCamera.orthographicSize, 1.05f, Input.mousePosition, true);
            UIHanlder.get.CloseAll();
            zoomStart = true;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)  // backwards
        {
            ZoomToPosition(mainCamera.orthographicSize, 0.95f, Input.mousePosition, true);
            UIHanlder.get.CloseAll();
            zoomStart = true;
        }
        else
        {
            zoomStart = false;
        }

        if (Input.GetMouseButton(0))
        {
            mPressed = true;
            if (!moveStartCamera)
            {
                // Kills any running camera tween when a pan starts, so the tween and the manual
                // movement do not both set the position.
                CameraAnimationMoveKill();
                moveStartCamera = true;
                moveTouchPosition = Input.mousePosition;
                moveTouchDelta = new Vector2();
            }
            else
            {
                lastTouchPosition = Input.mousePosition;
                // Converting both screen points through the camera gives the pan in world units at
                // the current zoom, so the map stays under the pointer whatever the orthographic
                // size.
                moveTouchDelta = (Vector2)mainCamera.ScreenToWorldPoint(lastTouchPosition) - (Vector2)mainCamera.ScreenToWorldPoint(moveTouchPosition);
                moveTouchPosition = Input.mousePosition;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mPressed = false;
            moveStartCamera = false;
        }

        // While an object is dragged from elsewhere, the camera scrolls whenever the pointer is in
        // a screen-edge band.
        if (onDraggedFromObject)
        {
            moveCorrection = DragObject();
            Vector3 cameraPosition = mainCamera.gameObject.transform.position;
            cameraPosition = cameraPosition + (Vector3)moveCorrection;
            mainCamera.gameObject.transform.position = MoveBorderConstrain(cameraPosition);
        }

        // While ProcessTouch reports an object as pressed or dragged, the pan and its inertia are
        // zeroed, so the camera does not follow the pointer.
        if (isDragged)
        {
            moveTouchDelta = moveCorrection = moveDelta = Vector2.zero;
        }
        else
        {
            moveDelta = mPressed ? moveTouchDelta : Vector2.Lerp(moveDelta, Vector2.zero, Time.deltaTime * moveSlowDownTime);
            // Negating moves the camera opposite to the pointer: dragging 10 world units right
            // moves the camera 10 left, so the content appears to follow.
            moveCorrection = Vector2.Scale(moveDelta, -Vector2.one);

            Vector3 cameraPosition = mainCamera.gameObject.transform.position;
            cameraPosition = cameraPosition + (Vector3)moveCorrection;

            mainCamera.gameObject.transform.position = MoveBorderConstrain(cameraPosition);
        }
    }
    public bool isDraggedFromObject;
    public bool isDragged;
    public bool onDraggedFromObject;
    /// <summary>
    /// Builds a scroll vector from the edge bands. Left and bottom subtract the speed and right and
    /// top add it, so a corner moves on both axes, and if opposite bands overlap on a tiny screen
    /// they cancel.
    /// </summary>
    Vector2 DragObject()
    {
        float moveSpeed = objectDragMoveSpeed;
        Vector2 result = new Vector2(0, 0);
        if (Input.mousePosition.x < ResolutionManager.WidthPercent(objectDragBorderPer.x))
        {
            result -= new Vector2(moveSpeed, 0);
        }
        if (Input.mousePosition.x > Screen.width - ResolutionManager.WidthPercent(objectDragBorderPer.x))
        {
            result += new Vector2(moveSpeed, 0);
        }
        if (Input.mousePosition.y < ResolutionManager.WidthPercent(objectDragBorderPer.y))
        {
            result -= new Vector2(0, moveSpeed);
        }
        if (Input.mousePosition.y > Screen.height - ResolutionManager.WidthPercent(objectDragBorderPer.y))
        {
            result += new Vector2(0, moveSpeed);
        }
        return result;
    }
    private Vector3 initialTouchPosition;
    private Vector3 initialCameraPosition;
    private Vector3 initialTouch0Position;
    private Vector3 initialTouch1Position;
    private float initialOrthographicSize;
    private Vector3 initialMidPointScreen;
    /// <summary>
    /// Mobile version of the movement. One finger pans with inertia, two fingers pinch-zoom around
    /// their midpoint, and the same edge-scroll and isDragged handling as on desktop follows.
    /// </summary>
    void ProccesMove_Mobile()
    {
        // Sets up the map offset and border the first time they are needed, treating a zero offset
        // as "not set".
        if (mapOffset == Vector2.zero)
        {
            mapOffset = new Vector2(410, 1200);
            moveConsrainBorder = new Vector2((mapItemSize.x * 4) / 2, (mapItemSize.y * 4) / 2);
        }
        mUnpressed = false;
        // A single finger pans like the held mouse button on desktop, using the touch's screen
        // position.
        if (Input.touchCount == 1)
        {
            moveToObject = false;
            zoomStart = false;
            Touch touch = Input.GetTouch(0);
            if (IsTouching(touch))
            {
                mPressed = true;
                if (!dragStart)
                {
                    CameraAnimationMoveKill();
                    dragStart = true;
                    moveTouchPosition = touch.position;
                    moveTouchDelta = new Vector2();
                }
                else
                {
                    lastTouchPosition = touch.position;
                    moveTouchDelta = (Vector2)mainCamera.ScreenToWorldPoint(lastTouchPosition) - (Vector2)mainCamera.ScreenToWorldPoint(moveTouchPosition);
                    moveTouchPosition = touch.position;
                }
            }
            // Ended or Canceled phases end the pan, so the next contact starts a fresh one.
            if (!IsTouching(touch))
            {
                dragStart = false;
                mPressed = false;
            }
        }
        else if (Input.touchCount == 2)
        {
            moveToObject = false;
            dragStart = false;
            mPressed = false;
            Touch touch1 = Input.GetTouch(0);
            Touch touch2 = Input.GetTouch(1);
            if (!zoomStart)
            {
                initialTouch0Position = touch1.position;
                initialTouch1Position = touch2.position;
                initialCameraPosition = mainCamera.transform.position;
                initialOrthographicSize = mainCamera.orthographicSize;
                initialMidPointScreen = (touch1.position + touch2.position) / 2;
                zoomStart = true;
            }
            else
            {
                mainCamera.transform.position = initialCameraPosition;
                mainCamera.orthographicSize = initialOrthographicSize;
                // Scale is the current finger distance over the initial one. Fingers going from
                // 200 to 400 pixels apart give 2, so a size of 800 becomes 400 before clamping.
                float scale = GetScaleFactor(touch1.position, touch2.position, initialTouch0Position, initialTouch1Position);
                Vector2 touch = (touch1.position + touch2.position) / 2;

                Vector3 initialMidPointWorld = mainCamera.ScreenToWorldPoint(initialMidPointScreen);

                float finalDistance = ZoomDistanceConstrain(initialOrthographicSize / scale, true);

                mainCamera.orthographicSize = finalDistance;

                // After the size changes, the world point under the initial midpoint has shifted.
                // originalMidWorldOffset measures that shift so it can be undone.
                Vector3 finalMidPointWorld = mainCamera.ScreenToWorldPoint(initialMidPointScreen);

                Vector2 originalMidWorldOffset = initialMidPointWorld - finalMidPointWorld;

                // How far the midpoint has moved on screen, in world units at the new size.
                // Subtracting it below pans the camera along with the fingers.
                Vector2 finalMidWorldOffset = mainCamera.ScreenToWorldPoint(touch) - mainCamera.ScreenToWorldPoint(initialMidPointScreen);

                Vector3 position = initialCameraPosition;

                position.x = position.x - (finalMidWorldOffset.x - originalMidWorldOffset.x);
                position.y = position.y - (finalMidWorldOffset.y - originalMidWorldOffset.y);

                mainCamera.transform.position = MoveBorderConstrain(position);
            }
            // Every pinch frame closes open UI.
            UIHanlder.get.CloseAll();
        }
        else
        {
            // With zero or three or more touches the pinch state resets, so the next pinch
            // recaptures its starting values.
            zoomStart = false;
        }

        Vector2 moveCorrection = new Vector2();
        moveDelta = mPressed ? moveTouchDelta : Vector2.Lerp(moveDelta, Vector2.zero, Time.deltaTime * 5);

        if (onDraggedFromObject)
        {
            moveCorrection = DragObject();
            Vector3 cameraPosition2 = mainCamera.transform.position;
            cameraPosition2 = cameraPosition2 + (Vector3)moveCorrection;

            mainCamera.gameObject.transform.position = MoveBorderConstrain(cameraPosition2);
        }

        if (isDragged)
        {
            moveTouchDelta = moveCorrection = moveDelta = Vector2.zero;
        }
        else
        {
            // Without a held finger, moveDelta decays through moveSlowDownTime, giving inertia
            // after a flick.
            moveDelta = mPressed ? moveTouchDelta : Vector2.Lerp(moveDelta, Vector2.zero, Time.deltaTime * moveSlowDownTime);
            moveCorrection = Vector2.Scale(moveDelta, -Vector2.one);

            Vector3 cameraPosition = mainCamera.transform.position;
            cameraPosition = cameraPosition + (Vector3)moveCorrection;

            mainCamera.transform.position = MoveBorderConstrain(cameraPosition);
        }
    }
    /// <summary>
    /// Began, Moved and Stationary count as touching; Ended and Canceled do not.
    /// </summary>
    private bool IsTouching(Touch touch)
    {
        return (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary);
    }
    /// <summary>
    /// Returns 1 when either distance is zero, which avoids dividing by zero and a zero size.
    /// Fingers at 150 pixels that started at 300 give 0.5, which doubles the orthographic size.
    /// </summary>
    private float GetScaleFactor(Vector2 position1, Vector2 position2, Vector2 oldPosition1, Vector2 oldPosition2)
    {
        float d = Vector2.Distance(position1, position2);
        float OldD = Vector2.Distance(oldPosition1, oldPosition2);
        if (OldD == 0 || d == 0)
        {
            return 1;
        }
        return d / OldD;
    }
    /// <summary>
    /// cameraPos is the view's lower-right corner, using orthographicSize as half the height and
    /// size times aspect as half the width. When temp rates that corner negative (and
    /// LevelHandler's level is below 12), the position is shifted by mathBithch's offset. The
    /// result is then clamped so the view stays in the rectangle around mapOffset with half-extents
    /// moveConsrainBorder, both multiplied by borderConstrainMultiplier.
    /// </summary>
    private Vector3 MoveBorderConstrain(Vector3 position)
    {
        Vector3 cameraPos = new Vector3(position.x + (mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height)), position.y - mainCamera.orthographicSize, 0);
        if (temp(cameraPos.x, cameraPos.y) < 0)
        {
            Vector3 a = Vector3.zero;
            if (LevelHandler.get.Level < 12)
                a = mathBithch(cameraPos.x, cameraPos.y);

            position = new Vector3(position.x - a.x, position.y - a.y, position.z);
        }

        // Worked example with border.x 1000, offset.x 410, multiplier 1, size 500 and aspect 16/9:
        // the half-width is about 888.9, so x is clamped to [-590 + 888.9, 1410 - 888.9] = [298.9,
        // 521.1]. The y limits use the size directly.
        position = new Vector3(Mathf.Clamp(position.x,
            (-moveConsrainBorder.x + (mapOffset.x)) * borderConstrainMultiplier + (mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height)),
            (moveConsrainBorder.x + (mapOffset.x)) * borderConstrainMultiplier - (mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height))),
            Mathf.Clamp(position.y,
            (-moveConsrainBorder.y + (mapOffset.y)) * borderConstrainMultiplier + (mainCamera.orthographicSize),
            (moveConsrainBorder.y + (mapOffset.y)) * borderConstrainMultiplier - (mainCamera.orthographicSize)),
            position.z);
        return position;
    }
    /// <summary>
    /// Same constraint as MoveBorderConstrain. When the temp correction applies, it also moves the
    /// given panel by that correction, scaled by zoom and offset by its parent's name.
    /// </summary>
    private Vector3 MoveBorderConstrainPanel(Vector3 position, GameObject panel)
    {
        Vector3 cameraPos = new Vector3(position.x + (mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height)), position.y - mainCamera.orthographicSize, 0);
        if (temp(cameraPos.x, cameraPos.y) < 0)
        {
            Vector3 a = Vector3.zero;
            if (LevelHandler.get.Level < 12)
                a = mathBithch(cameraPos.x, cameraPos.y);

            position = new Vector3(position.x - a.x, position.y - a.y, position.z);

            if (panel != null)
            {
                // The correction is scaled by a factor that shrinks linearly with size: 425 gives
                // 1 and 1000 gives 1 - 575 * 0.2 / 575 = 0.8. The panel must have a parent,
                // because its name is read next.
                panel.transform.localPosition = a * (1 - (mainCamera.orthographicSize - 425) * 0.2f / 575);
                GameObject parent = panel.transform.parent.gameObject;
                if (parent.name.Equals("UIContextMenuProductionBuilding"))
                {
                    panel.transform.localPosition += new Vector3(-70, -215, 0);
                }
                else if (parent.name.Equals("UIContextMenuAnimalPaddock"))
                {
                    panel.transform.localPosition += new Vector3(180, -225, 0);
                }
            }
        }

        position = new Vector3(Mathf.Clamp(position.x,
            (-moveConsrainBorder.x + (mapOffset.x)) * borderConstrainMultiplier + (mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height)),
            (moveConsrainBorder.x + (mapOffset.x)) * borderConstrainMultiplier - (mainCamera.orthographicSize * ((float)Screen.width / (float)Screen.height))),
            Mathf.Clamp(position.y,
            (-moveConsrainBorder.y + (mapOffset.y)) * borderConstrainMultiplier + (mainCamera.orthographicSize),
            (moveConsrainBorder.y + (mapOffset.y)) * borderConstrainMultiplier - (mainCamera.orthographicSize)),
            position.z);

        return position;
    }
    /// <summary>
    /// Evaluates a * xt + b * yt + c, with coefficients built from the four constants. The result
    /// is zero on a straight line and its sign tells which side of the line the point is on;
    /// MoveBorderConstrain treats negative as the side needing correction.
    /// </summary>
    public float temp(float xt, float yt)
    {
        float x1 = 1193.382f;
        float y1 = -874.321f;

        float x2 = 1730.44f;
        float y2 = 663.9111f;

        float a = 1 / (y1 - x1);
        float b = -1 / (y2 - x2);
        float c = (x2 / (y2 - x2)) - (x1 / (y1 - x1));

        return (a * xt + b * yt + c);
    }
    /// <summary>
    /// Uses the same line as temp. It computes the foot of the perpendicular from (xt, yt) onto a*x
    /// + b*y + c = 0, with x = (b²xt - ac - ab·yt) / (a² + b²) and y taken from the line, and
    /// returns the vector from that foot to the point. Subtracting it moves the point onto the
    /// line.
    /// </summary>
    public Vector3 mathBithch(float xt, float yt)
    {
        float x1 = 1193.382f;
        float y1 = -874.321f;

        float x2 = 1730.44f;
        float y2 = 663.9111f;

        float a = 1 / (y1 - x1);
        float b = -1 / (y2 - x2);
        float c = (x2 / (y2 - x2)) - (x1 / (y1 - x1));
        float x = (b * b * xt - c * a - a * b * yt) / (b * b + a * a);

        float y = -(c + (a*x))/b;

        return new Vector3(xt - x, yt - y, 0);
    }
    /// <summary>
    /// Returns xt minus the x at which the same line crosses height yt, that is, the point's
    /// horizontal offset from the line.
    /// </summary>
    public float tempx(float xt, float yt)
    {
        float x1 = 1193.382f;
        float y1 = -874.321f;

        float x2 = 1730.44f;
        float y2 = 663.9111f;

        float a = 1 / (y1 - x1);
        float b = -1 / (y2 - x2);
        float c = (x2 / (y2 - x2)) - (x1 / (y1 - x1));

        return (xt + (b * yt + c) / a);
    }
    public float tempy(float xt, float yt)
    {
        float x1 = 1193.382f;
        float y1 = -874.321f;

        float x2 = 1730.44f;
        float y2 = 663.9111f;

        float a = 1 / (y1 - x1);
        float b = -1 / (y2 - x2);
        float c = (x2 / (y2 - x2)) - (x1 / (y1 - x1));

        return (yt + (a * yt + c) / b);
    }
    /// <summary>
    /// Keeps the world point under screenCoords fixed while zooming. It compares that screen
    /// point's world position before and after the size change and translates the camera by the
    /// difference. If the point was at world x 100 and maps to 120 afterwards, the camera moves by
    /// -20.
    /// </summary>
    private void ZoomToPosition(float cameraOldSize, float scale, Vector3 screenCoords , bool pressed)
    {
        Vector3 screenMousePosBeforeScaling = mainCamera.ScreenToWorldPoint(screenCoords);
        float finalDistance = ZoomDistanceConstrain(cameraOldSize / scale, pressed);
        mainCamera.orthographicSize = finalDistance;
        Vector3 screenMousePosAfterScaling = mainCamera.ScreenToWorldPoint(screenCoords);
        Vector3 moveCameraBy = screenMousePosAfterScaling - screenMousePosBeforeScaling;
        mainCamera.transform.Translate(-moveCameraBy.x, -moveCameraBy.y, 0);
    }
    /// <summary>
    /// Clamps and records the size, and sets zoomMinMaxReturnOnceTriger on every call.
    /// </summary>
    private float ZoomDistanceConstrain(float distance , bool pressed)
    {
        distance = Mathf.Clamp(distance,
        zoomMin - ((zoomMin / 100) * zoomMinPercent),
        zoomMax + ((zoomMax / 100) * zoomMaxPercent));
        zoomCurrent = distance;
        zoomMinMaxReturnOnceTriger = true;
        return distance;
    }
    /// <summary>
    /// Replaces the dragged object of the pointer being processed. It only has an effect while a
    /// pass is running, for example from inside a drag handler.
    /// </summary>
    public void SetCurrentTouchObject(GameObject reSetObject)
    {
        if (currentTouch != null)
        {
            currentTouch.dragged = reSetObject;
        }
    }
    #region variables for ProcessTouch()
    /// <summary>
    /// List of current touches sorted by their IDs.
    /// </summary>
    public Dictionary<int, MouseOrTouch> mTouches				= new Dictionary<int, MouseOrTouch>();
    /// <summary>
    /// List of 3 mouse buttons. Left, middle, right.
    /// </summary>
    public MouseOrTouch[] mMouse = new MouseOrTouch[]
    {
        new MouseOrTouch(),
        new MouseOrTouch(),
        new MouseOrTouch()
    };
    /// <summary>
    /// List of objects currently under the touch.
    /// </summary>
    BetterList<DepthEntry> mHits = new BetterList<DepthEntry>();

    /// <summary>
    /// Last raycast hit used for the clicking events.
    /// </summary>
    DepthEntry mHit = new DepthEntry();

    /// <summary>
    /// Last registered touch ID. Should really only be used internally.
    /// </summary>
    public int currentTouchID = -1;

    /// <summary>
    /// Plane used in a raycast when the 2D mode is active.
    /// </summary>
    public Plane m2DPlane = new Plane(Vector3.back, 0f);
    #endregion

    /// <summary>
    /// Only touch records are removed; the three mouse records in mMouse persist for the lifetime
    /// of the component.
    /// </summary>
    public void RemoveTouch (int id)
	{
		mTouches.Remove(id);
	}

    /// <summary>
    /// Get the specified touch.
    /// </summary>
    public MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch = null;

        // For leftover touches, retrieve it from the dictionary
        if (id < 0) return GetMouse(-id - 1);

        // Try to find an existing touch
        if (!mTouches.TryGetValue(id, out touch))
        {
            // Create a new touch
            touch = new MouseOrTouch();
            // A new record starts with touchBegan set, so ProcessTouches treats its first sight as
            // a press even if the Began phase was missed.
            touch.touchBegan = true;
            mTouches.Add(id, touch);
        }
        return touch;
    }

    /// <summary>
    /// Get the specified mouse button.
    /// </summary>
    public MouseOrTouch GetMouse(int button) { return mMouse[button]; }

   
    /// <summary>
	/// Returns whether the specified point is visible by the panel.
	/// </summary>
	bool IsVisible (Vector3 worldPoint, GameObject go)
    {
        // Walks from the object's nearest UIPanel up through parent panels. It returns false as
        // soon as any panel cannot see the point, and true when there is no panel at all.
        for (UIPanel panel = NGUITools.FindInParents<UIPanel>(go); panel != null; panel = panel.parentPanel)
        {
            if (!panel.IsVisible(worldPoint)) return false;
        }
        return true;
    }

    /// <summary>
    /// Returns whether the specified point is visible by the panel.
    /// </summary>
    bool IsVisible (ref DepthEntry de)
    {
        for (UIPanel panel = NGUITools.FindInParents<UIPanel>(de.go); panel != null; panel = panel.parentPanel)
        {
            if (!panel.IsVisible(de.point)) return false;
        }
        return true;
    }
    /// <summary>
    /// Walks up the hierarchy and returns the first Rigidbody2D found. It returns null on reaching
    /// a UIPanel first or running out of parents, so UI objects are never redirected to a body.
    /// </summary>
    UnityEngine.Rigidbody2D FindRootRigidbody2D (Transform trans)
    {
        for (; trans != null; trans = trans.parent)
        {
            if (trans.GetComponent<UIPanel>() != null) return null;
            UnityEngine.Rigidbody2D rb = trans.GetComponent<UnityEngine.Rigidbody2D>();
            if (rb != null) return rb;
        }
        return null;
    }
    /// <summary>
    /// Call the OnTooltip event.
    /// </summary>
    public void ShowTooltip (bool val)
    {
        // Any tooltip call clears the timer. Hiding also drops mTooltip, so later hide requests
        // skip the tooltip.
        mTooltipTime = 0f;
        if (onTooltip != null) onTooltip(mTooltip, val);
        Notify(mTooltip, "OnTooltip", val);
        if (!val) mTooltip = null;
    }

    /// <summary>
    /// Helper function that notifies the object and the generic handler.
    /// </summary>
    bool mNotifying = false;

    /// <summary>
    /// Sends a message to the object and, if different, to mGenericHandler. Messages go out only
    /// when the object is active, and missing receivers are ignored.
    /// </summary>
    public void Notify (GameObject go, string funcName, object obj)
    {
        // Re-entrancy guard: a Notify triggered from inside a handler that Notify is running is
        // silently dropped.
        if (mNotifying) return;
        mNotifying = true;

        if (NGUITools.GetActive(go))
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);

            if (mGenericHandler != null && mGenericHandler != go)
            {
                mGenericHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        mNotifying = false;
    }
    #region Touches Management ProcessTouch
    /// <summary>
    /// Copies of the current touch's drag flag and pressed object, taken at the start of each
    /// ProcessTouch call.
    /// </summary>
    public bool tDragStarted = false;
    public GameObject tPressed;
    public GameObject tDragged;
    public GameObject tHoverred;
    /// <summary>
	/// Process the specified touch event.
	/// </summary>
	public void ProcessTouch (bool pressed, bool unpressed)
    {
        // mPressed and mUnpressed mirror the most recent call. With three mouse buttons per
        // ProcessMouse pass, the last button processed decides their values.
        mPressed = pressed;
        mUnpressed = unpressed;

        tDragStarted = currentTouch.dragStarted;
        tPressed = currentTouch.pressed;

        // Calculate the drag threshold
        bool isDisabled = false;
        // isDisabled is fixed false, so touchDragThreshold is the one used. Squaring it lets it be
        // compared against sqrMagnitude without a square root.
        float threshold = (isDisabled ? mouseDragThreshold : touchDragThreshold);
        float dragThreshold = threshold * threshold;

        // Handle button/touch events
        {
            // totalDelta accumulates movement since the press and is reset on each new press
            // below.
            currentTouch.totalDelta += currentTouch.delta;

            if (pressed)
            {
                if (mTooltip != null) ShowTooltip(false);

                // Twin this so that w can always reset events to a clean phase
                {
                    // Before the new press, the previously pressed object (if any) gets OnPress
                    // false, so every press starts from a released state.
                    currentTouch.pressStarted = true;
                    if (onPress != null) onPress(currentTouch.pressed, false);
                    Notify(currentTouch.pressed, "OnPress", false);
                }

                // The pressed and dragged objects both start as whatever is under the pointer, and
                // the drag has not started yet.
                currentTouch.pressed = currentTouch.current;
                currentTouch.dragged = currentTouch.current;
                currentTouch.totalDelta = Vector2.zero;
                currentTouch.dragStarted = false;

                // Twin this so that w can always reset events to a clean phase
                {
                    if (onPress != null) onPress(currentTouch.pressed, true);
                    Notify(currentTouch.pressed, "OnPress", true);
                }

                // Sets selectedObject, which through SetSelection only records a request; the
                // actual selection changes on release.
                if (currentTouch.pressed != mCurrentSelection)
                {
                    if (mTooltip != null) ShowTooltip(false);
                    selectedObject = currentTouch.pressed;
                }

                // Pressing on nothing closes all UI except the store. Pressing on an object sets
                // isDragged, which freezes camera panning while it is held.
                if (currentTouch.pressed == null)
                {
                    UIHanlder.get.UI_Close_BesidesThis(UIStore.get);
                }
                else
                {
                    isDragged = true;
                }
            }
            else if (currentTouch.pressed != null)
            {
                // If there is some button being held, drag it
                bool justStarted = false;

                // If the drag process hasn't started yet but we've already moved off the object,
                // start it immediately and inform the listeners.
                if (!currentTouch.dragStarted && currentTouch.last != currentTouch.current)
                {
                    justStarted = false;
                    currentTouch.dragStarted = true;
                    isDragged = true;
                    currentTouch.delta = currentTouch.totalDelta;

                    isDragging = true;
                    if (onDragStart != null)
                        onDragStart(currentTouch.dragged);
                    Notify(currentTouch.dragged, "OnDragStart", null);

                    if (onDragOver != null)
                        onDragOver(currentTouch.last, currentTouch.dragged);

                    Notify(currentTouch.last, "OnDragOver", currentTouch.dragged);
                    isDragging = false;
                }
                else if (!currentTouch.dragStarted)
                {
                    justStarted = true;
                    currentTouch.dragStarted = true;
                    // The first drag delta carries the whole movement since the press rather than
                    // just this frame's.
                    currentTouch.delta = currentTouch.totalDelta;
                    isDragged = true;
                }

                // If the drag process has started, we should send the 'OnDrag' events
                if (currentTouch.dragStarted)
                {
                    if (mTooltip != null) ShowTooltip(false);

                    isDragging = true;

                    if (justStarted)
                    {
                        if (onDragStart != null) onDragStart(currentTouch.dragged);
                        Notify(currentTouch.dragged, "OnDragStart", null);

                        if (onDragOver != null) onDragOver(currentTouch.last, currentTouch.dragged);
                        Notify(currentTouch.current, "OnDragOver", currentTouch.dragged);
                    }
                    else if (currentTouch.last != currentTouch.current)
                    {
                        if (onDragOut != null) onDragOut(currentTouch.last, currentTouch.dragged);
                        Notify(currentTouch.last, "OnDragOut", currentTouch.dragged);

                        if (onDragOver != null) onDragOver(currentTouch.last, currentTouch.dragged);
                        Notify(currentTouch.current, "OnDragOver", currentTouch.dragged);
                    }

                    // The OnDrag delegate gets the movement delta, while the OnDrag message gets
                    // the pointer position.
                    if (onDrag != null) onDrag(currentTouch.dragged, currentTouch.delta);
                    Notify(currentTouch.dragged, "OnDrag", currentTouch.pos);
                    currentTouch.last = currentTouch.current;
                    isDragging = false;
                }

                // Cancels the press once movement exceeds the threshold, unless an object is being
                // dragged from elsewhere or the press went through the UI camera. For example, a
                // total movement of (30, 30) has squared length 1800, which is above 1600, so it
                // cancels. It sends OnDragEnd and OnPress false, clears the drag flags and sets
                // dragIsCanceled.
                if ((dragThreshold < currentTouch.totalDelta.sqrMagnitude) && !onDraggedFromObject && currentCamera != uiCamera)
                {

                    if (onDragEnd != null) onDragEnd(currentTouch.dragged);
                    Notify(currentTouch.dragged, "OnDragEnd", null);

                    if (onPress != null) onPress(currentTouch.pressed, false);
                    Notify(currentTouch.pressed, "OnPress", false);

                    currentTouch.dragStarted = false;
                    isDragged = false;
                    isDragging = false;
                    dragIsCanceled = true;
                    // A cancelled press closes all UI except the store, unless the drag came from
                    // an object.
                    if (!isDraggedFromObject)
                    {
                        UIHanlder.get.UI_Close_BesidesThis(UIStore.get);
                    }
                }
            }
        }

        // If the button/touch was released, send out the on-release event
        if (unpressed)
        {
            // Release: the drag ends here, selection and click are decided, and the per-touch
            // state is reset at the end.
            currentTouch.pressStarted = false;
            if (mTooltip != null) ShowTooltip(false);

            if (currentTouch.pressed != null)
            {
                // A running drag ends with OnDragOut to the last object and OnDragEnd to the
                // dragged object.
                if (currentTouch.dragStarted)
                {
                    if (onDragOut != null) onDragOut(currentTouch.last, currentTouch.dragged);
                    Notify(currentTouch.last, "OnDragOut", currentTouch.dragged);

                    if (onDragEnd != null) onDragEnd(currentTouch.dragged);
                    Notify(currentTouch.dragged, "OnDragEnd", null);
                }

                // Invoke the release notification
                if (!dragIsCanceled)
                {
                    if (onPress != null) onPress(currentTouch.pressed, false);
                    Notify(currentTouch.pressed, "OnPress", false);
                }

                // The object under the pointer at release becomes the hovered object.
                mHover = currentTouch.current;

                // Counts as a click or selection when released over the dragged object or after
                // moving less than the threshold; a 20-pixel move has squared length 400, below
                // 1600.
                if (currentTouch.dragged == currentTouch.current || currentTouch.totalDelta.sqrMagnitude < dragThreshold)
                {
                    // A newly selected object gets OnSelect true. Nothing here sends OnSelect
                    // false to the previous selection, and mNextSelection is discarded.
                    if (currentTouch.pressed != mCurrentSelection)
                    {
                        mNextSelection = null;
                        mCurrentSelection = currentTouch.pressed;
                        if (onSelect != null) onSelect(currentTouch.pressed, true);
                        Notify(currentTouch.pressed, "OnSelect", true);
                    }
                    else
                    {
                        mNextSelection = null;
                        mCurrentSelection = currentTouch.pressed;
                    }

                    // Click fires only when the release is over the same object that was pressed,
                    // and not after a cancel in this same call.
                    if ((currentTouch.pressed == currentTouch.current) && !dragIsCanceled)
                    {
                        float time = RealTime.time;

                        if (onClick != null)
                        {
                            onClick(currentTouch.pressed);
                        }

                        // While an object is dragged from elsewhere, the OnClick message is held
                        // back but the onClick delegate still fires.
                        if(!onDraggedFromObject)
                            Notify(currentTouch.pressed, "OnClick", null);
                        // A second click within 0.35 s of the stored clickTime is a double click.
                        // For example, clicks at 10.0 and 10.2 qualify because 10.35 > 10.2. It
                        // sets moveToObject, which lets the tween methods start a camera move.
                        if ((currentTouch.clickTime + 0.35f) > time)
                        {
                            if (onDoubleClick != null)
                            {
                                onDoubleClick(currentTouch.pressed);
                            }
                            moveToObject = true;
                            Notify(currentTouch.pressed, "OnDoubleClick", null);
                        }
                        currentTouch.clickTime = time;
                    }
                }
                else if (currentTouch.dragStarted)
                {
                    if (onDrop != null)
                    {
                        onDrop(currentTouch.current, currentTouch.dragged);
                    }
                    Notify(currentTouch.current, "OnDrop", currentTouch.dragged);
                }
            }else if(currentTouch.totalDelta == Vector2.zero) {
                UIHanlder.get.CloseAll();
            }

            // Clears the touch's drag state and the shared drag flags, which lets the move methods
            // pan again. CloseAnimatedObject then sends OnDragEndReturn to the last object.
            currentTouch.dragStarted = false;
            currentTouch.pressed = null;
            currentTouch.dragged = null;
            onDraggedFromObject = false;
            isDraggedFromObject = false;
            isDragged = false;
            CloseAnimatedObject();
        }

        // Cleared on every call, so a cancel only affects the release handled in the same call.
        dragIsCanceled = false;
    }

    #endregion

    /// <summary>
    /// Raycast into the screen and find the object under the given position.
    /// </summary>
    public bool Raycast (Vector3 inPos)
    {
        // First raycast into the UI camera
        Vector3 pos = Vector3.zero;

        // The UI camera gets first chance with 3D physics. A hit there returns at once and leaves
        // currentCamera set to the UI camera.
        currentCamera = uiCamera;
        pos = uiCamera.ScreenToViewportPoint(inPos);
        ray = uiCamera.ScreenPointToRay(inPos);
        int mask = uiCamera.cullingMask & (int)eventReceiverMask;
        // Uses rangeDistance when positive, otherwise the clip-plane span; near 0.3 and far 1000
        // give 999.7.
        float dist = (rangeDistance > 0f) ? rangeDistance : uiCamera.farClipPlane - uiCamera.nearClipPlane;

        if (Physics.Raycast(ray, out lastHit, dist, mask))
        {
            lastWorldPosition = lastHit.point;
            if (lastHit.collider.gameObject != null)
            {
                hoveredObject = lastHit.collider.gameObject;
                return true;
            }

        }
        // Falls back to the main camera, which finds objects through 2D overlap at the point where
        // the ray meets m2DPlane.
        currentCamera = mainCamera;

        pos = mainCamera.ScreenToViewportPoint(inPos);
        int maask = mainCamera.cullingMask & (int)eventReceiverMask;
        float distt = (rangeDistance > 0f) ? rangeDistance : mainCamera.farClipPlane - mainCamera.nearClipPlane;
        ray = mainCamera.ScreenPointToRay(inPos);

        // distt is overwritten with the distance along the ray to the plane, so the range computed
        // above does not limit this path.
        if (m2DPlane.Raycast(ray, out distt))
        {

            Vector3 point = ray.GetPoint(distt);
            Collider2D hit = Physics2D.OverlapPoint(point, maask);

            if (hit)
            {
                lastWorldPosition = point;
                hoveredObject = hit.gameObject;

                // An object inside a Rigidbody2D hierarchy is reported as the body's object, so
                // clicks on child colliders reach their root.
                Rigidbody2D rb = FindRootRigidbody2D(hoveredObject.transform);
                if (rb != null)
                {
                    hoveredObject = rb.gameObject;
                }
                return true;
            }
        }

        // Gathers every collider at the point, including UI widgets, and filters them by
        // visibility.
        if (m2DPlane.Raycast(ray, out distt))
        {
            lastWorldPosition = ray.GetPoint(distt);
            Collider2D[] hits = Physics2D.OverlapPointAll(lastWorldPosition, maask);

            if (hits.Length > 1)
            {
                for (int i = 0; i < hits.Length; ++i)
                {
                    GameObject go = hits[i].gameObject;

                    // Check to see if this object is there in the hierarchy and is visible
                    UIWidget w = go.GetComponent<UIWidget>();
                    // Widgets must be visible and pass their own hitCheck. Other objects are
                    // skipped when their nearest UIRect is almost fully transparent (finalAlpha
                    // below 0.001).
                    if (w != null)
                    {
                        if (!w.isVisible) continue;
                        if (w.hitCheck != null && !w.hitCheck(lastWorldPosition)) continue;
                    }
                    else
                    {
                        UIRect pan = NGUITools.FindInParents<UIRect>(go);
                        if (pan != null && pan.finalAlpha < 0.001f) continue;
                    }

                    // Objects whose raycast depth is int.MaxValue are excluded. mHit is a struct,
                    // so each Add stores a copy and reusing it does not change earlier entries.
                    mHit.depth = NGUITools.CalculateRaycastDepth(go);
                    if (mHit.depth != int.MaxValue)
                    {
                        mHit.go = go;
                        mHit.point = lastWorldPosition;
                        mHits.Add(mHit);
                    }
                }

                // Sort by the closest distance
                mHits.Sort(delegate (DepthEntry r1, DepthEntry r2) { return r2.depth.CompareTo(r1.depth); });
                // The list is sorted by descending depth, so the first entry whose panels can see
                // the point wins. mHits is cleared before either return so the next call starts
                // empty.
                for (int i = 0; i < mHits.size; ++i)
                {
                    if (IsVisible(ref mHits.buffer[i])) //For ngui
                    {
                        hoveredObject = mHits[i].go;
                        mHits.Clear();

                        return true;
                    }
                }

                mHits.Clear();
            }
            else if (hits.Length == 1)
            {

                // A single hit skips depth sorting and only checks that its panels can see the
                // point.
                GameObject go = hits[0].gameObject;

                if (IsVisible(lastWorldPosition, go))
                {
                    hoveredObject = go;
                    return true;
                }
            }
        }
        // A miss leaves hoveredObject unchanged; the callers then substitute fallThrough or
        // mGenericHandler.
        return false;
    }
    #region public properties MouseOrTouch
    /// <summary>
    /// Per-pointer state, shared by touches (in mTouches) and mouse buttons (in mMouse), that
    /// carries press and drag progress from one pass to the next.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;            // Mouse position on the last update
        public Vector2 delta;            // Change since last update
        public Vector2 totalDelta;        // Total change since the initial touch

        public Camera pressedCam;        // Camera that the initial touch originated from
        public GameObject last;            // Last game object to receive events
        public GameObject current;        // Game object directly under the mouse
        public GameObject pressed;        // Game object that was pressed
        public GameObject dragged;        // Game object that's being dragged
        public float clickTime = 0f;    // Time of the last click - used for double-clicks
        public bool pressStarted;        // Whether at least one object has been pressed
        public bool dragStarted;        // Whether the touch has started dragging at least one object

        // Whether the touch is currently over the UI system
        public bool isOverUI
        {
            // True when the object under the pointer sits below a UIRoot in the hierarchy.
            get { return current != null && NGUITools.FindInParents<UIRoot>(current) != null; }
        }
        /// <summary>
        /// The 'touch began' event can actually be lost if multiple touches are used at once, so the 'GetTouch' function has to account for this.
        /// </summary>
        public bool touchBegan = true;
    }

    #endregion
    /// <summary>
    /// One candidate hit for sorting in Raycast. Only depth, point and go are filled in by the
    /// shown code.
    /// </summary>
    struct DepthEntry
    {
        public int depth;
        public RaycastHit hit;
        public Vector3 point;
        public GameObject go;
    }
    #region camera controlls mToUpdate()
    
    /// <summary>
    /// Whether the primary pointer is down. Both event processing and the move methods write it,
    /// and the move methods use it to choose between the drag delta and inertia.
    /// </summary>
    public bool mPressed = false;
    public bool mUnpressed = false;
    #endregion

    /// <summary>
    /// mCurrentSelection changes only on release in ProcessTouch, while mNextSelection holds a
    /// request made through selectedObject.
    /// </summary>
    private static GameObject mCurrentSelection;
    private static GameObject mNextSelection;
    public string cameraAnimationMoveID;
    /// <summary>
    /// Reading returns the current selection. Writing only records a request through SetSelection
    /// and does not change the current selection.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return mCurrentSelection; }
        set { SetSelection(value); }
    }

    /// <summary>
    /// If a request is already pending it is replaced. Otherwise a request is recorded only when it
    /// differs from the current selection.
    /// </summary>
    protected static void SetSelection(GameObject go)
    {
        if (mNextSelection != null)
        {
            mNextSelection = go;
        }
        else if (mCurrentSelection != go)
        {
            mNextSelection = go;
        }
    }
    /// <summary>
    /// Moves each layer by a fraction of the camera position plus a fixed offset per index. Layer i
    /// uses x = camX / (4/i + 1) - 200i - 350. For i = 0 the float division gives infinity, so the
    /// layer stays at (-350, -75); for i = 2, x = camX / 3 - 750 and y = camY / 6 - 325. Layer 1
    /// keeps y at -130.
    /// </summary>
    private void Parallax()
    {
     
        for (int imax = parralaxObjects.Count, i = 0; i < imax; ++i)
        {
            float posX = 0;
            float posY = 0;
            posX = mainCamera.transform.localPosition.x / (4f / i + 1f) - 200 * i - 350f;
            posY = mainCamera.transform.localPosition.y / (4f / i + 4f) - 125 * i - 75f;
            if (i == 1)
            {
                parralaxObjects[i].transform.localPosition = new Vector3(posX, -130f, parralaxObjects[i].localPosition.z);
            }
            else
            {
                parralaxObjects[i].transform.localPosition = new Vector3(posX, posY, parralaxObjects[i].localPosition.z);
            }
        }
    }
    public void CameraRepositionSingle(Vector3 position)
    {
        if (!moveToObject)
        {
            return;
        }
        position = new Vector3(position.x, position.y, mainCamera.transform.position.z);
    }
    /// <summary>
    /// Starts a 0.5 s tween by the negative of position relative to the current spot, clamped by
    /// MoveBorderConstrain. It is skipped while another tween id is stored, unless moveToObject is
    /// set.
    /// </summary>
    public void CameraReposition(Vector3 position)
    {
        if (!moveToObject && !string.IsNullOrEmpty(cameraAnimationMoveID))
        {
            return;
        }
        position = new Vector3(position.x, position.y, 0);
        // Each tween gets a new GUID id, which CameraAnimationMoveKill uses to stop it and
        // CompleteAnimationMove uses to clear it.
        cameraAnimationMoveID = Guid.NewGuid().ToString();
        HOTween.To(mainCamera.transform, 0.5f, new TweenParms().Prop("position", MoveBorderConstrain(mainCamera.transform.position - position)).Id(cameraAnimationMoveID).OnComplete(CompleteAnimationMove, cameraAnimationMoveID));
    }
    /// <summary>
    /// Tweens to an absolute point over 0.45 s, keeping the camera's z and adjusting the optional
    /// panel through MoveBorderConstrainPanel.
    /// </summary>
    public void CameraRepositionToPoint(Vector3 position, GameObject panel = null)
    {
        if (!moveToObject && !string.IsNullOrEmpty(cameraAnimationMoveID))
        {
            return;
        }
        position = new Vector3(position.x, position.y, mainCamera.transform.position.z);
        cameraAnimationMoveID = Guid.NewGuid().ToString();
        HOTween.To(mainCamera.transform, 0.45f, new TweenParms().Prop("position", MoveBorderConstrainPanel(position, panel)).Id(cameraAnimationMoveID).OnComplete(CompleteAnimationMove, cameraAnimationMoveID));
    }
    /// <summary>
    /// Moves immediately with no tween, and does nothing when the size is exactly zoomMin.
    /// </summary>
    public void UpdateCameraPosition(Vector3 position, GameObject panel)
    {
        if (mainCamera.orthographicSize != zoomMin)
        {
            position = new Vector3(position.x, position.y, mainCamera.transform.position.z);
            mainCamera.transform.position = MoveBorderConstrainPanel(position, panel);
        }
    }
    /// <summary>
    /// The duration grows with the planar distance at 600 units per second, so a target 300 units
    /// away takes 0.5 s; the camera's own position gives a duration of 0.
    /// </summary>
    public void CameraMove_ByPosition(Vector3 position)
    {
        if (!moveToObject && !string.IsNullOrEmpty(cameraAnimationMoveID))
        {
            return;
        }
        float distance = Mathf.Sqrt(Mathf.Pow(mainCamera.transform.position.x - position.x, 2) + Mathf.Pow(mainCamera.transform.position.y - position.y, 2));
        position = new Vector3(position.x, position.y, mainCamera.transform.position.z);
        cameraAnimationMoveID = Guid.NewGuid().ToString();
        HOTween.To(mainCamera.transform, (distance/600), new TweenParms().Prop("position", MoveBorderConstrain(position)).Id(cameraAnimationMoveID).OnComplete(CompleteAnimationMove, cameraAnimationMoveID));
    }
    public void CameraAnimationMoveKill()
    {
        GOM.HTIDKill(cameraAnimationMoveID);
    }
    /// <summary>
    /// Tweens localPosition directly, with no border constraint.
    /// </summary>
    public void CameraMoveLocalReposition(Vector3 cameraMoveLocalPosition)
    {
        if (!moveToObject && !string.IsNullOrEmpty(cameraAnimationMoveID))
        {
            return;
        }
        cameraMoveLocalPosition = new Vector3(cameraMoveLocalPosition.x, cameraMoveLocalPosition.y, mainCamera.transform.position.z);
        cameraAnimationMoveID = Guid.NewGuid().ToString();
        HOTween.To(mainCamera.transform, 0.5f, new TweenParms().Prop("localPosition", cameraMoveLocalPosition).Id(cameraAnimationMoveID).OnComplete(CompleteAnimationMove, cameraAnimationMoveID));
    }

    /// <summary>
    /// Clears moveToObject, moveToArrow and the stored id, so the next tween request is allowed. It
    /// then kills any tweens still registered under the id passed as the completion parameter.
    /// </summary>
    private void CompleteAnimationMove(TweenEvent e)
    {
        moveToObject = false;
        moveToArrow = false;
        cameraAnimationMoveID = string.Empty;
        if (e.parms != null && e.parms.Length > 0 && e.parms[0] != null)
        {
            var id = e.parms[0].ToString();
            if (id != null)
            {
                foreach (Tweener t in HOTween.GetTweensById(id, false))
                {
                    t.Kill();
                }
            }
        }
    }
    /// <summary>
    /// Maps a point from main-camera world space to UI-camera world space through screen
    /// coordinates.
    /// </summary>
    public Vector3 WorldUIToMainCamera(Vector3 position)
    {
        Vector3 v = new Vector3();

        v = uiCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(position));
        return v;
    }

    /// <summary>
    /// The inverse mapping: from UI-camera world space to main-camera world space through screen
    /// coordinates.
    /// </summary>
    public Vector3 UIToWorld(Vector3 position)
    {
        Vector3 v = new Vector3();

        v = mainCamera.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(position));
        return v;
    }

    /// <summary>
    /// For debugging purposes only.
    /// </summary>
    public void mOnGUI()
    {
        // GUILayout only draws inside Unity's OnGUI, so this must be called from there.
        if (this.printHoverObjectName)
        {
            if (this.hoveredObject != null && Application.isPlaying)
            {
                GUILayout.Label("  hovered: " + NGUITools.GetHierarchy(this.hoveredObject).Replace("\"", string.Empty));
            }
        }
    }

    public void CloseAnimated()
    {
    }
    /// <summary>
    /// Sends OnDragEndReturn to the last object under the current pointer. It does nothing outside
    /// a pointer pass or when there is no last object.
    /// </summary>
    public void CloseAnimatedObject()
    {
        if (currentTouch == null)
            return;

        if (currentTouch.last == null)
            return;

        CallMethod(currentTouch.last, "OnDragEndReturn");
    }
    public Vector3 CurrentTouchInUIWorld
    {
        get
        {
            // Reads currentTouch, so it is only usable while a pointer pass is running.
            return (uiCamera.ScreenToWorldPoint(currentTouch.pos));
        }
    }

    /// <summary>
    /// The CallMethod overloads send a message to this object or to a given one, and a missing
    /// receiver is not an error.
    /// </summary>
    public void CallMethod(string method_name)
    {
        this.transform.gameObject.SendMessage(method_name, SendMessageOptions.DontRequireReceiver);
    }

    public void CallMethod(string method_name, object param)
    {
        this.transform.gameObject.SendMessage(method_name, param, SendMessageOptions.DontRequireReceiver);
    }

    public void CallMethod(GameObject game_object, string method_name)
    {
        game_object.SendMessage(method_name, SendMessageOptions.DontRequireReceiver);
    }

    public void CallMethod(GameObject game_object, string method_name, object param)
    {
        game_object.SendMessage(method_name, param, SendMessageOptions.DontRequireReceiver);
    }
}
