/*
 * Owns the courier dictionary and the one active courier. Initialization resets the get-out flag
 * and has CharacterOrderCourierInit load the XML records, and that load ends by calling
 * Character_Check. From level 4 on, if no courier exists yet, a coroutine waits one frame and
 * spawns the courier whose ID is "1". CoinVFXAnimation creates a coin animation once and replays
 * it on each call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterOrderCourierHandler : MonoBehaviour
{
	public CharacterOrderCourierInit characterOrderCourierInit;
	public CharacterOrderCourierDataManager characterOrderCourierDataManager;

	/// <summary>
	/// Filled by CharacterOrderCourierInit.Do_Load and keyed by each record's ID.
	/// </summary>
	public Dictionary<string, CharacterOrderCourierData> characterOrderCouriersData;

	public CharacterOrderCourier currentCharacterOrderCourier;

	public bool 		characterOrderCourierGetOut;
	public OrderTableType 	lastOrder;

	public GameObject 		coinAnimationPrefab;
	private Animation 		coinAnimation;
	private GameObject 		coinAnimationGameObject;

	#region Public Properties
	/// <summary>
	/// Gets the instance of class
	/// </summary>
	public static CharacterOrderCourierHandler get {
		get { 
			return Singleton<CharacterOrderCourierHandler>.Instance;
		}
	}

	public CharacterOrderCourierDataManager data { 
		get { 
			return characterOrderCourierDataManager;
		}
	}
	#endregion

	public void Initialization()
	{
		characterOrderCourierGetOut = false;

		// Load data
		characterOrderCourierInit.Do_Load();
	}

	public void Character_Check()
	{
		if (LevelHandler.get.Level < 4)
		{
			return;
		}

		CharactersGoToPoint();
	}

	public void CharactersGoToPoint()
	{
		// Allows one courier at a time; CreateCharacter sets this field and nothing in this class
		// clears it.
		if (currentCharacterOrderCourier != null)
		{
			return;
		}

		StartCoroutine(CharactersGoToPoint_Coroutine());
	}

	IEnumerator CharactersGoToPoint_Coroutine()
	{
		// Waits one frame before reading the dictionary and spawning.
		yield return null;

		// The indexer throws KeyNotFoundException if no loaded record has ID "1".
		CharacterOrderCourierData characterOrderCourierData = characterOrderCouriersData["1"];

		CreateCharacter(characterOrderCourierData);
	}

	public void CreateCharacter (CharacterOrderCourierData characterNeighborData)
	{
		GameObject characterGameObject = GOM.CreateObjectWorld(GameObjectHandler.get.characterCourierObjectsParent, Vector3.zero, Vector3.one, "CharacterNeighbor");

		var characterObject = characterGameObject.AddComponent<CharacterOrderCourier>();
		characterObject.data = characterNeighborData;

		// Stored before Network_GetData and GI_Init, so currentCharacterOrderCourier is already
		// set when they run.
		currentCharacterOrderCourier = characterObject;

		currentCharacterOrderCourier.Network_GetData();
		currentCharacterOrderCourier.GI_Init();
	}

	#region Coin Animation
	public void CoinVFXAnimation(GameObject gameObject)
	{
		// Created on the first call only, so the first call's gameObject becomes the parent and
		// later arguments are ignored; the local offset is (137, 63, 0).
		if (coinAnimationGameObject == null)
		{
			coinAnimationGameObject = GOM.InstantiateObjectLocal(coinAnimationPrefab, gameObject, new Vector3(137f, 63f, 0f), Vector3.one, "coinAnimation");
		}

		if (coinAnimation == null)
		{
			coinAnimation = coinAnimationGameObject.GetComponent<Animation>();
		}
		 
		coinAnimation.Play();
	}
	#endregion
}
