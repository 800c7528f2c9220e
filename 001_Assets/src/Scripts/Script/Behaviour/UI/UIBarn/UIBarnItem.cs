/*
 * Turns presses and drags on one barn slot into UI responses. A press records the touch start,
 * scales the slot up and shows the info panel for its inventory_data. The release compares the end
 * touch against the start to choose between the tap path and the drag path. Drags are forwarded to
 * UIBarn so the list moves, and the first move past the threshold also closes the info panel.
 * UIBarnItemComparer orders slot transforms by the number in their count label, largest first.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBarnItem : MonoBehaviour{
    public InventoryData inventory_data;
    public GameObject item_object;
    public Vector3 size, size_source, size_target;
    public Vector3 touch_pos_start, touch_pos_end;
    public bool drag_started;
    /// <summary>
    /// Static, so it is shared by all slots; it holds the slot most recently pressed.
    /// </summary>
    public static GameObject animatedObject;
    
    /// <summary>
    /// True when the end touch lies more than 5 units from the start on either axis; start
    /// (100,100) and end (104,106) counts as dragged because y moved 6.
    /// </summary>
    public bool is_dragged{
		get{
			bool value = false;
			if(touch_pos_end.x > touch_pos_start.x + 5 || touch_pos_end.x < touch_pos_start.x - 5 || touch_pos_end.y > touch_pos_start.y + 5 || touch_pos_end.y < touch_pos_start.y - 5){
				value = true;	
			}
			return value;
		}
	}
    
	public void OnPress(bool pressed){
        if(pressed){
            touch_pos_start = CameraHandler.get.currentTouch.pos;
            Pressed();
        }else{
            touch_pos_end = CameraHandler.get.currentTouch.pos;
            if(is_dragged){
                Dragged();   
            }else{
                Unpressed();
            }
        }
	}
    private void Pressed(){
        UI_Button_Pressed_Animation();
        string name = inventory_data.Name;
        string description = inventory_data.Description;
        // TIME
        string time_text = TimeActionHandler.get.TimeToString(inventory_data.TimeAction.DurationInSeconds);
        // The prefix chosen by Type and ForType goes in front, so the text reads prefix then
        // formatted duration.
        time_text = TimeActionHandler.get.GetTimeText(inventory_data.Type, inventory_data.ForType) + time_text;
        // Falls back to this slot's own object when no item_object is assigned.
        UIInfoPanel.get.DoVisible_ByType(name, description, time_text, item_object != null ? item_object : gameObject);            
    }
    private void Unpressed(){
        UI_Select();
        UIInfoPanel.get.UI_DoHide();
        UI_Button_Unpressed_Animation();
    }
    private void Dragged(){
        UIInfoPanel.get.UI_DoHide();
        UI_Button_Unpressed_Animation();
    }
	private void UI_Select(){
	}
    private void UI_Button_Pressed_Animation(){
        animatedObject = this.gameObject;
        Holoville.HOTween.HOTween.To(transform, 0.25f, new Holoville.HOTween.TweenParms()
                .Prop("localScale", size_target));
    }
    private void UI_Button_Unpressed_Animation(){
        Holoville.HOTween.HOTween.To(transform, 0.25f, new Holoville.HOTween.TweenParms()
                .Prop("localScale", size_source));
    }

	public void OnDragStart(){
        drag_started = false;
        UIBarn.get.UI_Move_Start();
	}
	public void OnDrag(Vector2 delta){
        // Only the first move beyond the threshold hides the panel and restores the scale;
        // drag_started then blocks repeats until OnDragStart clears it, while every delta still
        // reaches UIBarn.
        if(!drag_started){
            touch_pos_end = CameraHandler.get.currentTouch.pos;
            if(is_dragged){
                drag_started = true;
                Dragged();   
            }
        }
        UIBarn.get.UI_Move(delta);
	}
	public void OnDragEnd(){
        UIBarn.get.UI_Move_End();
	}
}
public class UIBarnItemComparer : IComparer<Transform>{
	/// <summary>
	/// Sorts in descending order: counts 5 and 3 return -1, so 5 comes first. int.Parse throws if a
	/// label holds non-numeric text.
	/// </summary>
	public int Compare(Transform child1, Transform child2){
		UILabel itemCountLabel1 = GOM.FindChild(child1.gameObject, "ui_barn_main_item_count_label").GetComponent<UILabel>();
		UILabel itemCountLabel2 = GOM.FindChild(child2.gameObject, "ui_barn_main_item_count_label").GetComponent<UILabel>();
		int itemCount1 = int.Parse(itemCountLabel1.text);
		int itemCount2 = int.Parse (itemCountLabel2.text);
		
		if (itemCount1 == itemCount2) {
			return 0;
		}
		
		if (itemCount1 > itemCount2) {
			return -1;
		}
		
		return 1;
	}
}
