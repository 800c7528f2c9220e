/*
 * Runs the dialog in which a visiting neighbor asks for a number of one inventory item. Opening it
 * dims the screen, pops the panel in, fills the count, price and owned labels, and spawns the
 * neighbor's character with an idle animation. All of this is read from
 * CharacterNeighborHandler.get.currentCharacterNeighbor. Yes checks the stock, may route through a
 * not-enough or last-crop dialog, and ends in the neighbor's DoYes; No and Wait forward to DoNo
 * and DoWait. Each answer hides the dialog and removes the dim background.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UICharacterNeighbor : MonoBehaviour, IUIProvider
{
	public GameObject panel;
	public bool uiResizableByScreenSize;
	
	//ITEMS LABELS
	public UILabel uiLabelItemsCount;
	public UILabel uiLabelItemsCoast;
	public UILabel uiLabelItemsHas;
	
	//ITEMS SPRITES
	public UI2DSprite uiSpriteGold;
	public UI2DSprite uiSpriteItemCenter;
	public UI2DSprite uiSpriteItemBottom;
	
	//CHARACTER
	public GameObject characterParent;
	public GameObject characterObject;

	//RANDOM
	private System.Random rand = new System.Random();
	
	public static UICharacterNeighbor get {
		get { return Singleton<UICharacterNeighbor>.Instance;}
	}
	
	public bool inited{ get; set; }
	public bool visible { get; set; }
	
	public bool resizable {
		get{ return uiResizableByScreenSize;} 
		set{uiResizableByScreenSize = value;
		} 
	}
		
	public string name {
		get {return transform.name;} 
		set {transform.name = value;}
	}
	
	public void UI_DoInit(){
		if (!inited) {
			UIHanlder.get.UI_Add (this);
			inited = true;
		}
	}

	public void UI_DoVisible(){
		UI_DoInit();
		if (!visible) {
			// && binds tighter than ||, so the dialog opens when there is no current tutorial step
			// or its event is neither of the two get-character events. Otherwise it stays closed,
			// and for a tutorial or default neighbor the tutorial is stopped.
			if (TutorialHandler.get.currentTutorialData != null &&
				TutorialHandler.get.currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_GET_CHARACTER && 
				TutorialHandler.get.currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_GET_CHARACTER_WITH_PARAMETER || 
				TutorialHandler.get.currentTutorialData == null)
			{
				UI_DarkBackground(true);
				VisibleAnimation ();
				UI_CreateItems();
				
				visible = true;
				
				UIHanlder.get.UI_DoVisibled(this);
			}else{
				if(CharacterNeighborHandler.get.currentCharacterNeighbor.data.Type == TypesData.CHARACTER_NEIGHBOR_TUTORIAL ||
					CharacterNeighborHandler.get.currentCharacterNeighbor.data.Type == TypesData.CHARACTER_NEIGHBOR_DEFAULT)
				{
					TutorialHandler.get.Tutorial_Stop();
				}
			}
		}
	}
	public void UI_DoHide(){
		if (visible) {
			UI_DarkBackground(false);
			// Zeroing the scale leaves the panel collapsed until VisibleAnimation scales it back.
			panel.transform.localScale = Vector3.zero;
			panel.gameObject.SetActive (false);
			visible = false;
			UIHanlder.get.UI_Hided(this);
		}
	}
	public void UI_DoUpdate(){
	}
	public void UI_DoResizeByScreenSize(){
	}

	private void VisibleAnimation(){
		panel.SetActive(true);
		
		// A random id tags the tween so that OnComplete can pass the same id to
		// GOM.DestroyAnimatedById.
		string animationID = UnityEngine.Random.Range(0, 10000).ToString();
		// Over 0.45 seconds the scale follows a curved path that overshoots to 1.15 and settles at
		// 1.0.
		Vector3[] points=new Vector3[2] {	new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1.0f, 1.0f, 1.0f)};
		
		Holoville.HOTween.HOTween.To(panel.transform,
			0.45f,
			new Holoville.HOTween.TweenParms()
			.Prop("localScale",new PlugVector3Path(points,PathType.Curved))
			.Id(animationID)
			.Ease(EaseType.EaseInOutCubic)
			.OnComplete( GOM.DestroyAnimatedById ,animationID)
			);
	}
	
	private void UI_DarkBackground(bool doVisible){
		Transform uiParent = panel.transform.parent;
		if (doVisible) {
			//BACKGROUND
			GameObject darkBackgroundPanel = GOM.CreateObjectLocal(uiParent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
			darkBackgroundPanel.layer = uiParent.gameObject.layer;
			UIPanel darkBackgroundUIPanel = darkBackgroundPanel.AddComponent<UIPanel>();
			darkBackgroundUIPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

			GameObject darkBackground = GOM.CreateObjectLocal(darkBackgroundPanel, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            UI2DSprite darkBackgroundSprite = darkBackground.AddComponent<UI2DSprite>();
			darkBackgroundSprite.gameObject.layer = darkBackgroundUIPanel.gameObject.layer;
            darkBackgroundSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
			darkBackgroundSprite.color = UIHanlder.get.uiDarkBackgroundColor;

			UIStretch uiStretch = darkBackground.AddComponent<UIStretch>();
			// Stretching on both axes spreads the dark sprite, tinted with UIHanlder's background
			// color, across the screen.
			uiStretch.style = UIStretch.Style.Both;
			
			// COLLIDER
			BoxCollider collider = darkBackground.AddComponent<BoxCollider>();
			// The screen-sized collider takes touches on the dim area, so UI behind it is not hit.
			collider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3);
		}else{
			// The backdrop is found under the same parent by the same name it was created with.
			GameObject darkBackgroundPanel = uiParent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
			if(darkBackgroundPanel != null){
				UnityEngine.Object.Destroy(darkBackgroundPanel);
			}	
		}
	}
	
	public void UI_CreateItems(){
        if (CharacterNeighborHandler.get.currentCharacterNeighbor != null) {

            //AUDIO PLAY
            string clipID = rand.Next(1, 4).ToString();

            // Neighbors named Lady or Granddaughter use the female voice set; all others use the
            // male one.
            if (CharacterNeighborHandler.get.currentCharacterNeighbor.data.Name == "Lady" ||
                CharacterNeighborHandler.get.currentCharacterNeighbor.data.Name == "Granddaughter")
            {
                AudioHandler.get.AudioPlay("voice_female", clipID, gameObject);
				
			}else{
                AudioHandler.get.AudioPlay("voice_male", clipID, gameObject);
			}
        
            // INVENTORY
            InventoryData item = InventoryHandler.get.data.GetInventoryDataByID(CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryID);
		
			// LABELS
			// COUNT
            uiLabelItemsCount.text = CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryCount.ToString();
			// COAST
			uiLabelItemsCoast.text = CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryPriceGold.ToString();
			// HAS
			uiLabelItemsHas.text = item.Count.ToString();

            // The owned count shows white when it covers the request and red otherwise; owning 2
            // of 5 requested turns it red.
            if (item.Count >= CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryCount) {
				uiLabelItemsHas.color = Color.white;
			}else{
				uiLabelItemsHas.color = new Color(0.85f, 0.25f, 0.25f, 1.0f);	
			}
		
			// SPRITES
			uiSpriteItemCenter.sprite2D = ObjectPoolHandler.get.GetSprite(item.InventoryType[0].objectName);
			uiSpriteItemCenter.material = GOM.MaterialBySpriteName(uiSpriteItemCenter.sprite2D, false, false);
			
			uiSpriteItemBottom.sprite2D = ObjectPoolHandler.get.GetSprite(item.InventoryType[0].objectName);
			uiSpriteItemBottom.material = GOM.MaterialBySpriteName(uiSpriteItemBottom.sprite2D, false, false);
			
			SpriteSize.SetMiddle(uiSpriteItemCenter, 150);
			SpriteSize.SetMiddle(uiSpriteItemBottom, 90);			
						
			UI_CreateCharacter();	
		}
	}
	public void UI_CreateCharacter(){
		// Any character from an earlier opening is destroyed before the current neighbor's model
		// is instantiated under characterParent, registered with AnimationHandler and set to its
		// base idle clip.
		if (characterObject != null) {
			UnityEngine.Object.Destroy (characterObject);		
		}
        characterObject = GOM.InstantiatePoolObjectLocal(characterParent, Vector3.zero, Vector3.one, CharacterNeighborHandler.get.currentCharacterNeighbor.data.CharacterObjectType.objectName);
		GI_Animation_Init();		
		GI_Animation_Base_Idle();
	}
	public void UI_DoYes(){
		if (CharacterNeighborHandler.get.currentCharacterNeighbor != null) {
            string inventoryID = CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryID;
            int count = CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryCount;
            
            // When removal passes the check, the last-crop check comes next. Otherwise
            // UINotEnoughInventory opens with a single entry holding the requested ID and count,
            // with Handler_DoYes as its callback.
            if (InventoryHandler.get.data.RemoveInventoryCheck(inventoryID, count))
            {
                CheckLastCrop();
            }else{
                InventoryData inventory = InventoryHandler.get.data.GetInventoryDataByID(inventoryID);
                inventory.Count = count;
                
                List<InventoryTypeData> notEnoughItems = new List<InventoryTypeData>();
                InventoryTypeData itemID = new InventoryTypeData();
                itemID.Count = count;
                itemID.ID = inventoryID;
                notEnoughItems.Add(itemID);

                UINotEnoughInventory.get.UI_DoVisible_ByData(notEnoughItems, Handler_DoYes, inventory);
			}
		}
		// Runs even when another dialog was opened above, so this panel and its backdrop close
		// either way.
		UI_DoHide();
	}

	public void CheckLastCrop(){
        List<string> lastCrops = new List<string> ();
        bool showNotEnough = false;
        // If giving the items would use the last of a crop, UINotEnough.LastCrop is shown with
        // Handler_DoYes as its callback; otherwise DoYes runs at once with an empty InventoryData.
        if (InventoryHandler.get.data.IsLastCrop(CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryID, CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryCount))
        {
            lastCrops.Add(CharacterNeighborHandler.get.currentCharacterNeighbor.data.InventoryID);
			showNotEnough = true;
		}

		if (showNotEnough) {
			UINotEnough.get.LastCrop(lastCrops, Handler_DoYes, null);
		}else{
			Handler_DoYes(new InventoryData());
		}
	}
    /// <summary>
    /// The InventoryData argument is ignored; the callback only triggers the current neighbor's
    /// DoYes.
    /// </summary>
    public void Handler_DoYes(InventoryData inventoryItem){
		CharacterNeighborHandler.get.currentCharacterNeighbor.DoYes();	
	}
	public void UI_DoNo(){
        // DoNo and DoWait run only when a neighbor is current, but the dialog hides in every case.
        if (CharacterNeighborHandler.get.currentCharacterNeighbor != null) {
            CharacterNeighborHandler.get.currentCharacterNeighbor.DoNo();
        }
		UI_DoHide();
	}
    public void UI_DoWait()
    {
        if (CharacterNeighborHandler.get.currentCharacterNeighbor != null) {
            CharacterNeighborHandler.get.currentCharacterNeighbor.DoWait();
        }
        UI_DoHide();
    }
	public void GI_Animation_Init(){
		AnimationHandler.get.Add(characterObject);	
	}
	public void GI_Animation_Base_Idle(){
		AnimationHandler.get.Play(characterObject,
                CharacterNeighborHandler.get.currentCharacterNeighbor.data.CharacterObjectType.base_idle, 
			0.0f); 
	}
}
