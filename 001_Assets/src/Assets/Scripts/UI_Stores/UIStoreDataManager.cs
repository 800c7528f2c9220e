/*
 * Builds and refreshes the store window's tabs and item entries. UIStore_Create fills a material
 * table and creates four tabs, binding each to the tab objects and sprites held by uiStore.
 * UI_Items_Create then instantiates one "store_item" prefab per building of each tab. It fills the
 * prefab's name, gold/ruby price, count and unlock text, hides it, and records its parts in
 * uiStore.UIStoreItemsData keyed by building ID. UI_Tab_Items_Update later hides the current tab's
 * items and refreshes and shows another tab's items through those records. The rest runs HOTween
 * loops that pulse the open button, a target item or an animal entry, tracked by ID strings on
 * uiStore and in this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

//---------------------------------------------------------------------------------------------------------------------
public class UIStoreDataManager : MonoBehaviour
{
  /// <summary>
  /// Supplies the tab objects, tab sprites, item parent and the UIStoreTabsData list and
  /// UIStoreItemsData dictionary. This class only adds to that list and dictionary, so both must
  /// exist before UIStore_Create and UI_Items_Create run.
  /// </summary>
  public UIStore uiStore;

  public List<GameObject>[] storeItemsObjects;
  /// <summary>
  /// Set to the first tab on creation. UI_Tab_Items_Update reads it to decide which items to hide
  /// before showing another tab, and does not change it.
  /// </summary>
  public UIStoreTab currentStoreTab;
  
  public Dictionary<string, string> materials; 

  //------------------------------------------
  public void UIStore_Create()
  {
    // A new dictionary on each call keeps the Add calls below from throwing on duplicate keys when
    // UIStore_Create runs again.
    materials = new Dictionary<string, string>();
    materials.Add("atlas_ui_preview", "Sprites/Atlases/atlas_ui_preview/atlas_ui_preview");
    materials.Add("go_animal_chicken_2_prewiew", string.Empty);
    materials.Add("atlas_others", "Sprites/Atlases/atlas_others/atlas_others_mat");

    // Tabs are appended to uiStore.UIStoreTabsData without clearing it, so a second call adds four
    // more tabs.
    UI_Tab_Types_Create();
  }

  //------------------------------------------
  public void UI_Tab_Types_Create()
  {
    // The position in this array is the tab's index into UIStoreTabsObjects,
    // UIStoreTabsSpriteActive and UIStoreTabsSpriteInactive. For example, the animal tab uses
    // entry 2 of each, so each of those arrays needs at least four entries.
    string[] typleList = 
    {
      TypesData.STORE_TYPE_BUILDING,
      TypesData.STORE_TYPE_TREE,
      TypesData.STORE_TYPE_ANIMAL,
      TypesData.STORE_TYPE_DECOR,
    };

    for (int i = 0; i < typleList.Length; i++)
    {
      uiStore.UIStoreTabsData.Add(UI_Tab_Create(typleList[i], i));
    }

    // The building tab, index 0, starts as the current tab.
    currentStoreTab = uiStore.UIStoreTabsData[0];
  }

  //------------------------------------------
  public UIStoreTab UI_Tab_Create(string uiStoreTabStoreType, int iteration)
  {
    // Every tab gets the same item parent. Tabs differ only in which of the items under it are
    // active.
    UIStoreTab uiStoreTab = new UIStoreTab();
    uiStoreTab.StoreType = uiStoreTabStoreType;
    uiStoreTab.Iteration = iteration;

    uiStoreTab.ItemsParent = uiStore.storeWindowItems;

    uiStoreTab.ItemTabObject = uiStore.UIStoreTabsObjects[iteration];
    // The tab object must carry a UI2DSprite and a child named "store_window_tab_icon".
    uiStoreTab.ButtonPressedSprite = uiStoreTab.ItemTabObject.GetComponent<UI2DSprite>();
    uiStoreTab.ItemTabIconSprite = GOM.FindInChild<UI2DSprite>(uiStoreTab.ItemTabObject, "store_window_tab_icon");

    uiStoreTab.ItemIconActive = uiStore.UIStoreTabsSpriteActive[iteration];
    uiStoreTab.ItemIconInactive = uiStore.UIStoreTabsSpriteInactive[iteration];

    return uiStoreTab;
  }

  //------------------------------------------
  public void UI_Items_Create()
  {
    // The coroutine does all its work before its only yield, so every item exists by the time
    // StartCoroutine returns.
    StartCoroutine(UI_Items_Create_Coroutine());
  }

  //------------------------------------------
  private IEnumerator UI_Items_Create_Coroutine()
  {
    for (int i = 0; i < uiStore.UIStoreTabsData.Count; i++)
    {
      // For each tab, fetch its buildings sorted by ascending level. The index j in that order
      // becomes the item's vertical slot.
      BuildingData[] buildingsData = 
        BuildingHandler.get.data.GetBuildingsByUITypeAndSortByLevelAscending(uiStore.UIStoreTabsData[i].StoreType);

      for (int j = 0; j < buildingsData.Length; j++)
      {
        UI_Item_Instance(uiStore.UIStoreTabsData[i], buildingsData[j], j);
      }
    }

    yield return null;
  }

  //------------------------------------------
  public void UI_Tab_Items_Update(UIStoreTab uiStoreTab)
  {
    // Every ID returned must already be a key in UIStoreItemsData, or the indexer throws
    // KeyNotFoundException. In practice this means UI_Items_Create must have run.
    BuildingData[] curBuildingsData = 
      BuildingHandler.get.data.GetBuildingsByUITypeAndSortByLevelAscending(currentStoreTab.StoreType);

    for (int j = 0; j < curBuildingsData.Length; j++)
    {
      uiStore.UIStoreItemsData[curBuildingsData[j].ID].InventoryObject.SetActive(false);
    }

    BuildingData[] buildingsData = 
      BuildingHandler.get.data.GetBuildingsByUITypeAndSortByLevelAscending(uiStoreTab.StoreType);

    for (int j = 0; j < buildingsData.Length; j++)
    {
      // Labels are refreshed before SetActive(true), so the item never appears with stale values.
      UI_Item_Update(uiStoreTab, buildingsData[j], j);
      uiStore.UIStoreItemsData[buildingsData[j].ID].InventoryObject.SetActive(true);
    }
  }

  //------------------------------------------
  private IEnumerator UI_Tab_Items_Update_Coroutine(UIStoreTab uiStoreTab)
  {
    // Same steps as UI_Tab_Items_Update, done inside a coroutine before its single yield.
    BuildingData[] curBuildingsData = 
      BuildingHandler.get.data.GetBuildingsByUITypeAndSortByLevelAscending(currentStoreTab.StoreType);

    for (int j = 0; j < curBuildingsData.Length; j++)
    {
      uiStore.UIStoreItemsData[curBuildingsData[j].ID].InventoryObject.SetActive(false);
    }

    BuildingData[] buildingsData = 
      BuildingHandler.get.data.GetBuildingsByUITypeAndSortByLevelAscending(uiStoreTab.StoreType);

    for (int j = 0; j < buildingsData.Length; j++)
    {
      UI_Item_Update(uiStoreTab, buildingsData[j], j);
      uiStore.UIStoreItemsData[buildingsData[j].ID].InventoryObject.SetActive(true);
    }
    yield return null;
  }

  //------------------------------------------
  public void UI_Item_Instance(UIStoreTab uiStoreTab, BuildingData buildingData, int iteration)
  {
    UIStoreType uiStoreType = null;
    UIStoreItem uiStoreItem = null;

    GameObject gameObjectInventoryItem = null;
    GameObject gameObjectCountObject = null;
    GameObject storeItemSpriteArrow = null;
    
    UI2DSprite spriteInventoryItem = null;
    UI2DSprite spriteGoldCoast = null;
    UI2DSprite spriteRubyCoast = null;

    UILabel rubyCoastLabel = null;
    UILabel countLabel = null;
    UILabel goldCoastLabel = null;
    UILabel storeItemNameLabel = null;
    UILabel requireLevelLabel = null;

    // Vertical slot layout: y = 725 + addY × (iteration + 1). For example, iteration 0 gives 345,
    // 1 gives −35 and 2 gives −415, so each item sits 380 below the previous one.
    Vector3 translate = new Vector3(0, 725, 0);

    const float addY = -380;

    uiStoreType = new UIStoreType();
    uiStoreType.Data = buildingData;
    
    gameObjectInventoryItem = Instantiate<GameObject>(ObjectPoolHandler.get.GetPrefab("store_item"));
    // The item is parented under the tab's shared item parent and takes on its local scale.
    gameObjectInventoryItem.transform.parent = uiStoreTab.ItemsParent.transform;
    gameObjectInventoryItem.transform.localScale = uiStoreTab.ItemsParent.transform.localScale;
    gameObjectInventoryItem.transform.localPosition = new Vector3(0, translate.y + addY * (iteration + 1), 0);

    // The prefab must contain each child name looked up here. If one is missing, FindChild returns
    // null and the GetComponent call throws NullReferenceException.
    spriteInventoryItem = gameObjectInventoryItem.transform.FindChild("store_item_sprite_main").GetComponent<UI2DSprite>();
    spriteInventoryItem.sprite2D = ObjectPoolHandler.get.GetSprite(buildingData.UiType.sprite_name);
    spriteInventoryItem.material = GOM.MaterialBySpriteName(spriteInventoryItem.sprite2D, false, false);
    SpriteSize.SetMiddle(spriteInventoryItem, 250);

    // The press handler sits on the main sprite rather than the prefab root, so the 0.8/1.0 press
    // scale tweens resize only the sprite. item_object must be set before UI_DoInit, because
    // UI_DoInit searches it for the star boxes.
    uiStoreItem = spriteInventoryItem.transform.GetOrAddComponent<UIStoreItem>();
    uiStoreItem.building_data = buildingData;
    uiStoreItem.size_target = new Vector3(0.8f, 0.8f, 0);
    uiStoreItem.size_source = Vector3.one;
    uiStoreItem.item_object = gameObjectInventoryItem;
    uiStoreItem.tabName = uiStoreTab.StoreType;
    uiStoreItem.UI_DoInit();

    //Item Name
    storeItemNameLabel = gameObjectInventoryItem.transform.FindChild("store_item_label_name").GetComponent<UILabel>();
    storeItemNameLabel.text = buildingData.Name;

    goldCoastLabel = gameObjectInventoryItem.transform.FindChild("store_item_label_gold").GetComponent<UILabel>();
    spriteGoldCoast = gameObjectInventoryItem.transform.FindChild("store_item_sprite_gold").GetComponent<UI2DSprite>();
    rubyCoastLabel = gameObjectInventoryItem.transform.FindChild("store_item_label_ruby").GetComponent<UILabel>();
    spriteRubyCoast = gameObjectInventoryItem.transform.FindChild("store_item_sprite_ruby").GetComponent<UI2DSprite>();

    // A price label is shown only for resource entries with a nonzero Value. The text is the
    // absolute current price, so a price of −150 shows as "150". Labels are not hidden here, so
    // they keep the prefab's state until a branch below hides them.
    for (int z = 0; z < buildingData.Resource.Count; z++)
    {
      if (buildingData.Resource[z].Value != 0)
      {
        if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_GOLD)
        {
          goldCoastLabel.gameObject.SetActive(true);
          spriteGoldCoast.gameObject.SetActive(true);
          goldCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentGoldPrice(buildingData)).ToString();
        }

        if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_RUBY)
        {
          rubyCoastLabel.gameObject.SetActive(true);
          spriteRubyCoast.gameObject.SetActive(true);
          rubyCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentRubyPrice(buildingData)).ToString();
        }
      }
    }

    gameObjectCountObject = gameObjectInventoryItem.transform.FindChild("store_item_count").gameObject;
    countLabel = gameObjectCountObject.GetComponent<UILabel>();

    requireLevelLabel = gameObjectInventoryItem.transform.FindChild("store_item_label_require_level").GetComponent<UILabel>();

    storeItemSpriteArrow = (spriteInventoryItem.transform.FindChild("store_item_sprite_arrow").gameObject);
    uiStoreItem.uiStoreItemArrowObject = storeItemSpriteArrow;

    // When this check holds, the item is shown in white and unlocked. When it fails, the else
    // branch greys it out and shows the required level.
    if (BuildingHandler.get.data.BuildingIsRequireLevel(buildingData))
    {
      gameObjectCountObject.SetActive(true);

      spriteInventoryItem.color = Color.white;
      spriteInventoryItem.material = GOM.MaterialBySpriteName(spriteInventoryItem.sprite2D, false, false);
      uiStoreItem.uiStoreItemLock = false;

      int count = BuildingHandler.get.data.GetBuildingAvailableCount(buildingData);

      // Decor items with a stored count show "Stored: N" instead of prices, for example "Stored:
      // 3" when count2 is 3. Otherwise the count is hidden and the prices are shown again.
      if (buildingData.Type == TypesData.TYPE_DECOR_TILED || buildingData.Type == TypesData.TYPE_DECOR)
      {
        int count2 = BuildingHandler.get.data.DeletedDecorBuildingCountByID(buildingData.ID);
        if (count2 > 0)
        {
          gameObjectCountObject.SetActive(true);
          goldCoastLabel.gameObject.SetActive(false);
          spriteGoldCoast.gameObject.SetActive(false);
          rubyCoastLabel.gameObject.SetActive(false);
          spriteRubyCoast.gameObject.SetActive(false);
          countLabel.text = "Stored: " + count2;
        }

        else
        {
          gameObjectCountObject.SetActive(false);

          for (int z = 0; z < buildingData.Resource.Count; z++)
          {
            if (buildingData.Resource[z].Value != 0)
            {
              if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_GOLD)
              {
                goldCoastLabel.gameObject.SetActive(true);
                spriteGoldCoast.gameObject.SetActive(true);
                goldCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentGoldPrice(buildingData)).ToString();
              }

              if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_RUBY)
              {
                rubyCoastLabel.gameObject.SetActive(true);
                spriteRubyCoast.gameObject.SetActive(true);
                rubyCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentRubyPrice(buildingData)).ToString();
              }
            }
          }
        }

        string requireLevelText = string.Empty;
        requireLevelLabel.text = requireLevelText;
      }

      else if (buildingData.Type == TypesData.TYPE_PRODUCTION_TREE)
      {
        // Production trees show only how many were bought, with no limit.
        countLabel.text = buildingData.CountWasBought.ToString();
        string requireLevelText = string.Empty;
        requireLevelLabel.text = requireLevelText;
      }

      else
      {
        // Shows bought/available, for example "2/3". At or over the limit, for example "3/3", the
        // count turns grey and the item locks. If GetBuildingNextLevelUnlockCount is above 0, that
        // level is formatted into the "unlockatlevel" text.
        countLabel.text = buildingData.CountWasBought.ToString() + "/" + count.ToString();
        string requireLevelText = string.Empty;
        if (buildingData.CountWasBought >= count)
        {
          countLabel.color = Color.gray;
          uiStoreItem.uiStoreItemLock = true;

          int levelLock = BuildingHandler.get.data.GetBuildingNextLevelUnlockCount(buildingData);

          if (levelLock > 0)
          {
            requireLevelText = string.Format(LanguageHandler.get.data.GetText("unlockatlevel"), levelLock.ToString());
          }
          else
          {
            requireLevelText = string.Empty;
          }
        }

        // A Count of −1 hides the count and unlocks the item, even when the limit check above
        // locked it. The level text set above is still applied.
        if (buildingData.Count == -1)
        {
          gameObjectCountObject.SetActive(false);
          uiStoreItem.uiStoreItemLock = false;
        }
        requireLevelLabel.text = requireLevelText;
      }
    }
    else
    {
      gameObjectCountObject.SetActive(false);
      // Half-grey tint and lock for items whose level check failed. The arrow and both prices are
      // hidden so only the unlock level shows.
      spriteInventoryItem.color = new Color(0.5f, 0.5f, 0.5f);
      spriteInventoryItem.sprite2D = ObjectPoolHandler.get.GetSprite(buildingData.UiType.sprite_name);
      uiStoreItem.uiStoreItemLock = true;

      string requireLevelText = 
        string.Format(LanguageHandler.get.data.GetText("unlockatlevel"), buildingData.RequireLevel.ToString());
      requireLevelLabel.text = requireLevelText;
      storeItemSpriteArrow.SetActive(false);
      rubyCoastLabel.gameObject.SetActive(false);
      spriteRubyCoast.gameObject.SetActive(false);
      goldCoastLabel.gameObject.SetActive(false);
      spriteGoldCoast.gameObject.SetActive(false);
    }

    // Keeping every part in the record lets UI_Item_Update refresh the entry without searching the
    // prefab again.
    uiStoreType.InventoryObject = gameObjectInventoryItem;
    uiStoreType.inventoryItemSprite = spriteInventoryItem;
    uiStoreType.uiStoreType = uiStoreItem;
    uiStoreType.goldCoastLabel = goldCoastLabel;
    uiStoreType.goldCoastSprite = spriteGoldCoast;
    uiStoreType.rubyCoastLabel = rubyCoastLabel;
    uiStoreType.rubyCoastSprite = spriteRubyCoast;
    uiStoreType.uiStoreItemNameLabel = storeItemNameLabel;
    uiStoreType.countObject = gameObjectCountObject;
    uiStoreType.countLabel = countLabel;
    uiStoreType.requireLevelLabel = requireLevelLabel;
    uiStoreType.storeItemSpriteArrow = storeItemSpriteArrow;

    // Items start hidden. UI_Tab_Items_Update shows them when their tab is selected.
    uiStoreType.InventoryObject.SetActive(false);

    // Add throws ArgumentException if the building ID is already present. A building listed under
    // two store types, or a second UI_Items_Create run on the same dictionary, would fail here.
    uiStore.UIStoreItemsData.Add(buildingData.ID, uiStoreType);
  }

  //------------------------------------------
  public void UI_Item_Update(UIStoreTab uiStoreTab, BuildingData buildingData, int iteration)
  {
    // Works from the parts stored by UI_Item_Instance. Unlike that method, it leaves the sprite
    // and material as they are, and it resets the count colour to white when the item is under its
    // limit.
    UIStoreType uiStoreType = uiStore.UIStoreItemsData[buildingData.ID];

    UI2DSprite spriteInventoryItem = uiStoreType.inventoryItemSprite;
    UIStoreItem uiStoreItem = uiStoreType.uiStoreType;
    UILabel goldCoastLabel = uiStoreType.goldCoastLabel;
    UI2DSprite spriteGoldCoast = uiStoreType.goldCoastSprite;
    UILabel rubyCoastLabel = uiStoreType.rubyCoastLabel;
    UI2DSprite spriteRubyCoast = uiStoreType.rubyCoastSprite;
    GameObject gameObjectCountObject = uiStoreType.countObject;
    UILabel countLabel = uiStoreType.countLabel;
    UILabel requireLevelLabel = uiStoreType.requireLevelLabel;
    GameObject storeItemSpriteArrow = uiStoreType.storeItemSpriteArrow;
    // Rebinds the press handler to the passed data object, so later info panels and instantiation
    // use the latest instance.
    uiStoreItem.building_data = buildingData;

    for (int z = 0; z < buildingData.Resource.Count; z++)
    {
      if (buildingData.Resource[z].Value != 0)
      {
        if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_GOLD)
        {
          goldCoastLabel.gameObject.SetActive(true);
          spriteGoldCoast.gameObject.SetActive(true);
          goldCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentGoldPrice(buildingData)).ToString();
        }

        if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_RUBY)
        {
          rubyCoastLabel.gameObject.SetActive(true);
          spriteRubyCoast.gameObject.SetActive(true);
          rubyCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentRubyPrice(buildingData)).ToString();
        }
      }
    }

    if (BuildingHandler.get.data.BuildingIsRequireLevel(buildingData))
    {
      gameObjectCountObject.SetActive(true);

      spriteInventoryItem.color = Color.white;
      uiStoreItem.uiStoreItemLock = false;

      int count = BuildingHandler.get.data.GetBuildingAvailableCount(buildingData);

      if (buildingData.Type == TypesData.TYPE_DECOR_TILED || buildingData.Type == TypesData.TYPE_DECOR)
      {
        int count2 = BuildingHandler.get.data.DeletedDecorBuildingCountByID(buildingData.ID);
        if (count2 > 0)
        {
          gameObjectCountObject.SetActive(true);
          goldCoastLabel.gameObject.SetActive(false);
          spriteGoldCoast.gameObject.SetActive(false);
          rubyCoastLabel.gameObject.SetActive(false);
          spriteRubyCoast.gameObject.SetActive(false);
          countLabel.text = "Stored: " + count2;
        }

        else
        {
          gameObjectCountObject.SetActive(false);

          for (int z = 0; z < buildingData.Resource.Count; z++)
          {
            if (buildingData.Resource[z].Value != 0)
            {
              if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_GOLD)
              {
                goldCoastLabel.gameObject.SetActive(true);
                spriteGoldCoast.gameObject.SetActive(true);
                goldCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentGoldPrice(buildingData)).ToString();
              }

              if (buildingData.Resource[z].Type == TypesData.TYPE_RESOURCE_RUBY)
              {
                rubyCoastLabel.gameObject.SetActive(true);
                spriteRubyCoast.gameObject.SetActive(true);
                rubyCoastLabel.text = Mathf.Abs(BuildingHandler.get.data.GetBuildingCurrentRubyPrice(buildingData)).ToString();
              }
            }
          }
        }

        string requireLevelText = string.Empty;
        requireLevelLabel.text = requireLevelText;
      }

      else if (buildingData.Type == TypesData.TYPE_PRODUCTION_TREE)
      {
        countLabel.text = buildingData.CountWasBought.ToString();
        string requireLevelText = string.Empty;
        requireLevelLabel.text = requireLevelText;
      }

      else
      {
        countLabel.text = buildingData.CountWasBought.ToString() + "/" + count.ToString();
        string requireLevelText = string.Empty;
        if (buildingData.CountWasBought >= count)
        {
          countLabel.color = Color.gray;
          uiStoreItem.uiStoreItemLock = true;

          int levelLock = BuildingHandler.get.data.GetBuildingNextLevelUnlockCount(buildingData);

          if (levelLock > 0)
          {
            requireLevelText = string.Format(LanguageHandler.get.data.GetText("unlockatlevel"), levelLock.ToString());
          }

          else
          {
            requireLevelText = string.Empty;
          }
        }
        else
        {
          // Restores the colour in case an earlier refresh turned it grey at the limit.
          countLabel.color = Color.white;
        }

        if (buildingData.Count == -1)
        {
          gameObjectCountObject.SetActive(false);
          uiStoreItem.uiStoreItemLock = false;
        }

        requireLevelLabel.text = requireLevelText;
      }
    }
    else
    {
      gameObjectCountObject.SetActive(false);
      spriteInventoryItem.color = new Color(0.5f, 0.5f, 0.5f);
      uiStoreItem.uiStoreItemLock = true;

      string requireLevelText = 
        string.Format(LanguageHandler.get.data.GetText("unlockatlevel"), buildingData.RequireLevel.ToString());
      requireLevelLabel.text = requireLevelText;
      storeItemSpriteArrow.SetActive(false);
      rubyCoastLabel.gameObject.SetActive(false);
      spriteRubyCoast.gameObject.SetActive(false);
      goldCoastLabel.gameObject.SetActive(false);
      spriteGoldCoast.gameObject.SetActive(false);
    }

    // Runs after the branches above and overrides them. CanInstantiate returns false only for
    // animals that have at least one required building ID and whose first required building is not
    // on the map, so index 0 exists here. The item is then greyed, locked and labelled with the
    // "requirebuilding" text naming that building.
    if (!uiStoreItem.CanInstantiate())
    {
      gameObjectCountObject.SetActive(false);
      spriteInventoryItem.color = new Color(0.5f, 0.5f, 0.5f);

      BuildingData buildingDataRequreBuiding = 
        BuildingHandler.get.data.GetBuildingDataByID(buildingData.RequireBuildingID[0]);

      uiStoreItem.uiStoreItemLock = true;

      string requireLevelText = 
        string.Format(LanguageHandler.get.data.GetText("requirebuilding"), buildingDataRequreBuiding.Name);
      requireLevelLabel.text = requireLevelText;
      storeItemSpriteArrow.SetActive(false);
      rubyCoastLabel.gameObject.SetActive(false);
      spriteRubyCoast.gameObject.SetActive(false);
    }
  }

  //------------------------------------------
  public void UI_AnimationBlinkAdd(string targetID)
  {
    // Only one blink target is kept, so a call while a target is set is ignored. The open-button
    // pulse starts only when no open-button tween ID is stored.
    if (string.IsNullOrEmpty(uiStore.uiAnimationBlinkTargetsID))
    {
      uiStore.uiAnimationBlinkTargetsID = targetID;

      if (string.IsNullOrEmpty(uiStore.uiANimationBlinkOpenButton))
      {
        // Random GUID strings serve as HOTween IDs so these tweens can be found and killed later.
        uiStore.uiANimationBlinkOpenButton = Guid.NewGuid().ToString();
        GameObject openButton = GOM.FindChild(uiStore.ui_store_button_open, "button");
        openButtonSprite = GOM.FindInChild<UI2DSprite>(openButton, "store_window_button_open_sprite");
        setColorBlinkID = Guid.NewGuid().ToString();

        var pathList = new Vector3[] 
        {
          new Vector3(1f, 1f, 1f),
          new Vector3(1.15f, 1.15f, 1.15f),
        };

        // The open button scales between 1 and 1.15 along a curved path, 0.5 s per leg, looping
        // forever (−1). Its sprite colour separately loops toward grey every 0.4 s under
        // setColorBlinkID.
        var tweenParms = new TweenParms().Prop
          ("localScale", new PlugVector3Path(pathList, PathType.Curved))
          .Id(uiStore.uiANimationBlinkOpenButton)
          .Loops(-1, LoopType.YoyoInverse);
        HOTween.To(uiStore.UIStoreOpenButtonObject.transform, 0.5f, tweenParms);
        
        HOTween.To(openButtonSprite, 0.4f, new TweenParms().Prop("color", Color.gray).Ease(EaseType.Linear).Id(setColorBlinkID).Loops(-1, LoopType.Yoyo));
      }
    }
  }

  //------------------------------------------
  public void UI_AnimationBlinkRemove(string targetID)
  {
    // targetID is not compared, so any call clears whatever target is set. Only the scale tweens
    // are killed here. The colour tween under setColorBlinkID is killed by UI_AnimationBlinkStop.
    if (!string.IsNullOrEmpty(uiStore.uiAnimationBlinkTargetsID))
    {
      uiStore.uiAnimationBlinkTargetsID = string.Empty;

      if (!string.IsNullOrEmpty(uiStore.uiANimationBlinkOpenButton))
      {
        foreach (Tweener tween in HOTween.GetTweensById(uiStore.uiANimationBlinkOpenButton, false))
        {
          tween.Kill();
        }

        uiStore.uiANimationBlinkOpenButton = string.Empty;
      }
    }
  }

  //------------------------------------------
  public void UI_AnimationBlinkCheck()
  {
    // Starts the item blink only if the target ID names an item that UI_Item_Instance has created.
    if (uiStore.UIStoreItemsData.ContainsKey(uiStore.uiAnimationBlinkTargetsID))
    {
      UI_AnimationBlinkStart(
        uiStore.uiAnimationBlinkTargetsID, 
        uiStore.UIStoreItemsData[uiStore.uiAnimationBlinkTargetsID]);
    }
  }

  //------------------------------------------
  public void UI_AnimationBlinkStart(string itemID, UIStoreType uiStoreType)
  {
    if (!string.IsNullOrEmpty(uiStore.uiAnimationBlinkTargetsID) && 
      uiStore.uiAnimationBlinkTargetsID == itemID)
    {
      GameObject obj = uiStoreType.inventoryItemSprite.gameObject;
      // The scale is reset to 1 on every call. The tween below starts only when no blink is in
      // progress, so repeated checks do not stack tweens.
      obj.transform.localScale = new Vector3(1, 1, 1);
      string id = itemID;
      string htID = Guid.NewGuid().ToString();

      if (string.IsNullOrEmpty(uiStore.uiAnimationBlinkInProccessesID))
      {
        uiStore.uiAnimationBlinkInProccessesID = id;
        uiStore.uiAnimationBlinkInProccessesHTID = htID;

        var pathList = new Vector3[] 
        {
          new Vector3(1.15f, 1.15f, 1.15f),
        };

        // A single path point of 1.15 with Yoyo loops forever moves the item sprite between its
        // start scale of 1 and 1.15 every 0.5 s.
        var tweenParms = new TweenParms().Prop
          ("localScale", new PlugVector3Path(pathList, PathType.Curved))
          .Id(htID)
          .Loops(-1, LoopType.Yoyo);
        HOTween.To(obj.transform, 0.5f, tweenParms);
      }
    }
  }

  //------------------------------------------
  public void UI_AnimationBlinkStop()
  {
    // Does nothing unless an item blink is in progress. Otherwise it kills that blink and the
    // open-button colour loop, restores the button to white and clears both in-process IDs, so a
    // later UI_AnimationBlinkStart can run again.
    if (!string.IsNullOrEmpty(uiStore.uiAnimationBlinkInProccessesHTID))
    {
      foreach (Tweener tween in HOTween.GetTweensById(uiStore.uiAnimationBlinkInProccessesHTID, false))
      {
        tween.Kill();
      }

      GOM.HTIDKill(setColorBlinkID);
      openButtonSprite.color = Color.white;

      uiStore.uiAnimationBlinkInProccessesID = string.Empty;
      uiStore.uiAnimationBlinkInProccessesHTID = string.Empty;
    }
  }

  //------------------------------------------
  public void BlickAnimalByPaddockId(string ID)
  {
    // Picks the first item whose first required building ID equals the given ID. It returns
    // without change when nothing matches.
    var uiStoreType = 
      uiStore.UIStoreItemsData.Values.Where(q => q.Data.RequireBuildingID.Count != 0 && q.Data.RequireBuildingID[0] == ID).FirstOrDefault();

    if (uiStoreType == null)
    {
      return;
    }

    // One ID is created lazily and reused for every animal blink.
    if (blinAnimalAnimationId == string.Empty)
    {
      blinAnimalAnimationId = Guid.NewGuid().ToString();
    }

    // Kills the previous blink and restores the previous sprite's colour before animalSprite is
    // reassigned. Doing this after the reassignment would leave the old sprite stuck grey.
    HOTween.Kill(blinAnimalAnimationId);
    OnAnimalBlinkComplete(null);

    animalSprite = uiStoreType.inventoryItemSprite;
    if (animalSprite == null)
    {
      return;
    }

    // Twelve Yoyo loops of 0.4 s each, about 4.8 s in total. The OnComplete callback then forces
    // the sprite back to white.
    HOTween.To
      (animalSprite, 0.4f, new TweenParms().Prop("color", Color.gray).Ease(EaseType.Linear).Id(blinAnimalAnimationId).Loops(12, LoopType.Yoyo).OnComplete(OnAnimalBlinkComplete));
  }

  //------------------------------------------
  public void OnAnimalBlinkComplete(TweenEvent data)
  {
    // Also called directly with null data, and before any sprite has been chosen, hence the null
    // check.
    if (animalSprite != null)
    {
      animalSprite.color = Color.white;
    }
  }

  //------------------------------------------
  public void UI_DoUpdate()
  {
    uiStore.uiStoreHeaderLabel.text = LanguageHandler.get.data.GetText("uistoreheaderlabel");
  }
  #region animal blink by ID stuff
  /// <summary>
  /// Starting as String.Empty makes the first BlickAnimalByPaddockId call create the ID.
  /// </summary>
  public string blinAnimalAnimationId = String.Empty;
  /// <summary>
  /// Assigned in UI_AnimationBlinkAdd and killed via GOM.HTIDKill in UI_AnimationBlinkStop.
  /// </summary>
  public string setColorBlinkID;
  private UI2DSprite openButtonSprite;
  private UI2DSprite animalSprite;
  #endregion
}
