/*
 * A Unity component for a tiled decor building on the cell grid. A press, a hold of one second and
 * a drag lift the building and snap it to cells; release either places it, charging gold or
 * restoring a returned copy, or rejects the drop. Each tile picks a sprite variant from same-ID
 * neighbours to its left and below. It also makes its right and upper neighbours reload through
 * Building_Common, so joined tiles stay matched. The has-tile flags are scratch state that is
 * cleared after each scan, and tileUpdateFromOther stops the refresh from spreading further.
 * GI_Init must run after data is assigned, because almost every member reads data or buildingRoot.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class BuildingTypeDecorTiled : MonoBehaviour, BuildingType, CellObject
{
	/// <summary>
	/// Command codes passed to BGClientHandler.SetCommand by ReturnToStore, GI_Do_Invert and
	/// Network_Building_Place respectively.
	/// </summary>
	private const int COMMAND_RETURN_BUILDING = 10010003;
	private const int COMMAND_INVERT_BUILDING = 10010008;
	private const int COMMAND_RESTORE_BUILDING = 10010010;

	public string inventoryLastState;

	public GameObject buildingObjectParent;
	public GameObject buildingInventoryObjectsParent;
	public GameObject buildingInventoryObject;

	
	public ViewTool buildingObjectViewTool;
	public ViewTool buildingInventoryObjectViewTool;

	
	/// <summary>
	/// Cell recorded at drag start; an invalid drop of an already placed building moves it back
	/// here.
	/// </summary>
	public CellVector lastPlacedPosition;
	
	/// <summary>
	/// RealTime at drag start, compared in OnDrag against the 0.25 s and 1 s hold thresholds.
	/// </summary>
	public  float PressedTime;
	/// <summary>
	/// Set by Building_Place; decides whether Building_Up unregisters the tile and whether
	/// Network_Building_Place sends a reposition or a new placement.
	/// </summary>
	public  bool Placed;
	/// <summary>
	/// True from the one-second hold until release; while it is set, OnDrag snaps the tile instead
	/// of timing, and OnClick is ignored.
	/// </summary>
	public  bool Moving;
	public bool HasAddInventory;
    public Animator animator;
	public string animationLastState;
	public Vector3 buildingPosition;
	/// <summary>
	/// Compared in the snap coroutine so the sprite reloads only when the building enters a
	/// different cell; GI_Init seeds positionCurrent with a far-off cell.
	/// </summary>
	public	CellVector positionLast;
	public CellVector positionCurrent;
	/// <summary>
	/// Prefab name of the loaded variant; the load coroutine skips reinstantiation when the newly
	/// computed name matches it.
	/// </summary>
	public string buildingObjectLastName;
	/// <summary>
	/// Neighbours this tile told to refresh; the next GI_Object_Load_GetType refreshes them again
	/// and clears them, so they re-evaluate after this tile moves away.
	/// </summary>
	public CellObject buildingTileRight;
	public CellObject buildingTileUp;
	/// <summary>
	/// Scratch flags filled by neighbour scans and reset to false at the end of
	/// GI_Object_Load_GetType and setRefference; a neighbour may preset the left or down flag just
	/// before calling Building_Common.
	/// </summary>
	public bool hasTileOnUp;
	public bool hasTileOnDown;
	public bool hasTileOnRight;
	public bool hasTileOnLeft;
	public PolygonCollider2D polygonCollider;

    //коллбек на обновление тайла другим
	public bool tileUpdateFromOther;
	/// <summary>
	/// Set when placement restores a returned copy; Build_It reads it after Network_Building_Place
	/// and then skips the gold charge, XP and purchase sound.
	/// </summary>
	private bool restore;

	/// <summary>
	/// Shape and Position forward to data, so they throw if data is unset.
	/// </summary>
	public List<CellVector> Shape
	{
		get
		{
			return   data.BuildingCellShape;
		}
		set
		{
			data.BuildingCellShape = value;
		}
	}
    /// <summary>
    /// UIDs of the same-ID neighbours found to the right and above in the last scan.
    /// </summary>
    public string up;
    public string right;
	public CellVector Position
	{
		get
		{
			return   data.BuildingPosition;
		}
		set
		{
			data.BuildingPosition = value;
		}
	}

    #region Init
    public object BuildingTypeObject { get; set; }
    public BuildingData data { get; set; }
    public TimeAction buildingTimeAction { get; set; }
    public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
    public Dictionary<string, InventoryData> inventoryInReady { get; set; }
    public InventoryData inventoryCurrent { get; set; }
    public GameObject buildingRoot { get; set; }
    public GameObject buildingObject { get; set; }

    #endregion
		
	public void Initialization()
	{
		
	}
	/// <summary>
	/// Tweens the camera's orthographicSize to zoomMin over 0.5 s. The tween gets a fresh Guid id,
	/// and each update re-centres the camera on this tile.
	/// </summary>
	public void OnDoubleClick()
	{
		CameraHandler.get.cameraAnimationMoveID = System.Guid.NewGuid().ToString();
		
		HOTween.To (CameraHandler.get.mainCamera, 
		                 0.5F,
		                 new TweenParms()
		                 .Prop ("orthographicSize", CameraHandler.get.zoomMin)
		                 .Ease (EaseType.Linear)
	                   .Id (CameraHandler.get.cameraAnimationMoveID)
		                 .OnUpdate(UpdateCameraPosition)
		                 );
	}
	
	public void UpdateCameraPosition ()
	{
		CameraHandler.get.UpdateCameraPosition (CellHandler.get.CellVectorToWorldPosition (GetCellPosition), UICMDecorTiled.get.panel);
	}
	
	public void OnClick()
	{
		if(!Moving)
		{
			UICMDecorTiled.get.UI_DoVisible_Decor(this);
		}
	}
	public void OnPress(bool pressed)
	{
		if(pressed)
		{

			GI_Object_SetColor(Color.gray);
		}
		else
		{
			GI_Object_SetColor(Color.white);
		}
	}

	/// <summary>
	/// Only records the start time and cell; entering move mode is decided later in OnDrag.
	/// </summary>
	public void OnDragStart()
	{
		
		PressedTime = RealTime.time;
		lastPlacedPosition = GetCellPosition;
	}

	public void OnDrag(Vector2 delta)
	{
		
		if(!Moving)
		{
			// Example: pressed at t=10, the drag arrow appears from 10.25 and move mode starts at
			// 11.
			if(PressedTime+0.25f<=RealTime.time)
			{
				UIBuildingDragArrow.get.UI_DoVisible_DragArrow(PressedTime);
			}
			if(PressedTime+1<=RealTime.time)
			{		
				Moving = true;
				UICMDecorTiled.get.UI_DoVisible_Decor(this);
				UIBuildingDragArrow.get.UI_DoHide();
                CameraHandler.get.onDraggedFromObject = true;
			   // Depth 29000 lifts the dragged sprite above others. Building_Up takes a placed
			   // tile out of CellHandler until release, and the reload then picks a variant for
			   // the lifted state.
			   buildingObjectViewTool.SetDepth (29000);
			   Building_Up();
				GI_Object_Load(data.BuildingType);
			}
		}
		else
		{
			GI_Object_SetColor(GetColorByPosition);
			// The passed value is converted as a screen point to world space and then snapped to a
			// cell.
			Building_SnapToGrid (CameraHandler.get.mainCamera.ScreenToWorldPoint((Vector3)delta));
			
		}
	}

	public void OnDragEnd()
	{
		UIBuildingDragArrow.get.UI_DoHide();
		if(Moving)
		{
			// A valid drop moves a placed tile again, or builds a new one if gold suffices or a
			// returned copy with this ID exists; otherwise a shortfall prompt is shown.
			if(CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition))
			{
				if(Placed)
				{	
					Network_Building_Place();
					Building_Place();
					GI_Object_SetDepth();
				}
				else
				{
					// Resource_Remove only checks the price; gold is deducted in Build_It.
					if(Resource_Remove || BuildingHandler.get.data.DeletedDecorBuildingCountByID(data.ID)>0)
					{
						Build_It();
					}
					else
					{
						int Gold = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
						// Shows the shortfall, e.g. price 120 with 100 gold gives 20;
						// BuildOrDestroy receives the player's choice.
						UINotEnough.get.NotEnoughGold(Gold-ResourceHandler.get.Gold, BuildOrDestroy); 
					}
				}
				
			}
			else
			{
				// An invalid drop sends a placed tile back to its starting cell and re-registers
				// it; a new, never placed tile is destroyed.
				if(Placed)
				{
					Building_SetPosition(lastPlacedPosition);
					Building_Place();
                    GI_Object_Load (data.BuildingType);
                    UICMDecorTiled.get.UI_SetPosition();
				}
				else
				{
					GI_Destroy();
				}
				
			}
			Moving = false;
			SetColor_Blink_Stop();
			GI_Object_SetColor(Color.white);
		}
		
		
	}

	/// <summary>
	/// Network_Building_Place runs first because it may set restore, which decides whether gold is
	/// charged below; it also still sees Placed as false, so a new-placement or restore command is
	/// sent.
	/// </summary>
	public void Build_It ()
	{
		BuildingHandler.get.data.Building_OnMap_Add(this);
		Network_Building_Place();
		Building_Place();
		GI_Object_SetDepth();
		if(!restore)
		{
			int Gold = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
			ResourceHandler.get.data.RemoveGold(Gold);
			UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, data.ExperienceData.AddedExperienceForBuy, transform.position, false);
			AudioHandler.get.AudioPlay("store_buy", gameObject);
		}
		UIStore.get.UI_DoVisible();
		// During fade or window tutorial steps the store reopened above is hidden again.
		if(TutorialHandler.get.currentTutorialData!=null)
		{
			if(TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE || TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
			{
				UIStore.get.UI_DoHide();
			}
		}
	}
	/// <summary>
	/// Looks left and below for same-ID tiles and points their buildingTileRight or buildingTileUp
	/// at whatever CellHandler reports for this cell, so their next load refreshes it.
	/// </summary>
	public void setRefference()
	{
		
		CellVector position=GetCellPosition;

		CellObject left = CellHandler.get.GetBuildingAtPosition(new CellVector(position.x-1, position.y));
		CellObject down = CellHandler.get.GetBuildingAtPosition(new CellVector(position.x, position.y-1));

        	if(left!=null && left.data != null && left.data.ID==data.ID)
			{
				hasTileOnLeft = true;
			}

			if(down!=null && down.data != null && down.data.ID==data.ID)
			{
				hasTileOnDown = true;
			}
	        if(hasTileOnLeft)
			{
	          BuildingTypeDecorTiled buildingLeft = left.BuildingTypeObject as BuildingTypeDecorTiled;
              buildingLeft.buildingTileRight = CellHandler.get.GetBuildingAtPosition(position);
			}
        
			if(hasTileOnDown)
			{
	          BuildingTypeDecorTiled buildingLeft = down.BuildingTypeObject as BuildingTypeDecorTiled;
              buildingLeft.buildingTileUp = CellHandler.get.GetBuildingAtPosition(position);
			}

			hasTileOnLeft=false;
			hasTileOnDown=false;
	}

    #region Inventory

    public void Inventory_Add(InventoryData inventoryItem)
    {

    }

    public void Inventory_Remove()
    {
    
    }


    public void Inventory_SpeedUp(int speedUpCost)
    {

    }


    public void Network_Inventory_Add(InventoryData inventoryItem)
    {

    }


    public void Network_Inventory_Add_Complete()
    {

    }

    #endregion

    #region Building Child

    public void Network_Building_Child_Add(BuildingType buildingTypeChild, object buildingObject)
    {
      
    }

    public void Network_Building_Child_Remove()
    {

    }

    #endregion

    #region Building

    public void Building_SpeedUp(int speedUpCost)
	{

	}


	/// <summary>
	/// Unregisters only a tile that was placed, so a new tile being dragged from the store is never
	/// removed from CellHandler.
	/// </summary>
	public void Building_Up()
	{
		if(Placed)
		{
			CellHandler.get.RemoveObject(this);
		}
	} 

	/// <summary>
	/// Registers at the current cell and then links neighbours; Placed is set last, so callers run
	/// Network_Building_Place before this to send the right command.
	/// </summary>
	public void Building_Place()
	{
		
			CellHandler.get.AddObjectAtPosition(this, GetCellPosition);
			setRefference();

		Placed = true;
	}

	/// <summary>
	/// Three paths: a placed tile sends a reposition; a returned copy with this ID is restored at
	/// the cell, one copy is removed from the deleted list and restore is set; otherwise a new
	/// placement is sent.
	/// </summary>
	public void Network_Building_Place()
	{
		if(Placed)
		{
			BGClientHandler.get.BuildingRepositionOnMap(data.UID, data.ID, GetCellPosition, Network_Building_Place_Complete);

        }
		else
		{
			if(BuildingHandler.get.data.DeletedDecorBuildingCountByID(data.ID)>0)
			{
				BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, COMMAND_RESTORE_BUILDING, data.UID, string.Empty, string.Empty, GetCellPosition.x, GetCellPosition.y);
				BGClientHandler.get.SendCommand(BG_Callback);
				BuildingHandler.get.data.DeletedDecorBuildingRemove(data.ID);
				restore = true;
			}
			else
			{
                BGClientHandler.get.BuildingPositionOnMapDecorTiled(data.UID, data.ID, GetCellPosition, Network_Add_Building_Place_Complete);
			}
		}
	}
	
	/// <summary>
	/// On success counts one more building of this ID toward achievements; on failure shows the
	/// connection-lost UI.
	/// </summary>
	public void Network_Add_Building_Place_Complete(object networkResponseData)
	{
		BGCommand.BGCommandResponse response = networkResponseData as BGCommand.BGCommandResponse;
		if(response.isDone)
		{
			AchievementHandler.get.Buildings(data.ID, 1);
		}
		else
		{
			UIConnectionLost.get.UI_DoVisible();
		}
	}

	public void Network_Building_Place_Complete(object networkResponseData)
	{
		
	}

	/// <summary>
	/// Builds the polygon collider on buildingRoot from the data's collision points;
	/// Building_Collision_Enabled needs this to have run first.
	/// </summary>
	public void Building_SetCollision()
    {
		Vector2[] points=GOM.SerializableVectorToVector(data.BuildingCollisionVectors);
		
		polygonCollider =  GOM.CreatePolygonCollider(buildingRoot, points);
    }
	
	public void Building_GetCollision()
	{
		
	}
	
	public void Building_Collision_Enabled(bool isEnabled)
	{
		polygonCollider.enabled = isEnabled;
	}
	
	public void Building_SnapToGrid(Vector3 targetPosition)
	{
		
		StartCoroutine ( Building_SnapToGrid_Coroutine(targetPosition));
	}

    /// <summary>
    /// All the work happens before the only yield, so StartCoroutine applies the snap at once. The
    /// sprite and UI position refresh only when the cell changes.
    /// </summary>
    IEnumerator Building_SnapToGrid_Coroutine(Vector3 targetPosition)
	{
		CellVector cellPosition =  CellHandler.get.WorldPositionToCellVector(targetPosition);

		GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition, Shape);

		positionCurrent = GetCellPosition;
		if(positionLast!=positionCurrent)
		{
			GI_Object_Load(data.BuildingType);
			positionLast = positionCurrent;
            UICMDecorTiled.get.UI_SetPosition();
		}
		
		yield return null;
		
	}
	
	public void Building_ResetPosition()
	{
		Building_SetPosition(Position);
	}

	/// <summary>
	/// Writes through GetBuildingWorldPosition, which zeroes Y, then refreshes depth for the new
	/// cell.
	/// </summary>
	public void Building_SetPosition(CellVector cellPosition)
	{
		GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition(cellPosition, Shape);
		
		GI_Object_SetDepth();
	}
	
    #endregion

	
	
	
	/// <summary>
	/// Logs the current price and returns GoldCheckPrice's result.
	/// </summary>
	public bool Resource_Remove
	{
		get
		{
			bool isDone=false;
			
			int Gold = BuildingHandler.get.data.GetBuildingCurrentGoldPrice(data);
			Log.get.Set("BuildingGoldPrice -> "+Gold);
			
			isDone = ResourceHandler.get.data.GoldCheckPrice(Gold);
			
			return isDone;
		}
	}

	/// <summary>
	/// Callback for the not-enough-gold prompt: true discards the dragged tile, false builds it
	/// anyway.
	/// </summary>
	public void BuildOrDestroy(bool destroy)
	{
		if(destroy)
		{
			GI_Destroy();
		}
		else
		{
			Build_It();
		}
	}

	#region GameInstance

	/// <summary>
	/// Order matters: buildingRoot backs every position getter, the parents must exist before the
	/// sprite loads, and the collider attaches to buildingRoot. The far-off positionCurrent makes
	/// the first snap count as a cell change.
	/// </summary>
	public void GI_Init()
	{
        buildingRoot = transform.gameObject;

		inventoryInProduction = new Dictionary<string, InventoryData>();

		positionCurrent = new CellVector(-10000,0);
        buildingObjectParent = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
		buildingInventoryObjectsParent = GOM.CreateObjectLocal(transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);
        GI_Object_Load(data.BuildingType);
        Building_SetCollision();
		Building_ResetPosition();
		BuildingTypeObject = this;
	}


	public void GI_Object_Load(GameObjectType objectType)
	{
		StartCoroutine (GI_Object_Load_Coroutine(objectType));
	}

	/// <summary>
	/// The old object is destroyed only when the variant name changes; a replacement gets its
	/// inversion reapplied, a new ViewTool and depth.
	/// </summary>
	IEnumerator GI_Object_Load_Coroutine(GameObjectType objectType)
	{
        string buildingObjectCurrentName = GI_Object_Load_GetType(objectType.objectName);

		if(buildingObjectLastName!=buildingObjectCurrentName)
        {
            bool reload = buildingObject != null;
            if (reload)
            {
                Destroy(buildingObject);
            }

			buildingObject = GOM.InstantiatePoolObjectLocal(buildingObjectParent, objectType.Vector, Vector3.one, buildingObjectCurrentName);
			if (reload)
			{
				GI_Check_Invert();
			}

            GI_Init_ViewTool();
            GI_Object_SetDepth();
			buildingObjectLastName = buildingObjectCurrentName;
        }

		yield return null;
	}

	/// <summary>
	/// First refreshes the neighbours linked in the previous call, then scans the four neighbouring
	/// cells for tiles with the same ID. Example: a match to the left only gives
	/// objectName+"_UpDown", below only gives "_LeftRight", both give "_LeftRighUpDown", none gives
	/// "_Default".
	/// </summary>
	public string GI_Object_Load_GetType(string objectName)
	{
		if(buildingTileRight!=null)
		{
			buildingTileRight.Building_Common();
			buildingTileRight = null;
		}
		
		if(buildingTileUp!=null)
		{
			buildingTileUp.Building_Common();
			buildingTileUp = null;
		}
		string name = objectName+"_Default"; 
			CellVector position=GetCellPosition;

        	CellObject left = CellHandler.get.GetBuildingAtPosition(new CellVector(position.x-1, position.y));
			CellObject right = CellHandler.get.GetBuildingAtPosition(new CellVector(position.x+1, position.y));
			CellObject up = CellHandler.get.GetBuildingAtPosition(new CellVector(position.x, position.y+1));
			CellObject down = CellHandler.get.GetBuildingAtPosition(new CellVector(position.x, position.y-1));
			
			if(right!=null && right.data != null && right.data.ID==data.ID)
			{
				hasTileOnRight = true;
			}
			
			if(up!=null  && up.data != null  && up.data.ID==data.ID)
			{
				hasTileOnUp = true;
			}
			
			if(left!=null && left.data != null  && left.data.ID==data.ID)
			{
				hasTileOnLeft = true;
			}
			
			if(down!=null  && down.data != null  && down.data.ID==data.ID)
			{
				hasTileOnDown = true;
			}
			
			// The neighbour's left flag is preset before its reload, so it counts this tile as
			// joined even when CellHandler does not report this tile there, e.g. while it is
			// lifted by Building_Up during a drag.
			if(hasTileOnRight && !tileUpdateFromOther)
			{
				
				BuildingTypeDecorTiled buildingRight = right.BuildingTypeObject as BuildingTypeDecorTiled;
				buildingRight.hasTileOnLeft = true;
				right.Building_Common();
                
                buildingTileRight = right;

                this.right = right.data.UID;
			}
			
			if(hasTileOnUp && !tileUpdateFromOther)
			{
				
				BuildingTypeDecorTiled buildingUp = up.BuildingTypeObject as BuildingTypeDecorTiled;
				buildingUp.hasTileOnDown = true;
				up.Building_Common();
				buildingTileUp = up;
                
                this.up = up.data.UID;
			}
			
			if(hasTileOnLeft)
			{
				name = objectName+"_UpDown";
			}
			
			if(hasTileOnDown)
			{
				name = objectName+"_LeftRight";
			}
			
			if(hasTileOnLeft && hasTileOnDown)
			{
				name = objectName+"_LeftRighUpDown";
			}
			
			// Clears all four flags, including ones preset by neighbours, so the next scan starts
			// fresh.
			hasTileOnRight=false;
			hasTileOnUp=false;
			hasTileOnLeft=false;
			hasTileOnDown=false;
        return name;
	}

    /// <summary>
    /// Records a deleted copy (which later placement can restore for free), unregisters, relinks
    /// neighbours, sends the return command, animates the item toward the store button, then
    /// destroys this object.
    /// </summary>
    public void ReturnToStore()
	{
		BuildingHandler.get.data.DeletedDecorBuilding_Add(data);
		Building_Up();
		setRefference();
		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, COMMAND_RETURN_BUILDING, data.UID);
		BGClientHandler.get.SendCommand (BG_Callback);
		UIAnimation.get.MoveDecorItem(data.UiType.sprite_name, GetWorldPosition, UIStore.get.ui_store_button_open.transform.position);
		GI_Destroy();
	}

    public void GI_Object_Load_Type()
    {
        GI_Object_Load(data.BuildingType);
    }

    public void GI_Init_ViewTool()
    {
        buildingObjectViewTool = buildingObject.AddComponent<ViewTool>();
    }

    /// <summary>
    /// Depth is cellDepthMinusValue minus the truncated world z; e.g. 1000 and z 12.7 give 988,
    /// with the inventory object one above at 989.
    /// </summary>
    public void GI_Object_SetDepth()
    {
        int Depth = GetDepthByPosition;
        if (buildingObjectViewTool != null)
        {
            buildingObjectViewTool.SetDepth(Depth);
        }


        if (buildingInventoryObjectViewTool != null)
        {
            buildingInventoryObjectViewTool.SetDepth(Depth + 1);
        }
    }

	public void GI_Object_SetColor(Color buildingColor)
	{
		buildingObjectViewTool.SetColor((Color32)buildingColor);

		if(buildingInventoryObjectViewTool!=null)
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

	/// <summary>
	/// Destroys the whole building root, including the sprite and collider children.
	/// </summary>
	public void GI_Destroy()
	{
		if(transform != null)
		{
			Destroy (transform.gameObject);
		}
	}

    public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState)
    {
    }

    public void GI_Inventory_ObjectLoad(GameObjectType objectType)
    {
    }
	#endregion

	
	#region GameProperties

	/// <summary>
	/// Derived from the root transform, not data.Position, so during a drag it follows the snapped
	/// cell.
	/// </summary>
	public CellVector GetCellPosition{
		get{
			
			return CellHandler.get.WorldPositionToCellVector (GetBuildingWorldPosition);
		}
	}

	/// <summary>
	/// The cell converted back to world space with the shape offset applied by
	/// CellVectorToWorldPosition.
	/// </summary>
	public Vector3 GetWorldPosition{
		get{
			return CellHandler.get.CellVectorToWorldPosition(GetCellPosition, Shape);
		}
	}
	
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

	public int GetDepthByPosition
	{
		get
		{
			return  CellHandler.get.cellDepthMinusValue - (int)GetWorldPosition.z;
		}
	}

	/// <summary>
	/// White where the shape fits at the current cell, red otherwise; OnDrag tints the tile with it
	/// while moving.
	/// </summary>
	public Color GetColorByPosition
	{
		get
		{
			return CellHandler.get.CanObjectBePlacedAtPosition(data.BuildingCellShape, GetCellPosition)?Color.white:Color.red;
		}
	}
	#endregion

	/// <summary>
	/// Reloads this tile's variant without pushing refreshes onward, then relinks its left and
	/// lower neighbours.
	/// </summary>
	public void Building_Common()
	{
		tileUpdateFromOther = true;
		GI_Object_Load_Type();
		tileUpdateFromOther = false;
		setRefference();
	}

	private void BG_Callback(object obj)
	{
	}

	/// <summary>
	/// Sets an absolute x scale of -1 or 1, flips data.Invert and sends the invert command.
	/// </summary>
	public void GI_Do_Invert()
	{
		if(!data.Invert)
		{
			buildingObject.transform.localScale = new Vector3(-1,1,1);
			data.Invert= true;
		}
		else
		{
			buildingObject.transform.localScale = new Vector3(1,1,1);
			data.Invert= false;
		}

		BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, COMMAND_INVERT_BUILDING, data.UID);
		BGClientHandler.get.SendCommand(BG_Callback);
	}

	/// <summary>
	/// Applies inversion relative to the current scale by negating x when data.Invert is set, as
	/// used after a replacement object is instantiated.
	/// </summary>
	public void GI_Check_Invert()
	{
		Vector3 scale=buildingObject.transform.localScale;
		if(!data.Invert)
		{
			buildingObject.transform.localScale = new Vector3(scale.x,scale.y, scale.z);

		}
		else
		{
			buildingObject.transform.localScale = new Vector3(scale.x*-1,scale.y, scale.z);

		}
	}
}
