/*
 * Client-side network dispatcher. Game actions become request objects, each wrapped by SendMsg in
 * a BGPayloadWorker with server host, port and access token, and queued in payloadPool. Whenever
 * mUpdate runs, it hands at most one queued worker to BGThreadPool and delivers at most one
 * finished callback from callbackPool. Map and item actions follow one pattern: SetCommand fills
 * the shared commandRequest field, then SendCommand queues it under the "msgBGCommand" identifier,
 * so the two calls must run back to back. Other requests build their own typed object and call
 * SendMsg directly. Initialization must run first, because BGClientInit.Do_Load creates the queues
 * and command table this class reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

using ICSharpCode.SharpZipLib.GZip;
using System.IO.Compression;

public class BGClientHandler : MonoBehaviour
{
    public BGClientInit bgClientInit;
    public BGClientDataManager bgClientDataManager;

    /// <summary>
    /// Scratch request shared by SetCommand and SendCommand. The keep-alive in mUpdate also
    /// overwrites it, so a SetCommand/SendCommand pair must not be split across an mUpdate call. It
    /// stays null until the first SetCommand.
    /// </summary>
    BGCommand.BGCommandRequest commandRequest;

    /// <summary>
    /// Command definitions loaded from XML by BGClientInit and keyed by BGClientData.ID.
    /// </summary>
    public Dictionary<string, BGClientData> commandsData;

    /// <summary>
    /// Finished responses waiting for delivery; mUpdate invokes at most one per call, on whichever
    /// thread calls mUpdate.
    /// </summary>
    public BGConcurrentQueue<BGClientCallback> callbackPool;
    /// <summary>
    /// Outgoing messages filled by SendMsg and started one at a time by mUpdate, gated by
    /// isConnectionReady.
    /// </summary>
    public BGConcurrentQueue<BGPayloadWorker> payloadPool;
    public List<BGClientRequest> request_register;

    /// <summary>
    /// When raised, the next mUpdate calls BGPlayServices.ConnectionLost, clearing the flag first
    /// so one raise produces one call.
    /// </summary>
    public bool isConnectionLostNative;
    /// <summary>
    /// When raised, the next mUpdate shows the connection-lost UI once and clears the flag before
    /// doing so.
    /// </summary>
    public bool isConnectionLost;
    /// <summary>
    /// Dispatch gate. mUpdate starts a payload only while this is true and sets it false when it
    /// does, so no second payload starts until it is set true again.
    /// </summary>
    public bool isConnectionReady;

    /// <summary>
    /// Time of the most recent SendMsg enqueue.
    /// </summary>
    DateTime lastMsg = DateTime.Now;
    /// <summary>
    /// Start of the current keep-alive interval; mUpdate compares it with the current time and
    /// resets it when the keep-alive fires.
    /// </summary>
    DateTime isAlive = DateTime.Now;

    /// <summary>
    /// Passed to every payload built by SendMsg; it is empty until SetAccessToken runs. Reassigning
    /// it later does not change payloads already built, because each worker received the string
    /// value at construction.
    /// </summary>
    string ACCESS_TOKEN = string.Empty;

    public static BGClientHandler @get
    {
        get
        {
            return Singleton<BGClientHandler>.Instance;
        }
    }

    public void SetAccessToken(string accessToken)
    {
        ACCESS_TOKEN = accessToken;
    }

    /// <summary>
    /// Runs BGClientInit.Do_Load, whose inited guard makes repeat calls skip the loading. It then
    /// clears both connection-lost flags and opens the dispatch gate so mUpdate can start sending.
    /// </summary>
    public void Initialization()
    {
        this.bgClientInit.Do_Load();
        this.isConnectionLostNative = false;
        this.isConnectionLost = false;
        this.isConnectionReady = true;
    }

    /// <summary>
    /// Used by the request builders to look up message identifiers and command numbers by name.
    /// </summary>
    public BGClientDataManager data
    {
        get
        {
            return this.bgClientDataManager;
        }
    }

    /// <summary>
    /// Per-call pump, in a fixed order: connection-lost flags, keep-alive check, one callback, then
    /// at most one payload.
    /// </summary>
    public void mUpdate()
    {
        if (this.isConnectionLost)
        {
            this.isConnectionLost = false;
            UIConnectionLost.@get.UI_DoVisible();
        }

        if (this.isConnectionLostNative)
        {
            this.isConnectionLostNative = false;
            BGPlayServices.Instance.ConnectionLost();
        }

        // Keep-alive timing: with isAlive set at t=0, the first mUpdate after t=280 s fires it.
        // isAlive is reset before sending, so a slow or failed reply waits another 280 s instead
        // of resending on every later call.
        if ((DateTime.Now - this.isAlive).TotalSeconds > 280)
        {
            this.isAlive = DateTime.Now;
            // Replaces commandRequest with the keep-alive command; SendCommand on the next line
            // queues it with isAliveMethod as the reply handler.
            this.SetCommand(UserHandler.@get.data.GetLogin, 30010001, string.Empty, string.Empty, string.Empty, 0, 0);
            this.SendCommand(this.isAliveMethod);
        }

        string rUID = string.Empty;

        // Only one callback is dequeued per call, so a backlog of 5 callbacks takes 5 calls to
        // drain.
        if (this.callbackPool.Count > 0)
        {
            BGClientCallback cb = this.callbackPool.Dequeue();
            rUID = cb.UID;
            cb.msgCallback(cb.msgObject);
        }

        if (this.payloadPool.Count > 0 && isConnectionReady)
        {
            // The gate is closed before the worker is handed to the pool, so a later mUpdate
            // cannot start a second payload while this one is pending.
            this.isConnectionReady = false;
            // The dequeue runs on the calling thread; PayloadCallback then runs on a BGThreadPool
            // thread.
            BGThreadPool.QueueUserWorkItem(new WaitCallback(this.payloadPool.Dequeue().PayloadCallback));
        }
    }

    /// <summary>
    /// Reply handler for the keep-alive. obj is cast directly, so a different type throws
    /// InvalidCastException and null throws NullReferenceException on the isDone read. A reply with
    /// isDone false shows the connection-lost screen.
    /// </summary>
    public void isAliveMethod(object obj)
    {
        BGCommand.BGCommandResponse response = (BGCommand.BGCommandResponse)obj;
        if (response.isDone == false)
        {
            UIConnectionLost.@get.UI_DoVisible();
        }
    }

    /// <summary>
    /// Only builds and queues the payload; nothing reaches the network until mUpdate dispatches it.
    /// Host and port are read from NetworkHandler at call time, so a server change affects only
    /// messages queued afterwards.
    /// </summary>
    void SendMsg(string msgIdentifier, object msgObject, Action<object> returnMethod)
    {
        BGPayloadWorker payloadWorker = new BGPayloadWorker();
        payloadWorker.host = NetworkHandler.@get.networkTypeData.ServerIP;
        // int.Parse throws FormatException for a non-numeric port and OverflowException outside
        // the Int32 range, before anything is queued.
        payloadWorker.port = int.Parse(NetworkHandler.@get.networkTypeData.ServerPort);
        payloadWorker.SetAccessToken(this.ACCESS_TOKEN);
        payloadWorker.SetMsgIdentifier(msgIdentifier);
        payloadWorker.SetMsgObject(msgObject);
        payloadWorker.SetMsgReturnMethod(returnMethod);
        Log.@get.Set(msgIdentifier);
        this.lastMsg = DateTime.Now;
        this.payloadPool.Enqueue(payloadWorker);
    }

    /// <summary>
    /// Allocates a new request object each time instead of mutating the one an earlier queued
    /// payload already holds. placeID and typeID default to empty strings, and x and y default to
    /// zero.
    /// </summary>
    public void SetCommand(string userID, int commID, string itemID, string placeID = "", string typeID = "", int x = 0, int y = 0)
    {
        this.commandRequest = new BGCommand.BGCommandRequest();
        this.commandRequest.userID = userID;
        this.commandRequest.commID = commID;
        this.commandRequest.itemID = itemID;
        this.commandRequest.placeID = placeID;
        this.commandRequest.typeID = typeID;
        this.commandRequest.x = x;
        this.commandRequest.y = y;
        Log.@get.Set(userID);
    }

    /// <summary>
    /// Sends whatever SetCommand stored last; if SetCommand has never run, the queued message
    /// object is null.
    /// </summary>
    public void SendCommand(Action<object> returnMethod)
    {
        SendMsg(
            this.data.GetCommandStr("msgBGCommand"),
            this.commandRequest, returnMethod);
    }

    /*Specific Methods*/

    public void SignUp(Action<object> returnMethod)
    {
        // Sign-up carries only the request id looked up by name; no user fields are set.
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = this.data.GetCommandInt("requestSIGN_UP");

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// Login and password are read from UserHandler's stored data at the moment of the call.
    /// </summary>
    public void SignIn(string login, string password, Action<object> returnMethod)
    {
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = this.data.GetCommandInt("requestSIGN_IN");
        requestciq.userID = UserHandler.@get.data.GetLogin;
        requestciq.userPass = UserHandler.@get.data.GetPassword;

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// The notification id travels in the generic data field of a BGRequest whose id is a fixed
    /// literal rather than a named lookup.
    /// </summary>
    public void SetNotificationID(string notificationId, Action<object> returnMethod)
    {
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = 5674839;
        requestciq.userID = UserHandler.@get.data.GetLogin;
        requestciq.data = notificationId;

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// Same shape as SetNotificationID: the stored login plus the given id in data, under a fixed
    /// request id.
    /// </summary>
    public void SetFacebookID(string facebookID, Action<object> returnMethod)
    {
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = 5674166;
        requestciq.userID = UserHandler.@get.data.GetLogin;
        requestciq.data = facebookID;

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// Same shape as SetFacebookID, with its own fixed request id.
    /// </summary>
    public void SetGoogleID(string googleID, Action<object> returnMethod)
    {
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = 5674167;
        requestciq.userID = UserHandler.@get.data.GetLogin;
        requestciq.data = googleID;

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// Purchase check: the receipt goes in data and the signature reuses the userPass field.
    /// </summary>
    public void InAppPurchaseAndroid(string receiptData, string signature, Action<object> returnMethod)
    {
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = 5674477;
        requestciq.userID = UserHandler.@get.data.GetLogin;
        requestciq.userPass = signature;
        requestciq.data = receiptData;

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// The log-out request is keyed by the stored login from UserHandler.
    /// </summary>
    public void LogOut(string login, Action<object> returnMethod)
    {
        BGProtocol.BGRequest requestciq = new BGProtocol.BGRequest();
        requestciq.id = this.data.GetCommandInt("requestLOG_OUT");
        requestciq.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGRequest"),
            requestciq, returnMethod);
    }

    /// <summary>
    /// Loading data for the current user; the friend variant below uses the same request type and
    /// message identifier.
    /// </summary>
    public void GetLoadingData(string login, Action<object> returnMethod)
    {
        BGLoadingData.BGLoadingDataRequest loadingDataRequest = new BGLoadingData.BGLoadingDataRequest();
        loadingDataRequest.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGLoadingData"),
            loadingDataRequest, returnMethod);
    }

    /// <summary>
    /// Identical to GetLoadingData except that frienID is filled with the friend's login.
    /// </summary>
    public void GetLoadingDataFriend(string login, string friendLogin, Action<object> returnMethod)
    {
        BGLoadingData.BGLoadingDataRequest friendLoadingDataRequest = new BGLoadingData.BGLoadingDataRequest();
        friendLoadingDataRequest.userID = UserHandler.@get.data.GetLogin;
        friendLoadingDataRequest.frienID = friendLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGLoadingData"),
            friendLoadingDataRequest, returnMethod);
    }

    /// <summary>
    /// Typed requests like this one carry only the stored login and are queued under their own
    /// message identifier.
    /// </summary>
    public void GetMagazine(string login, Action<object> returnMethod)
    {
        BGMagazine.BGMagazineRequest magazineRequest = new BGMagazine.BGMagazineRequest();
        magazineRequest.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGMagazine"),
            magazineRequest, returnMethod);
    }

    public void GetVisitor(string login, Action<object> returnMethod)
    {
        BGVisitor.BGVisitorRequest visitorRequest = new BGVisitor.BGVisitorRequest();
        visitorRequest.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGVisitor"),
            visitorRequest, returnMethod);
    }

    /// <summary>
    /// id_type is forwarded unchanged next to the stored login.
    /// </summary>
    public void CollectMine(string id_type, Action<object> returnMethod)
    {
        BGMine.BGMineRequest mineRequest = new BGMine.BGMineRequest();
        mineRequest.userID = UserHandler.@get.data.GetLogin;
        mineRequest.id_type = id_type;

        this.SendMsg(
            this.data.GetCommandStr("msgBGMine"),
            mineRequest, returnMethod);
    }

    public void GetOrderTable(Action<object> returnMethod)
    {
        BGOrderTable.BGOrderTableRequest orderTableRequest = new BGOrderTable.BGOrderTableRequest();
        orderTableRequest.userID = UserHandler.@get.data.GetLogin;
        // Device-local hour, from 0 to 23, taken when the request is built.
        orderTableRequest.timeHH = DateTime.Now.Hour;

        this.SendMsg(
            this.data.GetCommandStr("msgBGOrderTable"),
            orderTableRequest, returnMethod);
    }

    public void GetMysteryBox(Action<object> returnMethod)
    {
        BGMysteryBox.BGMysteryBoxRequest mysteryBoxRequest = new BGMysteryBox.BGMysteryBoxRequest();
        mysteryBoxRequest.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGMysteryBox"),
            mysteryBoxRequest, returnMethod);
    }

    public void GetTurtleBoat(Action<object> returnMethod)
    {
        BGTurtleBoat.BGTurtleBoatRequest turtleBoatRequest = new BGTurtleBoat.BGTurtleBoatRequest();
        turtleBoatRequest.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGTurtleBoat"),
            turtleBoatRequest, returnMethod);
    }

    /// <summary>
    /// Same as GetTurtleBoat, with friendID added under the same message identifier.
    /// </summary>
    public void GetFriendTurtleBoat(string friendID, Action<object> returnMethod)
    {
        BGTurtleBoat.BGTurtleBoatRequest turtleBoatRequest = new BGTurtleBoat.BGTurtleBoatRequest();
        turtleBoatRequest.userID = UserHandler.@get.data.GetLogin;
        turtleBoatRequest.friendID = friendID;

        this.SendMsg(
            this.data.GetCommandStr("msgBGTurtleBoat"),
            turtleBoatRequest, returnMethod);
    }

    /// <summary>
    /// Mystery-box actions use the shared command path. Collect looks its number up by name, while
    /// buy and close below use fixed literals.
    /// </summary>
    public void CollectMysteryBox(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("collectMysteryBox"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void BuyMysteryBox(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, 10150002,
            objectUID, string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void CloseMysteryBox(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, 10150003,
            objectUID, string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void GetMarket(Action<object> returnMethod)
    {
        BGMarket.BGMarketRequest marketRequest = new BGMarket.BGMarketRequest();
        marketRequest.userID = UserHandler.@get.data.GetLogin;

        this.SendMsg(
            this.data.GetCommandStr("msgBGMarket"),
            marketRequest, returnMethod);
    }

    /// <summary>
    /// Same as GetMarket, with frienID set for the friend's market.
    /// </summary>
    public void GetMarketFriend(string friendID, Action<object> returnMethod)
    {
        BGMarket.BGMarketRequest marketRequest = new BGMarket.BGMarketRequest();
        marketRequest.userID = UserHandler.@get.data.GetLogin;
        marketRequest.frienID = friendID;

        this.SendMsg(
            this.data.GetCommandStr("msgBGMarket"),
            marketRequest, returnMethod);
    }

    /// <summary>
    /// Copies each entry of friends into facebookID in order. An empty list sends none, and a null
    /// list throws NullReferenceException before anything is queued.
    /// </summary>
    public void GetFriendData(List<string> friends, Action<object> returnMethod)
    {
        BGFriendData.BGFriendDataRequest answareRequest = new BGFriendData.BGFriendDataRequest();
        answareRequest.userID = UserHandler.@get.data.GetLogin;
        for (int i = 0; i < friends.Count; i++)
        {
            answareRequest.facebookID.Add(friends[i]);
        }

        this.SendMsg(
            this.data.GetCommandStr("msgBGFriendData"),
            answareRequest, returnMethod);
    }

    /// <summary>
    /// Takes a snapshot at call time of three waiting-item checks and every friend id held by
    /// UserHandler; later changes are not reflected in the queued request.
    /// </summary>
    public void GetNotification(Action<object> returnMethod)
    {
        BGNotification.BGNotificationRequest answareRequest = new BGNotification.BGNotificationRequest();
        answareRequest.userID = UserHandler.@get.data.GetLogin;
        answareRequest.productionTree = BuildingHandler.@get.data.CheckTreesNeedHelp();
        answareRequest.roadSideShop = UIRoadsideShop.@get.AreThereItemsAwaiting();
        answareRequest.turtleBoat = UITortugaBoat.@get.AreThereItemsAwaiting();
        for (int i = 0; i < UserHandler.@get.facebookFriendsIDs.Count; i++)
        {
            answareRequest.id_friend.Add(UserHandler.@get.facebookFriendsIDs[i]);
        }

        this.SendMsg(
            this.data.GetCommandStr("msgBGNotification"),
            answareRequest, returnMethod);
    }

    /// <summary>
    /// Speed-up under the named speedUpMap command, with the object UID as itemID.
    /// </summary>
    public void BuildingSpeedUp(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("speedUpMap"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Tutorial variant that sends a fixed command number instead of the named lookup.
    /// </summary>
    public void TutorialBuildingSpeedUp(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, 20010005,
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// The farm name travels in the itemID slot.
    /// </summary>
    public void SetFarmName(string farmName, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("setFarmName"),
            farmName,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void CheckOnMap(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("checkOnMap"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// No payload fields besides the login and the command number.
    /// </summary>
    public void RoadsideShopAddSlotsCount(Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("roadsideShopAddSlot"),
            string.Empty,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Crop layout: cultureUID as itemID, objectUID as placeID and cultureID as typeID; collect
    /// below uses the same layout.
    /// </summary>
    public void FieldCulturePlant(string cultureUID, string objectUID, string cultureID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("plantCrop"),
            cultureUID,
            objectUID, cultureID, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void FieldCultureCollect(string cultureUID, string objectUID, string cultureID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("collectCrop"),
            cultureUID,
            objectUID, cultureID, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Speed-up layout: product UID as itemID, object UID as placeID, typeID empty.
    /// </summary>
    public void FieldCultureSpeedUp(string prodUID, string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("speedUpCrop"),
            prodUID,
            objectUID, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Placement layout: objectUID as itemID, empty placeID, objectID as typeID and the cell
    /// coordinates in x and y. The two decor variants and the reposition below differ only in the
    /// command name.
    /// </summary>
    public void BuildingPositionOnMap(string objectUID, string objectID, CellVector objectPosition, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("buildOnMap"),
            objectUID,
            string.Empty, objectID, objectPosition.x, objectPosition.y);
        this.SendCommand(returnMethod);
    }

    public void BuildingPositionOnMapDecorTiled(string objectUID, string objectID, CellVector objectPosition, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("buildOnMapDecorTiled"),
            objectUID,
            string.Empty, objectID, objectPosition.x, objectPosition.y);
        this.SendCommand(returnMethod);
    }

    public void BuildingPositionOnMapDecor(string objectUID, string objectID, CellVector objectPosition, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("decor_build_on_map"),
            objectUID,
            string.Empty, objectID, objectPosition.x, objectPosition.y);
        this.SendCommand(returnMethod);
    }

    public void BuildingRepositionOnMap(string objectUID, string objectID, CellVector objectPosition, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("replaceOnMap"),
            objectUID,
            string.Empty, objectID, objectPosition.x, objectPosition.y);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Production layout: prodUID as itemID, objectUID as placeID and prodID as typeID; collect
    /// uses the same layout.
    /// </summary>
    public void ProductionBuildingProduceProd(string prodUID, string objectUID, string prodID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("produceProd"),
            prodUID,
            objectUID, prodID, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void ProductionBuildingCollectProd(string prodUID, string objectUID, string prodID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("collectProd"),
            prodUID,
            objectUID, prodID, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void ProductionBuildingProductSpeedUp(string prodUID, string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("speedUpProd"),
            prodUID,
            objectUID, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Tutorial speed-up with a fixed command number and the same layout as
    /// ProductionBuildingProductSpeedUp.
    /// </summary>
    public void TutorialProductionBuildingProductSpeedUp(string prodUID, string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, 20030003,
            prodUID,
            objectUID, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Sends only the building's UID, as itemID.
    /// </summary>
    public void ProductionBuildingSlotsAdd(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("addSlotMap"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Animal layout: animal UID as itemID, paddock UID as placeID and animal type as typeID; feed
    /// and collect follow the same pattern.
    /// </summary>
    public void AnimalAddToPaddock(string animUID, string objectUID, string animID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("addAnim"),
            animUID,
            objectUID, animID, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void AnimalFeed(string animalUID, string animalPaddockUID, string animID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("feedAnim"),
            animalUID,
            animalPaddockUID, animID, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void AnimalCollect(string animalUID, string animalPaddockUID, string animalTypeID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("collectAnim"),
            animalUID,
            animalPaddockUID, animalTypeID, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void AnimalProductSpeedUp(string animalUID, string animalPaddockUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("speedUpAnim"),
            animalUID,
            animalPaddockUID, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Tutorial variant with a fixed command number and the same layout as AnimalProductSpeedUp.
    /// </summary>
    public void TutorialAnimalProductSpeedUp(string animalUID, string animalPaddockUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, 20040004,
            animalUID,
            animalPaddockUID, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// This overload also fills placeID with objectUID; the overload below puts the object UID in
    /// itemID and leaves placeID empty. Both send the cell coordinates.
    /// </summary>
    public void ProductionTreePlant(string prodUID, string objectUID, string prodID, CellVector objectPosition, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("productionTreePlant"),
            prodUID,
            objectUID, prodID, objectPosition.x, objectPosition.y);
        this.SendCommand(returnMethod);
    }

    public void ProductionTreePlant(string objectUID, string objectID, CellVector objectPosition, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("productionTreePlant"),
            objectUID,
            string.Empty, objectID, objectPosition.x, objectPosition.y);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Only objectUID is sent, in the itemID slot.
    /// </summary>
    public void ProductionTreeCollect(string prodUID, string objectUID, string prodID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("productionTreeCollect"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Sends objectUID as itemID under the speedUpMap command, the same command BuildingSpeedUp
    /// uses.
    /// </summary>
    public void ProductionTreeProductSpeedUp(string prodUID, string objectUID, string prodID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("speedUpMap"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// objectUID goes in itemID and objectID in typeID.
    /// </summary>
    public void ObstacleDelete(string objectUID, string objectID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("REMOVE_OBSTACLE"),
            objectUID,
            string.Empty, objectID, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// count is sent as x and price as y, with isAd in placeID and id_type in typeID. For example,
    /// price 15 and count 3 give x = 3 and y = 15.
    /// </summary>
    public void RoadsideShopAddItem(string objectID, string isAd, string id_type, int price, int count, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("addItemShop"),
            objectID,
            isAd, id_type, count, price);
        this.SendCommand(returnMethod);
    }

    public void RoadsideShopRemove(string objectID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("REM_ITEM_SHOP"),
            objectID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void RoadsideShopAdvertise(string objectID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("ADV_ITEM_SHOP"),
            objectID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Order-table and neighbour-order actions below all send a single identifier in itemID under
    /// their own named command.
    /// </summary>
    public void OrderTableDone(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("order_table_done"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void OrderTableRemove(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("order_table_remove"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void OrderTableCollect(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("order_table_collect"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void OrderNeighDone(string objectID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("order_neigh_done"),
            objectID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void OrderNeighCancel(string objectID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("order_neigh_cancel"),
            objectID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void OrderNeighArrived(string objectUID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("order_neigh_arrived"),
            objectUID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// The missing item's id goes in typeID and the missing count in x; itemID and placeID stay
    /// empty.
    /// </summary>
    public void BuyInventoryItemByRuby(string notEnoughInventoryID, int notEnoughInventoryCount, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("BUY_INV_ITEM"),
            string.Empty,
            string.Empty, notEnoughInventoryID, notEnoughInventoryCount, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Carries only the login and command number; the same is true of SpeedUpAdvertisingTime.
    /// </summary>
    public void LevelCheck(Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("CHECK_LEVEL"),
            string.Empty,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    public void SpeedUpAdvertisingTime(Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, this.data.GetCommandInt("SPEED_UP_ADV"),
            string.Empty,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }

    /// <summary>
    /// Sends the tutorial step ID in itemID under a fixed command number.
    /// </summary>
    public void TutorialProgress(string ID, Action<object> returnMethod)
    {
        this.SetCommand(UserHandler.@get.data.GetLogin, 10160001,
            ID,
            string.Empty, string.Empty, 0, 0);
        this.SendCommand(returnMethod);
    }
}
