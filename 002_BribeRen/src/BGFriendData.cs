// Protobuf messages of namespace BGFriendData, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGFriendData
{
	/// <summary>
	/// Request with the caller's userID and a list of Facebook ids, which starts empty.
	/// </summary>
	public class BGFriendDataRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public List<string> facebookID = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Each per-friend value has its own list: Facebook id, friend id, farm name, level and
	/// needHelp.
	/// </summary>
	public class BGFriendDataResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public List<string> facebookID = new List<string>();
		public List<string> id_friend = new List<string>();
		public List<string> farmName = new List<string>();
		public List<int> level = new List<int>();
		public List<bool> needHelp = new List<bool>();
		/// <summary>
		/// Nothing in the type keeps these five lists the same length, so readers must check their
		/// counts before indexing across them.
		/// </summary>
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
