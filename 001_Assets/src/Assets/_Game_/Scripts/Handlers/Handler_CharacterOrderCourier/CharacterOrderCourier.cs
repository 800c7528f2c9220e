/*
 * Drives one courier through the string state kept in characterState. HOTween path moves finish in
 * Character_Move_OnComplete, which advances the state and calls Character_State_Handle again.
 * GI_Init must run first: it spawns the character object that moving and animating use, and it
 * sets state NONE. Network_GetData then resumes at MOVE_OUT_COMPLETE when the server still has an
 * order out; otherwise the courier walks in. The order in play lives in
 * CharacterOrderCourierHandler.lastOrder, which DoYes and Character_GiveGold share.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

// The courier of the order board: walks in and stands by the board, carries a sent order away
// (DoYes), comes back with its gold, and hands the gold over when the board is opened.
// NONE -> MOVE_TO -> MOVE_TO_COMPLETE -> STAND -> MOVE_OUT_WITH_GOODS -> MOVE_OUT_COMPLETE -> MOVE_WITH_GOLD -> STAND_WITH_GOLD -> STAND
public class CharacterOrderCourier : MonoBehaviour
{
	public CharacterOrderCourierData data;

	public GameObject characterRoot;
	public GameObject characterObject;
	public ViewTool characterObjectViewTool;
	public GameObjectType characterCurrentObjectType;

	public string characterState;
	public string characterMoveAnimationID;

	// asks the server whether an order is still on its way (sent, gold not yet collected)
	public void Network_GetData()
	{
		BGClientHandler.get.GetOrderTable(Network_GetData_Complete);
	}

	public void Network_GetData_Complete(object networkResponseData)
	{
		BGOrderTable.BGOrderTableResponse response = networkResponseData as BGOrderTable.BGOrderTableResponse;
		// The first order flagged isDone is treated as still out. A null or other-type reply
		// leaves i at -1, and the current state is handled as it stands.
		int i = response != null ? response.isDone.IndexOf(true) : -1;
		if (i >= 0)
		{
			OrderTableType order = new OrderTableType { UID = response.id_obj[i], itemCoastGold = response.gold[i], itemAddXp = response.exp[i] };
			// The order is golden only when itemGold names this same order id; Character_GiveGold
			// then pays double.
			order.isGolden = response.itemGold != null && response.itemGold.id_obj == order.UID;
			CharacterOrderCourierHandler.get.lastOrder = order;
			// Skips the walks: the next handling step hides the courier, waits, and brings it back
			// with gold.
			characterState = TypesData.CHARACTER_COURIER_STATE_MOVE_OUT_COMPLETE;
		}
		Character_State_Handle();
	}

	public void GI_Init()
	{
		characterRoot = gameObject;
		characterState = TypesData.CHARACTER_COURIER_STATE_NONE;
		characterMoveAnimationID = GOM.RandomString();

		characterCurrentObjectType = data.CharacterObjectType;
		characterObject = GOM.InstantiatePoolObjectWorld(characterRoot, characterCurrentObjectType.Vector, characterCurrentObjectType.ScaleVector, characterCurrentObjectType.objectName);
		characterObjectViewTool = characterObject.AddComponent<ViewTool>();
		characterObjectViewTool.Initialization(false, 0);
		characterObjectViewTool.SetDepth(19750);
		AnimationHandler.get.Add(characterObject);
		GOM.CreateAndAddPolygonCollider(characterRoot, GOM.SerializableVectorToVector(data.CharacterCollisionVectors));
	}

	void OnClick()
	{
		// Clicks during any move, or while hidden, do nothing.
		if (characterState == TypesData.CHARACTER_COURIER_STATE_STAND || characterState == TypesData.CHARACTER_COURIER_STATE_STAND_WITH_GOLD)
		{
			UIOrders.get.UI_DoVisible();
		}
	}

	public void Character_State_Handle()
	{
		StartCoroutine(Character_State_Handle_Coroutine());
	}

	/// <summary>
	/// Each call acts once on the current state. The three moving states have no branch here
	/// because their tween completion advances them.
	/// </summary>
	IEnumerator Character_State_Handle_Coroutine()
	{
		if (characterState == TypesData.CHARACTER_COURIER_STATE_NONE)
		{
			characterState = TypesData.CHARACTER_COURIER_STATE_MOVE_TO;
			Character_Move(data.CharacterLocalMoveToWaypoints, data.CharacterLocalMoveToTime);
		}
		else if (characterState == TypesData.CHARACTER_COURIER_STATE_MOVE_TO_COMPLETE)
		{
			characterState = TypesData.CHARACTER_COURIER_STATE_STAND;
			Character_Stand();
			UIOrders.get.CharacterOrderCourierMoveToComplete();
		}
		else if (characterState == TypesData.CHARACTER_COURIER_STATE_MOVE_OUT_COMPLETE)
		{
			// While out, the courier is scaled to zero and the handler's flag is set. After a
			// random wait between RandomTimeStart and RandomTimeEnd, it reappears and walks the
			// move-to path again.
			CharacterOrderCourierHandler.get.characterOrderCourierGetOut = true;
			characterRoot.transform.localScale = Vector3.zero;
			yield return new WaitForSeconds(Random.Range(data.RandomTimeStart, data.RandomTimeEnd));
			CharacterOrderCourierHandler.get.characterOrderCourierGetOut = false;
			characterRoot.transform.localScale = Vector3.one;
			characterState = TypesData.CHARACTER_COURIER_STATE_MOVE_WITH_GOLD;
			Character_Move(data.CharacterLocalMoveToWaypoints, data.CharacterLocalMoveToTime);
		}
		else if (characterState == TypesData.CHARACTER_COURIER_STATE_STAND_WITH_GOLD)
		{
			Character_GiveGold();
		}
		yield return null;
	}

	// the order's goods leave with the courier
	public void DoYes(OrderTableType order)
	{
		CharacterOrderCourierHandler.get.lastOrder = order;
		// itemId and itemNeedCount are parallel lists; each item is animated to the courier and
		// removed from storage before the server is told.
		for (int i = 0; i < order.itemId.Count; i++)
		{
			UIAnimation.get.MoveItemToObject(order.itemId[i], transform);
			InventoryHandler.get.data.RemoveInventory(InventoryHandler.get.data.GetInventoryDataByID(order.itemId[i]), order.itemNeedCount[i]);
		}
		// The reply is not awaited: the courier leaves at once.
		BGClientHandler.get.OrderTableDone(order.UID, UIOrders.get.Network_DoneComplete);

		characterState = TypesData.CHARACTER_COURIER_STATE_MOVE_OUT_WITH_GOODS;
		Character_Move(data.CharacterLocalMoveOutWaypoints, data.CharacterLocalMoveOutTime);
		UIOrders.get.CharacterOrderCourierMoveOut();
	}

	// the gold (twice for the golden order) and experience of the delivered order
	void Character_GiveGold()
	{
		OrderTableType order = CharacterOrderCourierHandler.get.lastOrder;
		Vector3 position = CameraHandler.get.WorldUIToMainCamera(transform.position);
		// For example, itemCoastGold 40 pays 80 on a golden order and 40 otherwise.
		UIResource.get.UI_Resource_Add_FromUI(TypesData.TYPE_RESOURCE_GOLD, order.isGolden ? order.itemCoastGold * 2 : order.itemCoastGold, position);
		UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, order.itemAddXp, position, false);
		CharacterOrderCourierHandler.get.CoinVFXAnimation(characterObject);
		BGClientHandler.get.OrderTableCollect(order.UID, UIOrders.get.Network_OrderTableCollect_Complete);

		// The courier returns to STAND without waiting for the collect reply.
		characterState = TypesData.CHARACTER_COURIER_STATE_STAND;
		Character_Stand();
	}

	public void Character_Move(System.Collections.Generic.List<SerializableVector> waypoints, float moveTime)
	{
		Vector3[] path = GOM.SerializableVectorToVector3(waypoints);
		// Snaps to the first waypoint, so every move starts at the path's beginning wherever the
		// courier stood.
		characterRoot.transform.localPosition = path[0];
		AnimationHandler.get.Play(characterObject, characterCurrentObjectType.walk, 0);
		// A linear ease on a linear path gives constant speed. The completion callback picks the
		// next step from the state set before the move.
		HOTween.To(characterRoot.transform, moveTime, new TweenParms()
			.Prop("localPosition", new PlugVector3Path(path, PathType.Linear))
			.Id(characterMoveAnimationID)
			.Ease(EaseType.Linear)
			.OnComplete(Character_Move_OnComplete));
	}

	public void Character_Move_OnComplete()
	{
		if (characterState == TypesData.CHARACTER_COURIER_STATE_MOVE_TO)
		{
			characterState = TypesData.CHARACTER_COURIER_STATE_MOVE_TO_COMPLETE;
			Character_State_Handle();
		}
		else if (characterState == TypesData.CHARACTER_COURIER_STATE_MOVE_OUT_WITH_GOODS)
		{
			characterState = TypesData.CHARACTER_COURIER_STATE_MOVE_OUT_COMPLETE;
			Character_State_Handle();
		}
		else if (characterState == TypesData.CHARACTER_COURIER_STATE_MOVE_WITH_GOLD)
		{
			// waits by the board until the player opens it
			characterState = TypesData.CHARACTER_COURIER_STATE_STAND_WITH_GOLD;
			Character_Stand();
		}
	}

	public void Character_Stand()
	{
		AnimationHandler.get.Play(characterObject, characterCurrentObjectType.idle, 0);
	}
}
