/*
 * Shows a level window that lists the buildings, inventory items and gifts tied to one level,
 * either as a preview of the next level or as a level-up reward screen. The caller sets the level
 * field, directly or through UI_CheckLevel, and then UI_DoVisible runs. UI_DoVisible initializes
 * the window once, adds a dark click-blocking background, scales the panel in and fills
 * itemsParent with one prefab per shown entry. Filling the list for the player's current level
 * also grants gold and ruby gifts and collects building IDs for store highlighting. UI_DoHide
 * undoes this, destroys the spawned items, hands off to any pending tutorial UI and may show the
 * rating prompt.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UINewLevel : MonoBehaviour, IUIProvider
{
	public int level;
	public GameObject panel;

	public bool uiResizableByScreenSize;

    public UILabel levelNumber;
    public UILabel congratz;

    public GameObject itemsParent;
    public GameObject window;
    public GameObject levelUpGameObject;
    public UILabel levelUpFarmName;
    public GameObject levelUpExp;
    public UILabel levelUpExpLabel;
    /// <summary>
    /// LoadOpenedItemByLevelItems reads indices 0 and 1 directly, so this array needs at least two
    /// elements.
    /// </summary>
    public GameObject[] levelUpFlowers;

    /// <summary>
    /// On a smartphone the first fill replaces this with the smartphone prefab name, and it keeps
    /// that value for every later fill.
    /// </summary>
    public string itemPrefabName = "ui_new_level_item";
    /// <summary>
    /// Holds IDs, not sprite names, of the buildings and gift buildings unlocked by the shown
    /// level. They are passed to UIStore.HighlightItems only in the reward case.
    /// </summary>
    private List<string> newItemsSprites;

    /// <summary>
    /// Set to true by a reward view and to false by a preview. UI_DoHide reads it to decide on the
    /// rating prompt.
    /// </summary>
    private bool newLevel;

    public static UINewLevel get
	{
		get
		{
			return Singleton<UINewLevel>.Instance;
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
			return this.uiResizableByScreenSize;
		}
		set
		{
			this.uiResizableByScreenSize = value;
		}
	}

	public string name
	{
		get
		{
			return base.transform.name;
		}
		set
		{
			base.transform.name = value;
		}
	}

	/// <summary>
	/// The inited flag makes repeat calls do nothing, so the window is registered with UIHanlder
	/// only once.
	/// </summary>
	public void UI_DoInit()
	{
		if (this.inited)
        {
            return;
		}
        this.newItemsSprites = new List<string>();
		UIHanlder.get.UI_Add(this);
		this.inited = true;
	}

	public void UI_DoVisible()
	{
		if (this.visible)
		{
			return;
		}
		// Init runs first so the window is registered with UIHanlder before UI_DoVisibled reports
		// it as shown.
		this.UI_DoInit();
		this.UI_DarkBackground(true);
		this.VisibleAnimation();
        // Reads the level field, so callers must set it before calling UI_DoVisible.
        this.LoadOpenedItemByLevelItems(this.level);
        this.visible = true;
		UIHanlder.get.UI_DoVisibled(this);
	}

	public void UI_DoHide()
	{
		if (!this.visible)
		{
			return;
		}
		TutorialHandler.get.Check_Tutorial();

		this.UI_DarkBackground(false);
		this.HideAnimation();

        //remove items
        foreach (Transform _item in itemsParent.transform)
        {
            UnityEngine.Object.Destroy(_item.gameObject);
        }

        this.visible = false;
		UIHanlder.get.UI_Hided(this);

        //for next tutorial window
        if (TutorialHandler.get.currentTutorialData != null)
        {
            if (TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE)
            {
                UITutorialFade.get.UI_DoVisible_By_Addit_Value(TutorialHandler.get.currentTutorialData.UIMessage, TutorialHandler.get.currentTutorialData.UITarget);
            }
            else if (TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
            {
                UITutorialWindow.get.UI_DoVisible_By_Addit_Value(TutorialHandler.get.currentTutorialData.UIMessage, TutorialHandler.get.currentTutorialData.UITarget, TutorialHandler.get.currentTutorialData.UITargetValue);
            }
        }

        // The rating prompt appears only after a reward view and only when the player level is
        // above 7, that is 8 or higher.
        if (LevelHandler.get.Level > 7 && this.newLevel)
        {
            BGPlayServices.Instance.RateUsPopUp();
        }
	}

	public void UI_DoUpdate()
	{
    }

    public void UI_DoResizeByScreenSize()
	{
    }

    private void VisibleAnimation()
	{
        // The sound plays only when the current level is shown, so the next-level preview stays
        // silent here.
        if (level == LevelHandler.get.Level)
        {
            AudioHandler.get.AudioPlay("level_up", gameObject);
        }

        UIHanlder.get.UI_Close_BesidesThis(this);
		this.panel.SetActive(true);
		// The random id ties this tween to the cleanup callback, which receives the same id when
		// the tween completes.
		string tweenId = GOM.RandomString();
		// Scale follows a curved path from 1.15 down to 1 over 0.45 seconds, so the panel
		// overshoots and then settles. HideAnimation leaves the scale at zero, and this tween is
		// what restores it.
		HOTween.To(this.panel.transform, 0.45f, new TweenParms().Prop("localScale", new global::Holoville.HOTween.Plugins.PlugVector3Path(new Vector3[]
		{
			new Vector3(1.15f, 1.15f, 1.15f),
			new Vector3(1f, 1f, 1f)
		}, PathType.Curved)).Id(tweenId).Ease(EaseType.EaseInOutCubic).OnComplete(new TweenDelegate.TweenCallbackWParms(GOM.DestroyAnimatedById), new object[]
		{
			tweenId
		}));
	}

	private void HideAnimation()
	{
		this.panel.transform.localScale = Vector3.zero;
		this.panel.gameObject.SetActive(false);
	}

	private void UI_DarkBackground(bool doVisible)
	{
		// The background is created under the panel's parent, as a sibling of the panel, so the
		// panel's scale animation does not affect it.
		Transform transform = this.panel.transform.parent;
		if (doVisible)
		{
			GameObject gameObject = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
			gameObject.layer = transform.gameObject.layer;
			UIPanel uIPanel = gameObject.AddComponent<UIPanel>();
			// One depth below the panel draws the background just behind the window.
			uIPanel.depth = this.panel.GetComponent<UIPanel>().depth - 1;
			GameObject gameObject2 = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
			UI2DSprite uI2DSprite = gameObject2.AddComponent<UI2DSprite>();
			uI2DSprite.gameObject.layer = uIPanel.gameObject.layer;
			uI2DSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
			uI2DSprite.color = UIHanlder.get.uiDarkBackgroundColor;
			UIStretch uIStretch = gameObject2.AddComponent<UIStretch>();
			uIStretch.style = UIStretch.Style.Both;
			// The collider is sized to the screen so that taps land on the background and do not
			// reach UI behind it.
			BoxCollider boxCollider = gameObject2.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3f);
		}
		else
		{
			// The lookup uses the same name given when the background was created, so hiding
			// removes the background that showing added.
			GameObject gameObject3 = transform.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
			if (gameObject3 != null)
			{
				UnityEngine.Object.Destroy(gameObject3);
			}
		}
	}

    private void LoadOpenedItemByLevelItems(int level)
    {
        // The list is rebuilt on every fill so that IDs from a previously shown level do not carry
        // over.
        this.newItemsSprites = new List<string>();

        // This shows the player's current level, not the level parameter.
        this.levelNumber.text = LevelHandler.get.Level.ToString();

        BuildingData[] _buildings = BuildingHandler.get.data.GetBuildingsByCurrentLevel(level);
        InventoryData[] _inventory = InventoryHandler.get.data.GetInventoriesByCurrentLevel(level);
        InventoryData[] _gifts = InventoryHandler.get.data.GetLevelsGiftsThisLevel(level);

        int _row = 0;
        int _index = 0;
        int _buildingLength = _buildings.Length;
        int _inventoryLength = _inventory.Length;
        int _giftLength = _gifts.Length;

        // All entries share one index range: buildings first, then inventory, then gifts. With 2
        // buildings, 3 inventory items and 1 gift, i 0–1 are buildings, i 2–4 are inventory[0..2]
        // and i 5 is gifts[0].
        int _objLength = _buildingLength + _inventoryLength + _giftLength;

        bool _isSmartphone = SmartphoneDetector.get.IsSmartphone;

        int _iconSize = 200;

        if (_isSmartphone)
        {
            _iconSize = 250;
            this.itemPrefabName = "ui_new_level_item_smartphone";
        }

        for (int i = 0; i < _objLength; i++)
        {
            Vector3 _itemPos;
            if (_isSmartphone)
            {
                // Smartphone grid has three columns at x -435, -35 and 365, with rows 350 apart
                // starting at y 120.
                _itemPos = new Vector3(-(435) + (400) * _row, (120 + ((-350) * _index)), 0);
            }
            else
            {
                // Desktop grid has four columns at x -481, -181, 119 and 419, with rows 350 apart
                // starting at y 80.
                _itemPos = new Vector3(-(481) + (300) * _row, (80 + ((-350) * _index)), 0);
            }

            GameObject _item = GOM.AddChildPrefab(this.itemPrefabName, this.itemsParent, _itemPos);

            string _spriteName = string.Empty;

            //buildings
            if (i < _buildingLength)
            {
                // Obstacles and territory buildings are not shown. The spawned item is destroyed
                // and continue skips the _row increment, so the next entry takes the same slot.
                if (_buildings[i].Type == "TYPE_OBSTACLE" ||
                    _buildings[i].Type == "TYPE_STATIC_BUILDING_TERRITORY")
                {
                    UnityEngine.Object.Destroy(_item);
                    continue;
                }

                _spriteName = _buildings[i].UiType.sprite_name;
                this.newItemsSprites.Add(_buildings[i].ID);
            }
            //inventory
            else if (i >= _buildingLength && i < (_buildingLength + _inventoryLength))
            {
                // The sprite name comes from the objectName of the item's first InventoryType
                // entry.
                _spriteName = _inventory[i - _buildingLength].InventoryType[0].objectName;
            }
            //gift
            else if (i >= (_buildingLength + _inventoryLength))
            {
                _spriteName = InventoryHandler.get.data.GetLevelsGiftsSpriteNameById(_gifts[i - _buildingLength - _inventoryLength]);
                
                UILabel _amount = GOM.FindInChild<UILabel>(_item, "label_in_write");
                // The gift count is shown with a leading plus, for example "+50".
                _amount.text = "+" + _gifts[i - _buildingLength - _inventoryLength].Count;

                if (_gifts[i - _buildingLength - _inventoryLength].Type == "TYPE_GIFT_BUILDING")
                {
                    this.newItemsSprites.Add(_gifts[i - _buildingLength - _inventoryLength].ID);
                }
                
                // Gold and ruby are added only when the shown level equals the current level, so
                // the next-level preview grants nothing. Every fill at the current level adds
                // them.
                if (level == LevelHandler.get.Level)
                {
                    if (_gifts[i - _buildingLength - _inventoryLength].Type == TypesData.TYPE_GIFT_COIN_GOLD)
                    {
                        ResourceHandler.get.data.AddGold(_gifts[i - _buildingLength - _inventoryLength].Count);
                    }
                    else if (_gifts[i - _buildingLength - _inventoryLength].Type == TypesData.TYPE_GIFT_COIN_RUBY)
                    {
                        ResourceHandler.get.data.AddRuby(_gifts[i - _buildingLength - _inventoryLength].Count);
                    }
                }
            }
            
            UI2DSprite _icon = GOM.FindInChild<UI2DSprite>(_item, "item_icon");
            _icon.sprite2D = ObjectPoolHandler.get.GetSprite(_spriteName);
            _icon.material = GOM.MaterialBySpriteName(_icon.sprite2D);
            
            
            // The icon is fitted to 200 on desktop or 250 on a smartphone.
            SpriteSize.SetMiddle(_icon, _iconSize);

            _row++;
            // After four entries on desktop or three on a smartphone, the column resets to zero
            // and the next row begins.
            if ((_row > 3) && (_isSmartphone == false) ||
                (_row > 2) && (_isSmartphone == true))
            {
                _row = 0;
                _index++;
            }
        }

        // This is the preview case. From UI_CheckLevel the level is current + 1, so the heading
        // names the target level and the exp label shows level - 1, which equals the current
        // level.
        if (level > LevelHandler.get.Level)
        {
            this.congratz.text = "Reach the next level (" + level + ") to unlock:";

            UILabel _labelLevelCurrentLabel = GOM.FindInChild<UILabel>(this.window, "label_level");
            UILabel _labelLevelTargetLabel = GOM.FindInChild<UILabel>(this.window, "label_level (1)");
            _labelLevelCurrentLabel.gameObject.SetActive(false);
            _labelLevelTargetLabel.gameObject.SetActive(false);

            this.levelUpGameObject.SetActive(false);
            this.levelUpFarmName.gameObject.SetActive(true);
            this.levelUpFarmName.text = UIFarmName.get.uiFarmName;

            this.levelUpExp.SetActive(true);
            this.levelUpExpLabel.text = (level - 1).ToString();
            this.levelUpExpLabel.gameObject.SetActive(true);

            this.levelUpFlowers[0].SetActive(false);
            this.levelUpFlowers[1].SetActive(false);

            this.newLevel = false;
        }
        else
        {
            // This branch covers a level that has been reached or passed. The heading
            // congratulates the player, the flowers show and the unlocked IDs go to store
            // highlighting.
            AudioHandler.get.AudioPlay("level_up", gameObject);
            
            this.congratz.text = "Congratulations!";

            UILabel _labelLevelCurrentLabel = GOM.FindInChild<UILabel>(this.window, "label_level");
            UILabel _labelLevelTargetLabel = GOM.FindInChild<UILabel>(this.window, "label_level (1)");
            
            this.levelUpGameObject.SetActive(true);
            _labelLevelCurrentLabel.gameObject.SetActive(false);
            _labelLevelTargetLabel.gameObject.SetActive(false);

            UIStore.get.HighlightItems(this.newItemsSprites);

            this.levelUpFarmName.gameObject.SetActive(false);

            this.levelUpExp.SetActive(false);
            this.levelUpExpLabel.gameObject.SetActive(false);

            this.levelUpGameObject.SetActive(true);

            this.levelUpFlowers[0].SetActive(true);
            this.levelUpFlowers[1].SetActive(true);

            this.newLevel = true;
        }
    }

    /// <summary>
    /// Setting the level to current + 1 makes the fill take the next-level preview branch.
    /// </summary>
    public void UI_CheckLevel()
    {
        this.level = LevelHandler.get.Level + 1;
        this.UI_DoVisible();
    }

    public void UI_Button_Close()
    {
        this.UI_DoHide();
    }

    /// <summary>
    /// Send closes the window the same way Close does.
    /// </summary>
    public void UI_Button_Send()
    {
        this.UI_DoHide();
    }
}
