/*
 * The contract every placed building implements: its data, grid cell and scene objects, the items
 * it holds or is making, and hooks for network loading, adding items, paid speed-ups and
 * collision.
 */
using UnityEngine;
using System.Collections.Generic;

public interface BuildingType {
	BuildingData data { get; set; }
	InventoryData inventoryCurrent { get; set; }
	CellVector GetCellPosition { get; }
	GameObject buildingRoot { get; set; }
	GameObject buildingObject { get; set; }
	Dictionary<string, InventoryData> inventoryInReady { get; set; }
	void Network_Inventory_Add(InventoryData inventoryItem);
	void Network_Inventory_Add_Complete();
	void Network_Building_Child_Add(BuildingType child, object childObject);
	void Inventory_Add(InventoryData inventoryItem);
	void Inventory_SpeedUp(int price);
	void Building_SpeedUp(int price);
	void Building_Collision_Enabled(bool enabled);
	void Building_Common();
}
