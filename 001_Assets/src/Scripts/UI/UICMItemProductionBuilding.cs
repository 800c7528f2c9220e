/*
 * Shows an info panel for an inventory item while it is pressed and hides it on release.
 */
using UnityEngine;

public class UICMItemProductionBuilding : MonoBehaviour
{
    public InventoryData inventory_data;
    public GameObject item_object;

    public void OnPress(bool pressed)
    {
        // Items without inventory data ignore both press and release.
        if (this.inventory_data == null)
        {
            return;
        }
        if (pressed)
        {
            OnClickTrue();
        }
        else
        {
            OnClickFalse();
        }
    }
    public void OnClickTrue()
    {
        string name = this.inventory_data.Name;
        // Case-sensitive match that appends "x3" to the shown name.
        if (name.Contains("Feed"))
        {
            name += "x3";
        }
        string description = this.inventory_data.Description;
        string time = TimeActionHandler.get.TimeToString(this.inventory_data.TimeAction.DurationInSeconds);
        // Anchors the panel at item_object, or at this object when item_object is unset.
        UIInfoPanel.get.DoVisible_ByType(name, description, time, this.item_object != null ? this.item_object : this.gameObject);
    }
    public void OnClickFalse()
    {
        UIInfoPanel.get.UI_DoHide();
    }
}
