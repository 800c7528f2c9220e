/*
 * Implements IUIProvider for a friends map panel by tracking init and visibility flags. The resize
 * setting reads and writes the serialized field, and name reads and writes the transform's name.
 */
using UnityEngine;

public class UIFriendsMap : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public bool uiResizableByScreenSize;

    public bool inited { get;set; }
    public bool visible { get;set; }
    /// <summary>
    /// Exposes the inspector field, so setting resizable changes that field.
    /// </summary>
    public bool resizable { get { return this.uiResizableByScreenSize; } set { this.uiResizableByScreenSize = value; } }
    public string name { get { return this.transform.name; } set { this.transform.name = value; } }

    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;
        }
    }

    public void UI_DoVisible()
    {
        if (!visible)
        {
            visible = true;
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            // UIHanlder is told only on a visible-to-hidden change, so repeated hides report once.
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {

    }

    public void UI_DoResizeByScreenSize()
    {

    }

    public void UI_Create_Items()
    {
      
    }

    public void UI_Create_Item()
    {

    }
}
