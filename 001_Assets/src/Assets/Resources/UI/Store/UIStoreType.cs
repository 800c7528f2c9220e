/*
 * Groups the data and UI references for one store entry: its sprites, inventory object, gold and
 * ruby cost labels, name, count, required level and arrow.
 */
using UnityEngine;

public class UIStoreType
{

	public BuildingData Data;

	public UI2DSprite Sprite2D;

	public GameObject InventoryObject;

	public UI2DSprite inventoryItemSprite;

	public UIStoreItem uiStoreType;
	
	public UILabel goldCoastLabel;
	
	public UI2DSprite goldCoastSprite;
	
	public UILabel rubyCoastLabel;

	public UI2DSprite rubyCoastSprite;
	
	public UILabel uiStoreItemNameLabel;
	
	public GameObject countObject;
	
	public UILabel countLabel;
	
	public UILabel requireLevelLabel;

	public GameObject storeItemSpriteArrow;
	
}

[System.Serializable]
public class UIStoreTypeData
{

}
