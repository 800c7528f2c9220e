/*
 * Drives the context menu for a tiled decor building: UI_DoVisible_Decor opens it for a building
 * and closes other menus through UIHanlder, and UI_DoHide or UI_DoReturnToStore close it. Opening
 * turns on the panel and runs UI_Position. UI_Position projects the building, or the last touch
 * when no building is set, into UI-camera space and measures how far the menu's scaled extents
 * would cross the screen bounds. It moves the camera by that overflow and shifts the panel back by
 * the same amount. The extents are fixed defaults plus optional extras, all scaled by the ui_root
 * x scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UICMDecorTiled : MonoBehaviour, IUIProvider
{
    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;

    public GameObject panel;
    public static UICMDecorTiled @get
    {
        get
        {
            return Singleton<UICMDecorTiled>.Instance;
        }
    }

    #region IUIProvider implementation

    public bool inited
    {
        get;
        set;
    }

    public bool visible
    {
        get;
        set;
    }

    public bool resizable
    {
        get
        {
            return uiResizableByScreenSize;
        }
        set
        {
            uiResizableByScreenSize = value;
        }
    }

    public string name
    {
        get
        {
            return transform.name;
        }
        set
        {
            transform.name = value;
        }
    }

    public bool uiResizableByScreenSize;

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
            UI_DoHide_Animation();

            visible = false;

            UIHanlder.@get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {

    }

    public void UI_DoResizeByScreenSize()
    {

    }

    #endregion

    public GameObject uiCMInventoriesParent;

    public UI2DSprite uiCMBackground;

    public Sprite[] uiCMBackgroundSprites;

    public BuildingTypeDecorTiled buildingType;

    public int currentPage = 0;
    public int maxPages = 0;

    /// <summary>
    /// While the menu is visible, further calls change nothing, even for a different decor; it has
    /// to be hidden first.
    /// </summary>
    public void UI_DoVisible_Decor(BuildingTypeDecorTiled decorType)
    {
        UI_DoInit();

        if (!visible)
        {
            // close other context menus
            UIHanlder.@get.UI_Close_BesidesThis(this);

            // Set before UI_DoVisible_Animation, because that starts UI_Position, which reads
            // buildingType before its first yield.
            buildingType = decorType;

            UI_DoVisible_Animation();

            visible = true;

            UIHanlder.@get.UI_DoVisibled(this);
        }
    }

    public void UI_DoVisible_Animation()
    {
        panel.SetActive(true);

        // --------------------[Context menu positioning]
        UI_SetPosition();
    }

    public void UI_DoHide_Animation()
    {
        panel.SetActive(false);
    }

    public void Do_Invert()
    {
    }

    public void UI_DoReturnToStore()
    {
        // Sends the building back through ReturnToStore before hiding, while buildingType still
        // refers to it.
        buildingType.ReturnToStore();
        UI_DoHide();
    }

    #region Context menu positioning

    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }

    private IEnumerator UI_Position()
    {
        Vector3 buildingPositionOnMainCamera = default(Vector3);
        Vector3 buildingPositionOnUiCamera = default(Vector3);
        Vector3 offset = default(Vector3);

        // Bounds come from the UI camera's pixel size on every call, overwriting the field values.
        uiCMHeight = CameraHandler.@get.uiCamera.pixelHeight;
        uiCMWidth = CameraHandler.@get.uiCamera.pixelWidth;

        // Projects the building from the main camera's screen space into UI-camera world space;
        // without a building, the last touch position is used.
        if (buildingType != null)
        {
            buildingPositionOnMainCamera = CameraHandler.@get.mainCamera.WorldToScreenPoint((buildingType).transform.position);
            buildingPositionOnUiCamera = CameraHandler.@get.uiCamera.ScreenToWorldPoint(buildingPositionOnMainCamera);
        }
        else
        {
            buildingPositionOnUiCamera = CameraHandler.@get.uiCamera.ScreenToWorldPoint(CameraHandler.@get.lastTouchPosition);
        }

        Vector3 cmPosition = buildingPositionOnUiCamera;

        // If the menu's top would cross the scaled height, the overflow becomes a positive offset;
        // if instead its bottom crosses the negative height, a negative one. With root scale 0.002
        // and pixel height 800 the limit is 1.6; at y 1.0 the top is 1.0 + 1.1 = 2.1, so offset y
        // is 0.5.
        if (cmPosition.y + UiContextMenuSizeUp > UiRootScale(uiCMHeight))
        {
            offset += new Vector3(0, (cmPosition.y + UiContextMenuSizeUp) - UiRootScale(uiCMHeight), 0);
        }
        else if (cmPosition.y - UiContextMenuSizeDown < UiRootScale(-uiCMHeight))
        {
            offset += new Vector3(0, cmPosition.y - UiContextMenuSizeDown - UiRootScale(-uiCMHeight), 0);
        }

        // Horizontal check works the same way, but measures x relative to the ui_root position,
        // using the right size at the right edge and the left size at the left edge.
        if (cmPosition.x - UiRootOffset.x + UiContextMenuSizeRight > UiRootScale(uiCMWidth))
        {
            offset += new Vector3((cmPosition.x - UiRootOffset.x + UiContextMenuSizeRight) - UiRootScale(uiCMWidth), 0, 0);
        }
        else if (cmPosition.x - UiRootOffset.x - UiContextMenuSizeLeft < UiRootScale(-uiCMWidth))
        {
            offset += new Vector3(cmPosition.x - UiRootOffset.x - UiContextMenuSizeLeft - UiRootScale(-uiCMWidth), 0, 0);
        }

        // The offset is negated and converted by UiRootScaleDevite so the camera moves by the
        // overflow; uiOnUpdatedPosition picks CameraRepositionSingle instead of CameraReposition.
        if (!uiOnUpdatedPosition)
        {
            CameraHandler.@get.moveToObject = true;
            CameraHandler.@get.CameraReposition(UiRootScaleDevite(-offset));
        }
        else
        {
            CameraHandler.@get.moveToObject = true;
            CameraHandler.@get.CameraRepositionSingle(UiRootScaleDevite(-offset));
        }

        // Panel pulled back by the offset: in the example above it lands at y 0.5, putting its top
        // exactly at the 1.6 limit.
        panel.transform.position = cmPosition - offset;

        yield return null;
    }

    // Ui camera root offset
    private Vector2 UiRootOffset
    {
        get
        {
            float positionX = GetUIRootPosition.x;
            float positionY = GetUIRootPosition.y;
            return new Vector2(positionX, positionY);
        }
    }

    // Ui camera position-root of game object ("ui_root")
    public Vector3 GetUIRootPosition
    {
        get
        {
            return GameObjectHandler.@get.uiRoot.transform.position;
        }
    }

    // Ui camera scale-root of game object ("ui_root")
    public float GetUIRootScale
    {
        get
        {
            return GameObjectHandler.@get.uiRoot.transform.localScale.x;
        }
    }

    public Vector3 UiRootScale(Vector3 value)
    {
        return value * GetUIRootScale;
    }

    private float UiRootScale(float value)
    {
        return value * GetUIRootScale;
    }

    /// <summary>
    /// Divides by the root scale and by 750 over the main camera's orthographicSize, converting a
    /// UI-space offset into the units passed to the camera calls.
    /// </summary>
    private Vector3 UiRootScaleDevite(Vector3 value)
    {
        return value / GetUIRootScale / (750f / CameraHandler.@get.mainCamera.orthographicSize);
    }

    private float UiRootScaleDevite(float value)
    {
        return value / GetUIRootScale / (750f / CameraHandler.@get.mainCamera.orthographicSize);
    }

    #endregion

    #region Context menu position borders (Default)

    // Ui context menu default sizes
    private float uiContextMenuSizeUpDefault = 550f;
    private float uiContextMenuSizeDownDefault = 150f;
    private float uiContextMenuSizeLeftDefault = 450f;
    private float uiContextMenuSizeRightDefault = 250f;

    // Context menu modified sizes
    public float UiContextMenuSizeUp
    {
        // Default scaled by the root plus the already scaled extra; with scale 0.002, Up starts at
        // 1.1.
        get
        {
            return UiRootScale(uiContextMenuSizeUpDefault) + UiContextMenuAdditionalSizeYUp;
        }
    }

    public float UiContextMenuSizeDown
    {
        get
        {
            return UiRootScale(uiContextMenuSizeDownDefault) + UiContextMenuAdditionalSizeYDown;
        }
    }

    public float UiContextMenuSizeLeft
    {
        get
        {
            return UiRootScale(uiContextMenuSizeLeftDefault) + UiContextMenuAdditionalSizeXLeft;
        }
    }

    public float UiContextMenuSizeRight
    {
        get
        {
            return UiRootScale(uiContextMenuSizeRightDefault) + UiContextMenuAdditionalSizeXRight;
        }
    }

    /// <summary>
    /// Stores raw values but returns them times the root scale, so a value read back differs from
    /// the one written unless the scale is 1.
    /// </summary>
    public float UiContextMenuAdditionalSizeXLeft
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeXLeft);
        }
        set
        {
            uiContextMenuAdditionalSizeXLeft = value;
        }
    }

    public float UiContextMenuAdditionalSizeXRight
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeXRight);
        }
        set
        {
            uiContextMenuAdditionalSizeXRight = value;
        }
    }

    public float UiContextMenuAdditionalSizeYUp
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeYUp);
        }
        set
        {
            uiContextMenuAdditionalSizeYUp = value;
        }
    }

    public float UiContextMenuAdditionalSizeYDown
    {
        get
        {
            return UiRootScale(uiContextMenuAdditionalSizeYDown);
        }
        set
        {
            uiContextMenuAdditionalSizeYDown = value;
        }
    }

    /// <summary>
    /// Chooses the camera call in UI_Position; the extra-size fields below hold unscaled values
    /// that add to the defaults.
    /// </summary>
    public bool uiOnUpdatedPosition = false;
    public float uiContextMenuAdditionalSizeXRight = 0f;
    public float uiContextMenuAdditionalSizeXLeft = 0f;
    public float uiContextMenuAdditionalSizeYUp = 0f;
    public float uiContextMenuAdditionalSizeYDown = 0f;

    #endregion
}
