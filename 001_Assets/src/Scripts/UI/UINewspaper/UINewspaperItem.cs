/*
 * Handles input on one newspaper entry: pressing shrinks it to size_target and releasing restores
 * size_source, while a click closes the newspaper and loads the listed user's map. UINewspaper
 * fills in the entry data, the sizes and the paper link when it builds the entry.
 */
using UnityEngine;
using Holoville.HOTween;
using Facebook.Unity;

public class UINewspaperItem : MonoBehaviour
{

    public RoadSideTypeData roadSideTypeData;
    public Vector3 size;
    public Vector3 size_source;
    public Vector3 size_target;
    public Vector3 touch_pos_start;
    public Vector3 touch_pos_end;
    public UINewspaperPaper uiNewspaperPaper;

    /// <summary>
    /// NGUI sends OnPress and OnClick to objects with colliders; the entry's trigger collider is
    /// added by UINewspaper.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (pressed)
            Pressed();
        else
            Unpressed();
    }

    public void OnClick()
    {
        //when user clicked on road side ItemOnSale
        OpenUser(roadSideTypeData.UserID);
    }
    void Pressed()
    {
        UI_Button_Pressed_Animation();
    }

    void Unpressed()
    {
        UI_Button_Unpressed_Animation();
    }

    void Dragged()
    {
        UI_Button_Unpressed_Animation();
    }

    //USER START

    void OpenUser(string userID)
    {
        UINewspaper.get.UI_DoHide();
        UserHandler.get.Network_LoadUserMap(userID, true);

        // When the entry has a Facebook ID and the player is logged in, the map's icon takes the
        // avatar texture already downloaded for this entry; otherwise the icon and friend name are
        // cleared.
        UIUserMap.get.userSteinIcon.gameObject.SetActive(false);
        if (BGFacebook.Instance.isLoggedIn() && !string.IsNullOrEmpty(roadSideTypeData.facebookIDBuyer))
        {
            UITexture avatar = GOM.FindInChild<UITexture>(roadSideTypeData.soldUserParent, "sell_item_user_avatar_fb");
            UIUserMap.get.userFBIcon.mainTexture = avatar.mainTexture;
            UIRoadsideShop.get.friendsName = roadSideTypeData.facebookName;
        }
        else
        {
            UIUserMap.get.userFBIcon.mainTexture = null;
            UIRoadsideShop.get.friendsName = string.Empty;
        }

        // Recorded so UINewspaper draws this entry darker the next time pages are reused.
        UINewspaper.get.visitedItems.Add(roadSideTypeData.UID);
    }

    private void UI_Button_Pressed_Animation()
    {
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", size_target));
    }

    private void UI_Button_Unpressed_Animation()
    {
        HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", size_source));
    }

    /// <summary>
    /// Tints only the direct children that carry a UI2DSprite, setting them to 60% grey at full
    /// alpha.
    /// </summary>
    public void Darken()
    {
        foreach (Transform child in this.transform)
        {
            if (child == null)
                continue;

            UI2DSprite sprite = child.GetComponent<UI2DSprite>();
            if (sprite != null)
            {
                sprite.color = new Vector4(1.0f * 0.6f, 1.0f * 0.6f, 1.0f * 0.6f, 1.0f);
            }
           
        }
    }
}
