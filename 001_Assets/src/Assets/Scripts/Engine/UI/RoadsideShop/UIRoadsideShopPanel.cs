/*
 * Forwards each drag event on the roadside shop panel to UIRoadsideShop: start, every delta, and
 * end, so the movement itself happens there. It also exposes the transform's world and local
 * position as settable properties.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using ProtoBuf;




public class UIRoadsideShopPanel : MonoBehaviour {

    public Vector3 size;
    public bool locked;

    /*
     * Public Methods
     */
    #region PUBLIC METHODS
    public void UI_DoInit(){
        
    }
    #endregion

    
    /*
     * Drag Handlers
     */
    #region DRAG HANDLERS
    public void OnDragStart()
    {
        UIRoadsideShop.get.UI_Move_Start();
    }
    
    public void OnDrag(Vector2 delta)
    {
        // The raw delta is passed on unchanged, with no scaling or clamping here.
        UIRoadsideShop.get.UI_Move(delta);

    }

    public void OnDragEnd()
    {
        UIRoadsideShop.get.UI_Move_End();
    }
    #endregion



    #region Getters
    public Vector3 GetWorldPosition {
		get{
			return transform.position;
		}
		set{
			transform.position = value;
		}
	}
	
	public Vector3 GetLocalPosition{
		get{
			return transform.localPosition;
		}
		set{
			transform.localPosition = value;
		}
	}
	#endregion


}
