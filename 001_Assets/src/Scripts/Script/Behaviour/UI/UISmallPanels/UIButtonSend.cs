/*
 * Drives a button from a list of UIButtonSendParameters. Pressing runs each entry's press action,
 * such as a scale tween to TargetVector or, for CALL_METHOD entries, a click sound. Releasing
 * tweens back to SourceVector and, for CALL_METHOD entries, sends CallMethod with
 * ValueCallMethodInt to the target. Sliding off the button or adding a second finger releases it
 * early and cancels the method call until the next press.
 */
using UnityEngine;

public class UIButtonSend : MonoBehaviour{
	public UIButtonSendParameters[] parameters;
	public BoxCollider box_collider;
	[HideInInspector]public Vector3 touch_pos_start, touch_pos_end;
	[HideInInspector]public bool drag_started;
    [HideInInspector]public bool is_pressed;

	public void OnPress(bool pressed){
		// Recorded on release as well as on press, so after a release touch_pos_start holds the
		// release point.
		touch_pos_start = CameraHandler.get.currentTouch.pos;
		if(pressed){
			UIButtonSendPressed();	
		}else{
			UIButtonSendUnpressed();	
		}
		// The collider is fetched lazily on the first press or release; until then bound returns
		// an empty Rect.
		if(box_collider == null){
			box_collider = transform.GetComponent<BoxCollider>();
		}
	}
	public void OnDragStart(){
	}
	public void OnDrag(Vector2 delta){
		if(!drag_started && is_touch_out){
			drag_started = true;
            UIButtonSendUnpressed();
		}
	}
	public void OnDragEnd(){
        // Only SCALE_PINGPONG entries are reset here, when the drag ends while the button still
        // counts as pressed.
        if(is_pressed){
            for(int i=0;i<parameters.Length;i++){
                if(parameters[i].Event == UIButtonSendEvents.SCALE_PINGPONG){
                    SendUnpressed_Scale_PingPong(parameters[i]);
                }
            }
        }
	}
	
	public bool is_touch_out{
		get{
			// Counts as out when the hovered object is no longer this button or more than one
			// finger is down.
			if((CameraHandler.get.hoveredObject != this.gameObject) || UnityEngine.Input.touchCount > 1){
				return true;	
			}
			return false;
		}
	}
	/// <summary>
	/// Reading is_dragged_x or is_dragged_y also overwrites touch_pos_end with the current touch;
	/// the threshold is 5 units on that one axis.
	/// </summary>
	public bool is_dragged_x{
		get{
			bool value = false;
			touch_pos_end = CameraHandler.get.currentTouch.pos;
			if(touch_pos_end.x > touch_pos_start.x + 5
				|| touch_pos_end.x < touch_pos_start.x - 5){
				value = true;	
			}
			return value;
		}
	}
	public bool is_dragged_y{
		get{
			bool value = false;
			touch_pos_end = CameraHandler.get.currentTouch.pos;
			if(touch_pos_end.y > touch_pos_start.y + 5
				|| touch_pos_end.y < touch_pos_start.y - 5){
				value = true;	
			}
			return value;
		}
	}
	public Rect bound
    {
        get
        {
            if (box_collider == null)
            {
                return new Rect();
            }
            // The Rect origin is the collider's left and top edges: position (2,1) with size (4,2)
            // gives Rect(0, 2, 4, 2).
            Rect bound = new Rect(transform.position.x - box_collider.size.x / 2, transform.position.y + box_collider.size.y / 2,
                                  box_collider.size.x, box_collider.size.y);
            return bound;
        }
    }	
    public void UIButtonSendPressed(){
		// A new press clears the drag flag so the next release can call methods again.
		if(drag_started){
			drag_started = false;
		}
		
		for(int i=0;i<parameters.Length;i++){
			switch(parameters[i].Event){
			case UIButtonSendEvents.SCALE_PINGPONG:
				SendPressed_Scale_PingPong(parameters[i]);
				break;
            case UIButtonSendEvents.CALL_METHOD:
                    SendPressed_CallMethod(parameters[i]);
                AudioHandler.get.AudioPlay("ui_menu_item_click", "2", AudioHandler.get.gameObject);
                break;
			}
		}
        is_pressed = true;
	}
    public void UIButtonSendUnpressed()
    {
		for(int i=0;i<parameters.Length;i++){
			switch(parameters[i].Event){
			case UIButtonSendEvents.SCALE_PINGPONG:
				SendUnpressed_Scale_PingPong(parameters[i]);
				break;
			case UIButtonSendEvents.CALL_METHOD:
                    // A release that follows an early drag-out skips the call.
                    if(!drag_started)
                    SendUnpressed_CallMethod(parameters[i]);
				break;
			}
		}
        is_pressed = false;
    }
    public void SendPressed_Scale_PingPong(UIButtonSendParameters parameter){
		Holoville.HOTween.HOTween.To(parameter.TargetGameObject.transform,
			parameter.Time,
			new Holoville.HOTween.TweenParms()
			.Prop("localScale",parameter.TargetVector)
			);
    }
    public void SendUnpressed_Scale_PingPong(UIButtonSendParameters parameter){
		Holoville.HOTween.HOTween.To(parameter.TargetGameObject.transform,
			parameter.Time,
			new Holoville.HOTween.TweenParms()
			.Prop("localScale",parameter.SourceVector)
			.Ease(Holoville.HOTween.EaseType.EaseInOutElastic)
		);
    }
    public void SendPressed_CallMethod(UIButtonSendParameters parameter){
    }
    public void SendUnpressed_CallMethod(UIButtonSendParameters parameter){
        // With DontRequireReceiver, no error is raised if the target has no method of that name.
        parameter.TargetGameObject.SendMessage(parameter.CallMethod, parameter.ValueCallMethodInt, SendMessageOptions.DontRequireReceiver);
    }
} 
[System.Serializable]
public class UIButtonSendParameters{
	public UIButtonSendEvents Event;
    public GameObject TargetGameObject;
    public Vector3 SourceVector, TargetVector;
    public float Value = 0.75f;
    public float Time = 0.075f;
    public string CallMethod;
    public int ValueCallMethodInt;
    public string ValueCallMethodString;
}
public class UIButtonSendType: MonoBehaviour{
}
