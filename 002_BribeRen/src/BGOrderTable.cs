// Protobuf messages of namespace BGOrderTable, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGOrderTable
{
	/// <summary>
	/// One gold entry: id_obj and id_type start as "", count and timeEnd at zero.
	/// </summary>
	public class BGOrderTableGold : ProtoBuf.IExtensible
	{
		public string id_obj = "";
		public string id_type = "";
		public int count;
		public long timeEnd;
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Three lists in one message, each created empty; BGOrderTableResponse holds a list of these.
	/// </summary>
	public class BGOrderTableItem : ProtoBuf.IExtensible
	{
		public List<string> id_obj = new List<string>();
		public List<string> id_type = new List<string>();
		public List<int> count = new List<int>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// userID plus timeHH, which stays zero until set.
	/// </summary>
	public class BGOrderTableRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public int timeHH;
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	public class BGOrderTableResponse : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Lists of scalars, each created empty; no code here checks that they have the same
		/// length.
		/// </summary>
		public string userID = "";
		public List<string> id_obj = new List<string>();
		public List<int> id_customer = new List<int>();
		public List<int> index = new List<int>();
		public List<int> gold = new List<int>();
		public List<int> exp = new List<int>();
		public List<bool> isDone = new List<bool>();
		public List<long> timeEnd = new List<long>();
		/// <summary>
		/// item holds nested BGOrderTableItem messages and starts as an empty list.
		/// </summary>
		public List<BGOrderTableItem> item = new List<BGOrderTableItem>();
		/// <summary>
		/// Unlike the lists, itemGold has no initializer, so it is null on a new response and
		/// readers have to check before using it.
		/// </summary>
		public BGOrderTableGold itemGold;
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// protobuf-net keeps unknown fields in __pbn__extensionData, created only when
		/// createIfMissing is true.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
