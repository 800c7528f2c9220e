// The protocol: every request the client sends and every response it reads, through BGPayloadWorker's own
// length-prefixed BGWirePayload frame to a loopback server that reads and answers it with BGSerializer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ProtoBuf;
using Xunit;

public class ProtocolTests : IDisposable
{
	readonly BGClientHandler handler;

	public ProtocolTests()
	{
		handler = new UnityEngine.GameObject("BGClientHandler").AddComponent<BGClientHandler>();
		handler.callbackPool ??= new BGConcurrentQueue<BGClientCallback>();
		handler.request_register ??= new List<BGClientRequest>();
	}

	public void Dispose() => UnityEngine.EngineLoop.Reset();

	// messageIdentifier (as the client dispatches it), request sent, response read.
	public static TheoryData<string, Type, Type> Messages => new TheoryData<string, Type, Type>
	{
		{ "BGRequest", typeof(BGProtocol.BGRequest), typeof(BGProtocol.BGResponse) },
		{ "BGCommand", typeof(BGCommand.BGCommandRequest), typeof(BGCommand.BGCommandResponse) },
		{ "BGLoadingData", typeof(BGLoadingData.BGLoadingDataRequest), typeof(BGLoadingData.BGLoadingDataResponse) },
		{ "BGMagazine", typeof(BGMagazine.BGMagazineRequest), typeof(BGMagazine.BGMagazineResponse) },
		{ "BGVisitor", typeof(BGVisitor.BGVisitorRequest), typeof(BGVisitor.BGVisitorResponse) },
		{ "BGMine", typeof(BGMine.BGMineRequest), typeof(BGMine.BGMineResponse) },
		{ "BGOrderTable", typeof(BGOrderTable.BGOrderTableRequest), typeof(BGOrderTable.BGOrderTableResponse) },
		{ "BGMysteryBox", typeof(BGMysteryBox.BGMysteryBoxRequest), typeof(BGMysteryBox.BGMysteryResponse) },
		{ "BGMarket", typeof(BGMarket.BGMarketRequest), typeof(BGMarket.BGMarketResponse) },
		{ "BGFriendData", typeof(BGFriendData.BGFriendDataRequest), typeof(BGFriendData.BGFriendDataResponse) },
		{ "BGTurtleBoat", typeof(BGTurtleBoat.BGTurtleBoatRequest), typeof(BGTurtleBoat.BGTurtleBoatResponse) },
		{ "BGNotification", typeof(BGNotification.BGNotificationRequest), typeof(BGNotification.BGNotificationResponse) },
	};

	[Theory, MemberData(nameof(Messages))]
	public void RequestAndResponseCrossTheWireWithAllFields(string id, Type requestType, Type responseType)
	{
		// The request's numbering starts at 1 and the response's at 500, so their fields never
		// share a value: the request's first string field is "s2", the response's is "s501".
		object request = Fill(requestType, 1), response = Fill(responseType, 500);
		// Port 0 lets the system choose a free loopback port, which is read back from
		// LocalEndpoint for the worker.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var server = Task.Run(() =>
		{
			using var client = listener.AcceptTcpClient();
			var stream = client.GetStream();
			var model = new BGSerializer();
			// Reads exactly one frame; with PrefixStyle.Base128 and field number 0 the prefix is a
			// bare varint length with no field header.
			var frame = (BGRpc.BGWirePayload)model.DeserializeWithLengthPrefix(stream, null, typeof(BGRpc.BGWirePayload), PrefixStyle.Base128, 0);
			var bytes = new MemoryStream();
			model.Serialize(bytes, response);
			// The reply echoes the request's messageIdentifier and carries the response as
			// separately serialized bytes inside the frame.
			var reply = new BGRpc.BGWirePayload { rpcResponse = new BGRpc.BGRpcResponse { messageIdentifier = frame.rpcRequest.messageIdentifier, responseBytes = bytes.ToArray() } };
			model.SerializeWithLengthPrefix(stream, reply, typeof(BGRpc.BGWirePayload), PrefixStyle.Base128, 0);
			// The received frame is handed back to the test thread so it can check what the worker
			// sent.
			return frame;
		});
		// The callback does nothing; only its identity is checked once the answer reaches the
		// handler's pool.
		Action<object> callback = o => { };
		var worker = new BGPayloadWorker { host = "127.0.0.1", port = ((IPEndPoint)listener.LocalEndpoint).Port };
		worker.SetAccessToken("token");
		worker.SetMsgIdentifier(id);
		worker.SetMsgObject(request);
		worker.SetMsgReturnMethod(callback);

		// Everything the worker needs has been set above; if the server does not answer within 20
		// seconds, the wait below fails the case.
		worker.PayloadCallback(null);

		Assert.True(server.Wait(TimeSpan.FromSeconds(20)));
		listener.Stop();
		var sent = server.Result.rpcRequest;
		Assert.Equal(("token", id), (sent.accessToken, sent.messageIdentifier));
		// requestBytes must decode into a copy equal to the original request, with no field lost.
		Assert.Equivalent(request, new BGSerializer().Deserialize(new MemoryStream(sent.requestBytes), null, requestType), strict: true);
		Assert.True(handler.isConnectionReady);
		// The answer arrives as a BGClientCallback pairing the registered callback with the
		// decoded response object.
		var answer = handler.callbackPool.Dequeue();
		Assert.Same(callback, answer.msgCallback);
		Assert.IsType(responseType, answer.msgObject);
		Assert.Equivalent(response, answer.msgObject, strict: true);
	}

	// Every field of the message set to a value the serializer writes: lists get two elements (the second bool
	// false, which a list keeps), nested messages are filled in turn, longs lie beyond the int range.
	static object Fill(Type type, int n)
	{
		var obj = Activator.CreateInstance(type);
		// n rises with each field, so every field gets a distinct value.
		foreach (var field in type.GetFields())
		{
			n++;
			// Any generic field is treated as an already-created list; GetValue is cast to IList
			// and added to, never assigned.
			if (field.FieldType.IsGenericType)
			{
				var list = (IList)field.GetValue(obj);
				var element = field.FieldType.GetGenericArguments()[0];
				list.Add(Value(element, n, true));
				list.Add(Value(element, n + 1000, false));
			}
			else
				field.SetValue(obj, Value(field.FieldType, n, true));
		}
		return obj;
	}

	/// <summary>
	/// A long gets 2^40 plus n (n = 3 gives 1099511627779); any other type is filled as a nested
	/// message numbered from n*20, so n = 4 yields nested fields starting at 81.
	/// </summary>
	static object Value(Type type, int n, bool flag) =>
		type == typeof(string) ? "s" + n : type == typeof(int) ? n : type == typeof(long) ? (1L << 40) + n : type == typeof(bool) ? flag : Fill(type, n * 20);
}
