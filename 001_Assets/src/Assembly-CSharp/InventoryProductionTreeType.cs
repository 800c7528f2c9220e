/*
 * Component that only exposes a BuildingTypeProductionTree reference on its GameObject.
 */
using UnityEngine;
 

 
public class InventoryProductionTreeType : MonoBehaviour 
{
	public BuildingTypeProductionTree buildingType;
}
