/// <summary>
/// Sits on each friends-list entry and forwards a click with its userType to
/// UIFriends.PressedOnItem. Press-down and press-up tween the entry's scale to 0.5 and back to 1
/// with an elastic ease over 0.4 s. itemPressed stops either direction from running twice in a row.
/// UI_DoInit records the entry's starting world and local positions.
/// </summary>
public class UIFriendsDAD : UnityEngine.MonoBehaviour  {

    public UserType userType;


    public UnityEngine.Vector3 uiStoreItemSourcePosition;
    public UnityEngine.Vector3 uiStoreItemSourceLocalPosition;

    public UIScrollView m_uiScrollView;
    public TouchSwipeState swipeState;

    public bool itemPressed;

    public bool itemLock;


    public void UI_DoInit()
    {
        uiStoreItemSourcePosition = transform.position;
        uiStoreItemSourceLocalPosition = transform.localPosition;
    }

	public void OnDragStart()
	{
	}
	
	public void OnClick()
	{
        UIFriends.get.PressedOnItem(userType);
	}

	public void OnDrag(UnityEngine.Vector2 delta)
	{
	}
	
	public void OnDragEnd()
	{
    }

    public void UI_DoAnimation_PressDown()
    {
        if (!itemPressed)
	    {
            // The tween targets the transform with no id, so it is not tracked or killed by the id
            // helpers used elsewhere.
            Holoville.HOTween.HOTween.To(transform, 0.4f, new Holoville.HOTween.TweenParms().
				Prop("localScale", new UnityEngine.Vector3(0.5f, 0.5f, 0.5f)).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
	  
            itemPressed = true;
	    }
    }
    public void UI_DoAnimation_PressUp()
    {
        if (itemPressed)
	    {
            Holoville.HOTween.HOTween.To(transform, 0.4f, new Holoville.HOTween.TweenParms().
				Prop("localScale", new UnityEngine.Vector3(1, 1, 1)).Ease(Holoville.HOTween.EaseType.EaseInOutElastic));
	  
            itemPressed = false;
	    }
    }
}
