// Protobuf messages of namespace BGNotification, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGNotification
{
	/// <summary>
	/// The three flags start false and id_friend as an empty list, so a new request reports nothing
	/// until set.
	/// </summary>
	public class BGNotificationRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public bool roadSideShop;
		public bool productionTree;
		public bool turtleBoat;
		public List<string> id_friend = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// Same extension hook as the other messages: protobuf-net stores unknown fields in
		/// __pbn__extensionData, created only on demand.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	public class BGNotificationResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		/// <summary>
		/// Eight lists, all created empty; the class does not tie their lengths or orders together,
		/// so matching entries by index is a rule of the callers.
		/// </summary>
		public List<string> id_type = new List<string>();
		public List<string> id_notification = new List<string>();
		public List<string> id_helper = new List<string>();
		public List<string> farmName = new List<string>();
		public List<string> facebookID = new List<string>();
		public List<int> level = new List<int>();
		public List<bool> needHelp = new List<bool>();
		public List<string> id_friend = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
