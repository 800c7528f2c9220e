/*
 * Runs one farm field on the cell grid: it is placed and moved by press-and-drag, planted with a
 * crop, grows the crop through four visual stages and hands the harvest to the silo. GI_Init must
 * run first, since it builds the child objects, ViewTool, collider and position that the other
 * methods use. Planting goes Inventory_Add, then Inventory_Production, then timed updates into
 * Inventory_Production_Complete; harvesting goes Inventory_Remove, then Inventory_Remove_Complete.
 * buildingState, HasAddInventory and inventoryCompleted hold the field's progress, and the statics
 * _firstToSeed and _firstToGather are shared by all fields to pick the one a seeding or gathering
 * applies to.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using Holoville.HOTween;

public class BuildingTypeField : MonoBehaviour, BuildingType, CellObject
{
	public object BuildingTypeObject { get; set; }
	/// <summary>
	/// Reads and writes data.BuildingCellShape directly, so data must be assigned before this is
	/// used.
	/// </summary>
	public List<CellVector> Shape { 
        get
        {
            return this.data.BuildingCellShape;
        }
        set
        {
            this.data.BuildingCellShape = value;
        }
    }
    /// <summary>
    /// The stored cell position kept in data; it can differ from GetCellPosition, which is read
    /// live from the transform while dragging.
    /// </summary>
    public CellVector Position { 
        get
        {
            return this.data.BuildingPosition;
        }
        set
        {
            this.data.BuildingPosition = value;
        }
    }
    public BuildingData data { get; set; }
    public TimeAction buildingTimeAction { get; set; }
    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }
    public InventoryData inventoryCurrent { get; set; }

    public GameObject buildingRoot { get; set; } // bütün objenin köküne denk gelir
    public GameObject buildingObject { get; set; } // binanın obje karşılığı
    public GameObject buildingObjectParent; // obje'nin taşındığı boş parent
    public GameObject buildingInventoryObjectsParent; // envanter'lerin taşındığı boş parent
    public GameObject buildingInventoryObject; // envanterdeki obje
    public ViewTool buildingObjectViewTool;
    public ViewTool buildingInventoryObjectViewTool;

	/// <summary>
	/// The cell held at drag start, restored if a placed field is dropped on a cell it cannot
	/// occupy.
	/// </summary>
	public CellVector lastPlacedPosition ;
	/// <summary>
	/// RealTime.time at drag start; OnDrag measures the hold length from it.
	/// </summary>
	public float PressedTime ;
	/// <summary>
	/// False until Building_Place first runs; decides between first placement and repositioning,
	/// and whether an invalid drop returns the field or destroys it.
	/// </summary>
	public bool Placed ;
	public bool Moving ;
	/// <summary>
	/// True from planting until harvest; while set, a click opens the gather menu or the progress
	/// bar instead of the seed menu.
	/// </summary>
	public bool HasAddInventory ;
    /// <summary>
    /// Last crop stage shown ("1" to "4"); GI_Inventory_UpdateState reloads the crop object only
    /// when the stage changes.
    /// </summary>
    public string inventoryLastState ;
	/// <summary>
	/// Set by Inventory_Add and Inventory_Remove: true when the call planted or gathered, false
	/// when it did nothing.
	/// </summary>
	public bool InventoryAffected { get; set; }
    public Animator animator;
    public string animationLastState;

    // Field
    public bool inventoryCompleted;
    /// <summary>
    /// The timer of the crop growing now, passed to the progress bar; null once the crop is ready.
    /// </summary>
    public TimeAction inventoryTimeAction;


    /// <summary>
    /// Moves through STATE_BUILT, STATE_IN_PROGRESS and STATE_READY; only STATE_READY allows
    /// Inventory_Remove to harvest.
    /// </summary>
    public string buildingState;

    /// <summary>
    /// Stored by Inventory_SpeedUp so the analytics event in the network callback can report it.
    /// </summary>
    private int remainedTime;
    private string currentName;
    /// <summary>
    /// The last color given to GI_Object_SetColor; Inventory_Add puts it back on the field when
    /// planting starts.
    /// </summary>
    private Color color = Color.white;

    public PolygonCollider2D polygonCollider;
    /// <summary>
    /// positionLast and positionCurrent let OnDrag move the invert menu only when the field enters
    /// a new cell, not on every drag event.
    /// </summary>
    public CellVector positionLast ; // kontrol için son konum
    public CellVector positionCurrent ; // kontrol için mevcut konum

    #region common
    public void Initialization ()
	{
	}

    /// <summary>
    /// Tweens the camera's orthographicSize to zoomMin over 0.5 seconds and keeps the field centred
    /// on each update; the fresh Guid tags this tween in cameraAnimationMoveID.
    /// </summary>
    public void OnDoubleClick()
    {
        CameraHandler.get.cameraAnimationMoveID = Guid.NewGuid().ToString();
        HOTween.To(CameraHandler.get.mainCamera, 0.5f,
                 new TweenParms()
                 .Prop("orthographicSize", CameraHandler.get.zoomMin)
                 .Ease(EaseType.Linear)
                 .Id(CameraHandler.get.cameraAnimationMoveID)
                 .OnUpdate(UpdateCameraPosition)); //HOTWEEN   
    }


    public void UpdateCameraPosition()
    {
        CameraHandler.get.UpdateCameraPosition(CellHandler.get.CellVectorToWorldPosition(GetCellPosition), UICMField.get.panel);
    }

    /// <summary>
    /// Ignored while the field is being dragged. An empty field opens the seed menu, a ready crop
    /// opens the gather menu and a growing crop shows its progress bar. The first two also mark
    /// this field in the matching static, so a later Inventory_Add or Inventory_Remove goes to this
    /// field.
    /// </summary>
    public void OnClick()
	{
		if (!Moving) {
			if (!HasAddInventory) {
                UICMField.get.UI_DoVisible_ByType(this);
                if (BuildingTypeField._firstToSeed != this)
                {
                    BuildingTypeField._firstToSeed = this;
                }
			} else {
				if(inventoryCompleted) {
                    UICMField.get.UI_DoVisible_ByType(this);
                    if (BuildingTypeField._firstToGather != this)
                    {
                        BuildingTypeField._firstToGather = this;
                    }
				} else {
                    UIInventoryProgressBar.get.UI_DoVisible_ByType(inventoryTimeAction, this);
				}
			}
		}
	}

    /// <summary>
    /// Tints the field gray while pressed and back to white on release.
    /// </summary>
    public void OnPress(bool pressed)
    {
        if (pressed)
        {
            GI_Object_SetColor(Color.gray);
        }
        else
        {
            GI_Object_SetColor(Color.white);
        }
    }

    /// <summary>
    /// Saves when the hold began and which cell the field sat on, so OnDrag can time the hold and
    /// OnDragEnd can put the field back.
    /// </summary>
    public void OnDragStart()
    {
        PressedTime = RealTime.time;
		lastPlacedPosition = GetCellPosition ;
    }
	
	/// <summary>
	/// Before move mode, holding 0.25 s shows the drag arrow and holding 1.0 s starts moving; a
	/// drag 0.5 s after the press shows only the arrow. In move mode each event colors the field
	/// red where it cannot be placed, or makes it blink where it can, then snaps it to the cell
	/// under the pointer.
	/// </summary>
	public void OnDrag (Vector2 delta)
	{
        if (!Moving)
        {
            // RealTime.time is the same clock OnDragStart saved, so this compares the hold length
            // in seconds.
            if (PressedTime + 0.25f <= RealTime.time)
            {
                UIBuildingDragArrow.get.UI_DoVisible_DragArrow(PressedTime);
            }

            if (PressedTime + 1.0f <= RealTime.time)
            {
                if (Placed)
                {
                    UICMInvertField.get.UI_DoVisible_Invert(this);
                }
                // The fixed depth 29000 lifts the moving field over the others, and Building_Up
                // takes a placed field off the grid so its own cells do not block it.
                Moving = true;
                UIBuildingDragArrow.get.UI_DoHide();
                CameraHandler.get.onDraggedFromObject = true;
                GI_Object_SetDepth(29000);
                Building_Up();

                SetColor_Blink_Start();
            }
        } else
        {
            // Validity is checked on the cell from before this event's snap, so the color shown
            // may be one event behind the pointer.
            if (!CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
            {
                SetColor_Blink_Stop();
                GI_Object_SetColor(Color.red);
            }
            else 
            {
                SetColor_Blink_Start();
            }
            // ScreenToWorldPoint turns the given delta into a world point, and Building_SnapToGrid
            // rounds that point to a cell.
            Building_SnapToGrid(CameraHandler.get.mainCamera.ScreenToWorldPoint(delta));
            positionCurrent = GetCellPosition ;
            if (positionLast != positionCurrent)
            {
                UICMInvertField.get.UI_SetPosition();
                positionLast = positionCurrent;
            }
            TutorialHandler.get.Tutorial_Arrow_Update();
		}
	}
	
	/// <summary>
	/// On a valid cell, a placed field sends the move to the server and rejoins the grid. A new
	/// field is built if gold covers its price, or else the not-enough-gold dialog opens with
	/// BuildOrDestroy as its answer. On an invalid cell a placed field goes back to
	/// lastPlacedPosition and a new one is destroyed. After every dropped drag, Moving is cleared
	/// and the color reset.
	/// </summary>
	public void OnDragEnd ()
	{
        UIBuildingDragArrow.get.UI_DoHide();
        if (Moving)
        {
            if (CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
            {
                if (Placed)
                {
                    Network_Building_Place();
                    Building_Place();
                    GI_Object_SetDepth();
                }
                else
                {
                    if (Resource_Remove)
                    {
                        Build_It();
                    }
                    else {
                        var priceGoldCurrent = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(this.data);
                        UINotEnough.get.NotEnoughGold(priceGoldCurrent - ResourceHandler.get.Gold, BuildOrDestroy);
                    }
                }
            }
            else
            {
                if(Placed)
                {
                    Building_SetPosition(lastPlacedPosition);
                    Building_Place();
				}
				else
				{
					GI_Destroy ();
				}
			}
			Moving = false;
            SetColor_Blink_Stop();
            GI_Object_SetColor(Color.white);
            TutorialHandler.get.Tutorial_Arrow_Update();
        }
	}

    /// <summary>
    /// Network_Building_Place must come before Building_Place: Placed is still false then, so the
    /// server gets the first-placement call instead of the reposition one.
    /// </summary>
    public void Build_It()
    {
        BuildingHandler.get.data.Building_OnMap_Add(this);
        Network_Building_Place();
        Building_Place();
        GI_Object_SetDepth();

        // The price is read again here, so the gold removed matches the current price even when
        // this runs later as the not-enough-gold callback.
        var priceGoldCurrent = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(this.data);
        ResourceHandler.get.data.RemoveGold(priceGoldCurrent);

        AudioHandler.get.AudioPlay("store_buy", this.gameObject);
        UIStore.get.UI_DoVisible();
        // During a tutorial step that uses the fade or window UI, the store opened just before is
        // hidden again.
        if (TutorialHandler.get.currentTutorialData != null)
        {
            if (TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE ||
                TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
            {
                UIStore.get.UI_DoHide();
            }
        }
    }

    #endregion
    #region silo
    /// <summary>
    /// Shared by every field: the field last chosen for seeding and for gathering. While one is
    /// set, other fields ignore seeding or gathering; a null value lets any field act.
    /// </summary>
    public static BuildingTypeField _firstToSeed;
    public static BuildingTypeField _firstToGather;


    /// <summary>
    /// dışarıdan gelen envanter'i alıp tarla'ya ekler
    /// </summary>
    /// <param name="_inventoryItem"></param>
    public void Inventory_Add(InventoryData _inventoryItem)
	{
		// Planting happens only on an empty field that is the chosen seed target or when no target
		// is set. Every requirement is checked before any is removed, so nothing is taken unless
		// all are available. For example, with enough of X but not of Y, nothing is taken.
		if (!HasAddInventory)
        {
            GI_Object_SetColor(color);
            if ((_firstToSeed == this || _firstToSeed == null))
            {
                // The crop's full data comes from the inventory store by the passed item; the
                // passed item itself is used only for its AnimalNotEnough flag.
                InventoryData inventoryData = InventoryHandler.get.data.GetData(_inventoryItem);
                List<InventoryTypeData> _requireObject = inventoryData.requireObject;

                bool hasSourceAvailable = true;
                int i;
                for (i = 0; i < _requireObject.Count; i++)
                {
                    if (!InventoryHandler.get.data.RemoveInventoryCheck(_requireObject[i].ID, _requireObject[i].Count))
                    {
                        hasSourceAvailable = false;
                    }
                }

                if (hasSourceAvailable)
                {
                    for (i = 0; i < _requireObject.Count; i++)
                    {
                        InventoryData tempInventoryData = InventoryHandler.get.inventoryDataManager.GetInventoryDataByID(_requireObject[i].ID);
                        InventoryHandler.get.data.RemoveInventory(tempInventoryData, _requireObject[i].Count);
                    }

                    // Each planting gets a new UID, which keys its timer in TimeActionHandler and
                    // its server calls.
                    inventoryData.UID = System.Guid.NewGuid().ToString();

                    // The start time is set to now so that Inventory_Production counts the full
                    // growing time from this moment.
                    inventoryData.TimeAction.StartTime = DateTime.Now;
                    Inventory_Production(inventoryData);
                    HasAddInventory = true;
                    inventoryCompleted = false;

                    UIAnimation.get.MoveItemToObject(inventoryData.ID, this.transform);
                    BGClientHandler.get.FieldCulturePlant(inventoryData.UID, data.UID, inventoryData.ID, this.Network_Inventory_Add_Complete);

                    // Add Commands
                    GameLogic.get.Update_Building_Inventory_Add(inventoryData.ID, inventoryData.UID, 1);

                    // The integer overload of Random.Range excludes its upper bound, so 4 gives 1
                    // to 3.
                    int silo_crops_sound = UnityEngine.Random.Range(1, 4); // 1 - 3
                    AudioHandler.get.AudioPlay("crops_seeding", silo_crops_sound.ToString(), this.gameObject);

                    // Clearing the seed target lets any field take the next seeding.
                    BuildingTypeField._firstToSeed = null ;

					InventoryAffected = true;
                    return;
				}
                else
                {
                    // With the flag set, the missing-items dialog gets Inventory_Add as its
                    // callback, so planting can be tried again with the same item.
                    if (_inventoryItem.AnimalNotEnough)
                    {
                        UINotEnoughInventory.get.UI_DoVisible_ByData(_requireObject, Inventory_Add, _inventoryItem);
                    }
                }
			}
		}
        // Reached on every path that did not plant.
        InventoryAffected = false;
    }


    public void Network_Inventory_Add_Complete(object networkResponseData)
    {
        
    }

    /// <summary>
    /// Runs only when the crop is ready, the field holds a crop and the field is the gather target
    /// or none is set. The silo must accept the item with count 2, or the silo-full notice appears
    /// and nothing changes.
    /// </summary>
    public void Inventory_Remove()
    {
        if (buildingState != TypesData.STATE_READY)
        {
            return;
        }

        if (HasAddInventory)
        {
            if ((_firstToGather == this || _firstToGather == null)) {
                if (InventoryHandler.get.data.AddInventory(inventoryCurrent, 2))
                {
                    // inventoryCurrent is copied first because it is cleared below, while
                    // Inventory_Remove_Complete, the server call and the command update still read
                    // the collected item.
                    inventoryCollected = inventoryCurrent;
                    UICMField.get.UI_DoHide_Background();
                    GI_Building_Stroke_Hide();

                    BGClientHandler.get.FieldCultureCollect(inventoryCollected.UID, data.UID, inventoryCollected.ID, this.Network_Inventory_Remove_Complete);

                    HasAddInventory = false;
                    Destroy(buildingInventoryObject);
                    Inventory_Remove_Complete();

                    int silo_crops_sound = UnityEngine.Random.Range(1, 4); // 1 - 3
                    AudioHandler.get.AudioPlay("crops_gather", silo_crops_sound.ToString(), this.gameObject);

                    // Passing true turns off the crop's extra click collider now that the field is
                    // empty.
                    GI_UpdateCollider(true);
                    inventoryCurrent = null;
                    BuildingTypeField._firstToGather = null;
                    InventoryAffected = true;

                    // Add Commands
                    GameLogic.get.Update_Building_Inventory_Remove(inventoryCollected.ID, inventoryCollected.UID, 2);
                    return;
                }
                else
                {
                    UINotEnough.get.SiloFull();
                }
            }
        }
        InventoryAffected = false;
    }

    /// <summary>
    /// A failed command shows the connection-lost window. A successful reply with data that is
    /// neither empty nor "1000001" is handed to SpecialGiftHandle with this field's position.
    /// </summary>
    public void Network_Inventory_Remove_Complete(object networkResponseData)
    {
        var dataGot = (BGCommand.BGCommandResponse)networkResponseData;

        if (dataGot.isDone)
        {
            if (!dataGot.data.Equals("1000001") && !dataGot.data.Equals(String.Empty))
            {
                InventoryHandler.get.data.SpecialGiftHandle(this.transform, TypesData.TYPE_INVENTORY_SILO, dataGot.data);
            }
        }
        else
        {
            UIConnectionLost.get.UI_DoVisible();
        }
    }

    /// <summary>
    /// Sets the field back to built, gives the crop's experience and flies its icon to the silo
    /// bar; the after-effect scales the silo icon when the flight ends.
    /// </summary>
    private void Inventory_Remove_Complete()
    {
        buildingState = TypesData.STATE_BUILT;
        UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, inventoryCollected.ExperienceData.AddedExperienceForBuy, gameObject.transform.position, false);
        UIInventoryBar.get.DoVisible_ByType(TypesData.TYPE_INVENTORY_SILO);
        UIAnimation.get.MoveInventoryItem(inventoryCollected.InventoryType[0].objectName, transform.position, UIAnimation.get.mInventoryIconParent.transform.position, Inventory_Remove_AfterEffect, 2, false);
        inventoryCompleted = false;
    }

    private void Inventory_Remove_AfterEffect()
    {
        UIAnimation.get.mInventoryIconSiloScale();
    }
    

    /// <summary>
    /// Network komutuna uygundur.
    /// envanter'i token'ı var olan bir talihsiz yere ekler
    /// </summary>
    /// <param name="inventoryItem"></param>
    public void Network_Inventory_Add(InventoryData inventoryItem)
    {
        if(!HasAddInventory)
        {
            Inventory_Production(inventoryItem);
            HasAddInventory = true;
        }
    }

    public void Network_Inventory_Add_Complete()
    {

    }

    /// <summary>
    /// A crop already marked ready finishes at once. Otherwise a new TimeAction is made from the
    /// crop's own duration and start time, so a crop loaded part-way through growing resumes where
    /// it was. One update is run now to show the right stage before the handler's callbacks start.
    /// </summary>
    public void Inventory_Production(InventoryData inventoryItem)
    {
        inventoryCurrent = inventoryItem;
        if (inventoryItem.TimeAction.State == TypesData.STATE_READY)
        {
            Inventory_Production_Complete(inventoryItem);
        }
        else 
        {
            buildingState = TypesData.STATE_IN_PROGRESS;
            var timeAction = new TimeAction("BUILD", inventoryItem.TimeAction.DurationInSeconds, inventoryItem.TimeAction.StartTime, string.Empty);
            inventoryTimeAction = timeAction;
            Inventory_Production_Update(timeAction);

            TimeActionHandler.get.TimeAction_Add(
                inventoryItem.UID,
                timeAction,
                inventoryItem,
                Inventory_Production_Complete,
                Inventory_Production_Update);

            BGNotificationPooler.get.AddNotification(BGNotificationPooler.NotificationEvent.GATHER_PLANT, timeAction);
        }
    }

    /// <summary>
    /// Maps progress to a stage: below 0.30 gives "1", below 0.60 gives "2", below 1.0 gives "3"
    /// and 1.0 or more gives "4"; 0.45 gives "2". Progress below zero matches no branch.
    /// </summary>
    public void Inventory_Production_Update (object returnObject)
	{
        TimeAction timeAction = returnObject as TimeAction;
        
        if (timeAction.PercentageComplete >= 0.0f && timeAction.PercentageComplete < 0.30f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "1");
        }
        else if (timeAction.PercentageComplete >= 0.30f && timeAction.PercentageComplete < 0.60f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "2");
        }
        else if (timeAction.PercentageComplete >= 0.60f && timeAction.PercentageComplete < 1.0f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "3");
        }
        else if (timeAction.PercentageComplete >= 1.0f)
        {
            GI_Inventory_UpdateState(inventoryCurrent, "4");
        }
    }
	
	/// <summary>
	/// Marks the crop ready, shows the last stage and starts its idle animation with a random value
	/// in 0 to 1. The lookup needs the crop's InventoryType to have an entry with state "4".
	/// </summary>
	public void Inventory_Production_Complete (object returnObject)
	{
        buildingState = TypesData.STATE_READY;
        var inventoryItem = returnObject as InventoryData;
		inventoryCompleted = true;
        inventoryTimeAction = null;
        GI_Inventory_UpdateState(inventoryCurrent, "4");

		float chance = UnityEngine.Random.Range(0.0f, 1.0f);

        AnimationHandler.get.Play(
            buildingInventoryObject,
            inventoryCurrent.InventoryType.Where(a => a.state == "4").ToArray()[0].idle,
            chance);
    }
    
    /// <summary>
    /// Works only while a crop is growing. With enough rubies they are removed and the crop's
    /// progress and name are stored for the analytics callback before the timer is sped up and the
    /// server told; without them the ruby purchase window opens.
    /// </summary>
    public void Inventory_SpeedUp(int speedUpCost)
    {
        if(inventoryCurrent != null)
        {
            if(ResourceHandler.get.data.RubyCheckPrice(speedUpCost))
            {
                // UI Gizle
                UIInventoryProgressBar.get.UI_DoHide();

                ResourceHandler.get.data.RemoveRuby(speedUpCost);
                remainedTime = (int)(100 - TimeActionHandler.get.GetTimeActionByUID(inventoryCurrent.UID).PercentageComplete);
                currentName = inventoryCurrent.Name;

                TimeActionHandler.get.SpeedUp(inventoryCurrent.UID); // SpeedUp işlemi
                BGClientHandler.get.FieldCultureSpeedUp(inventoryCurrent.UID, this.data.UID, this.Network_Inventory_SpeedUp_Complete);
            }
            else
            {
                UIInAppPurchase.get.UI_DoOpenRuby();
            }
        }
    }

    /// <summary>
    /// On success, sends the speed-up analytics event. The one-off first-buy event is sent only
    /// while the "Purchase" key exists in PlayerPrefs, and deleting the key keeps later speed-ups
    /// from sending it again.
    /// </summary>
    public void Network_Inventory_SpeedUp_Complete(object networkResponseData)
    {
        var responseData = networkResponseData as BGCommand.BGCommandResponse;

        if (responseData.isDone)
        {
            BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_CONSUME_RUBY", "EVENT_SPEEDUP_CROP_STRING", GameLogic.get.FloatToPercentRange(remainedTime),
                  "PARAMETER_LEVEL_STRING", LevelHandler.get.Level.ToString());


            if (PlayerPrefs.HasKey("Purchase"))
            {
                
                BGUnityAnalytics.Instance.SubmitFirstBuyEvent("CATEGORY_IAB", "EVENT_IAB_FIRST_BUY_AFTER_PURCHASE", "EVENT_SPEEDUP_CROP_STRING",
                    "PARAMETER_FIRST_BUY", currentName);

                PlayerPrefs.DeleteKey("Purchase");
            }
        }
    }
    #endregion

    #region robot silo
    public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingObject)
    {

    }

    public void Network_Building_Child_Remove()
    {
    }


    public void Building_SpeedUp(int speedUpCost)
    {
    }
    #endregion

    #region building

    /// <summary>
    /// A field that is not yet placed has no cells on the grid, so there is nothing to remove.
    /// </summary>
    public void Building_Up()
	{
		if(Placed)
		{
			CellHandler.get.RemoveObject(this);
		}
	}

	/// <summary>
	/// Adds the field to the grid at the cell under its transform.
	/// </summary>
	public void Building_Place()
	{
		CellHandler.get.AddObjectAtPosition(this, GetCellPosition);
		Placed = true ;
	}

	/// <summary>
	/// Placed picks the server call: reposition for a field already on the map, first placement for
	/// a new one.
	/// </summary>
	public void Network_Building_Place()
	{
		if(Placed)
		{
			BGClientHandler.get.BuildingRepositionOnMap (data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
		}
		else
		{
			BGClientHandler.get.BuildingPositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);
        }
    }
    
    public void Network_Building_Place_Complete(object networkResponseData)
    {

    }
    
    public void Building_Build()
    {
    }
    #endregion

    #region collision
    /// <summary>
    /// Builds the field's main 2D collider on the root from the collision points in data.
    /// </summary>
    public void Building_SetCollision()
    {
        polygonCollider = GOM.CreatePolygonCollider(buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
    }

    public void Building_GetCollision()
    {
        
    }

    /// <summary>
    /// The crop collider exists only after a crop has reached stage "4", so it is null-checked;
    /// polygonCollider is set in GI_Init.
    /// </summary>
    public void Building_Collision_Enabled(bool isEnabled)
    {
        if (_additionalObjectCollider != null)
        {
            _additionalObjectCollider.enabled = isEnabled;
        }

        polygonCollider.enabled = isEnabled;
    }
    #endregion

    #region movement

    /// <summary>
    /// Rounds a world point to a cell and back, so the field always sits on a cell position; unlike
    /// Building_SetPosition it sets the local position and leaves depth alone.
    /// </summary>
    public void Building_SnapToGrid(Vector3 targetPosition)
    {
        CellVector newPosition = CellHandler.get.WorldPositionToCellVector(targetPosition);
        GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(newPosition) ;
    }

    public void Building_ResetPosition()
    {
        Building_SetPosition(Position);
    }

    /// <summary>
    /// Moves the field to the cell's world position and refreshes its draw depth to match.
    /// </summary>
    public void Building_SetPosition(CellVector cellPosition)
    {
        GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition);
        GI_Object_SetDepth();
    }
    #endregion
    #region GameLogic
    /// <summary>
    /// Only checks whether the gold covers the current price and logs that price; no gold is
    /// removed here, as Build_It does the removal.
    /// </summary>
    public bool Resource_Remove
    {
        get
        {
            bool check = false;

            int priceGoldCurrent = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(this.data);
            Log.get.Set("BuildingGoldPrice -> " + priceGoldCurrent);
            check = ResourceHandler.get.data.GoldCheckPrice(priceGoldCurrent);
            return check;
        }
    }

    /// <summary>
    /// Answer to the not-enough-gold dialog: true destroys the unplaced field, false builds it.
    /// </summary>
    public void BuildOrDestroy(bool destroy)
    {
        if (destroy)
        {
            GI_Destroy();
            return;
        }
        else
        {
            Build_It();
        }
    }
    #endregion
	#region graphics

    /// <summary>
    /// The order matters: the two empty parents must exist before the building object is loaded
    /// into one of them, and the ViewTool added during the load is needed by the depth call inside
    /// Building_ResetPosition. buildingObject starts as this gameObject and is then replaced by the
    /// loaded pool object.
    /// </summary>
    public void GI_Init()
    {
        buildingRoot = gameObject;
        inventoryInProduction = new Dictionary<string, InventoryData>();
        buildingObject = gameObject ; 
        buildingObjectParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
        buildingInventoryObjectsParent = GOM.CreateObjectLocal(gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);

        GI_Object_Load(data.BuildingType);

        Building_SetCollision();
        Building_ResetPosition();
        buildingState = TypesData.STATE_BUILT;
    }

    public void GI_Object_Load(GameObjectType objectType)
    {
        buildingObject = GOM.InstantiatePoolObjectWorld(buildingObjectParent, objectType.Vector, objectType.ScaleVector, objectType.objectName);
        GI_Init_ViewTool();
    }

    public void GI_Init_ViewTool()
    {
        buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
    }


    /// <summary>
    /// Depth comes from the field's cell, and the crop object is drawn 3 above the building.
    /// </summary>
    public void GI_Object_SetDepth()
    {
        int targetDepth = GetDepthByPosition ;
        buildingObjectViewTool.SetDepth(targetDepth);
        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetDepth(targetDepth + 3);
        }
    }

    /// <summary>
    /// Explicit depth used while dragging; here the crop object is kept 2 above the building.
    /// </summary>
    public void GI_Object_SetDepth(int targetDepth)
    {
        buildingObjectViewTool.SetDepth(targetDepth);
        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetDepth(targetDepth + 2);
        }
    }


    public void GI_Object_SetColor(Color buildingColor)
    {
        color = buildingColor;
        buildingObjectViewTool.SetColor((Color32)buildingColor);
        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor((Color32)buildingColor);
        }

    }

    public void SetColor_Blink_Start()
    {
        buildingObjectViewTool.SetColor_Blink_Start();

        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor_Blink_Start();
        } 
    }

    public void SetColor_Blink_Stop()
    {
        buildingObjectViewTool.SetColor_Blink_Stop();

        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetColor_Blink_Stop();
        }
    }
    
    public void GI_Destroy()
    {
        Destroy(this.gameObject);
    }
    
    /// <summary>
    /// The crop object is swapped only when the stage changes; two updates in a row at 0.10 and
    /// 0.20 give "1" both times, so only the first one loads an object. InventoryType needs an
    /// entry for every stage asked for. Stage "4" also registers and starts the crop's idle
    /// animation and turns on its collider.
    /// </summary>
    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
    {
        if (inventoryState != inventoryLastState)
        {
            var objectTypeGot = inventoryItem.InventoryType.Where(a => a.state == inventoryState).ToArray()[0];
            GI_Inventory_ObjectLoad(objectTypeGot);

            inventoryLastState = inventoryState;

            if (inventoryState == "4") // state == "4" ise animasyon başlasın.
            {
                GI_Animation_Init();
                float chance = UnityEngine.Random.Range(0.0f, 1.0f);

                AnimationHandler.get.Play(
                    buildingInventoryObject,
                    inventoryCurrent.InventoryType.Where(a => a.state == "4").ToArray()[0].idle,
                    chance);
            }
            GI_UpdateCollider();
        }
    }

    /// <summary>
    /// With clear set, the crop collider is only turned off. At stage "4" the collider is made once
    /// from data.ColliderPath and later reused by turning it on again.
    /// </summary>
    public void GI_UpdateCollider(bool clear = false)
    {
        if (clear)
        {
            _additionalObjectCollider.enabled = false;
        }
        else if (inventoryLastState == "4")
        {
            if (_additionalObjectCollider == null)
            {
                _additionalObjectCollider = gameObject.AddComponent<PolygonCollider2D>();

                // ColliderPath points are turned into Vector2 using only their x and y.
                Vector2[] points = new Vector2[this.data.ColliderPath.Count];

                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = new Vector2(this.data.ColliderPath[i].x, this.data.ColliderPath[i].y);
                }

                _additionalObjectCollider.SetPath(0, points);
                _additionalObjectCollider.enabled = true;
            }
            else
            {
                _additionalObjectCollider.enabled = true;
            }
        }
    }

    /// <summary>
    /// Every child of the crop parent is destroyed before the new stage object is made, so only one
    /// crop object stays under it. Its depth starts 4 above the building's last common depth.
    /// </summary>
    public void GI_Inventory_ObjectLoad(GameObjectType objectType)
    {
        foreach (Transform child in buildingInventoryObjectsParent.transform)
        {
            Destroy(child.gameObject);
        }

        buildingInventoryObject = GOM.InstantiatePoolObjectLocal(buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
        buildingInventoryObjectViewTool = buildingInventoryObject.AddComponent<ViewTool>();
        buildingInventoryObjectViewTool.SetDepthValue = buildingObjectViewTool.lastSettedCommonDepth + 4;
        inventoryObjectTypeCurrent = objectType;
    }

    /// <summary>
    /// The Animator is looked up on buildingObject on every call, and the last state name is kept.
    /// </summary>
    public void Anim_Play(string animationStateName, bool animationValue)
    {
        animator = buildingObject.GetComponent<Animator>();
        animator.SetBool(animationStateName, animationValue);
        animationLastState = animationStateName;
    }
    #endregion
    #region shortcut

    /// <summary>
    /// Computed from the root's current world position, so during a drag it follows the field
    /// rather than the stored Position.
    /// </summary>
    public CellVector GetCellPosition
    {
        get
        {
            return CellHandler.get.WorldPositionToCellVector(GetBuildingWorldPosition);
        }
    }

    /// <summary>
    /// A round trip through the cell grid, giving the world position of the field's cell and not
    /// its exact transform position.
    /// </summary>
    public Vector3 GetWorldPosition
    {
        get
        {
            return CellHandler.get.CellVectorToWorldPosition(this.GetCellPosition);
        }
    }

    /// <summary>
    /// Writes pass through GOM.ZeroY before being set on the root transform.
    /// </summary>
    public Vector3 GetBuildingWorldPosition
    {
        get
        {
            return buildingRoot.transform.position;
        }
        set
        {
            buildingRoot.transform.position = GOM.ZeroY(value);
        }
    }

    public Vector3 GetBuildingLocalPosition
    {
        get
        {
            return buildingRoot.transform.localPosition;
        }
        set
        {
            buildingRoot.transform.localPosition = GOM.ZeroY(value);
        }
    }

    /// <summary>
    /// A higher world z gives a lower depth. For example, with cellDepthMinusValue 100 and z 10 the
    /// depth is 90.
    /// </summary>
    public int GetDepthByPosition
    {
        get
        {
            return CellHandler.get.cellDepthMinusValue - (int)GetWorldPosition.z;
        }
    }

    /// <summary>
    /// Checks the stored Position and not the live cell, so it shows whether the saved spot is
    /// valid.
    /// </summary>
    public Color GetColorByPosition
    {
        get
        {
            return CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, this.Position) ? Color.white : Color.red;
        }
    }


    #endregion
    public void Building_Common ()
	{
		
	}
	
	#region utility
    private void BG_Callback(object obj)
    {

    }

    /// <summary>
    /// Switches data.Invert and sets the root's x scale from the building object's x scale, negated
    /// when inverting. It then queues command 10010008 with the field's UID and sends it.
    /// </summary>
    public void GI_Do_Invert()
    {
        Vector3 localScaleCurrent = buildingObject.transform.localScale;

        if (!data.Invert)
        {
            buildingRoot.transform.localScale = new Vector3(localScaleCurrent.x * -1.0f, localScaleCurrent.y, localScaleCurrent.z);
            data.Invert = true;
        }
        else 
        {
            buildingRoot.transform.localScale = new Vector3(localScaleCurrent.x, localScaleCurrent.y, localScaleCurrent.z);
            data.Invert = false;
        }

        BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, 10010008, data.UID, string.Empty, string.Empty, 0, 0);
        BGClientHandler.get.SendCommand(BG_Callback);
    }

    /// <summary>
    /// Applies the stored data.Invert to the root without switching it or sending anything to the
    /// server.
    /// </summary>
    public void GI_Check_Invert()
    {
        Vector3 localScaleCurrent = buildingObject.transform.localScale;

        if (!data.Invert)
        {
            buildingRoot.transform.localScale = new Vector3(localScaleCurrent.x, localScaleCurrent.y, localScaleCurrent.z);
        }
        else
        {
            buildingRoot.transform.localScale = new Vector3(localScaleCurrent.x * -1.0f, localScaleCurrent.y, localScaleCurrent.z);
        }
    }
    #endregion
    /// <summary>
    /// Shows the field as selected by tinting it gray; GI_Building_Stroke_Hide undoes it with
    /// white.
    /// </summary>
    public void GI_Building_Stroke_Visible()
    {
        GI_Object_SetColor(Color.gray);
    }

    public void GI_Building_Stroke_Hide()
    {
        GI_Object_SetColor(Color.white);
    }

    #region animation

    public GameObject strokeObject;
 
    public void GI_Animation_Init()
    {
        AnimationHandler.get.Add(buildingInventoryObject);
    }

    public void GI_Animation_Remove()
    {
        AnimationHandler.get.Remove(buildingInventoryObject);
    }

    /// <summary>
    /// When the animation ends, the crop object fades out and is then destroyed.
    /// </summary>
    public void GI_Animation_Play(string animationName)
    {
        AnimationHandler.get.Play(buildingInventoryObject, animationName, DestroyAnimationComplete);
    }

    /// <summary>
    /// Empty or null names are ignored, so no animation or callback runs for them.
    /// </summary>
    public void GI_Animation_Play_And_ReturnMethod(string animationName, Action returnMethod)
    {
        if(string.IsNullOrEmpty(animationName))
        {
            return;
        }

        AnimationHandler.get.Play(buildingInventoryObject, animationName, returnMethod);
    }

    public void DestroyAnimationComplete()
    {
        buildingInventoryObjectViewTool.SetColorDisappear(0.05f, DestroyDisappearComplete);
    }

    public void DestroyDisappearComplete()
    {
        Destroy(buildingInventoryObject);
    }
    #endregion
    #region field_system

    /// <summary>
    /// The crop last harvested, kept after inventoryCurrent is cleared so harvest rewards and
    /// messages can still read it.
    /// </summary>
    public InventoryData inventoryCollected;
    public GameObjectType inventoryObjectTypeCurrent;
    /// <summary>
    /// The crop's extra click collider, made on first reaching stage "4" by GI_UpdateCollider and
    /// turned off at harvest.
    /// </summary>
    public PolygonCollider2D _additionalObjectCollider;


    #endregion
}
