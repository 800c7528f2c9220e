// Protobuf messages of namespace BGMysteryBox, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGMysteryBox
{
	/// <summary>
	/// userID starts as "" rather than null.
	/// </summary>
	public class BGMysteryBoxRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// protobuf-net keeps fields it does not know in __pbn__extensionData, which is created
		/// only when createIfMissing is true; being explicit, this is reachable only through
		/// IExtensible.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	public class BGMysteryResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		/// <summary>
		/// Each list starts empty, never null; nothing here keeps their lengths equal, so any
		/// pairing by index is up to the code that fills and reads them.
		/// </summary>
		public List<string> id_obj = new List<string>();
		public List<string> id_type = new List<string>();
		public List<int> count = new List<int>();
		public List<string> state = new List<string>();
		public List<bool> inFriend = new List<bool>();
		public List<long> timeEnd = new List<long>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
