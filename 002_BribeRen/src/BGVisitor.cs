// Protobuf messages of namespace BGVisitor, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGVisitor
{
	/// <summary>
	/// Carries only userID, "" until set.
	/// </summary>
	public class BGVisitorRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Single values, not lists: strings start as "", the three ints at zero and arrived at false.
	/// </summary>
	public class BGVisitorResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string id_obj = "";
		public int id_customer;
		public int gold;
		public string id_type = "";
		public int count;
		public bool arrived;
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// Unknown fields go to __pbn__extensionData, created only on demand.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
