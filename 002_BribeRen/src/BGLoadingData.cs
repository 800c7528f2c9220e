// Protobuf messages of namespace BGLoadingData, read and written by BGSerializer.
using System.Collections.Generic;

namespace BGLoadingData
{
	/// <summary>
	/// Achievements section: a list of achievement ids, empty when none are sent.
	/// </summary>
	public class BGLoadingDataAchievements : ProtoBuf.IExtensible
	{
		public List<string> id_achievement = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Animal entries spread across six lists: object, sub and type ids, a state string, and start
	/// and end times as long values.
	/// </summary>
	public class BGLoadingDataAnimals : ProtoBuf.IExtensible
	{
		public List<string> id_obj = new List<string>();
		public List<string> id_sub = new List<string>();
		public List<string> id_type = new List<string>();
		public List<string> state = new List<string>();
		public List<long> timeStart = new List<long>();
		public List<long> timeEnd = new List<long>();
		private ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// Nothing here keeps the six lists the same length, so a reader indexing across them must
		/// check their counts.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Crops carry the same six fields as animals, in their own message type.
	/// </summary>
	public class BGLoadingDataCrops : ProtoBuf.IExtensible
	{
		public List<string> id_obj = new List<string>();
		public List<string> id_sub = new List<string>();
		public List<string> id_type = new List<string>();
		public List<string> state = new List<string>();
		public List<long> timeStart = new List<long>();
		public List<long> timeEnd = new List<long>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Follows and helpers have the same five fields (friend id, farm name, level, needHelp,
	/// Facebook id), but they are separate types, so one cannot be assigned to the other.
	/// </summary>
	public class BGLoadingDataFollows : ProtoBuf.IExtensible
	{
		public List<string> id_friend = new List<string>();
		public List<string> farmName = new List<string>();
		public List<int> level = new List<int>();
		public List<bool> needHelp = new List<bool>();
		public List<string> facebookID = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	public class BGLoadingDataHelpers : ProtoBuf.IExtensible
	{
		public List<string> id_friend = new List<string>();
		public List<string> farmName = new List<string>();
		public List<int> level = new List<int>();
		public List<bool> needHelp = new List<bool>();
		public List<string> facebookID = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Map entries in thirteen lists: object and type ids, slot count, grid x and y, state, start
	/// and end time, inverted and removed flags, helper id, farm name and Facebook id.
	/// </summary>
	public class BGLoadingDataMap : ProtoBuf.IExtensible
	{
		public List<string> id_obj = new List<string>();
		public List<string> id_type = new List<string>();
		public List<int> slotCount = new List<int>();
		public List<int> x = new List<int>();
		public List<int> y = new List<int>();
		public List<string> state = new List<string>();
		public List<long> timeStart = new List<long>();
		public List<long> timeEnd = new List<long>();
		public List<bool> inverted = new List<bool>();
		public List<bool> removed = new List<bool>();
		public List<string> id_helper = new List<string>();
		public List<string> farmName = new List<string>();
		public List<string> facebookID = new List<string>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Products add a queue count to the animal and crop layout, making seven lists.
	/// </summary>
	public class BGLoadingDataProducts : ProtoBuf.IExtensible
	{
		public List<string> id_obj = new List<string>();
		public List<string> id_sub = new List<string>();
		public List<string> id_type = new List<string>();
		public List<int> queue = new List<int>();
		public List<string> state = new List<string>();
		public List<long> timeStart = new List<long>();
		public List<long> timeEnd = new List<long>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Request with userID and frienID, both empty strings by default.
	/// </summary>
	public class BGLoadingDataRequest : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string frienID = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// Top-level loading response: every section is a nested message with no initializer.
	/// </summary>
	public class BGLoadingDataResponse : ProtoBuf.IExtensible
	{
		public string userID = "";
		public string frienID = "";
		/// <summary>
		/// A section the sender leaves out stays null here and in the other section fields, so each
		/// must be checked before use.
		/// </summary>
		public BGLoadingDataUser data;
		public BGLoadingDataMap map;
		public BGLoadingDataAnimals animals;
		public BGLoadingDataCrops crops;
		public BGLoadingDataProducts products;
		public BGLoadingDataFollows follows;
		public BGLoadingDataHelpers helpers;
		public BGLoadingDataTutorial tutorial;
		public BGLoadingDataAchievements achievements;
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// The tutorial section holds a single id string, not a list.
	/// </summary>
	public class BGLoadingDataTutorial : ProtoBuf.IExtensible
	{
		public string id_tutorial = "";
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
	/// <summary>
	/// The user section holds a list of names and a list of counts.
	/// </summary>
	public class BGLoadingDataUser : ProtoBuf.IExtensible
	{
		public List<string> name = new List<string>();
		public List<int> count = new List<int>();
		private ProtoBuf.IExtension __pbn__extensionData;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
	}
}
