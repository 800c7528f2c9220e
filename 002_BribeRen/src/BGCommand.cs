// Protobuf messages of namespace BGCommand, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGCommand
{
	/// <summary>
	/// Command request with a command number, item, place and type ids, and x, y. The strings start
	/// empty instead of null.
	/// </summary>
	public class BGCommandRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public int commID;
		public string itemID = "";
		public string placeID = "";
		public string typeID = "";
		public int x;
		public int y;
		/// <summary>
		/// Holds fields the deserializer does not recognise; GetExtensionObject creates it only
		/// when createIfMissing is true.
		/// </summary>
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Response echoing the user and command number, with a done flag and a string payload.
	/// </summary>
	public class BGCommandResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public int commID;
		/// <summary>
		/// Defaults to false, so a response without this field reads as not done.
		/// </summary>
		public bool isDone;
		public string data = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
