/*
 * Runs the store window. It loads tab and item data once, slides the window, tab strip and open
 * button in or out with tweens, switches the active tab, and counts unseen items per tab. Showing
 * the store closes other panels, refreshes the current tab through the data manager, and may jump
 * to the tab a running tutorial needs. HighlightItems fills countNewItemsPanel and the star boxes;
 * ObjectHasBeenSeen counts them down. UI_DoInit must run first, since it creates those counts and
 * picks the first tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using ProtoBuf;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIStore : MonoBehaviour, IUIProvider {

	public UIStoreInit uiStoreInit;

	public UIStoreDataManager uiStoreDataManager;

    public UILabel newItemsLabel;

	public GameObject panel;
	public bool uiResizableByScreenSize;

	public Dictionary <string, UIStoreType> UIStoreItemsData;
	public List <UIStoreTab> UIStoreTabsData;

	public UILabel uiStoreHeaderLabel;
	public string currentTabTypeName = "BUILDING";

	public GameObject UIStoreWindowObject;
	public GameObject UIStoreTabsParentObject;
	public GameObject UIStoreOpenButtonObject;
	public GameObject[] UIStoreTabsObjects;
    public GameObject storeWindowItems;
	public Sprite[] UIStoreTabsSpriteActive;
	public Sprite[] UIStoreTabsSpriteInactive;

	public GameObject ui_store_button_open_source_position_object;
	public GameObject ui_store_button_open_target_position_object;
	public Vector3 ui_store_button_open_source_position;
	public Vector3 ui_store_button_open_target_position;
	public GameObject ui_store_button_open;

	public UIScrollView scroll;

	public string uiAnimationBlinkTargetsID;
	public string uiAnimationBlinkInProccessesID;
	public string uiAnimationBlinkInProccessesHTID;
	public string uiAnimationBlinkInProccessesObject;
	public string uiANimationBlinkOpenButton;

	public UIStoreTab currentTabData;

    public Dictionary<string, int> countNewItemsPanel;

	public static UIStore get {
		get {
			return Singleton<UIStore>.Instance;
		}
	}

	public bool inited {
		get;
		set;
	}
	public bool visible {
		get;
		set;
	}
	public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }

	public string name { get { return transform.name; } set { transform.name = value; } }

	public UIStoreDataManager data { get { return uiStoreDataManager; } }

	/// <summary>
	/// UIStoreTabsData must be non-empty once Do_Load returns. The four keys added here are the
	/// only tab names the count lookups accept; any other name throws.
	/// </summary>
	public void UI_DoInit () {
		if (!inited) {
			scroll = storeWindowItems.GetComponent<UIScrollView> ();
			uiStoreInit.Do_Load();

			currentTabData = UIStoreTabsData[0];
		    inited = true;
            countNewItemsPanel = new Dictionary<string, int>();
		    countNewItemsPanel.Add("BUILDING", 0);
            countNewItemsPanel.Add("TREE", 0);
            countNewItemsPanel.Add("ANIMAL", 0);
            countNewItemsPanel.Add("DECOR", 0);
		}
	}

    /// <summary>
    /// Decrements both the total on newItemsLabel and the named tab's count. The label must still
    /// hold an integer, because at zero it is cleared to empty. Example: a total of 3 and a tab
    /// count of 1 become 2 and 0, which hides that tab's star box.
    /// </summary>
    public void ObjectHasBeenSeen(string tabName)
    {
        int newCount = int.Parse(newItemsLabel.text);
        newCount--;
        string newCountText;
        if (newCount == 0)
        {
            newCountText = string.Empty;
            newItemsLabel.gameObject.SetActive(false);
        }
        else
        {
            newCountText = newCount.ToString();
        }
        newItemsLabel.text = newCountText;
      
        int oldValue = countNewItemsPanel[tabName];
        oldValue--;
        // First throws if no tab has this StoreType.
        UIStoreTab tab = UIStoreTabsData.Where(c => c.StoreType == tabName).First();
        tab.SetNumberStarBox(oldValue);
        if (oldValue == 0)
        {
            tab.PanelStarBox.SetActive(false);
        }
        countNewItemsPanel[tabName] = oldValue;
    }
	
	public void UI_DoVisible () {
		if (!visible) {
			UIHanlder.get.UI_Close_BesidesThis(this);
			data.UI_Tab_Items_Update(currentTabData);
			UI_DoVisible_Animation ();
			// While a tutorial waits for a building to be placed, the type of its first target
			// picks the tab. Production buildings open the building tab, fields open the tree tab,
			// and animals and paddocks open the animal tab.
			if (TutorialHandler.get.currentTutorialData != null){
				if (TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_ADD) {
					BuildingData bd = BuildingHandler.get.data.GetBuildingDataByID(TutorialHandler.get.currentTutorialData.TargetID[0]);
					if (bd.Type == TypesData.TYPE_PRODUCTION_BUILDING){
						OpenTab(TypesData.STORE_TYPE_BUILDING);
					} else if (bd.Type == TypesData.TYPE_FIELD){
						OpenTab(TypesData.STORE_TYPE_TREE);
					} else if (bd.Type == TypesData.TYPE_ANIMAL){
						OpenTab(TypesData.STORE_TYPE_ANIMAL);
					}else if (bd.Type == TypesData.TYPE_ANIMAL_PADDOCK){
						OpenTab(TypesData.STORE_TYPE_ANIMAL);
					}
				}
			}
			data.UI_AnimationBlinkCheck ();
			visible = true;
			UITutorialSpeech.get.StoreOpen();
			UIHanlder.get.UI_DoVisibled(this);
		}
	}

	public void UI_DoHide () {
		if (visible) {
			UI_DoHide_Animation ();
			data.UI_AnimationBlinkStop();
			visible = false;
			UIHanlder.get.UI_Hided(this);
			UIInfoPanel.get.UI_DoHide();
		}
	}

	public void UI_DoUpdate () {
		data.UI_DoUpdate ();
	}

	public void UI_DoVisible_DoHide () {
		if (!visible) {
			UI_DoVisible();
		} else {
			UI_DoHide();
		}
	}

	/// <summary>
	/// OpenTab runs after UI_DoVisible, so the requested tab overrides any tab the tutorial check
	/// chose while showing.
	/// </summary>
	public void UI_DoVisible_OpenTab (string tabStoreType) {
		if (!visible) {
			currentTabTypeName = tabStoreType;
			UI_DoVisible();
			OpenTab(currentTabTypeName);
			visible = true;
		}
	}

	/// <summary>
	/// The data manager is given the outgoing tab before the loop replaces currentTabData. The
	/// matching tab gets a white tint and depth 26, so it draws over the grey inactive tabs at
	/// depth 24. A name that matches nothing keeps currentTabData but styles every tab as inactive.
	/// </summary>
	public void OpenTab(string tabTypeName){
		data.currentStoreTab=currentTabData;
		for(int i = 0 ; i<UIStoreTabsData.Count; i++) {

			if (UIStoreTabsData[i].StoreType == tabTypeName) {
				currentTabTypeName = tabTypeName;
				currentTabData = UIStoreTabsData [i];
				UIStoreTabsData[i].ItemsParent.SetActive(true);

				UIStoreTabsData[i].ButtonPressedSprite.color=Color.white;
				UIStoreTabsData[i].ButtonPressedSprite.depth=26;

				UIStoreTabsData[i].ItemTabIconSprite.sprite2D=UIStoreTabsData[i].ItemIconActive;

			} else {
                UIStoreTabsData[i].ButtonPressedSprite.color = new Color32(225, 225, 225, 255);
                UIStoreTabsData[i].ButtonPressedSprite.depth=24;
				UIStoreTabsData[i].ItemTabIconSprite.sprite2D=UIStoreTabsData[i].ItemIconInactive;
			}
		}
		data.UI_Tab_Items_Update(currentTabData);
		// The spring target and strength for the item list depend on the tutorial's first target;
		// in every other case the list springs to y 20.
		if ((TutorialHandler.get.currentTutorialData!=null)&&(TutorialHandler.get.currentTutorialData.TargetID.Count>0)) {
			if ((TutorialHandler.get.currentTutorialData.TargetID[0]=="3001")||(TutorialHandler.get.currentTutorialData.TargetID[0]=="3002")){
				SpringPanel.Begin(storeWindowItems, new Vector3(0f,800f,0f), 5f);
			} else {
				SpringPanel.Begin(storeWindowItems, new Vector3(0f,20f,0f), 100f);
			}
		}else {
			SpringPanel.Begin(storeWindowItems, new Vector3(0f,20f,0f), 100f);
		}

		UIInfoPanel.get.UI_DoHide();
	}

	/// <summary>
	/// Each tween gets a random ID that is passed back to DestroyAnimatedById on completion, which
	/// then kills every tween with that ID.
	/// </summary>
	void UI_DoVisible_Animation () {
		UITutorialSpeech.get.UI_DoHide ();
		string animationID = GOM.RandomString();
		HOTween.To(UIStoreWindowObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(265f, 0f, 0f)).Id(animationID)
		           .OnComplete(DestroyAnimatedById, animationID, null));
		animationID = GOM.RandomString();
		UIStoreTabsParentObject.gameObject.SetActive(true);
		HOTween.To(UIStoreTabsParentObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, 0f)).Id(animationID) 
		           .OnComplete(DestroyAnimatedById, animationID, null));
		animationID = GOM.RandomString();
		HOTween.To(UIStoreOpenButtonObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(580f, 0f, 0f)).Id(animationID) 
		           .OnComplete(DestroyAnimatedById, animationID, null));
	}

	void UI_DoHide_Animation () {
		string animationID = GOM.RandomString();
		HOTween.To(UIStoreWindowObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(-500f, 0f, 0f)).Id(animationID)
		           .OnComplete(DestroyAnimatedById, animationID, null));
		animationID = GOM.RandomString();
		// Only the tab strip passes a GameObject, so it is deactivated once it has slid off.
		// UI_DoVisible_Animation reactivates it before sliding it back in.
		HOTween.To(UIStoreTabsParentObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(-200f, 0f, 0f)).Id(animationID) 
		           .OnComplete(DestroyAnimatedById, animationID, UIStoreTabsParentObject as GameObject));
		animationID = GOM.RandomString();
		HOTween.To(UIStoreOpenButtonObject.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, 0f)).Id(animationID) 
		           .OnComplete(DestroyAnimatedById, animationID, null));
		// Stops the data manager's animal blink tween and calls its completion handler directly,
		// with no event.
		HOTween.Kill(data.blinAnimalAnimationId);
		data.OnAnimalBlinkComplete(null);
	}

	/// <summary>
	/// parms is the array given to OnComplete. Element 0 is the tween ID, and element 1, when not
	/// null, is a GameObject to deactivate.
	/// </summary>
	void DestroyAnimatedById (TweenEvent e) {
		if (e.parms!=null){
			if (((object[])e.parms).Length>0){
				if (((object[])e.parms)[0].ToString()!=null){
					foreach (Tweener tweener in HOTween.GetTweensById(((object[])e.parms)[0].ToString(), false))  tweener.Kill ();
				}
			}
			if ((((object[])e.parms).Length>1)&&(((object[])e.parms)[1]!=null)){
				(((object[])e.parms)[1] as GameObject).SetActive(false);
			}
		}
	}

    /// <summary>
    /// Replaces all new-item counts. The total goes on newItemsLabel, which is hidden at zero;
    /// per-tab counts restart from zero, and each listed item is marked unseen. Each entry must be
    /// a key in UIStoreItemsData, and its tabName must be one of the four count keys.
    /// </summary>
    public void HighlightItems(List<string> items)
    {
        //выделение панелек
        newItemsLabel.text = items.Count == 0 ? string.Empty : items.Count.ToString();
        newItemsLabel.gameObject.SetActive(items.Count == 0 ? false : true);

        // The keys are copied to a list so values can be reset while looping.
        var names = new List<string>(countNewItemsPanel.Keys);
        foreach (var name in names)
        {
            countNewItemsPanel[name] = 0;
        }

        foreach (var item in items)
        {
            GameObject currentItem = UIStoreItemsData[item].InventoryObject;
            GameObject itemSprite = GOM.FindChild(currentItem, "store_item_sprite_main");
            UIStoreItem store = itemSprite.GetComponent<UIStoreItem>();
            store.HasBeenSeen = false;
            countNewItemsPanel[store.tabName] = countNewItemsPanel[store.tabName] + 1;  
        }
        HighlightPanel();
    }
    /// <summary>
    /// Pairs the i-th count key with the i-th entry of UIStoreTabsData, so both must be in the same
    /// order. Tabs with a zero count are left unchanged, including their star box.
    /// </summary>
    public void HighlightPanel()
    {
        var names = new List<string>(countNewItemsPanel.Keys);
        for (int i =0; i < names.Count; i++ )
        {
            string name = names[i];
            int count = countNewItemsPanel[name];
            if (count != 0)
            {
                UIStoreTabsData[i].PanelStarBox.SetActive(true);
                UIStoreTabsData[i].SetNumberStarBox(count);
            }
        }
    }
}
