/*
 * Drives an obstacle placed on the cell grid: it opens the obstacle menu on click, zooms the
 * camera onto it on double click, and removes it in exchange for an inventory item. Removal runs
 * Network_Inventory_Add, then DestroyObstacleCheck, then the destroy animation, then
 * DestroyAnimationComplete, then DestroyDisappearComplete, which takes the obstacle off the grid
 * and destroys its GameObject. HasAddInventory is the shared flag: once set, clicks, press tinting
 * and further adds are ignored. GI_Init must run after data is assigned, because loading,
 * collision and topCell all read it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System;
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class BuildingTypeObstacle : MonoBehaviour, BuildingType, CellObject {

	public void Initialization () {

	}

	#region gameplay

	public void OnDoubleClick () {

		// A fresh GUID tags this tween, so the camera handler's stored ID always names the newest
		// zoom animation.
		CameraHandler.get.cameraAnimationMoveID = Guid.NewGuid().ToString();
		// Tweens orthographicSize to zoomMin over 0.5 seconds at linear speed, and re-centres the
		// camera on every update.
		HOTween.To (
			CameraHandler.get.mainCamera,
			0.5f, 
			new TweenParms ()
			.Prop ("orthographicSize", CameraHandler.get.zoomMin)
			.Ease (EaseType.Linear)
			.Id (CameraHandler.get.cameraAnimationMoveID)
			.OnUpdate (UpdateCameraPosition)
		);		

	}

	public void UpdateCameraPosition ()
	{
		// Targets the obstacle's current cell plus the first shape cell stored in topCell, and
		// hands the obstacle panel to the camera handler.
		CameraHandler.get.UpdateCameraPosition (CellHandler.get.CellVectorToWorldPosition(GetCellPosition + topCell), UICMObstacle.get.panel);
	}

	public void OnClick () {
		if (Moving != true) {
			// Only obstacles whose row y is above 17 open the menu. Building_ResetPosition turns
			// the collider off for y of 17 or less, so both checks use the same threshold.
			if (Position.y > 17 && HasAddInventory != true) {
				UICMObstacle.get.UI_DoVisible_Obstacle (this);
				AudioHandler.get.AudioPlay ("obstacle_click", this.data.Name, this.gameObject);
			}
		}
	}

	public float PressedTime;
	public void OnPress (bool pressed) {
		// After removal has started, pressing no longer changes the tint.
		if (HasAddInventory == true) {
			return;
		}
		if (pressed == true) {
			// While held down, the sprite and any inventory sprite are darkened to 200/255 grey.
			GI_Object_SetColor(new Color32(200, 200, 200, 255));
		} else {
			GI_Object_SetColor(Color.white);
		}
	}
	public void OnDragStart () {
		PressedTime = RealTime.time;
		// Records the cell the object occupies when the drag begins.
		lastPlacedPosition = GetCellPosition;
	}
	public void OnDrag (Vector2 delta) {
	}
	public void OnDragEnd () {
	}

	#endregion

	#region Inventoryngs

	public void Inventory_Add (InventoryData inventoryItem) {
		if (HasAddInventory == true) {
			return;
		}
		{
			List<InventoryTypeData> requireObject = inventoryItem.requireObject;
			bool require = true;
			// The loop does not stop early, so every requirement is checked. An empty list leaves
			// require true.
			for (int i = 0; i < requireObject.Count; i++) {
				if (InventoryHandler.get.data.RemoveInventoryCheck (requireObject [i].ID, requireObject [i].Count) != true) {
					require = false;
				}
			}
			// Consumes one unit of the item only when every requirement can be met. The && stops
			// RemoveInventory from running if a requirement failed.
			if (require == true && InventoryHandler.get.data.RemoveInventory (inventoryItem, 1) == true) {
				// A new UID keys the item in inventoryInProduction, so repeated items of the same
				// type do not collide.
				inventoryItem.UID = System.Guid.NewGuid ().ToString ();
				inventoryItem.TimeAction.StartTime = System.DateTime.Now;
				inventoryInProduction.Add (inventoryItem.UID, inventoryItem);
				Inventory_Production (inventoryItem);
				HasAddInventory = true;
			} else {

			}
		}
	}
	public void Network_Inventory_Add (InventoryData inventoryItem) {
		if (HasAddInventory == true) {
			return;
		}
		// Does not check the requirements itself. DestroyObstacleCheck decides by whether one unit
		// can be removed.
		DestroyObstacleCheck ( inventoryItem);
		UICMObstacle.get.UI_DoHide ();
	}
	public void Inventory_Remove () {
		if (HasAddInventory == true) {
			// Gives inventoryCurrent back with a count of 2. Only a successful add clears the
			// ready entry and the flag, so the obstacle stays locked if the add fails.
			if (InventoryHandler.get.data.AddInventory (inventoryCurrent, 2) == true) {
				inventoryInReady.Remove (inventoryCurrent.UID);
				inventoryCurrent = null;
				HasAddInventory = false;
			}
		}
	}

	public void DestroyObstacleCheck (InventoryData inventoryItem) {
		// Removes one unit of the stored inventory entry that matches inventoryItem. Success
		// commits the obstacle to removal.
		if (InventoryHandler.get.data.RemoveInventory (InventoryHandler.get.data.GetData(inventoryItem), 1) == true) {
			// Set first so that clicks, presses and further adds stop during the animation.
			HasAddInventory = true;
			CameraHandler.get.onDraggedFromObject = false;
			// An obstacle type with no destroy animation skips straight to the completion step.
			if (string.IsNullOrEmpty (currentGameObjectType.destroy) == false) {
				GI_Animation_Play (currentGameObjectType.destroy, DestroyAnimationComplete);
			} else {
				DestroyAnimationComplete ();
			}
			AudioHandler.get.AudioPlay ("obstacle_destroy", this.data.Name, this.gameObject);
			// The server delete request runs at the same time as the local animation, and its
			// callback does nothing.
			BGClientHandler.get.ObstacleDelete(TypesData.TYPE_OBSTACLE_DELETED, data.ID, Network_DestroyObstacleCheck_Complete);
		} else {
			// On failure, builds a one-item shortfall list. Its retry callback is
			// Network_Inventory_Add, so a retry repeats this whole check.
			List<InventoryTypeData> requireObject = new List<InventoryTypeData>();
			InventoryTypeData ittd = new InventoryTypeData ();
			ittd.ID = inventoryItem.ID;
			ittd.Count = 1;
			requireObject.Add (ittd);
			UINotEnoughInventory.get.UI_DoVisible_ByData (requireObject, Network_Inventory_Add, inventoryItem);
		}
	}
	public void Network_DestroyObstacleCheck_Complete (object networkResponseData) {
	}
	public void DestroyObstacle () {
		CellHandler.get.RemoveObject (this);
		Destroy (this.transform.gameObject);
	}

	public void Network_Inventory_Add_Complete () {

	}
	#endregion

	#region Production

	public void Inventory_Production (InventoryData inventoryItem) {
	}
	public void Inventory_Production_Update (object returnObject) {
	}
	public void Inventory_Production_Complete (object returnObject) {
		// The cast gives null if returnObject is not an InventoryData.
		InventoryData data = returnObject as InventoryData;
	}
	public void Inventory_SpeedUp (int speedUpCost) {

	}
	#endregion

	#region building childs

	public void Network_Building_Child_Add (BuildingType buildingTypeChild, object buildingObject) {
	}

	public void Network_Building_Child_Remove () {
	}
	#endregion

	#region building

	public void Building_SpeedUp (int speedUpCost) {
	}
	public void Building_Up () {
		// Frees the grid cells at the stored Position, not at the transform's current cell.
		CellHandler.get.RemoveObjectAtPosition (Position);
	}
	public void Building_Place () {
		CellHandler.get.AddObjectAtPosition (this, Position);
	}

	public void Building_Build () {
	}
	public void Building_SetCollision () {
		// Builds the polygon collider on buildingRoot from the serialized vectors in data, so
		// buildingRoot must be set first.
		polygonCollider = GOM.CreatePolygonCollider (buildingRoot, GOM.SerializableVectorToVector(data.BuildingCollisionVectors));
	}
	public void Building_GetCollision () {
	}
	public void Building_Collision_Enabled (bool isEnabled) {
		polygonCollider.enabled = isEnabled;
	}
	public void Building_SnapToGrid (Vector3 targetPosition) {
		// Converts the target to a cell and back to a world position, so the local position lands
		// on a cell position for this Shape.
		CellVector newCellPosition = CellHandler.get.WorldPositionToCellVector (targetPosition);
		GetBuildingLocalPosition = CellHandler.get.CellVectorToWorldPosition (newCellPosition, Shape);	
	}
	public void Building_ResetPosition () {
		// Moves the transform back to the stored Position and recomputes the depth.
		Building_SetPosition (Position);
		if (Position.y <= 17) {
			polygonCollider.enabled = false;
		}
	}
	public void Building_SetPosition (CellVector cellPosition) {
		GetBuildingWorldPosition = CellHandler.get.CellVectorToWorldPosition (cellPosition, Shape);
		GI_Object_SetDepth ();
	}
	public void Resource_Remove () {
	}

	#endregion

	#region base

	/// <summary>
	/// Reads and writes data directly, so changes persist in the BuildingData.
	/// </summary>
	public System.Collections.Generic.List<CellVector> Shape {
		get{ 
			return data.BuildingCellShape;
		}
		set {
			data.BuildingCellShape = value;
		}
	}
	public CellVector Position {
		get{ 
			return data.BuildingPosition;
		}
		set {
			data.BuildingPosition = value;
		}
	}
	public object BuildingTypeObject { get; set; }
	public BuildingData data { get; set; }
	public TimeAction buildingTimeAction { get; set; }
	public bool Placed;
	public bool Moving;
	public bool HasAddInventory;

	public Dictionary<string, InventoryData> inventoryInProduction { get; set; }
	public Dictionary<string, InventoryData> inventoryInReady { get; set; }
	public InventoryData inventoryCurrent { get; set; }

	public GameObject buildingRoot { get; set; }
	public GameObject buildingObjectParent;
	public GameObject buildingInventoryObjectsParent;
	public GameObject buildingObject { get; set; }
	public GameObject buildingInventoryObject;
	public ViewTool buildingObjectViewTool;
	public ViewTool buildingInventoryObjectViewTool;
	public CellVector lastPlacedPosition;
	public string inventoryLastState;
	public Animator animator;
	public string animationLastState;
	public GameObjectType currentGameObjectType;

	public PolygonCollider2D polygonCollider;

	public void GI_Init () {
		// Set first because the position getters and Building_SetCollision read buildingRoot.
		buildingRoot = transform.gameObject;
		inventoryInProduction = new Dictionary<string, InventoryData> ();
		inventoryInReady = new Dictionary<string, InventoryData> ();
		buildingObject = this.transform.gameObject;
		// Two child containers keep the obstacle sprite and the inventory sprites apart.
		// GI_Inventory_ObjectLoad clears only the second one.
		buildingObjectParent = GOM.CreateObjectLocal (this.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectParent);
		buildingInventoryObjectsParent = GOM.CreateObjectLocal (this.transform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.buildingObjectInventoryParent);
		GI_Object_Load (data.BuildingType);
		Building_SetCollision ();
		// Needs at least one cell in Shape. The first cell becomes the camera focus offset used in
		// UpdateCameraPosition.
		CellVector frstlct = Shape [0];
		topCell = frstlct;
	}

	public CellVector topCell;

	public void GI_Object_Load (GameObjectType objectType) {
		// Order matters: currentGameObjectType and the ViewTool must exist before
		// GI_Animation_Init plays the idle animation on them.
		buildingObject = GOM.InstantiatePoolObjectWorld (buildingObjectParent, objectType.Vector, Vector3.one, objectType.objectName);
		currentGameObjectType = objectType;
		GI_Init_ViewTool ();
		GI_Animation_Init ();
	}
	public void GI_Init_ViewTool () {
		buildingObjectViewTool = buildingObject.AddComponent<ViewTool> ();
	}
	public void GI_Object_SetDepth () {
		// The inventory sprite is drawn one depth level above the obstacle.
		int depth = GetDepthByPosition;
		buildingObjectViewTool.SetDepth (depth);
		if (buildingInventoryObjectViewTool != null) {
			buildingInventoryObjectViewTool.SetDepth (depth + 1);
		}
	}
	public void GI_Object_SetColor (Color buildingColor) {
		buildingObjectViewTool.SetColor (buildingColor);
		if (buildingInventoryObjectViewTool != null) {
			buildingInventoryObjectViewTool.SetColor (buildingColor);
		}
	}
	public void GI_Destroy () {
		Destroy (this.transform.gameObject);
	}
	public void GI_Inventory_UpdateState (InventoryData inventoryItem, string inventoryState) {
		if (inventoryState != inventoryLastState) {
			// Expects the item type to list at least one GameObjectType whose state matches; the
			// first match is used. Unchanged states are skipped, so nothing is reloaded.
			GameObjectType objectType = inventoryItem.InventoryType.Where (a => a.state == inventoryState).ToArray () [0];
			GI_Inventory_ObjectLoad (objectType);
			inventoryLastState = inventoryState;
		}
	}
	public void GI_Inventory_ObjectLoad (GameObjectType objectType) {
		// Every existing inventory sprite is destroyed before the new one is created, so at most
		// one is shown.
		foreach (Transform child in buildingInventoryObjectsParent.transform) {
			Destroy (child.gameObject);
		}
		buildingInventoryObject = GOM.InstantiatePoolObjectLocal (buildingInventoryObjectsParent, objectType.Vector, Vector3.one, objectType.objectName);
		buildingInventoryObjectViewTool = buildingInventoryObject.AddComponent<ViewTool> ();
		// Placed two depth levels above the obstacle's last common depth, until the next
		// GI_Object_SetDepth resets it to depth + 1.
		buildingInventoryObjectViewTool.SetDepthValue = buildingObjectViewTool.lastSettedCommonDepth + 2;
	}
	public void Anim_Play (string animationStateName, bool animationValue) {
		// Looks up the Animator again on every call.
		animator = buildingObject.GetComponent<Animator> ();
		animator.SetBool (animationStateName, animationValue);
		animationLastState = animationStateName;
	}

	#endregion

	#region getters

	public CellVector GetCellPosition {
		get {
			// Comes from the transform, not from data.Position, so during a drag it gives the cell
			// under the object.
			return CellHandler.get.WorldPositionToCellVector (GetBuildingWorldPosition);
		}
	}
	public Vector3 GetWorldPosition {
		get {
			return CellHandler.get.CellVectorToWorldPosition (GetCellPosition, Shape);
		}
	}
	public Vector3 GetBuildingWorldPosition {
		get {
			return buildingRoot.transform.position;
		}
		set {
			buildingRoot.transform.position = GOM.ZeroY (value);
		}
	}
	public Vector3 GetBuildingLocalPosition {
		get {
			return buildingRoot.transform.localPosition;
		}
		set {
			buildingRoot.transform.localPosition = GOM.ZeroY (value);
		}
	}
	public int GetDepthByPosition {
		get {
			// The (int) cast truncates z. For example, with cellDepthMinusValue 1000 and z 12.7
			// the depth is 1000 - 12 = 988, so a larger z gives a smaller depth.
			return (CellHandler.get.cellDepthMinusValue - (int)GetWorldPosition.z);
		}
	}
	public Color GetColorByPosition {
		get {
			// Red means the stored shape cannot be placed at Position.
			return CellHandler.get.CanObjectBePlacedAtPosition (data.BuildingCellShape, Position) ? Color.white : Color.red;
		}
	}
	#endregion

	public void Building_Common () {
	}

	#region animation

	public void GI_Animation_Init () {
		AnimationHandler.get.Add (buildingObject);
		// A random start offset between 0 and 1 keeps obstacles of the same type from playing idle
		// in step.
		float timeOffset = UnityEngine.Random.Range (0f, 1f);
		AnimationHandler.get.Play (buildingObjectViewTool.gameObject, currentGameObjectType.idle, timeOffset);
	}

	public void GI_Animation_Remove () {
		AnimationHandler.get.Remove (buildingObject);
	}

	public void GI_Animation_Play (string animationName, Action returnMethod) {
		AnimationHandler.get.Play (buildingObject, animationName, returnMethod);
	}

	#endregion

	#region destroy animation

	public void DestroyAnimationComplete () {
		// Awards the experience value from data at the obstacle's position, then fades the sprite
		// out over 1 second.
		UILevel.get.UI_Resource_Add (TypesData.TYPE_LEVEL_XP, data.ExperienceData.AddedExperienceForBuy, this.transform.position, false);
		buildingObjectViewTool.SetColorDisappear (1f, DestroyDisappearComplete);
	}

	public void DestroyDisappearComplete () {
		// Grid cells are freed before the GameObject is destroyed.
		Building_Up ();
		GI_Destroy ();
	}

	#endregion

	#region building stroke

	public void GI_Building_Stroke_Visible () {
		// Grey marks the highlight. Hiding it restores white, the same colour a released press
		// sets.
		GI_Object_SetColor (Color.gray);
	}
	public void GI_Building_Stroke_Hide () {
		GI_Object_SetColor (Color.white);
	}
	#endregion
}
