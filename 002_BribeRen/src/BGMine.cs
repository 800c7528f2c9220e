// Protobuf messages of namespace BGMine, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGMine
{
	/// <summary>
	/// Request with userID and one type id, both empty strings by default.
	/// </summary>
	public class BGMineRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string id_type = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Response with an object-id list and a type-id list, so a single requested type can return
	/// several entries.
	/// </summary>
	public class BGMineResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public List<string> id_obj = new List<string>();
		public List<string> id_type = new List<string>();
		/// <summary>
		/// Keeps unrecognised fields; created only on demand.
		/// </summary>
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
