/*
 * Performs one-time setup for BGClientHandler: starts the worker pool, creates the callback and
 * payload queues, the command table and the request list, and fills the table from the XML file
 * named in StaticData. Do_Clear only resets the guard, so a later Do_Load rebuilds everything and
 * replaces the queues.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGClientInit : MonoBehaviour
{
    private bool inited = false;

    public void Do_Load()
    {
        if (!this.inited)
        {
            BGThreadPool.InitThreadPool(1, 1);

            BGClientHandler.@get.callbackPool = new BGConcurrentQueue<BGClientCallback>();
            BGClientHandler.@get.payloadPool = new BGConcurrentQueue<BGPayloadWorker>();
            BGClientHandler.@get.commandsData = new Dictionary<string, BGClientData>();

            BGClientHandler.@get.request_register = new List<BGClientRequest>();

            XMLManager<BGClientTypeData> xMLManager = new XMLManager<BGClientTypeData>();
            List<BGClientTypeData> data = xMLManager.Load(StaticData.NETWORK_BGCLIENT_DATA_FILE_NAME);
            // A null load leaves the command table empty, but setup still completes.
            if (data != null)
            {
                foreach (BGClientTypeData tempBGClientTypeData in data)
                {
                    BGClientData newBGClientData = BGClientHandler.@get.data.TypeDataToData(tempBGClientTypeData);
                    // Dictionary.Add throws ArgumentException on a repeated ID, which skips the
                    // rest of the load and leaves inited false.
                    BGClientHandler.@get.commandsData.Add(newBGClientData.ID, newBGClientData);
                }
            }

            this.inited = true;
        }
    }

    public void Do_Save()
    {

    }

    public void Do_Clear()
    {
        if (this.inited)
        {
            this.inited = false;
        }
    }
}
