/*
 * Shows a context panel for a special building and sends an invert command through GI_Do_Invert.
 * Opening registers the panel once with UIHanlder, closes other panels, stores the building,
 * activates the panel and positions it near the building or the last touch. Placement shifts the
 * panel so the menu's scaled extents stay inside a fixed half-size box and asks CameraHandler to
 * move by the opposite, rescaled amount. Hiding deactivates the panel and reports the close to
 * UIHanlder.
 */
using UnityEngine;
using System.Collections;

public class UICMInvertSpecialBuilding : MonoBehaviour, IUIProvider
{
    public static UICMInvertSpecialBuilding get
    {
        get{return Singleton<UICMInvertSpecialBuilding>.Instance;}
    }
    public GameObject panel;
    public bool inited { get; set; }
    public bool visible { get; set; } 
    public bool resizable { get{return uiResizableByScreenSize;} set { uiResizableByScreenSize = value; } }
    public bool uiResizableByScreenSize;
    public string name { get; set; }
    public BuildingTypeSpecialBuilding buildingType;
    /// <summary>
    /// Selects CameraRepositionSingle when true and CameraReposition when false during placement.
    /// </summary>
    public bool uiOnUpdatedPosition;
    /// <summary>
    /// Unscaled half-extents of the box the menu is kept within, multiplied by the root scale
    /// before comparison.
    /// </summary>
    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;
    public float uiContextMenuAdditionalSizeXRight;
    public float uiContextMenuAdditionalSizeXLeft;
    public float uiContextMenuAdditionalSizeYUp;
    public float uiContextMenuAdditionalSizeYDown;
    /// <summary>
    /// Unscaled reach from the anchor toward each side; extras from the public fields are added
    /// after both are scaled.
    /// </summary>
    private float uiContextMenuSizeUpDefault = 550f;
    private float uiContextMenuSizeDownDefault = 150f;
    private float uiContextMenuSizeLeftDefault = 450f;
    private float uiContextMenuSizeRightDefault = 250f;

    /// <summary>
    /// The flag prevents a second UI_Add on later opens.
    /// </summary>
    public void UI_DoInit()
    {
        if (!this.inited)
        {
            UIHanlder.get.UI_Add(this);
            this.inited = true;
        }
    }
    /// <summary>
    /// Sets the flag and notifies UIHanlder but leaves the panel object as it is and does not
    /// position it.
    /// </summary>
    public void UI_DoVisible()
    {
        if (!this.visible)
        {
            this.visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
    }
    /// <summary>
    /// Hidden panels are left alone, so UI_Hided fires once per close.
    /// </summary>
    public void UI_DoHide()
    {
        if (this.visible)
        {
            this.UI_DoHide_Animation();
            this.visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }
    public void UI_DoUpdate() 
    {}
    public void UI_DoResizeByScreenSize()
    {}
    /// <summary>
    /// Only opens from a hidden state; a call while open, even with another building, changes
    /// nothing.
    /// </summary>
    public void UI_DoVisible_Invert(BuildingTypeSpecialBuilding building_type)
    {
        this.UI_DoInit();
        if (!this.visible)
        {
            UIHanlder.get.UI_Close_BesidesThis(this);
            this.buildingType = building_type;
            // buildingType is set first because placement reads its position.
            this.UI_DoVisible_Animation();
            this.visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
    }
    public void UI_DoVisible_Animation()
    {
        Log.get.Set("true dewodmefiomwmfew");
        panel.SetActive(true);
        this.UI_SetPosition();
    }
    public void UI_DoHide_Animation()
    {
        Log.get.Set("hide dewodmefiomwmfew");
        panel.SetActive(false);
    }
    public void UI_DoInvert()
    {
        Log.get.Set("UI_DoInvert");
        // Invert is skipped when no building is stored.
        if (this.buildingType != null)
        {
            this.buildingType.GI_Do_Invert();
        }
    }
    public void UI_DoReturnToStore()
    {
    }

    public void UI_SetPosition()
    {
        // StartCoroutine executes UI_Position up to its yield immediately, so positioning
        // completes within this call.
        StartCoroutine(UI_Position());
    }
    IEnumerator UI_Position()
    {
        Vector3 buildingPositionOnMainCamera = new Vector3();
        Vector3 buildingPositionOnUiCamera = new Vector3();
        Vector3 offset = new Vector3();
        // Если открыто по строительству здания - ищем позицию здания по его положению
        if (this.buildingType != null)
        {
            buildingPositionOnMainCamera = CameraHandler.get.mainCamera.WorldToScreenPoint(this.buildingType.transform.position);
            buildingPositionOnUiCamera = CameraHandler.get.uiCamera.ScreenToWorldPoint(buildingPositionOnMainCamera);
        }
        else
        {
            buildingPositionOnUiCamera = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.lastTouchPosition);
        }
        Vector3 target = buildingPositionOnUiCamera;
        // Top check: with root scale 1 and no extras, target.y 600 gives 600 + 550 = 1150, 285
        // over 865, so the panel is placed at 315.
        if (target.y + this.UiContextMenuSizeUp > this.UiRootScale(this.uiCMHeight))
        {
            offset += new Vector3(0, target.y + this.UiContextMenuSizeUp - this.UiRootScale(this.uiCMHeight), 0);
        }
        else if (target.y - this.UiContextMenuSizeDown < this.UiRootScale(-this.uiCMHeight))
        {
            // This overshoot is negative; subtracting it lifts the panel.
            offset += new Vector3(0, target.y - this.UiContextMenuSizeDown - this.UiRootScale(-this.uiCMHeight), 0);
        }
        
        // Horizontal extents are measured from the UI root's x; else-if corrects at most one side
        // per axis.
        if (target.x - this.UiRootOffset.x + this.UiContextMenuSizeRight > this.UiRootScale(this.uiCMWidth))
        {
            offset += new Vector3(target.x - this.UiRootOffset.x + this.UiContextMenuSizeRight - this.UiRootScale(this.uiCMWidth), 0, 0);
        }
        else if (target.x - this.UiRootOffset.x - this.UiContextMenuSizeLeft < this.UiRootScale(-this.uiCMWidth))
        {
            offset += new Vector3(target.x - this.UiRootOffset.x - this.UiContextMenuSizeLeft - this.UiRootScale(-this.uiCMWidth), 0, 0);
        }
        if (!this.uiOnUpdatedPosition)
        {
            CameraHandler.get.moveToObject = true;
            // The camera receives the negated offset converted by UiRootScaleDevite.
            CameraHandler.get.CameraReposition(this.UiRootScaleDevite(-offset));
        }
        else
        {
            CameraHandler.get.moveToObject = true;
            CameraHandler.get.CameraRepositionSingle(this.UiRootScaleDevite(-offset));
        }
        // Offset is zero when nothing overshoots, placing the panel on the target.
        panel.transform.position = target - offset;
        yield return null;
    }
    Vector2 UiRootOffset
    {
        get
        {
            float x = this.GetUIRootPosition.x;
            float y = this.GetUIRootPosition.y;

            return new Vector2(x, y);
        }
    }
    public Vector3 GetUIRootPosition
    {
        get
        {
            return GameObjectHandler.get.uiRoot.transform.position;
        }
    }
    public float GetUIRootScale
    {
        get
        {
            return GameObjectHandler.get.uiRoot.transform.localScale.x;
        }
    }
    public Vector3 UiRootScale(Vector3 value)
    {
        return value * this.GetUIRootScale;
    }
    float UiRootScale(float value)
    {
        return value * this.GetUIRootScale;
    }
    /// <summary>
    /// Divides by the root scale and by 750/orthographicSize; root scale 0.5 and orthographicSize
    /// 375 turn 20 into 20 / 0.5 / 2 = 20.
    /// </summary>
    Vector3 UiRootScaleDevite(Vector3 value)
    {
        return value / this.GetUIRootScale/(750f/CameraHandler.get.mainCamera.orthographicSize);
    }
    float UiRootScaleDevite(float value)
    {
        return value / this.GetUIRootScale/(750f/CameraHandler.get.mainCamera.orthographicSize);
    }
    public float UiContextMenuSizeUp
    {
        get
        {
            // Amounts to scale × (550 + raw upward extra).
            return this.UiRootScale(this.uiContextMenuSizeUpDefault) + this.UiContextMenuAdditionalSizeYUp;
        }
    }
    public float UiContextMenuSizeDown
    {
        get
        {
            return this.UiRootScale(this.uiContextMenuSizeDownDefault) + this.UiContextMenuAdditionalSizeYDown;
        }
    }
    public float UiContextMenuSizeLeft
    {
        get
        {
            return this.UiRootScale(this.uiContextMenuSizeLeftDefault) + this.UiContextMenuAdditionalSizeXLeft;
        }
    }
    public float UiContextMenuSizeRight
    {
        get
        {
            return this.UiRootScale(this.uiContextMenuSizeRightDefault) + this.UiContextMenuAdditionalSizeXRight;
        }
    }
    public float UiContextMenuAdditionalSizeXLeft
    {
        get
        {
                // Returns the stored value times the root scale; the setter keeps the unscaled
                // value.
                return this.UiRootScale(this.uiContextMenuAdditionalSizeXLeft);
        }
        set
        {
            this.uiContextMenuAdditionalSizeXLeft = value;
        }
    }
    public float UiContextMenuAdditionalSizeXRight
    {
        get
        {
                return this.UiRootScale(this.uiContextMenuAdditionalSizeXRight);
        }
        set
        {
            this.uiContextMenuAdditionalSizeXRight = value;
        }
    }
    public float UiContextMenuAdditionalSizeYUp
    {
        get
        {
                return this.UiRootScale(this.uiContextMenuAdditionalSizeYUp);
        }
        set
        {
            this.uiContextMenuAdditionalSizeYUp = value;
        }
    }
    public float UiContextMenuAdditionalSizeYDown
    {
        get
        {
                return this.UiRootScale(this.uiContextMenuAdditionalSizeYDown);
        }
        set
        {
            this.uiContextMenuAdditionalSizeYDown = value;
        }
    }
}
