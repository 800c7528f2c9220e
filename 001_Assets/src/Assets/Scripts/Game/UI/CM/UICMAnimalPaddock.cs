/*
 * Drives the context menu for an animal paddock building. UI_DoVisible_AnimalPaddock calls
 * UI_DoInit, closes other menus through UIHanlder and moves the camera to the building. It then
 * builds one pooled item per inventory ID the paddock requires and starts blinking items whose IDs
 * were queued as blink targets. ui_items_data and uiCMDragInventories both key those items by
 * inventory ID; the first makes InventoryCreate build an item only once, so UI_DoUpdate refreshes
 * existing items instead of duplicating them. UI_DoHide undoes this: it clears the cache, kills
 * blink tweens, destroys the item objects and reports the hide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UICMAnimalPaddock : MonoBehaviour, IUIProvider
{
    /// <summary>
    /// Inventory IDs queued to blink. UI_DoHide clears only the in-progress map, so a queued ID
    /// blinks again each time its item is shown until UI_AnimationBlinkRemove drops it.
    /// </summary>
    public List<string> uiAnimationBlinkTargetsID;
    /// <summary>
    /// Maps an inventory ID to the HOTween ID of its running blink; a key here means that item
    /// already blinks, which keeps UI_AnimationBlinkStart from stacking a second tween on it.
    /// </summary>
    public Dictionary<string, string> uiAnimationBlinkInProccessesID;
    /// <summary>
    /// Inventory ID to item GameObject, used by UI_AnimationBlinkCheck to find what to scale;
    /// cleared each time the menu opens and filled by InventoryCreate.
    /// </summary>
    public Dictionary<string, GameObject> uiCMDragInventories;

    public int uiCMHeight = 865;
    public int uiCMWidth = 1153;

    public GameObject panel;
    public static UICMAnimalPaddock @get
    {
        get
        {
            return Singleton<UICMAnimalPaddock>.Instance;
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

    /// <summary>
    /// Runs its body once: registers with UIHanlder and allocates the dictionaries that UI_DoHide,
    /// InventoryCreate and the blink methods use without null checks.
    /// </summary>
    public void UI_DoInit()
    {
        if (inited == false)
        {
            UIHanlder.@get.UI_Add(this);
            ui_items_data = new Dictionary<string, UICMDADAnimal>();
            uiCMDragInventories = new Dictionary<string, GameObject>();

            uiAnimationBlinkInProccessesID = new Dictionary<string, string>();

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
            // Emptying the cache makes the next InventoriesCreate build new items rather than
            // refresh the ones destroyed below.
            ui_items_data.Clear();

            // Every running blink is killed by its stored tween ID before the map is cleared, so
            // reopening can start fresh blinks for the same items.
            foreach (string blinkId in uiAnimationBlinkInProccessesID.Values)
            {
                GOM.KillAnimationsByID(blinkId);
            }
            uiAnimationBlinkInProccessesID.Clear();

            UI_DoHide_Animation();

            // Destroys every child of the item parent, which holds the objects InventoryCreate
            // instantiated there.
            foreach (Transform item in uiCMInventoriesParent.transform)
            {
                Destroy(item.gameObject);
            }

            visible = false;

            UIHanlder.@get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {
        // While visible, rerunning InventoriesCreate only refreshes the state of cached items and
        // builds any required ID not yet shown.
        if (visible)
        {
            InventoriesCreate();
        }
    }

    public void UI_DoResizeByScreenSize()
    {

    }

    #endregion

    public GameObject uiCMInventoriesParent;

    public UI2DSprite uiCMBackground;

    public Sprite[] uiCMBackgroundSprites;

    public BuildingTypeAnimalPaddock buildingType;

    public int currentPage = 0;
    public int maxPages = 0;

    public GameObject[] inventoriesObjects;

    public void UI_DoVisible_AnimalPaddock(BuildingTypeAnimalPaddock decorType)
    {
        UI_DoInit();

        if (!visible)
        {
            // clear stock inventories controllers
            uiCMDragInventories.Clear();
            // close other context menus
            UIHanlder.@get.UI_Close_BesidesThis(this);

            // Must be set before positioning and item creation below, since both read
            // buildingType.
            buildingType = decorType;

            UI_DoVisible_Animation();

            // UI_SetPosition starts a coroutine whose work all runs before its single yield, so
            // the camera move is requested here, within this call.
            UI_SetPosition();

            // Items are created before UI_AnimationBlinkCheck, which can only blink IDs that
            // InventoryCreate has put in uiCMDragInventories.
            InventoriesCreate();

            visible = true;

            UIHanlder.@get.UI_DoVisibled(this);

            SelectAnimal();

            UI_AnimationBlinkCheck();

            uiCMBackground.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            // Reopening for another paddock: UI_DoHide sets visible to false, so the recursive
            // call takes the opening branch with the new paddock; for the same paddock nothing
            // happens.
            if (decorType != buildingType)
            {
                UI_DoHide();
                UI_DoVisible_AnimalPaddock(decorType);
            }
        }
    }

    public void UI_DoVisible_Animation()
    {
        panel.SetActive(true);
    }

    public void UI_DoHide_Animation()
    {
        panel.SetActive(false);
    }

    #region Context menu positioning

    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }

    /// <summary>
    /// Among child animals in production, clicks the one with the least remaining time and sets its
    /// movingLock. For remaining times of 30, 12 and 45 seconds, index 1 wins. The strict
    /// comparison keeps the first of equal times, a start of 100000000 seconds ignores anything
    /// longer, and with no animal in production nothing is clicked.
    /// </summary>
    public void SelectAnimal()
    {
        double min = 100000000;
        int index = -1;
        for (int n = 0; n < buildingType.buildingChildsAnimal.Count; n++)
        {
            if (buildingType.buildingChildsAnimal[n].InventoryOnProduction)
            {
                if (buildingType.buildingChildsAnimal[n].inventoryTimeAction.RemainingTime.TotalSeconds < min)
                {
                    min = buildingType.buildingChildsAnimal[n].inventoryTimeAction.RemainingTime.TotalSeconds;
                    index = n;
                }
            }
        }

        if (index > -1)
        {
            buildingType.buildingChildsAnimal[index].OnClick();
            buildingType.buildingChildsAnimal[index].movingLock = true;
        }
    }

    /// <summary>
    /// Looks up the InventoryData for each ID the paddock requires and passes each index with the
    /// total, so every item gets its slot from GetInventoryLocalPosition.
    /// </summary>
    public void InventoriesCreate()
    {
        InventoryData[] missingResources = InventoryHandler.@get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray());

        for (int i = 0; i < missingResources.Length; ++i)
        {
            InventoryCreate(missingResources[i], i, missingResources.Length);
        }
    }

    public Dictionary<string, UICMDADAnimal> ui_items_data;

    public void InventoryCreate(InventoryData inventoryData, int iteration, int iterationCount)
    {
        // Builds the item only for an ID not yet cached; otherwise, as on every UI_DoUpdate, it
        // only asks the existing item to recheck its state.
        if (!ui_items_data.ContainsKey(inventoryData.ID))
        {
            GameObject gameObject = GOM.InstantiatePoolObjectLocal(
                    uiCMInventoriesParent, Vector3.zero, Vector3.one, "cm_item");

            gameObject.transform.localPosition = GetInventoryLocalPosition(iteration, iterationCount);

            UI2DSprite ui_item_sprite = GOM.FindInChild<UI2DSprite>(gameObject, "item_sprite");
            // The icon sprite comes from the first entry of InventoryType.
            ui_item_sprite.sprite2D = ObjectPoolHandler.@get.GetSprite(inventoryData.InventoryType[0].objectName);
            ui_item_sprite.material = GOM.MaterialBySpriteName(ui_item_sprite.sprite2D, false, false);

            SpriteSize.SetMiddle(ui_item_sprite, 150);

            UILabel ui_item_count_label = GOM.FindInChild<UILabel>(gameObject, "item_count");
            ui_item_count_label.text = inventoryData.Count.ToString();

            GameObject ui_arrow_object = gameObject.transform.FindChild("item_arrow").gameObject;

            BoxCollider boxCollider = gameObject.transform.GetOrAddComponent<BoxCollider>();
            // Collider matches the 150 unit icon size set above, so touches on the icon hit the
            // item.
            boxCollider.size = new Vector3(150, 150, 1);

            UICMDADAnimal uiItemDragAnimal = gameObject.transform.GetOrAddComponent<UICMDADAnimal>();
            uiItemDragAnimal.inventoryData = inventoryData;
            uiItemDragAnimal.UI_DoInit();

            uiItemDragAnimal.ui_item_sprite = ui_item_sprite;
            uiItemDragAnimal.ui_arrow_object = ui_arrow_object;
            uiItemDragAnimal.ui_item_count_label = ui_item_count_label;
            uiItemDragAnimal.ui_item_count_object = ui_item_count_label.gameObject;

            // Every item is tied to the first child animal, so this needs the paddock to have at
            // least one.
            uiItemDragAnimal.buildingType = buildingType.buildingChildsAnimal[0];

            // For gather items the count label is hidden, and ui_item_lock stays true only when no
            // child animal has inventoryCompleted; a single completed animal clears it.
            if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER)
            {
                uiItemDragAnimal.ui_item_count_object.SetActive(false);
                bool check = true;
                for (int n = 0; n < buildingType.buildingChildsAnimal.Count; n++)
                {
                    BuildingTypeAnimal buildingAnimal = buildingType.buildingChildsAnimal[n];
                    if (buildingAnimal.inventoryCompleted)
                    {
                        check = false;
                    }
                }

                uiItemDragAnimal.ui_item_lock = check;
                uiItemDragAnimal.UI_Item_Locked(uiItemDragAnimal.ui_item_lock);
            }
            else if (inventoryData.Type == TypesData.TYPE_INVENTORY_BARN)
            {
                // For barn items ui_item_lock stays true only when every child animal
                // HasAddInventory; one animal without it clears the flag. With no children, both
                // loops leave the flag true.
                bool check = true;
                for (int n = 0; n < buildingType.buildingChildsAnimal.Count; n++)
                {
                    BuildingTypeAnimal buildingAnimal = buildingType.buildingChildsAnimal[n];
                    if (!buildingAnimal.HasAddInventory)
                    {
                        check = false;
                    }
                }

                uiItemDragAnimal.ui_item_lock = check;
                uiItemDragAnimal.UI_Item_Locked(uiItemDragAnimal.ui_item_lock);
            }

            // Items of any other Type skip both lock branches; caching by ID here is what later
            // calls check before rebuilding.
            ui_items_data.Add(inventoryData.ID, uiItemDragAnimal);

            // Stock inventories controller
            if (!uiCMDragInventories.ContainsKey(inventoryData.ID))
            {
                uiCMDragInventories.Add(inventoryData.ID, gameObject);
            }
        }
        else
        {
            UICMDADAnimal uiItemDragAnimal = ui_items_data[inventoryData.ID];
            uiItemDragAnimal.UI_Item_State_Check();
        }
    }

    /// <summary>
    /// Maps a zero-based index to a fixed slot: up to two items use a two-slot layout, more use
    /// five slots. For three items, index 2 becomes 3 and lands at (-80, -35). An index with no
    /// slot, such as a sixth item, returns Vector3.zero and sits at the parent's origin.
    /// </summary>
    private Vector3 GetInventoryLocalPosition(int iteration, int itemsCount)
    {
        Vector3 vector = new Vector3();
        iteration++;
        if (itemsCount <= 2)
        {
            if (iteration == 1)
            {
                vector = new Vector3(-25f, -60f, 0);
            }
            else if (iteration == 2)
            {
                vector = new Vector3(150f, 80f, 0);
            }
        }
        else
        {
            if (iteration == 1)
            {
                vector = new Vector3(65f, -95f, 0);
            }
            else if (iteration == 2)
            {
                vector = new Vector3(195f, -10f, 0);
            }
            else if (iteration == 3)
            {
                vector = new Vector3(-80f, -35f, 0);
            }
            else if (iteration == 4)
            {
                vector = new Vector3(38f, 62f, 0);
            }
            else if (iteration == 5)
            {
                vector = new Vector3(190f, 140f, 0);
            }
        }
        return vector;
    }

    #endregion

    #region Context menu positioning

    /// <summary>
    /// Places the panel at a fixed local offset and asks the camera to move to the world position
    /// of the building's cell plus its topCell; all of it happens before the single yield.
    /// </summary>
    private IEnumerator UI_Position()
    {
        panel.transform.localPosition = new Vector3(180f, -225f, 0);
        CameraHandler.@get.moveToObject = true;
        CameraHandler.@get.CameraRepositionToPoint(CellHandler.@get.CellVectorToWorldPosition(buildingType.GetCellPosition + buildingType.topCell), panel);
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

    /// <summary>
    /// Converts sizes given in UI pixel units into ui_root world units using only the root's x
    /// scale, for every axis.
    /// </summary>
    public Vector3 UiRootScale(Vector3 value)
    {
        return value * GetUIRootScale;
    }

    private float UiRootScale(float value)
    {
        return value * GetUIRootScale;
    }

    /// <summary>
    /// Divides by the root scale and by 750 over the main camera's orthographicSize. With scale 0.5
    /// and orthographicSize 375 the second divisor is 2, so 300 becomes 300 / 0.5 / 2 = 300.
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
        // Full size is the default scaled by the root plus the extra size, whose own getter
        // already scales it; with scale 0.002, Up is 550 * 0.002 = 1.1 plus the scaled extra.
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
    /// The setter stores a raw value and the getter returns it times the root scale, so reading
    /// back after a write gives the written value only when the scale is 1.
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
    /// Public fields backing the extra-size properties; setting them directly stores unscaled
    /// units.
    /// </summary>
    public bool uiOnUpdatedPosition = false;
    public float uiContextMenuAdditionalSizeXRight = 0f;
    public float uiContextMenuAdditionalSizeXLeft = 0f;
    public float uiContextMenuAdditionalSizeYUp = 0f;
    public float uiContextMenuAdditionalSizeYDown = 0f;

    #endregion

    /// <summary>
    /// Queues an ID at most once; it takes effect when UI_AnimationBlinkCheck next runs, which the
    /// open path calls.
    /// </summary>
    public void UI_AnimationBlinkAdd(string targetID)
    {
        if (!uiAnimationBlinkTargetsID.Contains(targetID))
        {
            uiAnimationBlinkTargetsID.Add(targetID);
        }
    }

    /// <summary>
    /// Removing a queued ID does not stop a blink already running for it; that takes
    /// UI_AnimationBlinkStop or a hide.
    /// </summary>
    public void UI_AnimationBlinkRemove(string targetID)
    {
        if (uiAnimationBlinkTargetsID.Contains(targetID))
        {
            uiAnimationBlinkTargetsID.Remove(targetID);
        }
    }

    /// <summary>
    /// Starts a blink for each queued ID that has a built item; IDs without one are skipped and
    /// stay queued.
    /// </summary>
    public void UI_AnimationBlinkCheck()
    {
        for (int i = 0; i < uiAnimationBlinkTargetsID.Count; ++i)
        {
            if (uiCMDragInventories.ContainsKey(uiAnimationBlinkTargetsID[i]))
            {
                UI_AnimationBlinkStart(uiAnimationBlinkTargetsID[i],
                    uiCMDragInventories[uiAnimationBlinkTargetsID[i]]);
            }
        }
    }

    public GameObject blinkTargetObject;

    public void UI_AnimationBlinkStart(string itemID, GameObject targetObject)
    {
        // A fresh GUID names the tween so it can be killed by ID later; if the item already
        // blinks, the running tween is kept and this ID is discarded.
        string animationId = Guid.NewGuid().ToString();
        if (!uiAnimationBlinkInProccessesID.ContainsKey(itemID))
        {
            uiAnimationBlinkInProccessesID.Add(itemID, animationId);

            Vector3[] points = new[]
            {
                        new Vector3(1.15f, 1.15f, 1.15f)
                    };

            blinkTargetObject = targetObject;

            // Scales the item toward 1.15 over 0.5 seconds along a curved path, looping forever in
            // yoyo mode so it pulses until killed by its ID.
            HOTween.To(targetObject.transform, 0.5f, new TweenParms()
                .Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(points,
                Holoville.HOTween.PathType.Curved))
                .Id(animationId).Loops(-1, LoopType.Yoyo));
        }
    }

    public void UI_AnimationBlinkStop()
    {
        // Runs only when both a queued target and a running blink exist. Keys and values are
        // copied to arrays first, since removing from the dictionary while enumerating it would
        // throw. Both arrays follow the dictionary's order, so keys[i] matches values[i]. Each
        // entry is removed even when its tween ID is empty, while queued targets stay.
        if (uiAnimationBlinkTargetsID.Count > 0 && uiAnimationBlinkInProccessesID.Count > 0)
        {
            string[] keys = uiAnimationBlinkInProccessesID.Keys.ToArray();
            string[] values = uiAnimationBlinkInProccessesID.Values.ToArray();

            for (int i = 0; i < values.Length; ++i)
            {
                string id = values[i];
                if (!string.IsNullOrEmpty(id))
                {
                    foreach (Tweener tween in HOTween.GetTweensById(id, false))
                    {
                        tween.Kill();
                    }
                }

                uiAnimationBlinkInProccessesID.Remove(keys[i]);
            }
        }
    }
}
