// Protobuf messages of namespace BGMarket, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGMarket
{
	/// <summary>
	/// Request with userID and frienID, both empty by default.
	/// </summary>
	public class BGMarketRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string frienID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Two single values, marketSize and marketTime, plus ten per-entry lists: Facebook id, farm
	/// name, buyer id, object and type ids, sold and ad flags, end time, price and count.
	/// </summary>
	public class BGMarketResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string frienID = "";
		public int marketSize;
		/// <summary>
		/// marketTime is a long, as are the timeEnd entries, so values beyond the int range fit.
		/// </summary>
		public long marketTime;
		public List<string> facebookID = new List<string>();
		public List<string> farmName = new List<string>();
		public List<string> id_buyer = new List<string>();
		public List<string> id_obj = new List<string>();
		public List<string> id_type = new List<string>();
		public List<bool> sold = new List<bool>();
		public List<bool> isAd = new List<bool>();
		public List<long> timeEnd = new List<long>();
		public List<int> price = new List<int>();
		public List<int> count = new List<int>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
