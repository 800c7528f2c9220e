/*
 * Sends one request to a game server over a new TCP connection and routes the reply to a callback
 * supplied by the caller. Callers first set the message object, identifier, access token and
 * return method, then run PayloadCallback, whose object parameter matches a thread-pool
 * WaitCallback. PayloadCallback records the request, wraps the serialized message in a
 * BGRpcRequest inside a length-prefixed BGWirePayload, reads one payload back and passes its
 * rpcResponse to ProcessRpcResponse. ProcessRpcResponse chooses an ArrayTo… decoder by the reply's
 * message identifier. It then enqueues the decoded object, the return method and the request uid
 * on BGClientHandler's callback pool instead of invoking the method here.
 */
using System;
using System.Net.Sockets;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using BGProtocol;
using BGCommand;
using BGLoadingData;
using BGNotification;
using BGMine;
using BGMagazine;
using BGMarket;
using BGMysteryBox;
using BGTurtleBoat;
using BGOrderTable;
using BGVisitor;
using BGFriendData;
using UnityEngine;
using Random = System.Random;
using BGRpc;

public class BGPayloadWorker
{
	/// <summary>
	/// Every PayloadCallback reads these public fields when it creates the TcpClient, so changing
	/// them affects the next request.
	/// </summary>
	public int port = 45865;
	public string host = "203.0.113.10";
	
	/// <summary>
	/// Each PayloadCallback creates a new one. ObjectToArray and the ArrayTo… decoders read this
	/// field, so they depend on it having been set first.
	/// </summary>
	private BGSerializer bgSerializer;
	
	public BGClientDataManager bgClientDataManager;
	
	public Random rnd;
	
	/// <summary>
	/// Set through the Set… methods and read by InitRpcRequest and ProcessRpcResponse. A worker
	/// holds only one message, identifier, token and return method at a time.
	/// </summary>
	private object msgObject;
	private string msgIdentifier;
	
	private string accessToken;
	private Action<object> returnMethod;
	
	public BGPayloadWorker()
	{
	}

	public BGClientDataManager data {
		get { return bgClientDataManager; }
	}
	
	public void PayloadCallback(object threadContext)
	{
		// The uid and time go into the handler's request register before connecting, and the same
		// uid travels with the queued callback.
		string requestID = Guid.NewGuid().ToString();
		DateTime date = System.DateTime.Now;
		BGClientRequest request = new BGClientRequest();
		request.request_uid= requestID;
		request.request_time = date;		
		BGClientHandler.get.request_register.Add(request);
		
		BGWirePayload payload = new BGWirePayload();
		
		bgSerializer = new BGSerializer();
		
		try
		{
			// The constructor connects synchronously, so an unreachable or refusing host surfaces
			// as the SocketException caught below.
			TcpClient client = new TcpClient(host, port);
				
			// NoDelay sends the small request immediately instead of holding it to coalesce with
			// later writes. The receive buffer is 1048576 bytes (1 MiB), and the send and receive
			// timeouts are 15000 ms, i.e. 15 seconds.
			client.NoDelay = true;
			client.ReceiveBufferSize = 1048576;
			client.ReceiveTimeout = 15000;
			client.SendTimeout = 15000;
			
			NetworkStream stream = client.GetStream();
			
			// Reads and writes go through the NetworkStream, so it gets the same 15-second limits,
			// and a stalled read raises IOException.
			stream.WriteTimeout = 15000;
			stream.ReadTimeout = 15000;
			
			payload.rpcRequest = InitRpcRequest();
			
			// Both directions use a Base128 varint length prefix with field number 0, so only the
			// byte length precedes each message. The server's reply then replaces payload.
			bgSerializer.SerializeWithLengthPrefix(stream, payload, typeof(BGWirePayload), ProtoBuf.PrefixStyle.Base128, 0);
			payload = (BGWirePayload)bgSerializer.DeserializeWithLengthPrefix(stream, payload, typeof(BGWirePayload), ProtoBuf.PrefixStyle.Base128, 0);
			
			client.Close();
			stream.Close();
			
			// Reached only when the whole round trip finished without a socket or IO exception.
			BGClientHandler.get.isConnectionReady = true;
			
		}
		catch(SocketException e)
		{
			Debug.Log("Exception: " + e.Message);
			
			// Failures are split by whether the loading screen is showing: during loading the
			// native flag is raised, otherwise the in-game connection-lost flag is.
			if(UILoadingScreen.get.visible)
				{ BGClientHandler.get.isConnectionLostNative = true; }
			else
				{ BGClientHandler.get.isConnectionLost = true; }
		}
		catch(IOException e)
		{
			Debug.Log("Exception: " + e.Message + " " + e.StackTrace);
			
			if(UILoadingScreen.get.visible)
				{ BGClientHandler.get.isConnectionLostNative = true; }
			else
				{ BGClientHandler.get.isConnectionLost = true; }
		}
		
		// This also runs after a caught failure. In that case payload may still be the locally
		// created one, and ProcessRpcResponse returns early if its rpcResponse is null.
		ProcessRpcResponse(payload.rpcResponse, requestID);
	}
	
	/// <summary>
	/// InitRpcRequest reads these values when PayloadCallback runs, so they take effect only if
	/// they are set before that call.
	/// </summary>
	public void SetMsgObject(object msgObject)
	{
		this.msgObject = msgObject;
	}
	
	public void SetMsgIdentifier(string msgIdentifier)
	{
		this.msgIdentifier = msgIdentifier;
	}

	public void SetAccessToken(string accessToken)
	{
		this.accessToken = accessToken;
	}
	
	public void SetMsgReturnMethod(Action<object> returnMethod)
	{
		this.returnMethod = returnMethod;
	}
	
	/// <summary>
	/// Serializes with the worker's serializer into an in-memory buffer, and the result becomes the
	/// request's requestBytes.
	/// </summary>
	private byte[] ObjectToArray(object obj)
	{
	    using(MemoryStream ms = new MemoryStream())
		{
			bgSerializer.Serialize(ms, obj);
			return ms.ToArray();
		}
	}
	
	/// <summary>
	/// Packs the token, identifier and message bytes, so msgObject is serialized at the moment
	/// PayloadCallback calls this.
	/// </summary>
	private BGRpcRequest InitRpcRequest()
	{
		BGRpcRequest request = new BGRpcRequest
		{
			accessToken = accessToken,
			messageIdentifier = msgIdentifier,
			requestBytes = ObjectToArray(msgObject)
		};
		
		return request;
	}
	
	private void ProcessRpcResponse(BGRpcResponse rpcResponse, string _uid)
	{
		// A missing response or identifier leaves the callback pool untouched, so the return
		// method is not called for that request.
		if(rpcResponse == null || rpcResponse.messageIdentifier == null)
			return;
		
		// Equals compares ordinally and case-sensitively; for example, "BGMine" selects
		// ArrayToBGMineResponse. An identifier that matches no branch enqueues nothing.
		if(rpcResponse.messageIdentifier.Equals("BGRequest"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGCommand"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGCommandResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGLoadingData"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGLoadingDataResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGMagazine"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGMagazineResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGVisitor"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGVisitorResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGMine"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGMineResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGOrderTable"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGOrderTableResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGMysteryBox"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGMysteryBoxResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGMarket"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGMarketResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGFriendData"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGFriendDataResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGTurtleBoat"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGTurtleBoatResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
		else if(rpcResponse.messageIdentifier.Equals("BGNotification"))
			BGClientHandler.get.callbackPool.Enqueue(new BGClientCallback { msgObject = ArrayToBGNotificationResponse(rpcResponse.responseBytes), msgCallback = returnMethod, UID = _uid });
	}
	
	/// <summary>
	/// Each ArrayTo… method copies the bytes into a MemoryStream and decodes one message of the
	/// named type. Null bytes throw at the Length read.
	/// </summary>
	public BGResponse ArrayToBGResponse(byte[] responseBytes)
	{
		BGResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    // Writing leaves the position at the end, so rewinding to 0 lets Deserialize read the
		    // bytes just written rather than an empty remainder.
		    ms.Seek(0, SeekOrigin.Begin);
			
			// response is still null here, so no existing object is passed in to merge into.
			response = (BGResponse)bgSerializer.Deserialize(ms, response, typeof(BGResponse));
		}
		
		return response;
	}

	public BGCommandResponse ArrayToBGCommandResponse(byte[] responseBytes)
	{
		BGCommandResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGCommandResponse)bgSerializer.Deserialize(ms, response, typeof(BGCommandResponse));
		}
		
		return response;
	}
	
	public BGLoadingDataResponse ArrayToBGLoadingDataResponse(byte[] responseBytes)
	{
		BGLoadingDataResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGLoadingDataResponse)bgSerializer.Deserialize(ms, response, typeof(BGLoadingDataResponse));
		}
		
		return response;
	}
	
	public BGMagazineResponse ArrayToBGMagazineResponse(byte[] responseBytes)
	{
		BGMagazineResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGMagazineResponse)bgSerializer.Deserialize(ms, response, typeof(BGMagazineResponse));
		}
		
		return response;
	}
	
	public BGOrderTableResponse ArrayToBGOrderTableResponse(byte[] responseBytes)
	{
		BGOrderTableResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGOrderTableResponse)bgSerializer.Deserialize(ms, response, typeof(BGOrderTableResponse));
		}
		
		return response;
	}
	
	public BGVisitorResponse ArrayToBGVisitorResponse(byte[] responseBytes)
	{
		BGVisitorResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGVisitorResponse)bgSerializer.Deserialize(ms, response, typeof(BGVisitorResponse));
		}
		
		return response;
	}
	
	public BGMineResponse ArrayToBGMineResponse(byte[] responseBytes)
	{
		BGMineResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGMineResponse)bgSerializer.Deserialize(ms, response, typeof(BGMineResponse));
		}
		
		return response;
	}
	
	/// <summary>
	/// The "BGMysteryBox" identifier decodes to BGMysteryResponse.
	/// </summary>
	public BGMysteryResponse ArrayToBGMysteryBoxResponse(byte[] responseBytes)
	{
		BGMysteryResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGMysteryResponse)bgSerializer.Deserialize(ms, response, typeof(BGMysteryResponse));
		}
		
		return response;
	}
	
	public BGMarketResponse ArrayToBGMarketResponse(byte[] responseBytes)
	{
		BGMarketResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGMarketResponse)bgSerializer.Deserialize(ms, response, typeof(BGMarketResponse));
		}
		
		return response;
	}
	
	public BGFriendDataResponse ArrayToBGFriendDataResponse(byte[] responseBytes)
	{
		BGFriendDataResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGFriendDataResponse)bgSerializer.Deserialize(ms, response, typeof(BGFriendDataResponse));
		}
		
		return response;
	}
	
	public BGTurtleBoatResponse ArrayToBGTurtleBoatResponse(byte[] responseBytes)
	{
		BGTurtleBoatResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGTurtleBoatResponse)bgSerializer.Deserialize(ms, response, typeof(BGTurtleBoatResponse));
		}
		
		return response;
	}
	
	public BGNotificationResponse ArrayToBGNotificationResponse(byte[] responseBytes)
	{
		BGNotificationResponse response = null;
		
		using(MemoryStream ms = new MemoryStream())
		{
		    ms.Write(responseBytes, 0, responseBytes.Length);
		    ms.Seek(0, SeekOrigin.Begin);
			
			response = (BGNotificationResponse)bgSerializer.Deserialize(ms, response, typeof(BGNotificationResponse));
		}
		
		return response;
	}
}
