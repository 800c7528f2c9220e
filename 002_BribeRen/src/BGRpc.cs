// Protobuf messages of namespace BGRpc, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGRpc
{
	/// <summary>
	/// The two strings start as ""; requestBytes has no initializer and stays null until assigned.
	/// </summary>
	public class BGRpcRequest : ProtoBuf.IExtensible
	{
		public string accessToken = "";
		public string messageIdentifier = "";
		public byte[] requestBytes;
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Mirrors BGRpcRequest, with responseBytes, also null until set.
	/// </summary>
	public class BGRpcResponse : ProtoBuf.IExtensible
	{
		public string accessToken = "";
		public string messageIdentifier = "";
		public byte[] responseBytes;
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Holds a request, a response or both; both start null, so a reader tells which is present by
	/// a null check.
	/// </summary>
	public class BGWirePayload : ProtoBuf.IExtensible
	{
		public BGRpcRequest rpcRequest;
		public BGRpcResponse rpcResponse;
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// Unknown fields land in __pbn__extensionData, made only when protobuf-net asks with
		/// createIfMissing true.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
