// Protobuf messages of namespace BGMagazine, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGMagazine
{
	/// <summary>
	/// Request carries only the caller's userID.
	/// </summary>
	public class BGMagazineRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Response with nine per-entry lists: user and object ids, level, needHelp, name, type id,
	/// price, count and Facebook id. Each list starts empty.
	/// </summary>
	public class BGMagazineResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public List<string> id_user = new List<string>();
		public List<string> id_obj = new List<string>();
		public List<int> level = new List<int>();
		public List<bool> needHelp = new List<bool>();
		public List<string> name = new List<string>();
		public List<string> typeID = new List<string>();
		public List<int> price = new List<int>();
		public List<int> count = new List<int>();
		public List<string> facebookID = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// As with the other messages, no length check ties the nine lists together.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
