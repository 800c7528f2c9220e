/*
 * Converts several BGLoadingData record types to and from the protocol buffer wire format, using
 * protobuf-net's reader and writer inside the BGSerializer type model. Each record handled here is
 * a set of lists, and each list maps to one field number. The writers emit one tag per element in
 * ascending field order. The readers accept both one-tag-per-element data and packed numeric
 * blocks. A reader may be handed null; it then creates the instance and registers it with the
 * reader, either on the first field or at the end of input, so it never returns null. Field
 * numbers a reader does not handle are kept as extension data, which the writers emit again after
 * the known fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class
BGSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Reads a crops record until ReadFieldHeader returns 0, which marks the end of the current
	/// message or sub-item. Fields 1 to 4 are repeated strings, fields 5 and 6 are repeated 64-bit
	/// integers, and any other number goes to extension data. When obj is passed in with lists
	/// already set, values are appended to those lists rather than replacing them.
	/// </summary>
	private static global::BGLoadingData.BGLoadingDataCrops
	Read(
		global::BGLoadingData.BGLoadingDataCrops obj,
		global::ProtoBuf.ProtoReader reader)
	{
		int num;
		// Each case ends with continue, so only field numbers without a case fall through to the
		// code after the switch.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			int fieldNumber;
			switch (num)
			{
				case 1:
					// Creating the instance is deferred to the first field so that a
					// caller-supplied object is reused. NoteObject registers the new instance with
					// the reader before any content is read, so reference-tracked data can point
					// back to it.
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops = new global::BGLoadingData.BGLoadingDataCrops();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops, reader);
						obj = bgloadingDataCrops;
					}
					List<string> id_obj = obj.id_obj;
					if (id_obj == null)
					{
						id_obj = new List<string>();
					}
					// The current field number is saved so that TryReadFieldHeader can keep
					// consuming back-to-back entries of the same field. When the next field
					// differs, it returns false and leaves the header unread for the outer loop.
					// With three field-1 entries in a row, the do-while adds all three and the
					// switch is not re-entered.
					fieldNumber = reader.FieldNumber;
					do
					{
						id_obj.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					// Field-1 entries that appear after some other field still come back to this
					// case through the outer loop, and they are appended after the earlier ones.
					continue;
				case 2:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops2 = new global::BGLoadingData.BGLoadingDataCrops();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops2, reader);
						obj = bgloadingDataCrops2;
					}
					List<string> id_sub = obj.id_sub;
					if (id_sub == null)
					{
						id_sub = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						id_sub.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 3:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops3 = new global::BGLoadingData.BGLoadingDataCrops();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops3, reader);
						obj = bgloadingDataCrops3;
					}
					List<string> id_type = obj.id_type;
					if (id_type == null)
					{
						id_type = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						id_type.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 4:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops4 = new global::BGLoadingData.BGLoadingDataCrops();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops4, reader);
						obj = bgloadingDataCrops4;
					}
					List<string> state = obj.state;
					if (state == null)
					{
						state = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						state.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 5:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops5 = new global::BGLoadingData.BGLoadingDataCrops();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops5, reader);
						obj = bgloadingDataCrops5;
					}
					List<long> timeStart = obj.timeStart;
					if (timeStart == null)
					{
						timeStart = new List<long>();
					}
					// Repeated numbers can arrive in two forms. The unpacked form has a varint tag
					// per value (tag byte 0x28 for field 5). The packed form is one
					// length-delimited block with tag 0x2A. Wire type String signals the packed
					// form, which the else branch reads.
					if (reader.WireType != WireType.String)
					{
						fieldNumber = reader.FieldNumber;
						do
						{
							timeStart.Add(reader.ReadInt64());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						// StartSubItem reads the length prefix and limits the reader to that
						// block. HasSubValue stays true until the block's bytes are used up, so a
						// block holding the varints 10 and 20 adds two values and an empty block
						// adds none.
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							timeStart.Add(reader.ReadInt64());
						}
						// EndSubItem must be paired with the token from StartSubItem to restore
						// the outer message's limit; otherwise the reader stays confined to the
						// finished block.
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					}
					continue;
				case 6:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops6 = new global::BGLoadingData.BGLoadingDataCrops();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops6, reader);
						obj = bgloadingDataCrops6;
					}
					List<long> timeEnd = obj.timeEnd;
					if (timeEnd == null)
					{
						timeEnd = new List<long>();
					}
					if (reader.WireType != WireType.String)
					{
						fieldNumber = reader.FieldNumber;
						do
						{
							timeEnd.Add(reader.ReadInt64());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						// Field 6 uses the same packed path with tag byte 0x32; unpacked entries
						// use 0x30.
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							timeEnd.Add(reader.ReadInt64());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					}
					continue;
			}
			// Reached only for field numbers outside 1 to 6. The object is created first because
			// extension data needs an instance to attach to.
			if (obj == null)
			{
				global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops7 = new global::BGLoadingData.BGLoadingDataCrops();
				global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops7, reader);
				obj = bgloadingDataCrops7;
			}
			// Consumes the unrecognised field's value and stores it with obj as extension data, so
			// a writer that appends extension data can emit it again.
			reader.AppendExtensionData(obj);
		}
		// An input with no fields, such as a zero-length message, still yields a registered empty
		// instance, so callers get a non-null result.
		if (obj == null)
		{
			global::BGLoadingData.BGLoadingDataCrops bgloadingDataCrops8 = new global::BGLoadingData.BGLoadingDataCrops();
			global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataCrops8, reader);
			obj = bgloadingDataCrops8;
		}
		return obj;
	}
	
	/// <summary>
	/// Writes a follows record as five repeated fields: strings at 1, 2 and 5, 32-bit integers at
	/// 3, and booleans at 4. Each element gets its own tag. The packed form is not used here,
	/// although the readers accept it.
	/// </summary>
	private static void
	Write(
		global::BGLoadingData.BGLoadingDataFollows obj,
		global::ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is accepted. A subclass could carry members this method does not
		// write, so ThrowUnexpectedSubtype raises an error instead of silently dropping them.
		if (obj.GetType() != typeof(global::BGLoadingData.BGLoadingDataFollows))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataFollows), obj.GetType());
		}
		List<string> id_friend = obj.id_friend;
		// A null list writes nothing, and so does an empty one, so on the wire the two look the
		// same.
		if (id_friend != null)
		{
			foreach (string text in id_friend)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// Each string is written length-prefixed: a field-1 element "ab" becomes the bytes
				// 0x0A 0x02 0x61 0x62.
				global::ProtoBuf.ProtoWriter.WriteString(text, writer);
			}
		}
		List<string> farmName = obj.farmName;
		if (farmName != null)
		{
			foreach (string text2 in farmName)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text2, writer);
			}
		}
		List<int> level = obj.level;
		if (level != null)
		{
			foreach (int num in level)
			{
				// Level values are written as plain varints with one tag each. The list [3, 7]
				// becomes 0x18 0x03 0x18 0x07, because the tag is the field number 3 shifted left
				// three bits with wire type 0. A negative value is sign-extended to ten varint
				// bytes.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
		}
		List<bool> needHelp = obj.needHelp;
		if (needHelp != null)
		{
			foreach (bool flag in needHelp)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				// Booleans are written as varint 0 or 1 under tag 0x20, so a list of four flags
				// costs eight bytes.
				global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
			}
		}
		List<string> facebookID = obj.facebookID;
		if (facebookID != null)
		{
			foreach (string text3 in facebookID)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text3, writer);
			}
		}
		// Extension data kept by a reader is written after all known fields, so unknown fields
		// come last in the output even if they sat elsewhere in the input.
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
	}
	
	/// <summary>
	/// Reads a follows record with the same loop as the crops reader. Fields 1, 2 and 5 are
	/// repeated strings, field 3 holds 32-bit integers, and field 4 holds booleans; each numeric
	/// field may be unpacked or packed. The field numbers and types match the follows writer, so
	/// that writer's output reads back field by field.
	/// </summary>
	private static global::BGLoadingData.BGLoadingDataFollows
	Read(
		global::BGLoadingData.BGLoadingDataFollows obj,
		global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			int fieldNumber;
			switch (num)
			{
				case 1:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows = new global::BGLoadingData.BGLoadingDataFollows();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows, reader);
						obj = bgloadingDataFollows;
					}
					List<string> id_friend = obj.id_friend;
					if (id_friend == null)
					{
						id_friend = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						id_friend.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 2:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows2 = new global::BGLoadingData.BGLoadingDataFollows();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows2, reader);
						obj = bgloadingDataFollows2;
					}
					List<string> farmName = obj.farmName;
					if (farmName == null)
					{
						farmName = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						farmName.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 3:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows3 = new global::BGLoadingData.BGLoadingDataFollows();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows3, reader);
						obj = bgloadingDataFollows3;
					}
					List<int> level = obj.level;
					if (level == null)
					{
						level = new List<int>();
					}
					// For field 3, the packed tag byte is 0x1A and the unpacked one is 0x18. Both
					// fill the same list, and a stream may mix the two forms for one field, with
					// values appended in arrival order.
					if (reader.WireType != WireType.String)
					{
						fieldNumber = reader.FieldNumber;
						do
						{
							level.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							level.Add(reader.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					}
					continue;
				case 4:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows4 = new global::BGLoadingData.BGLoadingDataFollows();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows4, reader);
						obj = bgloadingDataFollows4;
					}
					List<bool> needHelp = obj.needHelp;
					if (needHelp == null)
					{
						needHelp = new List<bool>();
					}
					if (reader.WireType != WireType.String)
					{
						fieldNumber = reader.FieldNumber;
						do
						{
							needHelp.Add(reader.ReadBoolean());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						// A packed block written with the values 0 and 1 holds one byte per flag,
						// so a block of length 3 yields three booleans.
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							needHelp.Add(reader.ReadBoolean());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					}
					continue;
				case 5:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows5 = new global::BGLoadingData.BGLoadingDataFollows();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows5, reader);
						obj = bgloadingDataFollows5;
					}
					List<string> facebookID = obj.facebookID;
					if (facebookID == null)
					{
						facebookID = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						facebookID.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
			}
			if (obj == null)
			{
				global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows6 = new global::BGLoadingData.BGLoadingDataFollows();
				global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows6, reader);
				obj = bgloadingDataFollows6;
			}
			// Any field number other than 1 to 5 lands here, including numbers that other record
			// types use; it is kept rather than rejected.
			reader.AppendExtensionData(obj);
		}
		// Reached with obj still null only when no field was read at all.
		if (obj == null)
		{
			global::BGLoadingData.BGLoadingDataFollows bgloadingDataFollows7 = new global::BGLoadingData.BGLoadingDataFollows();
			global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataFollows7, reader);
			obj = bgloadingDataFollows7;
		}
		return obj;
	}
	
	/// <summary>
	/// Writes a helpers record with the same field numbers and types as the follows writer, so the
	/// bytes for the two record types share one layout.
	/// </summary>
	private static void
	Write(
		global::BGLoadingData.BGLoadingDataHelpers obj,
		global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::BGLoadingData.BGLoadingDataHelpers))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataHelpers), obj.GetType());
		}
		// Field 1 is written first and field 5 last; the readers accept any order, but this order
		// keeps the output stable for the same data.
		List<string> id_friend = obj.id_friend;
		if (id_friend != null)
		{
			foreach (string text in id_friend)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text, writer);
			}
		}
		List<string> farmName = obj.farmName;
		if (farmName != null)
		{
			foreach (string text2 in farmName)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text2, writer);
			}
		}
		List<int> level = obj.level;
		if (level != null)
		{
			foreach (int num in level)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
		}
		List<bool> needHelp = obj.needHelp;
		if (needHelp != null)
		{
			foreach (bool flag in needHelp)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
			}
		}
		List<string> facebookID = obj.facebookID;
		if (facebookID != null)
		{
			foreach (string text3 in facebookID)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text3, writer);
			}
		}
		// Unknown fields kept from an earlier read go out last, after field 5.
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
	}
	
	/// <summary>
	/// Reads a helpers record and mirrors the follows reader case by case. Changing a field number
	/// or type here without the same change in the helpers writer breaks the round trip.
	/// </summary>
	private static global::BGLoadingData.BGLoadingDataHelpers
	Read(
		global::BGLoadingData.BGLoadingDataHelpers obj,
		global::ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			int fieldNumber;
			switch (num)
			{
				case 1:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers = new global::BGLoadingData.BGLoadingDataHelpers();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers, reader);
						obj = bgloadingDataHelpers;
					}
					List<string> id_friend = obj.id_friend;
					if (id_friend == null)
					{
						id_friend = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						id_friend.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 2:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers2 = new global::BGLoadingData.BGLoadingDataHelpers();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers2, reader);
						obj = bgloadingDataHelpers2;
					}
					List<string> farmName = obj.farmName;
					if (farmName == null)
					{
						farmName = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						farmName.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
				case 3:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers3 = new global::BGLoadingData.BGLoadingDataHelpers();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers3, reader);
						obj = bgloadingDataHelpers3;
					}
					List<int> level = obj.level;
					if (level == null)
					{
						level = new List<int>();
					}
					// Both the packed and the unpacked form of field 3 call ReadInt32, so the
					// values are read as 32-bit whichever form was used.
					if (reader.WireType != WireType.String)
					{
						fieldNumber = reader.FieldNumber;
						do
						{
							level.Add(reader.ReadInt32());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							level.Add(reader.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					}
					continue;
				case 4:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers4 = new global::BGLoadingData.BGLoadingDataHelpers();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers4, reader);
						obj = bgloadingDataHelpers4;
					}
					List<bool> needHelp = obj.needHelp;
					if (needHelp == null)
					{
						needHelp = new List<bool>();
					}
					// Field 4 accepts packed data (tag 0x22) as well as one tag per flag (0x20),
					// the latter being what the helpers writer produces.
					if (reader.WireType != WireType.String)
					{
						fieldNumber = reader.FieldNumber;
						do
						{
							needHelp.Add(reader.ReadBoolean());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
						while (global::ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, reader))
						{
							needHelp.Add(reader.ReadBoolean());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
					}
					continue;
				case 5:
					if (obj == null)
					{
						global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers5 = new global::BGLoadingData.BGLoadingDataHelpers();
						global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers5, reader);
						obj = bgloadingDataHelpers5;
					}
					List<string> facebookID = obj.facebookID;
					if (facebookID == null)
					{
						facebookID = new List<string>();
					}
					fieldNumber = reader.FieldNumber;
					do
					{
						facebookID.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					continue;
			}
			// Extension data needs an instance, so one is created here when an unknown field is
			// the first one read.
			if (obj == null)
			{
				global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers6 = new global::BGLoadingData.BGLoadingDataHelpers();
				global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers6, reader);
				obj = bgloadingDataHelpers6;
			}
			reader.AppendExtensionData(obj);
		}
		// An empty message still returns a fresh registered instance rather than null.
		if (obj == null)
		{
			global::BGLoadingData.BGLoadingDataHelpers bgloadingDataHelpers7 = new global::BGLoadingData.BGLoadingDataHelpers();
			global::ProtoBuf.ProtoReader.NoteObject(bgloadingDataHelpers7, reader);
			obj = bgloadingDataHelpers7;
		}
		return obj;
	}
	
	/// <summary>
	/// Writes a map record as thirteen repeated fields in ascending order: strings at 1, 2, 6, 11,
	/// 12 and 13, 32-bit integers at 3, 4 and 5, 64-bit integers at 7 and 8, and booleans at 9 and
	/// 10.
	/// </summary>
	private static void
	Write(
		global::BGLoadingData.BGLoadingDataMap obj,
		global::ProtoBuf.ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::BGLoadingData.BGLoadingDataMap))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataMap), obj.GetType());
		}
		List<string> id_obj = obj.id_obj;
		// Each list is written in full before the next, so the stream holds all field-1 entries,
		// then all field-2 entries, and so on. Nothing on the wire pairs element i of one list
		// with element i of another; only list order and position relate them.
		if (id_obj != null)
		{
			foreach (string text in id_obj)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text, writer);
			}
		}
		List<string> id_type = obj.id_type;
		if (id_type != null)
		{
			foreach (string text2 in id_type)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text2, writer);
			}
		}
		List<int> slotCount = obj.slotCount;
		if (slotCount != null)
		{
			foreach (int num in slotCount)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, writer);
			}
		}
		List<int> x = obj.x;
		if (x != null)
		{
			foreach (int num2 in x)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				// The x values use tag 0x20 and the y values use tag 0x28. A coordinate of -1
				// costs eleven bytes with its tag, because negative 32-bit varints are
				// sign-extended.
				global::ProtoBuf.ProtoWriter.WriteInt32(num2, writer);
			}
		}
		List<int> y = obj.y;
		if (y != null)
		{
			foreach (int num3 in y)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(num3, writer);
			}
		}
		List<string> state = obj.state;
		if (state != null)
		{
			foreach (string text3 in state)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text3, writer);
			}
		}
		List<long> timeStart = obj.timeStart;
		if (timeStart != null)
		{
			foreach (long num4 in timeStart)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
				// 64-bit values use up to ten varint bytes. A value of 1,000,000 needs three
				// bytes, since it lies between 2^14 and 2^21, plus the tag byte 0x38 for field 7;
				// field 8 uses 0x40.
				global::ProtoBuf.ProtoWriter.WriteInt64(num4, writer);
			}
		}
		List<long> timeEnd = obj.timeEnd;
		if (timeEnd != null)
		{
			foreach (long num5 in timeEnd)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(num5, writer);
			}
		}
		List<bool> inverted = obj.inverted;
		if (inverted != null)
		{
			foreach (bool flag in inverted)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
				// Flags go out as 0 or 1 under tag 0x48; field 10 below uses tag 0x50.
				global::ProtoBuf.ProtoWriter.WriteBoolean(flag, writer);
			}
		}
		List<bool> removed = obj.removed;
		if (removed != null)
		{
			foreach (bool flag2 in removed)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteBoolean(flag2, writer);
			}
		}
		List<string> id_helper = obj.id_helper;
		if (id_helper != null)
		{
			foreach (string text4 in id_helper)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				// Field 11's tag byte is 0x5A (11 shifted left three, plus wire type 2). Every
				// field number here is below 16, so each tag fits in one byte.
				global::ProtoBuf.ProtoWriter.WriteString(text4, writer);
			}
		}
		List<string> farmName = obj.farmName;
		if (farmName != null)
		{
			foreach (string text5 in farmName)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text5, writer);
			}
		}
		List<string> facebookID = obj.facebookID;
		if (facebookID != null)
		{
			foreach (string text6 in facebookID)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(text6, writer);
			}
		}
		// Unknown fields kept with the map object are written after field 13, the last known
		// field.
		global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
	}
}
