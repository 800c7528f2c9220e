/*
 * Initialiazation asks the server for the waiting boxes. The reply is kept in mysteryBoxData and
 * the chosen box's id in mysteryBoxUID, which MysteryBox_Answer uses to collect or close it. The
 * collect step reads mysteryBoxData again, so that reply must still hold the box when the server
 * answers.
 */
using UnityEngine;

// The mystery box (from level 5): the server keeps the boxes waiting for the player; one is offered
// through UIMysteryBox, opening it collects its contents, refusing closes it.
public class MysterryBoxHandler : MonoBehaviour
{
    public string mysteryBoxUID;
    public BGMysteryBox.BGMysteryResponse mysteryBoxData;

    public static MysterryBoxHandler get
    {
        get { return Singleton<MysterryBoxHandler>.Instance; }
    }

    public void Initialiazation()
    {
        BGClientHandler.get.GetMysteryBox(Network_GetData_Complete);
    }

    // offers the first box whose time has not run out (timeEnd: milliseconds left)
    public void Network_GetData_Complete(object networkResponseData)
    {
        mysteryBoxData = networkResponseData as BGMysteryBox.BGMysteryResponse;
        if (mysteryBoxData == null)
        {
            return;
        }
        // The box fields are parallel lists sharing one index. With timeEnd [0, 3000, 500], index
        // 1 is offered; when no entry is positive, nothing is shown.
        int i = mysteryBoxData.timeEnd.FindIndex(t => t > 0);
        if (i >= 0)
        {
            mysteryBoxUID = mysteryBoxData.id_obj[i];
            UIMysteryBox.get.UI_DoVisibleByValue(MysteryBox_Answer);
        }
    }

    public void MysteryBox_Answer(bool open)
    {
        if (open)
        {
            BGClientHandler.get.CollectMysteryBox(mysteryBoxUID, Network_Collect_Complete);
        }
        else
        {
            BGClientHandler.get.CloseMysteryBox(mysteryBoxUID, Network_Close_Complete);
        }
    }

    // the box's contents: gold and ruby go to the resources, everything else to the storages
    public void Network_Collect_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse commandResponse = networkResponseData as BGCommand.BGCommandResponse;
        // A failed collect shows the connection-lost window, adds nothing and keeps mysteryBoxUID.
        if (!commandResponse.isDone)
        {
            UIConnectionLost.get.UI_DoVisible();
            return;
        }
        Vector3 from = UIMysteryBox.get.panel.transform.position;
        for (int i = 0; i < mysteryBoxData.id_obj.Count; i++)
        {
            // Every row carrying the box's id is paid out, so one box can give several items.
            if (mysteryBoxData.id_obj[i] != mysteryBoxUID)
            {
                continue;
            }
            string type = mysteryBoxData.id_type[i];
            int count = mysteryBoxData.count[i];
            if (type == TypesData.TYPE_RESOURCE_GOLD || type == TypesData.TYPE_RESOURCE_RUBY)
            {
                // Resources fly from the main camera's position; storage items animate from the
                // box panel to the inventory icon.
                UIResource.get.UI_Resource_Add(type, count, CameraHandler.get.mainCamera.transform.position, true);
            }
            else
            {
                InventoryData inventoryData = InventoryHandler.get.data.GetInventoryDataByID(type);
                InventoryHandler.get.data.AddInventoryWithoutCheck(inventoryData, count);
                UIAnimation.get.MoveInventoryItemFromMysteryBox(inventoryData.InventoryType[0].objectName, from, UIAnimation.get.mInventoryIconParent.transform.position, null, count, true);
            }
        }
        mysteryBoxUID = null;
    }

    public void Network_Close_Complete(object networkResponseData)
    {
        BGCommand.BGCommandResponse commandResponse = networkResponseData as BGCommand.BGCommandResponse;
        if (!commandResponse.isDone)
        {
            UIConnectionLost.get.UI_DoVisible();
        }
        // Cleared even when closing failed, unlike the collect path.
        mysteryBoxUID = null;
    }
}
