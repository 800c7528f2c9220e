/*
 * Makes one roadside-shop entry react to touches. A press tweens its scale to size_target and a
 * release tweens it back to size_source. A release selects the entry through UIRoadsideShop by its
 * number only when there was no drag and the touch moved less than ten screen units. A drag that
 * leaves the item or adds a second finger sets drag_started, which blocks that selection until the
 * next press clears it.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using ProtoBuf;



public class UIRoadsideShopItem : MonoBehaviour{

    public RoadSideTypeData roadSideTypeData;
    public Vector3 size;
    public Vector3 size_source;
    public Vector3 size_target;

	[HideInInspector] public Vector3 touch_pos_start;
	[HideInInspector] public Vector3 touch_pos_end;

	[HideInInspector] public  bool drag_started;
    [HideInInspector] public  bool is_pressed;
	private float distanceThreshold = 10f;

    public int number;
    /*
     * Properties
     */
    #region PROPERTIES
    public bool is_touch_out {
        get {
            // True when the camera reports another object under the touch, or when more than one
            // finger is down.
            if (CameraHandler.get.hoveredObject != gameObject || Input.touchCount > 1) return true;
            return false;
        }
    }
    #endregion



    /*
     * Public Methods
     */
    #region PUBLIC METHODS
    public void OnPress(bool pressed)
	{
		if (pressed) {
			touch_pos_start = CameraHandler.get.currentTouch.pos;
			Pressed();
		}
		else {
			touch_pos_end = CameraHandler.get.currentTouch.pos;
			Unpressed();
		}
		
    }
	
	public void OnDragStart()
	{
		
	}
    
    public void OnDrag(Vector2 delta)
    {
		if (!drag_started  && is_touch_out) {

			drag_started = true;
			UI_Button_Unpressed_Animation();
        }
    }

    public void OnDragEnd()
    {
		is_pressed = false;
        Unpressed();
    }
    #endregion



    /*
     * Private Methods
     */
    #region PRIVATE METHODS
    private void Pressed()
    {
        // Each new press clears a leftover drag flag, so a drag from an earlier gesture cannot
        // block this press from selecting.
        if (drag_started)
        {
            drag_started = false;
        }
        UI_Button_Pressed_Animation();
        is_pressed = true;
    }
    private void Unpressed()
    {
        UI_Button_Unpressed_Animation();
		// Start (100,200) and end (105,203) are about 5.83 apart, which is under 10, so the item
		// is selected; a 12-unit move only restores the scale.
		float dd = Vector3.Distance(touch_pos_end, touch_pos_start);
		if (!drag_started && (dd< distanceThreshold)) {
			UI_Select();
			is_pressed = false;
		}
    }

    private void UI_Select()
    {
        if (!drag_started)
        {
            UIRoadsideShop.get.UI_Item_Select(number);
        } 
    }

    private void UI_Button_Pressed_Animation()
    {
        HOTween.To(this.transform, 0.25f, 
            new TweenParms()
            .Prop("localScale", size_target)
            );
    }

    private void UI_Button_Unpressed_Animation()
	{
		HOTween.To (this.transform, 0.25f, 
			new TweenParms ()
			           .Prop ("localScale", size_source));
	}
    #endregion



    #region Geters
    public  Rect border {
        get {
            Rect rect = new Rect();

            Vector3 pos = CameraHandler.get.uiCamera.WorldToScreenPoint(transform.position);

            // The rectangle is centred on the item's screen position. For example, pos (300,400)
            // and size (80,60) give x 260, y 370, width 80 and height 60.
            rect.x = pos.x - size.x / 2;
            rect.y = pos.y - size.y / 2;
            rect.width = size.x;
            rect.height = size.y;

            return rect;


        }
    }
    #endregion




}
