/*
 * Context menu for a production building that lays out the building's required inventory items as
 * draggable icons. UI_DoVisible_ByType stores the building, closes other UIs through UIHanlder,
 * shows the panel, moves the camera to the building, and builds the icons. Which inventories
 * appear depends on the building state and slot count. Each icon gets a UICMDADProductionTree
 * component that holds the building and inventory data for dragging. A helper-friend strip is
 * filled in for six-slot buildings, and the size properties scale the menu margins by the UI root
 * scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public class UICMProductionTree : MonoBehaviour, IUIProvider
{
    public GameObject panel;
    public bool uiResizableByScreenSize;

    public GameObject uiCMDragParent;
    public GameObject uiCMInventoriesParent;
    public GameObject inventoriesObjects;
    public GameObject uiCMDragItemPrefab;
    /// <summary>
    /// Current building; UI_DoVisible, UI_Items_Create, UI_Helper and UI_Position all read it, so
    /// it must be set before the menu is shown.
    /// </summary>
    public BuildingTypeProductionTree buildingType;
    public GameObject helperObject;

    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;

    /// <summary>
    /// Menu margins in UI units before scaling; the UiContextMenuSize properties multiply them by
    /// the UI root scale.
    /// </summary>
    private float uiContextMenuSizeUpDefault = 550, uiContextMenuSizeDownDefault = 150, uiContextMenuSizeLeftDefault = 450, uiContextMenuSizeRightDefault = 250;
    public bool uiOnUpdatedPosition;
    /// <summary>
    /// Raw extra margins; the matching UiContextMenuAdditional properties return them multiplied by
    /// the UI root scale.
    /// </summary>
    public float uiContextMenuAdditionalSizeXRight;
    public float uiContextMenuAdditionalSizeXLeft;
    public float uiContextMenuAdditionalSizeYUp;
    public float uiContextMenuAdditionalSizeYDown;

    public static UICMProductionTree get
    {
        get
        {
            return Singleton<UICMProductionTree>.Instance;
        }
    }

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

    public new string name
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

    #region INITialize

    public void UI_DoInit()
    {
        if (!inited)
        {
            // Registers with UIHanlder once; the inited flag stops repeated registration.
            UIHanlder.get.UI_Add(this);
            inited = true;
        }
    }

    #endregion


    #region Visible
    public void UI_DoVisible()
    {
        UI_DoInit();

        if (!visible)
        {
            // With no building there is nothing to list, so the panel stays inactive, but visible
            // is still set to true below.
            if (buildingType != null)
            {
                // Leftover icons from an earlier building are removed before the new ones are
                // made.
                UI_DoClear();
                UIHanlder.get.UI_Close_BesidesThis(this);

                UI_DoVisible_Animation();
                UI_Items_Create();

                UIHanlder.get.UI_DoVisibled(this);
            }

            visible = true;
        }
    }

    #endregion


    #region Hide

    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DoHide_Animation();
            visible = false;

            UIHanlder.get.UI_Hided(this);
        }
    }

    #endregion


    #region Update

    public void UI_DoUpdate()
    {
        // A refresh is a full hide and show, which destroys and rebuilds every item icon for the
        // current building.
        if (!visible) return;

        UI_DoHide();
        UI_DoVisible();
    }

    #endregion


    #region ResizeByScreenSize

    public void UI_DoResizeByScreenSize()
    {

    }

    #endregion



    public void UI_DoVisible_ByType(BuildingTypeProductionTree _buildingType)
    {
        // The building is stored before UI_DoInit and before the visible check, so the recursive
        // call below sees the new building.
        buildingType = _buildingType;
        UI_DoInit();

        if (!visible)
        {
            if (buildingType != null)
            {
                UI_DoClear();
                UIHanlder.get.UI_Close_BesidesThis(this);

                UI_DoVisible_Animation();
                UI_Items_Create();
                UI_Helper();
            }

            visible = true;
        }
        else
        {
            // When the menu is already open, it is hidden and then the method runs again; visible
            // is now false, so the second pass takes the first branch and rebuilds for the new
            // building.
            UI_DoHide();
            UI_DoVisible_ByType(_buildingType);
        }
    }


    #region Visible Animation
    public void UI_DoVisible_Animation()
    {
        panel.SetActive(true);
        UI_SetPosition();
    }

    #endregion


    #region Hide Animation

    public void UI_DoHide_Animation()
    {
        panel.SetActive(false);
        UI_DoClear();
    }

    #endregion


    #region Clear

    public void UI_DoClear()
    {
        // Destroy is deferred to the end of the frame, so the children are still present in the
        // hierarchy until then.
        foreach (Transform _child in uiCMInventoriesParent.transform)
        {
            UnityEngine.Object.Destroy(_child.gameObject);
        }
    }

    #endregion


    public void UI_Helper()
    {
        // Only six-slot buildings show the helper strip; every other slot count hides it.
        if (buildingType.data.SlotsCount == 6)
        {
            helperObject.SetActive(true);

            UILabel helperLabel = GOM.FindInChild<UILabel>(helperObject, GameObjectHandler.get.uiFriendsItemUserNameLabelObjectName);
            // The farm name is the fallback label; it is replaced below only when the helper is a
            // known friend and Facebook data is available.
            helperLabel.text = buildingType.data.FarmName;

            if (UIFriends.get.data.helperFriendsItems.ContainsKey(buildingType.data.HelperID))
            {
                UIFriendsType _helperFriend = UIFriends.get.data.helperFriendsItems[buildingType.data.HelperID];
                GameObject needHelp = helperObject.transform.FindChild("ui_friends_need_help").gameObject;
                needHelp.SetActive(_helperFriend.UserType.needHelp);
                // The friend's display name and avatar texture are copied only when the user is
                // logged in to Facebook and the building has a FacebookID.
                if (BGFacebook.Instance.isLoggedIn() && !string.IsNullOrEmpty(this.buildingType.data.FacebookID))
                {
                    helperLabel.text = _helperFriend.uiItemName.text;
                    UITexture sprite = GOM.FindInChild<UITexture>(_helperFriend.uiItemObject, GameObjectHandler.get.uiFriendsItemAvatarSpriteObjectName);
                    UITexture mySprite = GOM.FindInChild<UITexture>(helperObject, GameObjectHandler.get.uiFriendsItemAvatarSpriteObjectName);
                    mySprite.mainTexture = sprite.mainTexture;
                }
            }
        }
        else
        {
            helperObject.SetActive(false);
        }
    }

    #region Create Item
    public void UI_Items_Create()
    {
        InventoryData[] _inventories = null;
        // A ready building lists its gather-type requirements, minus two excluded IDs; otherwise
        // destroyer-type requirements are listed, and four-slot buildings also include the item
        // with ID "7132". The five-slot branch and the fallback use the same filter.
        if (buildingType.buildingState == TypesData.STATE_READY) {
            _inventories = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray()).Where(b => b.Type == TypesData.TYPE_INVENTORY_GATHER && b.ID != "7132" && b.ID != "7131").ToArray();
        } else if (buildingType.data.SlotsCount == 4) {
            _inventories = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray()).Where(b => b.Type == TypesData.TYPE_INVENTORY_DESTROYER || b.ID == "7132").ToArray();
        }else if (buildingType.data.SlotsCount == 5) {
            _inventories = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray()).Where(b => b.Type == TypesData.TYPE_INVENTORY_DESTROYER ).ToArray();
        } else {
            _inventories = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray()).Where(b => b.Type == TypesData.TYPE_INVENTORY_DESTROYER ).ToArray();
        }

        for (int i = 0; i < _inventories.Length; i++) {
            // Each icon is built in its own coroutine; everything before the yield runs at once
            // inside StartCoroutine.
            StartCoroutine(UI_Item_Create(_inventories[i], _inventories.Length, i));
        }
    }

    IEnumerator UI_Item_Create(InventoryData inventoryData, int inventoriesCount, int inventoryIteration)
    {
        GameObject _uiItem = GOM.InstantiateObjectLocal(uiCMDragItemPrefab, uiCMInventoriesParent, Vector3.zero, Vector3.one, "ITEM_[" + inventoryData.ID + "]");
        // Layout takes the index and the total count, so positions depend on how many items passed
        // the filter.
        _uiItem.transform.localPosition = GetInventoryLocalPosition(inventoryIteration, inventoriesCount);

        // The world position is read after the local position is set, so sourcePosition records
        // where the icon was placed in the layout.
        Vector3 _targetPosition = _uiItem.transform.position;

        UI2DSprite _itemSprite = GOM.FindInChild<UI2DSprite>(_uiItem, "item_sprite");
        _itemSprite.sprite2D = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
        _itemSprite.material = GOM.MaterialBySpriteName(_itemSprite.sprite2D);
        SpriteSize.SetMiddle(_itemSprite, 140);

        UILabel _count = GOM.FindInChild<UILabel>(_uiItem, "item_count");
        _count.text = inventoryData.Count.ToString();
        // Gather items hide their count label; other types show it.
        if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER) {
            _count.gameObject.SetActive(false);
        } else {
            _count.gameObject.SetActive(true);
        }

        UICMDADProductionTree _dad = _uiItem.transform.GetOrAddComponent<UICMDADProductionTree>();
        _dad.inventoryData = inventoryData;
        // UI_DoInit runs when only inventoryData has been set; the other fields are assigned
        // afterwards.
        _dad.UI_DoInit();

        _dad.buildingType = buildingType;
        _dad.inventoryData = inventoryData;
        _dad.uiItemCountLabel = _count;
        _dad.sourcePosition = _targetPosition;
        _dad.inventoryCountObject = _count.transform;
        _dad.targetBuilding = buildingType;

        BoxCollider bc = _uiItem.transform.GetOrAddComponent<BoxCollider>();
        // Collider size matches the 140-unit sprite size set above so the whole icon catches
        // touches.
        bc.size = new Vector3(140f, 140f, 3f);

        _count.text = inventoryData.Count.ToString();
        yield return null;
    }
    #endregion



    public void GoToHelper()
    {
        // A known helper friend is opened from the friend list by login. Otherwise a UserType is
        // built from HelperID and named after the farm, then opened.
        if (UIFriends.get.data.helperFriendsItems.ContainsKey(buildingType.data.HelperID)) {
            UIFriends.get.PressedOnItem(UIFriends.get.data.helperFriendsData.Find(b => b.m_Login == buildingType.data.HelperID));
        } else {
            UserType user = new UserType(buildingType.data.HelperID, string.Empty, false, TypesData.FRIEND_TYPE_HELPER, string.Empty, 0);
            user.name = buildingType.data.FarmName;
            UIFriends.get.PressedOnItem(user);
        }


        UI_DoHide();
    }

    #region -GetInventoryLocalPosition
    private Vector3 GetInventoryLocalPosition(int iteration, int itemsCount) {
        Vector3 _vector3 = new Vector3();
        // Converted to a 1-based index. One item sits at (38, 2). With two or more, the first is
        // at (-48, -28) and the second at (83, 51); a third or later item keeps the zero vector.
        iteration++;
        if (itemsCount <= 1)
        {
            if (iteration == 1)
            {
                _vector3 = new Vector3(38, 2, 0);
            }
        }
        else
        {
            if (iteration == 1)
            {
                _vector3 = new Vector3(-48, -28, 0);
            }
            else if (iteration == 2)
            {
                _vector3 = new Vector3(83, 51, 0);
            }
        }
        
        return _vector3;
    }
    #endregion

    #region Visible Animation
    #region -UI_Position
    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }

    IEnumerator UI_Position()
    {
        // The panel is reset to its parent's origin, and the camera is asked to move to the
        // building's cell position, with the panel passed along.
        panel.transform.localPosition = Vector3.zero;

        CameraHandler.get.moveToObject = true;
        CameraHandler.get.CameraRepositionToPoint(CellHandler.get.CellVectorToWorldPosition(buildingType.GetCellPosition), panel);
        yield return null;
    }
    #endregion


    #region UIPosition

    private Vector2 UiRootOffset
    {
        get
        {
            float x = GetUIRootPosition.x;
            float y = GetUIRootPosition.y;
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
        return value * GetUIRootScale;
    }

    float UiRootScale(float value)
    {
        return value * GetUIRootScale;
    }

    Vector3 UiRootScaleDevite(Vector3 value)
    {
        // Divides by the root scale and then by 750 / orthographicSize; with an orthographic size
        // of 375 that second factor is 2, so a value of 100 at root scale 1 becomes 50.
        return (value / this.GetUIRootScale) / (750 / CameraHandler.get.mainCamera.orthographicSize);
    }

    float UiRootScaleDevite(float value)
    {
        return (value / this.GetUIRootScale) / (750 / CameraHandler.get.mainCamera.orthographicSize);
    }

    public float UiContextMenuSizeUp
    {
        get
        {
            // Scaled default plus the scaled extra margin; for example, at root scale 0.002 the
            // default 550 becomes 1.1.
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
    /// The getter returns the scaled value, but the setter stores the raw value; these two are not
    /// inverses. The same holds for the other three additional-size properties.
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
    #endregion
    #endregion
}
