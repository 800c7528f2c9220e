/*
 * Provides the single context menu for a placed decor. It registers itself with UIHanlder on first
 * use and forwards its buttons to the stored BuildingTypeDecor. UI_DoVisible_Decor closes the
 * other menus, stores the decor, opens the panel and starts UI_Position, which places the panel
 * and moves the camera. UI_DoVisible is empty, so the menu opens only through UI_DoVisible_Decor.
 */
using System.Collections;
using UnityEngine;

// Context menu of a placed decor (invert, back to the store); the sibling of UICMDecorTiled.
public class UICMDecor : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public BuildingTypeDecor buildingType;

    // menu extent around the building, in UI pixels (up, down, left, right)
    public Vector4 uiContextMenuSize = new Vector4(550f, 150f, 450f, 250f);

    public static UICMDecor @get
    {
        get
        {
            return Singleton<UICMDecor>.Instance;
        }
    }

    #region IUIProvider implementation

    public bool inited { get; set; }
    public bool visible { get; set; }
    public bool resizable { get; set; }
    public string name { get { return transform.name; } set { transform.name = value; } }

    public void UI_DoInit()
    {
        if (inited == false)
        {
            UIHanlder.@get.UI_Add(this);
            inited = true;
        }
    }

    public void UI_DoVisible()
    {
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            panel.SetActive(false);
            visible = false;
            UIHanlder.@get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {
    }

    #endregion

    public void UI_DoVisible_Decor(BuildingTypeDecor decorType)
    {
        UI_DoInit();

        // While the menu is visible another call does nothing, so a second decor cannot take over
        // until the menu is hidden.
        if (!visible)
        {
            // close other context menus
            UIHanlder.@get.UI_Close_BesidesThis(this);
            buildingType = decorType;
            panel.SetActive(true);
            UI_SetPosition();
            visible = true;
            UIHanlder.@get.UI_DoVisibled(this);
        }
    }

    public void Do_Invert()
    {
        buildingType.GI_Do_Invert();
    }

    public void UI_DoReturnToStore()
    {
        buildingType.ReturnToStore();
        UI_DoHide();
    }

    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }

    // the menu sits on the building; the camera moves so the whole menu stays on screen
    private IEnumerator UI_Position()
    {
        float scale = GameObjectHandler.@get.uiRoot.transform.localScale.x;
        Vector3 rootPosition = GameObjectHandler.@get.uiRoot.transform.position;
        float height = CameraHandler.@get.uiCamera.pixelHeight * scale;
        float width = CameraHandler.@get.uiCamera.pixelWidth * scale;

        // The anchor is the decor's screen position, or the last touch when no decor is set,
        // converted into UI-camera world space.
        Vector3 cmPosition = CameraHandler.@get.uiCamera.ScreenToWorldPoint(buildingType != null
            ? CameraHandler.@get.mainCamera.WorldToScreenPoint(buildingType.transform.position)
            : (Vector3)CameraHandler.@get.lastTouchPosition);

        Vector3 offset = Vector3.zero;
        float x = cmPosition.x - rootPosition.x;
        // Each axis adds the overshoot past one edge (positive) and the other (negative). Example:
        // scale 1, height 600, y 200 gives max(0, 200+550-600)=150 and min(0, 200-150+600)=0, so
        // offset.y is 150.
        offset.y = Mathf.Max(0f, cmPosition.y + uiContextMenuSize.x * scale - height) + Mathf.Min(0f, cmPosition.y - uiContextMenuSize.y * scale + height);
        offset.x = Mathf.Max(0f, x + uiContextMenuSize.w * scale - width) + Mathf.Min(0f, x - uiContextMenuSize.z * scale + width);

        CameraHandler.@get.moveToObject = true;
        // The camera moves opposite to the offset, after dividing by scale and by 750 over the
        // orthographic size, while the panel moves back by the same offset.
        CameraHandler.@get.CameraReposition(-offset / scale / (750f / CameraHandler.@get.mainCamera.orthographicSize));
        panel.transform.position = cmPosition - offset;

        yield return null;
    }
}
