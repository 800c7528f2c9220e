/*
 * Shows a context menu for a mine building, creating one draggable item object per required
 * inventory under uiCMInventoriesParent and optionally making chosen items pulse.
 * UI_DoVisible_SpecialBuilding initialises the dictionaries once, closes the other UIs, stores the
 * building, activates the panel, asks the camera to move, builds the items and then starts blink
 * tweens. Created items are recorded by inventory ID in uiCMDragInventories, which the blink check
 * reads, so items have to exist before UI_AnimationBlinkCheck runs. Hiding and updating both kill
 * every running blink tween by its stored ID and destroy the item objects; updating then rebuilds
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using System;

public class UICMMine : MonoBehaviour, IUIProvider
{
    /// <summary>
    /// Inventory IDs whose items should pulse when shown. Unlike the dictionaries, this list is not
    /// created in UI_DoInit.
    /// </summary>
    public List<string> uiAnimationBlinkTargetsID; 
    /// <summary>
    /// Maps an inventory ID to the tween ID of its running blink, which keeps one blink per item
    /// and lets UI_AnimationBlinkStopAll kill each tween by ID.
    /// </summary>
    public Dictionary<string, string> uiAnimationBlinkInProccessesID;
    /// <summary>
    /// Maps an inventory ID to the item object created on the current opening; when IDs repeat,
    /// only the first object is kept.
    /// </summary>
    public Dictionary<string, GameObject> uiCMDragInventories;

    public GameObject panel;
	public bool uiResizableByScreenSize;
	public GameObject uiCMInventoriesParent;
	public GameObject uiCMDragItemPrefab;
    public UI2DSprite uiCMBackground;
	public Sprite[] uiCMBackgroundSprites;
	public BuildingTypeMine buildingType;
	public int currentPage;
	public int maxPages;
    public GameObject[] inventoriesObjects;
    public Dictionary<string, UICMDADAnimal> ui_items_data;

    public static UICMMine get
    {
        get
        {
            return Singleton<UICMMine>.Instance;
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
	public bool inited { get; set; }
	public bool visible { get; set; }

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
	
	public void UI_DoInit()
	{
		if(!inited)
		{
			UIHanlder.get.UI_Add(this);
            // The dictionaries are created only here; the opening path calls UI_DoInit first, and
            // the hide and update paths use them only while visible.
            ui_items_data = new Dictionary<string, UICMDADAnimal>();
            uiCMDragInventories = new Dictionary<string, GameObject>();
            uiAnimationBlinkInProccessesID = new Dictionary<string, string>();
			inited = true;
		}
	}

	public void UI_DoVisible()
	{
		
	}

	/// <summary>
	/// Same building while visible: nothing happens. Different building: the menu hides and
	/// recurses, and that call takes the first branch because visible is now false.
	/// </summary>
	public void UI_DoVisible_SpecialBuilding(BuildingTypeMine specialBuilding)
	{
		UI_DoInit();
		if(!visible)
		{
			// Cleared before items are built so that the blink check sees only this opening's
			// objects.
			uiCMDragInventories.Clear();
            UIHanlder.get.UI_Close_BesidesThis(this);
			buildingType = specialBuilding;
			UI_DoVisible_Animation();
			UI_SetPosition();
			InventoriesCreate();
			visible = true;
			UIHanlder.get.UI_DoVisibled(this);
            // Runs after InventoriesCreate because it looks items up in uiCMDragInventories.
            UI_AnimationBlinkCheck();

            uiCMBackground.transform.parent.gameObject.SetActive(true);
		}
		else if(specialBuilding != buildingType)
		{
			UI_DoHide();
			UI_DoVisible_SpecialBuilding(specialBuilding);
		}
	}
    public void UI_SetPosition()
    {
        StartCoroutine(UI_Position());
    }

    public void UI_AnimationBlinkCheck()
    {
        for (int i = 0; i < uiAnimationBlinkTargetsID.Count; i++)
        {
            if (uiCMDragInventories.ContainsKey(uiAnimationBlinkTargetsID[i]))
            {
                UI_AnimationBlinkStart(uiAnimationBlinkTargetsID[i], uiCMDragInventories[uiAnimationBlinkTargetsID[i]]);
            }
        }
    }

    public void UI_AnimationBlinkStart(string itemID, GameObject targetObject)
    {
        // A fresh GUID per call serves as the tween ID, so HOTween.Kill on it stops only this
        // tween.
        string id = Guid.NewGuid().ToString();
        if (!uiAnimationBlinkInProccessesID.ContainsKey(itemID))
        {
            uiAnimationBlinkInProccessesID.Add(itemID, id);
            // A one-point path scales localScale linearly to 1.15 over 0.5 seconds, and Loops(-1,
            // Yoyo) repeats that back and forth until the tween is killed.
            Vector3[] path = new Vector3[1] { new Vector3(1.15F, 1.15F, 1.15F) };
            // Holds only the most recently blinking object.
            blinkTargetObject = targetObject;
            Holoville.HOTween.HOTween.To(targetObject.transform, 0.5F, new TweenParms().Prop("localScale", new PlugVector3Path(path, PathType.Linear)).Id(id).Loops(-1, LoopType.Yoyo));
        }
    }


    IEnumerator UI_Position()
	{
        panel.transform.localPosition = Vector3.zero;
        CameraHandler.get.moveToObject = true;
        // The camera target is the building cell's world position shifted by (-200, 150).
        CameraHandler.get.CameraRepositionToPoint(CellHandler.get.CellVectorToWorldPosition(buildingType.GetCellPosition) + new Vector3(-200f, 150f), panel);
		yield return null;
	}

	public void UI_DoVisible_Animation()
	{
		panel.SetActive(true);
	}

	public void UI_DoHide_Animation()
	{
		panel.SetActive(false);
	}

	public void UI_DoHide()
	{
		if(visible)
		{
            ui_items_data.Clear();
            // Tweens are stopped before their target objects are destroyed below.
            UI_AnimationBlinkStopAll();
			UI_DoHide_Animation();
			// Destroy takes effect later in the frame, so the children stay in place while this
			// loop walks them.
			foreach(Transform child in uiCMInventoriesParent.transform)
			{
				Destroy(child.gameObject);
			}
			visible = false;
			UIHanlder.get.UI_Hided(this);
		}
	}

	public void UI_DoUpdate()
	{
		if(visible)
		{
			UI_AnimationBlinkStopAll();
			foreach(Transform child in uiCMInventoriesParent.transform)
			{
				Destroy(child.gameObject);
			}
			// Dropped because those objects are being destroyed; InventoriesCreate refills the map
			// and the blink check then reads it.
			uiCMDragInventories.Clear();
			InventoriesCreate();
			UI_AnimationBlinkCheck();
		}
	}

    private void UI_AnimationBlinkStopAll()
    {
        foreach (string tweenID in uiAnimationBlinkInProccessesID.Values)
        {
            HOTween.Kill(tweenID);
        }
        uiAnimationBlinkInProccessesID.Clear();
    }
    public GameObject blinkTargetObject;

	public void InventoriesCreate()
	{
		InventoryData[] inventories = InventoryHandler.get.data.GetInventoriesByIDs(buildingType.data.RequireID.ToArray());
	    
		for(int i = 0; i < inventories.Length; i++)
		{
			Item_Create(inventories[i], inventories.Length, i);
		}
	}

	public void Item_Create(InventoryData inventoryData, int inventoriesCount, int inventoryIteration)
	{
		// Instantiated under the inventories parent at zero position with unit scale, and named
		// after the inventory ID.
		GameObject go = GOM.InstantiateObjectLocal(uiCMDragItemPrefab, uiCMInventoriesParent, Vector3.zero, Vector3.one, "ITEM_[" + inventoryData.ID + "]");
		go.transform.localPosition         = GetInventoryLocalPosition(inventoryIteration, inventoriesCount);
		UI2DSprite goSprite                = GOM.FindInChild<UI2DSprite>(go, "item_sprite");
		goSprite.sprite2D                  = ObjectPoolHandler.get.GetSprite(inventoryData.InventoryType[0].objectName);
		goSprite.material                  = GOM.MaterialBySpriteName(goSprite.sprite2D, false, false);
		SpriteSize.SetMiddle(goSprite, 140);
		UILabel goCountLabel               = GOM.FindInChild<UILabel>(go, "item_count");
		goCountLabel.text                  = inventoryData.Count.ToString();

		UICMDADSpecial buildingInventoryDragDrop = go.AddComponent<UICMDADSpecial>();
		buildingInventoryDragDrop.inventoryData  = inventoryData;
		// UI_DoInit is called after inventoryData is set and before the remaining fields are
		// assigned.
		buildingInventoryDragDrop.UI_DoInit();
		buildingInventoryDragDrop.buildingType   = buildingType;
		buildingInventoryDragDrop.uiItemCountLabel    = goCountLabel;
		buildingInventoryDragDrop.uiItemCountObject   = goCountLabel.gameObject;
		buildingInventoryDragDrop.uiStoreItemArrowObject = go.transform.FindChild("item_arrow").gameObject;
		// Locked when the required level exceeds the player's level; for example, RequireLevel 5
		// at Level 4 is locked, and 5 at Level 5 is not.
		buildingInventoryDragDrop.uiCMItemLock = (inventoryData.RequireLevel > LevelHandler.get.Level) ? true : false;

        // Gather-type inventories hide their count label.
        if (inventoryData.Type == TypesData.TYPE_INVENTORY_GATHER)
        {
            buildingInventoryDragDrop.uiItemCountObject.SetActive(false);
        }

        BoxCollider goCollider = go.transform.GetOrAddComponent<BoxCollider>();
        goCollider.size = new Vector3(150, 150, 1);

        // Locked items get a new material built from the SpriteGreyScale shader and the sprite's
        // texture, replacing the material set above.
        if (buildingInventoryDragDrop.uiCMItemLock)
        {
            Texture mainTex = goSprite.sprite2D.texture;
            var shader = Shader.Find("SpriteGreyScale");
            Material targetMaterial = new Material(shader);
            targetMaterial.SetTexture("_MainTex", mainTex);
            goSprite.material = targetMaterial;
        }

        // When inventory IDs repeat, only the first object is recorded, so only that one can
        // blink; the later objects are still created.
        if (!uiCMDragInventories.ContainsKey(inventoryData.ID))
        {
            uiCMDragInventories.Add(inventoryData.ID, go);
        }
    }


    /// <summary>
    /// Chooses among four fixed tables by itemsCount: 2 or less, 3, 4, and otherwise five
    /// positions. The 3, 4 and 5 tables share their first two points. An index beyond its table,
    /// such as the sixth of 6 items, gets Vector3.zero.
    /// </summary>
    private Vector3 GetInventoryLocalPosition(int iteration, int itemsCount)
    {
        Vector3 localPosition = new Vector3();
        iteration += 1;

        if (itemsCount <= 2)
        {
            if ( iteration == 1)
            {
                
                localPosition = new Vector3(-20, -55, 0);
            }

            if ( iteration == 2)
            {
                localPosition = new Vector3(145, 75, 0);
            }
        }
        else if (itemsCount == 3)
        {
            if (iteration == 1)
            {

                localPosition = new Vector3(60, -170, 0);
            }

            if (iteration == 2)
            {
                localPosition = new Vector3(245, -45, 0);
            }

            if (iteration == 3)
            {
                localPosition = new Vector3(20, 90, 0);
            }
        }
        else if (itemsCount == 4)
        {
            if (iteration == 1)
            {

                localPosition = new Vector3(60, -170, 0);
            }

            if (iteration == 2)
            {
                localPosition = new Vector3(245, -45, 0);
            }

            if (iteration == 3)
            {
                localPosition = new Vector3(-80, 2, 0);
            }

            if (iteration == 4)
            {
                localPosition = new Vector3(140, 160, 0);
            }
        }
        else
        {
            if (iteration == 1)
            {

                localPosition = new Vector3(60, -170, 0);
            }

            if (iteration == 2)
            {
                localPosition = new Vector3(245, -45, 0);
            }

            if (iteration == 3)
            {
                localPosition = new Vector3(-100, -45, 0);
            }

            if (iteration == 4)
            {
                localPosition = new Vector3(25, 95, 0);
            }

            if (iteration == 5)
            {
                localPosition = new Vector3(190, 180, 0);
            }
        }

        return localPosition;
    }
}
