/*
 * Drives one visiting neighbour character in the world. It loads the character's view object,
 * walks it in along its arrival waypoints, waits while it stands for the player's answer, then
 * walks it out along its departure waypoints and destroys it. The string characterState steers
 * Character_State_Handle_Coroutine, which is started again after each tween, animation or answer;
 * each pass does one step and sets the next state. DoYes, DoNo and DoWait are the player's answers
 * and report to the server and to GameLogic. Once the character has left, CharacterNeighborHandler
 * is asked for the next visitor.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class CharacterNeighbor : MonoBehaviour {
	/// <summary>
	/// Must be assigned before GI_Init, which reads its arrival flag, object type, collision points
	/// and waypoints from it.
	/// </summary>
	public CharacterNeighborData data;
	
	public GameObject characterRoot;
	public GameObject characterObject;
	public GameObject characterObjectParent;
	public ViewTool CharacterObjectViewTool;

	public CellVector lastPlacedPosition;
	/// <summary>
	/// Set by GI_Animation_Happy and cleared only by GI_Init; while it is set, OnClick ignores
	/// clicks, so the answer UI cannot reopen during the thank-you animation or the walk out.
	/// </summary>
	private bool movingOut = false;
	
	public float PressedTime = 0f;
	
	public bool Placed = false;
	/// <summary>
	/// Selects which branch OnDrag takes; OnDragEnd clears it.
	/// </summary>
	public bool Moving = false;
	
	public bool HasAddInventory = false;

	public GameObjectType characterCurrentObjectType;

	/// <summary>
	/// Holds one of the TypesData CHARACTER_STATE_MOVE_* values; Character_State_Handle_Coroutine
	/// sets the order in which they follow each other.
	/// </summary>
	public string characterState;
	public string characterMoveAnimationID;

	public Action onClickAction;

	public void Initialization () {}

	void OnClick () {
		// Clicks open the answer UI only while the character stands waiting and has not accepted
		// yet; during arrival or departure they do nothing.
		if(characterState==TypesData.CHARACTER_STATE_MOVE_STAND && !movingOut) {
			onClickAction.Invoke();
		}
	}
	
	/// <summary>
	/// Needs the ViewTool that GI_Object_Load creates, because GI_Object_SetColor goes through it.
	/// </summary>
	void OnPress (bool pressed) {

		if(pressed)
		{
			GI_Object_SetColor(Color.gray);
		}
		else
		{
			GI_Object_SetColor(Color.white);
		}

	}

	void OnDragStart () {
		PressedTime = RealTime.time;
		
		lastPlacedPosition = this.GetCellPosition;
	}

	void OnDrag (Vector2 delta) {
		if(!this.Moving)
		{
			if( PressedTime + 0.25f <= RealTime.time )
			{
			}
			
			// A drag held for more than one second is handed over to the camera through
			// onDraggedFromObject.
			if( PressedTime + 1.0f <= RealTime.time )
			{	
				CameraHandler.@get.onDraggedFromObject = true;
			}
		}
		else
		{
			// In move mode the object is tinted with GetColorByPosition, which is always red, and
			// the root is placed at the camera's world point for delta; the setter passes that
			// point through GOM.ZeroY.
			this.GI_Object_SetColor(this.GetColorByPosition);

			this.GetWorldPosition = CameraHandler.@get.mainCamera.ScreenToWorldPoint(delta);
		}
	}

	void OnDragEnd () {
		if(this.Moving)
		{
			this.Moving = false;
		}
	}

	public void Inventory_Add(InventoryData inventoryItem)
	{
		if(!this.HasAddInventory)
		{
			this.HasAddInventory = true;
		}
	}

	public void Character_SetCollision()
	{
		// Builds a polygon collider on the root from the data's collision points, so characterRoot
		// must already be set.
		GOM.CreateAndAddPolygonCollider(characterRoot, GOM.SerializableVectorToVector(this.data.CharacterCollisionVectors));
	}

	public void Character_GetCollision()
	{
	
	}

	public void Character_ResetPosition()
	{
		
	}

	public void Character_SetPosition(CellVector cellPosition)
	{

	}

	public void Resource_Remove()
	{
	}

	//===================

	public void GI_Init()
	{
		// The order matters: GI_Object_Load and Character_SetCollision both use characterRoot, and
		// the state must be chosen before Character_State_Handle runs. A neighbour already marked
		// as arrived skips the walk-in and is placed at its last waypoint.
		this.onClickAction = UICharacterNeighbor.@get.UI_DoVisible;

		this.characterRoot = this.gameObject;
		
		if(!this.data.CharacterArrived)
			this.characterState = TypesData.CHARACTER_STATE_MOVE_NONE;
		else if(this.data.CharacterArrived)
			this.characterState = TypesData.CHARACTER_STATE_MOVE_TO_COMPLETE_ARRIVED;
		
		this.GI_Object_Load(this.data.CharacterObjectType);
		
		movingOut = false;
		
		this.Character_SetCollision();
		
		this.Character_State_Handle();
	}

	public void GI_Object_Load( GameObjectType objectType )
	{
		this.characterCurrentObjectType = objectType;
		
		this.characterObject = GOM.InstantiatePoolObjectWorld( this.characterRoot, objectType.Vector, objectType.ScaleVector, objectType.objectName );
		
		// The ViewTool is attached before SetDepth here and before any later SetColor, since both
		// calls go through it.
		this.GI_Init_ViewTool();
		this.CharacterObjectViewTool.Optimization_Depth();
		
		this.GI_Object_SetDepth(19750);
		
		// Registers the view object with AnimationHandler so that the GI_Animation_* calls can
		// play on it.
		this.GI_Animation_Init();
	}

	public void GI_Init_ViewTool()
	{
		this.CharacterObjectViewTool = this.characterObject.AddComponent<ViewTool>();
		this.CharacterObjectViewTool.Initialization(false, 0);
	}
	
	public void GI_Object_SetDepth()
	{
	}
	
	public void GI_Object_SetColor( Color CharacterColor )
	{
		this.CharacterObjectViewTool.SetColor(CharacterColor);
	}
	
	public void GI_Object_SetDepth( int CharcaterDepth )
	{
		this.CharacterObjectViewTool.SetDepth(CharcaterDepth);
	}

	public void GI_Destroy()
	{
		// Unregisters the view object from AnimationHandler before the root, and the view object
		// with it, is destroyed.
		this.GI_Animation_Remove();

		Destroy(this.gameObject );
	}


	public void GI_Inventory_UpdateState(InventoryData inventoryItem, string inventoryState )
	{
	}


	public void GI_Inventory_ObjectLoad( GameObjectType objectType )
	{

	}

	//==================

	public CellVector GetCellPosition
	{
		get
		{
			return CellHandler.@get.WorldPositionToCellVector(GetWorldPosition);
		}
	}
	
	public Vector3 GetWorldPosition
	{
		get
		{
			return this.characterRoot.transform.position;
		}
		
		set
		{
			this.characterRoot.transform.position = GOM.ZeroY(value);
		}
	}

	public Vector3 GetCharacterLocalPosition
	{
		get
		{
			return this.characterRoot.transform.localPosition;
		}
		
		set
		{
			this.characterRoot.transform.localPosition = GOM.ZeroY(value);
		}
	}
	
	public int GetDepthByPosition
	{
		get
		{
			int result = 0;
			
			// Depth falls as z grows. With cellDepthMinusValue 1000 and z 12.9, the cast truncates
			// z to 12 and the result is 988; with z -3.5 it truncates to -3 and the result is
			// 1003.
			result = CellHandler.@get.cellDepthMinusValue - (int) this.GetWorldPosition.z;
			
			return result;
		}
	}
	
	public Color GetColorByPosition
	{
		get
		{
			return Color.red;
		}
	}

	//============================

	public void Character_State_Handle()
	{
		// Each call starts a new coroutine, and StartCoroutine runs it at once up to its first
		// yield, so the nested calls in the NONE and STAND branches move the character two states
		// on in one call.
		StartCoroutine(this.Character_State_Handle_Coroutine());
	}

	IEnumerator Character_State_Handle_Coroutine()
	{
		// Stops the product blink on every pass; only the two arrival branches start it again.
		CharacterNeighborHandler.@get.ProductStopShow();
		
		// Arrival runs NONE, then MOVE_TO, which walks in, then MOVE_TO_COMPLETE when the tween
		// ends, then STAND. An answer moves STAND to MOVE_OUT, which walks out, and the end of
		// that tween gives MOVE_OUT_COMPLETE, which destroys the character.
		if(this.characterState == TypesData.CHARACTER_STATE_MOVE_NONE)
		{
			this.characterState = TypesData.CHARACTER_STATE_MOVE_TO;

			this.Character_State_Handle();
		}
		else if(this.characterState == TypesData.CHARACTER_STATE_MOVE_TO_COMPLETE_ARRIVED)
		{
			CharacterNeighborHandler.@get.ProductShow();
			
			// Hello hands over to Character_Stand, which keeps playing idle animations while the
			// state is STAND.
			this.GI_Animation_Hello(Character_Stand);
			
			// There must be at least one arrival waypoint, because the last one is read by index.
			this.characterRoot.transform.localPosition = GOM.SerializableVectorToVector3( this.data.CharacterLocalMoveToWaypoints[this.data.CharacterLocalMoveToWaypoints.Count-1] );

			this.characterState = TypesData.CHARACTER_STATE_MOVE_STAND;
		}
		else if(this.characterState == TypesData.CHARACTER_STATE_MOVE_TO)
		{
			this.GI_Animation_Walk();
			// The state is set after the tween starts; when the walk ends,
			// Character_Move_OnComplete enters the handler again with MOVE_TO_COMPLETE.
			this.Character_Move( GOM.SerializableVectorToVector3(this.data.CharacterLocalMoveToWaypoints), this.data.CharacterLocalMoveToTime );

			this.characterState = TypesData.CHARACTER_STATE_MOVE_TO_COMPLETE;
		}
		else if(this.characterState == TypesData.CHARACTER_STATE_MOVE_TO_COMPLETE)
		{
			CharacterNeighborHandler.@get.ProductShow();
			
			this.GI_Animation_Hello(Character_Stand);
			
			this.characterState = TypesData.CHARACTER_STATE_MOVE_STAND;

			// Only the walked-in path reports the arrival to GameLogic; the already-arrived path
			// does not.
			GameLogic.@get.Update_Character_Move_To_Complete( this.data.ID, this.data.UID );
		}
		else if(this.characterState == TypesData.CHARACTER_STATE_MOVE_STAND )
		{
			// DoYesComplete and DoNo call the handler in this state to start the departure.
			this.characterState = TypesData.CHARACTER_STATE_MOVE_OUT;

			this.Character_State_Handle();
		}
		else if(this.characterState == TypesData.CHARACTER_STATE_MOVE_OUT_COMPLETE )
		{
			// The product object goes back to the shared parent before the root is destroyed, so
			// that it survives.
			CharacterNeighborHandler.@get.ProductObjectReturn();
			
			// Waits the move-out time once more after the tween has ended, so the character
			// lingers before it is destroyed.
			yield return new WaitForSeconds(this.data.CharacterLocalMoveOutTime);
			
			this.Character_Move_Out_Complete();
		}
		else if(this.characterState == TypesData.CHARACTER_STATE_MOVE_OUT )
		{
			this.GI_Animation_Walk();
			this.Character_Move( GOM.SerializableVectorToVector3(this.data.CharacterLocalMoveOutWaypoints), this.data.CharacterLocalMoveOutTime );

			this.characterState = TypesData.CHARACTER_STATE_MOVE_OUT_COMPLETE;
		}
		
		yield return null;
	}
	
	public void Character_State_Arrived_Complete(object networkResponseDataObject)
	{
		
	}

	public void Character_Move( Vector3[] characterTargetLocalPosition, float characerMoveSpeedTime )
	{		
		// Snaps to the first point so that the path starts there. The whole linear path then takes
		// characerMoveSpeedTime seconds at a steady pace, and the tween is tagged with
		// characterMoveAnimationID so that Character_Move_Stop can kill it by that ID.
		this.characterRoot.transform.localPosition = characterTargetLocalPosition[0];
		
		HOTween.To( this.characterRoot.transform, characerMoveSpeedTime, new TweenParms()
		           .Prop("localPosition", new PlugVector3Path( characterTargetLocalPosition, PathType.Linear))
		           .Id(characterMoveAnimationID)
		           .OnComplete(Character_Move_OnComplete)
		           .Ease(EaseType.Linear)
		           .OnUpdate(Character_Move_OnUpdate)
		           );
	}

	public void Character_Move_OnUpdate()
	{
		
	}
	
	public void Character_Move_OnComplete()
	{
		this.Character_State_Handle();
	}

	public void Character_Move_Stop()
	{
		GOM.KillAnimationsByID(this.characterMoveAnimationID);
	}

	//====================
	public void Character_Stand()
	{
		// Each idle animation calls back here when it ends, so the loop stops by itself once the
		// state is no longer STAND.
		if(this.characterState == TypesData.CHARACTER_STATE_MOVE_STAND)
		{
			this.GI_Animation_Stand_Random(Character_Stand);
		}
	}

	public void GI_Animation_Stand_Random( Action returnMethod )
	{
		string standAnimationName = GOM.RandomString(new string[] { this.characterCurrentObjectType.base_idle, this.characterCurrentObjectType.special_Idle_1, this.characterCurrentObjectType.special_Idle_2 });

		AnimationHandler.@get.Play(characterObject, standAnimationName, returnMethod);
	}

	//======================

	public void Character_Move_Out_Complete()
	{
		this.GI_Destroy();

		// Except for the tutorial neighbour with ID "1", the handler's six visitor lists are
		// emptied before the next visitor is requested, because Network_CreateCharacter reads only
		// index 0.
		if(this.data.Type == TypesData.CHARACTER_NEIGHBOR_TUTORIAL && this.data.ID.Equals("1"))
		{
		}
		else
		{
			CharacterNeighborHandler.@get.arrived = new List<bool>();
			CharacterNeighborHandler.@get.count = new List<int>();
			CharacterNeighborHandler.@get.gold = new List<int>();
			CharacterNeighborHandler.@get.id_customer = new List<int>();
			CharacterNeighborHandler.@get.id_obj = new List<string>();
			CharacterNeighborHandler.@get.id_type = new List<string>();
			CharacterNeighborHandler.@get.UpdateNeighbour();
		}
	}

	public void GI_Animation_Init()
	{
		AnimationHandler.@get.Add(this.characterObject);
	}

	public void GI_Animation_Remove()
	{
		AnimationHandler.@get.Remove(this.characterObject);
	}

	public void GI_Animation_Base_Idle()
	{
		AnimationHandler.@get.Play(this.characterObject, this.characterCurrentObjectType.base_idle, 0);
	}

	public void GI_Animation_Happy( Action returnMethod )
	{
		// Clicks are ignored from the moment the player accepts.
		movingOut = true;
		AnimationHandler.@get.Play(this.characterObject, this.characterCurrentObjectType.happy, returnMethod );
	}

	public void GI_Animation_Hello( Action returnMethod )
	{
		AnimationHandler.@get.Play( this.characterObject, this.characterCurrentObjectType.hello, returnMethod );
	}

	public void GI_Animation_Special_Idle_1()
	{
		AnimationHandler.@get.Play(this.characterObject, this.characterCurrentObjectType.special_Idle_1, 0);
	}

	public void GI_Animation_Special_Idle_2()
	{
		AnimationHandler.@get.Play(this.characterObject, this.characterCurrentObjectType.special_Idle_2, 0);
	}

	public void GI_Animation_Walk()
	{
		AnimationHandler.@get.Play(this.characterObject, this.characterCurrentObjectType.walk, 0);
	}

	public void GI_Animation_Manual(string stateName)
	{
		
	}
	
	public void DoYes()
	{
		// Accepting moves the item to the character on screen, grants 5 XP and the offered gold,
		// and plays the happy animation whose end starts the departure. It also takes
		// InventoryCount of the item out of the inventory and tells the server and GameLogic.
		UIAnimation.@get.MoveItemToObject( this.data.InventoryID, this.transform );
		
		Vector3 animationToTransform = CameraHandler.@get.WorldUIToMainCamera(this.transform.position);
		
		UILevel.@get.UI_Resource_Add( TypesData.TYPE_LEVEL_XP, 5, animationToTransform, false );
		UIResource.@get.UI_Resource_Add_FromUI( TypesData.TYPE_RESOURCE_GOLD, this.data.InventoryPriceGold, animationToTransform );
		
		this.GI_Animation_Happy(DoYesComplete);

		InventoryData inventoryData = InventoryHandler.@get.data.GetInventoryDataByID(this.data.InventoryID);
		InventoryHandler.@get.data.RemoveInventory(inventoryData, this.data.InventoryCount);
		
		BGClientHandler.@get.OrderNeighDone( this.data.UID, Network_NeighborDone_Complete );
		
		GameLogic.@get.Update_Neighbor_Buy(this.data.ID, this.data.UID, this.data.InventoryID, string.Empty, this.data.InventoryCount );
		Log.@get.Set("UI_DoYes");
	}

	public void DoYesComplete()
	{
		this.Character_State_Handle();
	}

	public void Network_NeighborDone_Complete(object networkResponseDataObject)
	{
		// If isDone is true, the achievement and the analytics event are recorded; if false, the
		// connection-lost UI is shown, and the character leaves either way.
		BGCommand.BGCommandResponse commandResponse = networkResponseDataObject as BGCommand.BGCommandResponse;

		if(commandResponse.isDone)
		{
			AchievementHandler.@get.Neighbor(string.Empty, string.Empty, 0);
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_VISITOR_ACCEPT_STRING", LevelHandler.@get.Level.ToString());
		}
		else
		{
			UIConnectionLost.@get.UI_DoVisible();
		}
	}

	public void DoNo()
	{
		// Declining sends the cancel and starts the departure at once, without the happy
		// animation, so movingOut stays false.
		BGClientHandler.@get.OrderNeighCancel( this.data.UID, Network_NeighborCancel_Complete );
		
		GameLogic.@get.Update_Neighbor_Buy(this.data.ID, this.data.UID, this.data.InventoryID, string.Empty, this.data.InventoryCount );
		
		this.Character_State_Handle();
	}
	
	public void Network_NeighborCancel_Complete(object networkResponseDataObject)
	{
		BGCommand.BGCommandResponse commandResponse = networkResponseDataObject as BGCommand.BGCommandResponse;

		if(commandResponse.isDone)
		{
			BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_VISITOR_REJECT_STRING", LevelHandler.@get.Level.ToString());
		}
	}

	public void DoWait()
	{
		// Postponing only logs and reports; the state stays STAND and the character keeps waiting.
		BGUnityAnalytics.Instance.SubmitEvent("CATEGORY_INTERACTION", "EVENT_INTERACTION_VISITOR_LATER_STRING", LevelHandler.@get.Level.ToString());
		
		GameLogic.@get.Update_Neighbor_Buy(this.data.ID, this.data.UID, this.data.InventoryID, string.Empty, this.data.InventoryCount );
	}

	public void CharacterEnabled( bool isEnabled )
	{
		// Hides the character by scaling it to zero rather than deactivating it, so the object,
		// its coroutines and its tweens keep running.
		if(isEnabled)
			this.characterRoot.transform.localScale = Vector3.one;
		else
			this.characterRoot.transform.localScale = Vector3.zero;
	}

	public void Inventory_Add()
	{
	}
	
	public void Inventory_Remove()
	{

	}

	public override string ToString ()
	{
		return string.Format ("[CharacterNeighbor: GetCellPosition={0}, GetWorldPosition={1}, GetCharacterLocalPosition={2}, GetDepthByPosition={3}, GetColorByPosition={4}]", GetCellPosition, GetWorldPosition, GetCharacterLocalPosition, GetDepthByPosition, GetColorByPosition);
	}

}
