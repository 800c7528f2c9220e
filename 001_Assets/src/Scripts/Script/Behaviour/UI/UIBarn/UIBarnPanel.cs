/*
 * Forwards drag gestures on the barn background to UIBarn so the list moves, and exposes the
 * transform's world and local positions as read-write properties.
 */
using UnityEngine;

public class UIBarnPanel : MonoBehaviour{
	public Vector3 size;
    public bool locked;
    public void UI_DoInit(){
    }
	public void OnDragStart(){
        UIBarn.get.UI_Move_Start();
	}
	public void OnDrag(Vector2 delta){
        UIBarn.get.UI_Move(delta);
	}
	public void OnDragEnd(){
        UIBarn.get.UI_Move_End();
	}
	public Vector3 GetWorldPosition{
		set{	
			transform.position = value;
		}
		get{
			return transform.position;
		}
	}
	public Vector3 GetLocalPosition{
		set{	
			transform.localPosition = value;
		}
		get{
			return transform.localPosition;
		}
	}
}
