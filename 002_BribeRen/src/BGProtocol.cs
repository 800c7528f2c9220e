// Protobuf messages of namespace BGProtocol, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGProtocol
{
	/// <summary>
	/// id is zero and the three strings are "" until set, so none of them is null on a new request.
	/// </summary>
	public class BGRequest : ProtoBuf.IExtensible
	{
		public int id;
		public string userID = "";
		public string userPass = "";
		public string data = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Same fields as BGRequest, but a separate type, so one cannot be passed where the other is
	/// expected.
	/// </summary>
	public class BGResponse : ProtoBuf.IExtensible
	{
		public int id;
		public string userID = "";
		public string userPass = "";
		public string data = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
