// Protobuf messages of namespace BGTurtleBoat, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGTurtleBoat
{
	/// <summary>
	/// On a new entry the strings start as "", the numbers at zero and needHelp at false.
	/// </summary>
	public class BGTurtleBoatItem : ProtoBuf.IExtensible
	{
		public string id_obj = "";
		public string id_sub = "";
		public string id_helper = "";
		public string id_type = "";
		public int count;
		public int gold;
		public int exp;
		public string state = "";
		public bool needHelp;
		public string name = "";
		public int level;
		public string facebookID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// userID and friendID, both "" until set.
	/// </summary>
	public class BGTurtleBoatRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string friendID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	public class BGTurtleBoatResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string id_obj = "";
		public int expTotal;
		public string state = "";
		public int helpCount;
		/// <summary>
		/// timeStart and timeEnd are longs, zero on a new response; nothing here relates one to the
		/// other.
		/// </summary>
		public long timeStart;
		public long timeEnd;
		/// <summary>
		/// item starts as an empty list of BGTurtleBoatItem, the only nested message in this
		/// response.
		/// </summary>
		public List<BGTurtleBoatItem> item = new List<BGTurtleBoatItem>();
		public int ruby;
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// protobuf-net keeps fields it does not know in __pbn__extensionData, which is created
		/// only when createIfMissing is true.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
