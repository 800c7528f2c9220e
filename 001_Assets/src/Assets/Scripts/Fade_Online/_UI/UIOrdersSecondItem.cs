/*
 * Shows the item's name, description and action time in the shared info panel while it is pressed,
 * and hides the panel on release; presses do nothing until inventory_data is set.
 */
using UnityEngine;

public class UIOrdersSecondItem : MonoBehaviour
{
	

	#region vars
	
	public InventoryData inventory_data;
	public GameObject item_object;


	#endregion
	
	#region funcs


	public void OnPress (bool pressed)
	{
		if (inventory_data == null)
		{
			return;
		}

		if (pressed) { 
			OnClickTrue();
		}
		else
		{	
			OnClickFalse();
		}
	}
	public void OnClickTrue()
	{
		string item_name = inventory_data.Name;
		string item_description = inventory_data.Description;
		string item_time = TimeActionHandler.get.TimeToString (inventory_data.TimeAction.DurationInSeconds);
		
		// Anchors the panel to item_object when assigned, otherwise to this component's own
		// GameObject.
		UIInfoPanel.get.DoVisible_ByType ( item_name, item_description, item_time, (item_object != null) ? item_object : gameObject );
	}
	public void OnClickFalse()
	{
		UIInfoPanel.get.UI_DoHide ();
	}
	

	#endregion


}
