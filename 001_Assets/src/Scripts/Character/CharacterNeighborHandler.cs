/*
 * Keeps the neighbour type records and the single visitor that is in the world, and creates that
 * visitor from the server's visitor data. UpdateNeighbour asks the server through GetVisitor.
 * Network_CreateCharacter buffers the reply in six parallel lists and builds the visitor from
 * entry 0, at once if it has already arrived, otherwise after a random delay in
 * WaitForNewNeighbour. It also blinks the requested product's sprite next to the visitor while it
 * waits. The tutorial overloads build visitors locally from copied type records with fixed
 * waypoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class CharacterNeighborHandler : MonoBehaviour {

	public CharacterNeighborInit characterOrderInit;
	public CharacterNeighborDataManager characterOrderDataManager;
	public GameObject characterProductRoot;
	public SpriteRenderer characterProductSprite;

	/// <summary>
	/// Type records keyed by ID, filled by CharacterNeighborInit.Do_Load.
	/// </summary>
	public Dictionary<string,CharacterNeighborData> characterNeighborsData;

	/// <summary>
	/// Six parallel lists with one entry per reply; the same index in all six belongs to one
	/// visitor. Only index 0 is read, so the lists are emptied before each new request.
	/// </summary>
	public List<bool> arrived;
	public List<int> count;
	public List<int> gold;
	public List<int> id_customer;
	public List<string> id_obj;
	public List<string> id_type;

	public string character_id_next;
	
	/// <summary>
	/// When false, a newly created visitor is hidden with CharacterEnabled(false).
	/// </summary>
	public bool isMainUser = true;

	private CharacterNeighbor m_currentCharacterNeighbor;

	/// <summary>
	/// Chooses the shorter first wait in WaitForNewNeighbour and is cleared after it.
	/// </summary>
	public bool firstCharacter = true;

	public static CharacterNeighborHandler @get
	{
		get
		{
			return Singleton<CharacterNeighborHandler>.Instance;
		}
	}
	
	public CharacterNeighborDataManager data
	{
		get
		{
			return this.characterOrderDataManager;
		}
	}

	//====================
	
	public void Initialization()
	{
		this.characterOrderInit.Do_Load();
	}

	//===============
	
	public CharacterNeighbor currentCharacterNeighbor
	{
		get
		{
			// Unity's == treats a destroyed component as null, so once the visitor's object has
			// been destroyed this returns null and a new visitor may be created.
			if(m_currentCharacterNeighbor!=null)
				return m_currentCharacterNeighbor;
			else
				return null;
		}
		
		set
		{
			this.m_currentCharacterNeighbor = value;;
		}
	}

	public void Network_GetData()
	{
		BGClientHandler.@get.GetVisitor( UserHandler.@get.data.GetLogin, Network_UpdateData );
	}
	
	public void Network_UpdateData(object networkResponseDataObject)
	{
		this.Network_CreateCharacter(networkResponseDataObject);
	}

	public void Network_GetTutorialData()
	{
		BGClientHandler.@get.GetVisitor( UserHandler.@get.data.GetLogin, Network_SetTutorialData );
	}
	
	public void Network_SetTutorialData(object networkResponseDataObject)
	{
		BGVisitor.BGVisitorResponse visitorResponse = networkResponseDataObject as BGVisitor.BGVisitorResponse;
		
		// Needs a current visitor; copies the reply onto that visitor's data without creating a
		// new one.
		string currentId = this.currentCharacterNeighbor.data.ID;
		
		this.arrived.Add( visitorResponse.arrived);
		this.count.Add(visitorResponse.count );
		this.gold.Add( visitorResponse.gold );
		this.id_customer.Add( visitorResponse.id_customer );
		this.id_obj.Add( visitorResponse.id_obj );
		this.id_type.Add( visitorResponse.id_type );
		
		this.currentCharacterNeighbor.data.CharacterArrived = visitorResponse.arrived;
		this.currentCharacterNeighbor.data.InventoryCount = visitorResponse.count;
		this.currentCharacterNeighbor.data.InventoryPriceGold = visitorResponse.gold;
		this.currentCharacterNeighbor.data.UID = visitorResponse.id_obj;
		this.currentCharacterNeighbor.data.InventoryID = visitorResponse.id_type;
	}


	//====================
	
	public void Network_CreateCharacter(object networkResponseDataObject)
	{
		// Only one visitor exists at a time; a reply that arrives while one exists is dropped.
		if(this.currentCharacterNeighbor!=null)
		{
			return;
		}

		BGVisitor.BGVisitorResponse visitor = networkResponseDataObject as BGVisitor.BGVisitorResponse;

		// An empty id_obj means the server gave no visitor, and the request is sent again straight
		// away.
		if(string.IsNullOrEmpty(visitor.id_obj))
		{
			this.Network_GetData();
			return;
		}

		this.arrived.Add(visitor.arrived);
		this.count.Add(visitor.count);
		this.gold.Add(visitor.gold);
		this.id_customer.Add( visitor.id_customer );
		this.id_obj.Add(visitor.id_obj);
		this.id_type.Add(visitor.id_type);
		
		if(this.id_customer.Count == 0)
		{
			return;
		}
		
		string nextID = string.Empty;

		// Entry 0 is written into the type record for that customer ID, and that record becomes
		// the visitor's data.
		CharacterNeighborData datas = this.data.GetDataByID(this.id_customer[0].ToString());

		datas.CharacterArrived = this.arrived[0];
		datas.InventoryCount = this.count[0];
		datas.InventoryPriceGold = this.gold[0];
		datas.UID = this.id_obj[0];
		datas.InventoryID = this.id_type[0];
		
		datas.Type = TypesData.CHARACTER_NEIGHBOR_DEFAULT;
		if(datas.CharacterArrived)
		{
			this.CreateCharacter(datas);
		}
		else
		{
			StartCoroutine(WaitForNewNeighbour());
		}
	}

	public void Character_SetNext(string nextCharacterID)
	{
		this.character_id_next = nextCharacterID;
	}

	public void CreateCharacter(CharacterNeighborData characterNeighborData)
	{	
		GameObject orderObject = GOM.CreateObjectWorld( GameObjectHandler.@get.characterObjectsParent, Vector3.zero, Vector3.one, "CharacterNeighbor" );
		// The product sprite object is moved under the new visitor and hidden until ProductShow
		// runs.
		this.characterProductRoot.transform.parent = orderObject.transform;
		this.characterProductRoot.transform.position = Vector3.zero;
		this.characterProductRoot.SetActive(false);
		
		CharacterNeighbor characterNeighbor = orderObject.AddComponent<CharacterNeighbor>() as CharacterNeighbor;		
		characterNeighbor.data = characterNeighborData;

		InventoryData inventoryData = InventoryHandler.@get.data.GetInventoryDataByID(characterNeighborData.InventoryID);
		// The sprite comes from the first InventoryType of the requested item.
		this.characterProductSprite.sprite = ObjectPoolHandler.@get.GetSprite(inventoryData.InventoryType[0].objectName);
		this.characterProductSprite.material = GOM.MaterialBySpriteName(this.characterProductSprite.sprite, false, false);

		characterNeighbor.GI_Init();
		
		this.currentCharacterNeighbor = characterNeighbor;
		
		// Reports the arrival to the server under the visitor's UID; the reply handler does
		// nothing with the answer.
		BGClientHandler.@get.OrderNeighArrived(characterNeighbor.data.UID, Character_State_Arrived_Complete);
		
		if(!this.isMainUser)
		{
			currentCharacterNeighbor.CharacterEnabled(false);
		}
	}

	public void ProductObjectReturn()
	{
		// Moves the product object back under the shared parent so that it is not destroyed along
		// with the visitor.
		this.characterProductRoot.transform.parent = GameObjectHandler.@get.characterObjectsParent.transform;
		this.characterProductRoot.transform.position = Vector3.zero;
		this.characterProductRoot.SetActive(false);
	}

	public void ProductShow()
	{
		// There is no product blink during the tutorial step with ID "28".
		if ( TutorialHandler.@get.currentTutorialData != null && TutorialHandler.@get.currentTutorialData.ID == "28") {
			return;
		}
		// Started by name so that ProductStopShow can stop it with StopCoroutine using the same
		// name.
		StartCoroutine("IProductShow");
	}

	IEnumerator IProductShow()
	{
		if(this.characterProductRoot == null)
		{
			yield break;
		}
		// Loops until it is stopped: 5 s shown, then 5 s hidden.
		while(true) {
			this.characterProductRoot.SetActive(true);
			yield return new WaitForSeconds(5.0f);
			this.characterProductRoot.SetActive(false);
			yield return new WaitForSeconds(5.0f);
		}
	}

	public void ProductStopShow()
	{
		this.StopCoroutine("IProductShow");

		if(this.characterProductRoot!=null)
		{
			this.characterProductRoot.SetActive(false);
		}
	}

	public void Character_State_Arrived_Complete(object networkResponseDataObject)
	{
		
	}

	public void CreateCharacter_Tutorial(string characterID)
	{
		if(this.currentCharacterNeighbor == null)
		{
			// A copy is used because the fields below are overwritten for the tutorial; the UID is
			// a fresh GUID, since no server record exists.
			CharacterNeighborData data = this.data.GetDataByID( characterID ).Copy();
			
			data.CharacterArrived = false;
			data.InventoryCount = 0;
			data.InventoryPriceGold = 0;
			data.UID = Guid.NewGuid().ToString();
			data.Type = TypesData.CHARACTER_NEIGHBOR_TUTORIAL;
			
			// The visitor walks through the three fixed points in 10 s, while the departure path
			// stays the type's own.
			data.CharacterLocalMoveToTime = 10.0f;
			data.CharacterLocalMoveToWaypoints = new List<SerializableVector>();
			
			SerializableVector aa = new SerializableVector();
			aa.x = -2603.0f;
			aa.y = 1054.0f;
			data.CharacterLocalMoveToWaypoints.Add(aa);
			
			SerializableVector a = new SerializableVector();
			a.x = -2322.0f;
			a.y = 1004.0f;
			data.CharacterLocalMoveToWaypoints.Add(a);

			SerializableVector b = new SerializableVector();
			b.x = -2040.0f;
			b.y = 1102.0f;
			
			data.CharacterLocalMoveToWaypoints.Add(b);

			GameObject orderObject = GOM.CreateObjectWorld( GameObjectHandler.@get.characterObjectsParent, Vector3.zero, Vector3.one, "CharacterNeighbor" );
			
			CharacterNeighbor characterNeighbor = orderObject.AddComponent<CharacterNeighbor>() as CharacterNeighbor;
			characterNeighbor.data = data;
			
			characterNeighbor.GI_Init();
			
			this.currentCharacterNeighbor = characterNeighbor;
		}
		else
		{
			// If a visitor already exists, the tutorial arrow points at its cell, raised by 200 on
			// y.
			TutorialGIArrow.@get.GI_DoVisible_By_Addit_Value(this.currentCharacterNeighbor.GetCellPosition, new Vector3(0, 200, 0));
		}
	}
	
	public void CreateCharacter_Tutorial(string characterID, string inventoryID, int inventoryCount)
	{
		if(this.currentCharacterNeighbor!=null)
		{
			// Any existing visitor is destroyed first, so a new one is created every time, with
			// the given item and count and a price of 10 gold.
			this.currentCharacterNeighbor.GI_Destroy();
			this.currentCharacterNeighbor = null;
		}

		if(this.currentCharacterNeighbor == null)
		{
			CharacterNeighborData data = this.data.GetDataByID( characterID ).Copy();

			data.CharacterArrived = false;
			data.InventoryCount = inventoryCount;
			data.InventoryPriceGold = 10;
			data.UID = Guid.NewGuid().ToString();
			data.InventoryID = inventoryID;
			data.Type = TypesData.CHARACTER_NEIGHBOR_TUTORIAL;

			data.CharacterLocalMoveToTime = 10.0f;
			data.CharacterLocalMoveToWaypoints = new List<SerializableVector>();

			SerializableVector aa = new SerializableVector();
			aa.x = -2603.0f;
			aa.y = 1054.0f;
			data.CharacterLocalMoveToWaypoints.Add(aa);

			SerializableVector a = new SerializableVector();
			a.x = -2322;
			a.y = 1004;
			data.CharacterLocalMoveToWaypoints.Add(a);
			
			SerializableVector b = new SerializableVector();
			b.x = -2040;
			b.y = 1102;

			data.CharacterLocalMoveToWaypoints.Add(b);

			GameObject orderObject = GOM.CreateObjectWorld( GameObjectHandler.@get.characterObjectsParent, Vector3.zero, Vector3.one, "CharacterNeighbor" );

			CharacterNeighbor characterNeighbor = orderObject.AddComponent<CharacterNeighbor>() as CharacterNeighbor;
			characterNeighbor.data = data;

			characterNeighbor.GI_Init();

			this.currentCharacterNeighbor = characterNeighbor;
		}
		else
		{
			TutorialGIArrow.@get.GI_DoVisible_By_Addit_Value(this.currentCharacterNeighbor.GetCellPosition, new Vector3(0, 200, 0));
		}
	}

	public void UpdateNeighbour()
	{
		this.Network_GetData();
	}

	public IEnumerator WaitForNewNeighbour()
	{
		if(this.firstCharacter)
		{
			// The first visitor waits a random 0 to 360 s and later ones wait 240 to 1800 s.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 360f));
			this.firstCharacter = false;
		}
		else
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(240f, 1800f));
		}

		// Entry 0 is read only after the wait.
		CharacterNeighborData datas = this.data.GetDataByID(id_customer[0].ToString());
		
		datas.CharacterArrived = this.arrived[0];
		datas.InventoryCount = this.count[0];
		datas.InventoryPriceGold = this.gold[0];
		datas.UID = this.id_obj[0];
		datas.InventoryID = this.id_type[0];
		
		datas.Type = TypesData.CHARACTER_NEIGHBOR_DEFAULT;
		
		this.CreateCharacter(datas);
	}

	public override string ToString ()
	{
		return string.Format ("[CharacterNeighborHandler: data={0}, currentCharacterNeighbor={1}]", data, currentCharacterNeighbor);
	}
}
