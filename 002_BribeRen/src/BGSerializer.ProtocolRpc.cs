/*
 * Converts order-table, request/response, RPC envelope and turtle-boat item objects to and from
 * the protobuf wire format, using protobuf-net's ProtoReader and ProtoWriter directly. Each Read
 * loops over field headers and dispatches on the field number, creating its target object only
 * when the first field arrives. Unknown numbers go to the extension-data hooks. Each Write emits
 * fields in ascending number order and usually skips default values. Nested messages are framed
 * with SubItemToken pairs, and the matching Read or Write overload is chosen by the static type of
 * the argument, so the wrapper types call straight into the RPC request and response methods.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using BGProtocol;
using BGTurtleBoat;
using BGOrderTable;
using BGRpc;
public sealed partial class BGSerializer : TypeModel
{
	/// <summary>
	/// Fills the given BGOrderTableResponse, or a new one when null, from the current message. The
	/// loop runs until ReadFieldHeader returns 0 at the end of the message or sub-message. The
	/// method never returns null: if the input has no fields, the tail block still creates an empty
	/// instance.
	/// </summary>
	static BGOrderTable.BGOrderTableResponse Read(BGOrderTable.BGOrderTableResponse __bgserializer_inst1, ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				// Every case repeats this lazy creation because any field may be the first one on
				// the wire. Protobuf does not guarantee field order.
				bool flag = __bgserializer_inst1 == null;
				if (flag)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					// Registers the new object with the reader before any of its content is read,
					// so reference tracking sees it at the right point.
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				string text = source.ReadString();
				// A non-null string overwrites the field, and a repeated field 1 keeps the last
				// value read.
				bool flag2 = text != null;
				if (flag2)
				{
					__bgserializer_inst1.userID = text;
				}
				continue;
			}
			case 2:
			{
				bool flag3 = __bgserializer_inst1 == null;
				if (flag3)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				// When the instance already holds a list, new elements are appended to it, so data
				// read into an existing object accumulates rather than replaces.
				List<string> obj = __bgserializer_inst1.id_obj;
				bool flag4 = obj == null;
				if (flag4)
				{
					obj = new List<string>();
				}
				// Repeated strings can't be packed, so each element carries its own header.
				// TryReadFieldHeader consumes the next header only when it has this same field
				// number. Otherwise it leaves the header for the outer while loop.
				int fieldNumber = source.FieldNumber;
				do
				{
					obj.Add(source.ReadString());
				}
				while (source.TryReadFieldHeader(fieldNumber));
				continue;
			}
			case 3:
			{
				bool flag5 = __bgserializer_inst1 == null;
				if (flag5)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<int> id_customer = __bgserializer_inst1.id_customer;
				bool flag6 = id_customer == null;
				if (flag6)
				{
					id_customer = new List<int>();
				}
				// Repeated ints can arrive unpacked (one varint header per value) or packed (one
				// length-delimited block). For values 3 and 5 in field 3, unpacked is 18 03 18 05
				// and packed is 1A 02 03 05. Header 0x18 is (3<<3)|0 and 0x1A is (3<<3)|2, and the
				// wire type in the low bits picks the branch.
				bool flag7 = source.WireType != WireType.String;
				if (flag7)
				{
					int fieldNumber2 = source.FieldNumber;
					do
					{
						id_customer.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber2));
				}
				else
				{
					// The token limits reading to the packed block's length. HasSubValue stays
					// true while bytes remain, and EndSubItem checks the block was fully consumed
					// and restores the outer limit.
					SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
					{
						id_customer.Add(source.ReadInt32());
					}
					ProtoBuf.ProtoReader.EndSubItem(token, source);
				}
				continue;
			}
			case 4:
			{
				bool flag8 = __bgserializer_inst1 == null;
				if (flag8)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<int> index = __bgserializer_inst1.index;
				bool flag9 = index == null;
				if (flag9)
				{
					index = new List<int>();
				}
				// Same packed-or-unpacked split as field 3, applied to field 4.
				bool flag10 = source.WireType != WireType.String;
				if (flag10)
				{
					int fieldNumber3 = source.FieldNumber;
					do
					{
						index.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber3));
				}
				else
				{
					SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
					{
						index.Add(source.ReadInt32());
					}
					ProtoBuf.ProtoReader.EndSubItem(token2, source);
				}
				continue;
			}
			case 5:
			{
				bool flag11 = __bgserializer_inst1 == null;
				if (flag11)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<int> gold = __bgserializer_inst1.gold;
				bool flag12 = gold == null;
				if (flag12)
				{
					gold = new List<int>();
				}
				// Same split again for field 5, since a writer may use either encoding for
				// repeated scalars.
				bool flag13 = source.WireType != WireType.String;
				if (flag13)
				{
					int fieldNumber4 = source.FieldNumber;
					do
					{
						gold.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber4));
				}
				else
				{
					SubItemToken token3 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
					{
						gold.Add(source.ReadInt32());
					}
					ProtoBuf.ProtoReader.EndSubItem(token3, source);
				}
				continue;
			}
			case 6:
			{
				bool flag14 = __bgserializer_inst1 == null;
				if (flag14)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<int> exp = __bgserializer_inst1.exp;
				bool flag15 = exp == null;
				if (flag15)
				{
					exp = new List<int>();
				}
				bool flag16 = source.WireType != WireType.String;
				if (flag16)
				{
					int fieldNumber5 = source.FieldNumber;
					do
					{
						exp.Add(source.ReadInt32());
					}
					while (source.TryReadFieldHeader(fieldNumber5));
				}
				else
				{
					SubItemToken token4 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
					{
						exp.Add(source.ReadInt32());
					}
					ProtoBuf.ProtoReader.EndSubItem(token4, source);
				}
				continue;
			}
			case 7:
			{
				bool flag17 = __bgserializer_inst1 == null;
				if (flag17)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<bool> isDone = __bgserializer_inst1.isDone;
				bool flag18 = isDone == null;
				if (flag18)
				{
					isDone = new List<bool>();
				}
				bool flag19 = source.WireType != WireType.String;
				if (flag19)
				{
					int fieldNumber6 = source.FieldNumber;
					do
					{
						// Booleans travel as varints, so packed bool blocks are also read with
						// WireType.Variant, one byte per value for 0 or 1.
						isDone.Add(source.ReadBoolean());
					}
					while (source.TryReadFieldHeader(fieldNumber6));
				}
				else
				{
					SubItemToken token5 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
					{
						isDone.Add(source.ReadBoolean());
					}
					ProtoBuf.ProtoReader.EndSubItem(token5, source);
				}
				continue;
			}
			case 8:
			{
				bool flag20 = __bgserializer_inst1 == null;
				if (flag20)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<long> timeEnd = __bgserializer_inst1.timeEnd;
				bool flag21 = timeEnd == null;
				if (flag21)
				{
					timeEnd = new List<long>();
				}
				bool flag22 = source.WireType != WireType.String;
				if (flag22)
				{
					int fieldNumber7 = source.FieldNumber;
					do
					{
						// Int64 values are varints of up to ten bytes. HasSubValue in the packed
						// branch counts bytes, not elements, so mixed value widths are handled.
						timeEnd.Add(source.ReadInt64());
					}
					while (source.TryReadFieldHeader(fieldNumber7));
				}
				else
				{
					SubItemToken token6 = ProtoBuf.ProtoReader.StartSubItem(source);
					while (ProtoBuf.ProtoReader.HasSubValue(WireType.Variant, source))
					{
						timeEnd.Add(source.ReadInt64());
					}
					ProtoBuf.ProtoReader.EndSubItem(token6, source);
				}
				continue;
			}
			case 9:
			{
				bool flag23 = __bgserializer_inst1 == null;
				if (flag23)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				List<BGOrderTableItem> item = __bgserializer_inst1.item;
				bool flag24 = item == null;
				if (flag24)
				{
					item = new List<BGOrderTableItem>();
				}
				// Each element of field 9 is a separately framed nested message with its own
				// length prefix, repeated under the same field number.
				int fieldNumber8 = source.FieldNumber;
				do
				{
					List<BGOrderTableItem> itemList = item;
					SubItemToken token7 = ProtoBuf.ProtoReader.StartSubItem(source);
					// Passing null makes the nested reader build a fresh BGOrderTableItem for
					// every element instead of merging into an earlier one.
					BGOrderTableItem item2 = BGSerializer.Read((BGOrderTableItem)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token7, source);
					itemList.Add(item2);
				}
				while (source.TryReadFieldHeader(fieldNumber8));
				continue;
			}
			case 10:
			{
				bool flag25 = __bgserializer_inst1 == null;
				if (flag25)
				{
					__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
				}
				// Unlike the list items, the single nested itemGold is passed in as the existing
				// value. A second field 10 therefore merges into the same object instead of
				// replacing it.
				BGOrderTableGold itemGold = __bgserializer_inst1.itemGold;
				SubItemToken token8 = ProtoBuf.ProtoReader.StartSubItem(source);
				BGOrderTableGold item3 = BGSerializer.Read(itemGold, source);
				ProtoBuf.ProtoReader.EndSubItem(token8, source);
				BGOrderTableGold bGOrderTableGold = item3;
				// The result is stored only when non-null, so an existing itemGold is never
				// cleared here.
				bool flag26 = bGOrderTableGold != null;
				if (flag26)
				{
					__bgserializer_inst1.itemGold = bGOrderTableGold;
				}
				continue;
			}
			}
			// Reached only for field numbers no case handles, since every case ends with continue.
			bool flag27 = __bgserializer_inst1 == null;
			if (flag27)
			{
				__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
				ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
			}
			// Consumes the unrecognised field so the header loop can carry on. Skipping it would
			// leave the reader mid-field.
			source.AppendExtensionData(__bgserializer_inst1);
		}
		bool flag28 = __bgserializer_inst1 == null;
		if (flag28)
		{
			__bgserializer_inst1 = new BGOrderTable.BGOrderTableResponse();
			ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst1, source);
		}
		return __bgserializer_inst1;
	}
	/// <summary>
	/// Writes a BGRequest's four fields in number order, ending with any extension data carried on
	/// the object.
	/// </summary>
	static void Write(BGRequest obj, ProtoWriter writer)
	{
		// Only the exact type is accepted, because subclasses would have fields this writer knows
		// nothing about. ThrowUnexpectedSubtype raises instead of writing a partial message.
		bool flag = obj.GetType() != typeof(BGRequest);
		if (flag)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGRequest), obj.GetType());
		}
		// The id is written even when it is 0, so field 1 is present in every serialized
		// BGRequest, unlike BGResponse below.
		int id = obj.id;
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(id, writer);
		string text = obj.userID;
		// Null and empty strings are both omitted. On reading, an absent field leaves the target's
		// current value, so an empty string and null produce the same bytes.
		bool flag2 = text != null && !(text == "");
		if (flag2)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		text = obj.userPass;
		bool flag3 = text != null && !(text == "");
		if (flag3)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		text = obj.data;
		bool flag4 = text != null && !(text == "");
		if (flag4)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		// Written after the known fields so unknown data read earlier into this object is carried
		// along.
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads a BGRequest with the same lazy-creation and unknown-field handling as the order-table
	/// reader. A fresh instance is returned when the input is empty.
	/// </summary>
	static BGRequest Read(BGRequest __bgserializer_inst3, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				bool flag = __bgserializer_inst3 == null;
				if (flag)
				{
					__bgserializer_inst3 = new BGRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst3, source);
				}
				// Ints are assigned without a presence check, so a repeated field 1 keeps the last
				// value seen.
				int iD = source.ReadInt32();
				__bgserializer_inst3.id = iD;
				continue;
			}
			case 2:
			{
				bool flag2 = __bgserializer_inst3 == null;
				if (flag2)
				{
					__bgserializer_inst3 = new BGRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst3, source);
				}
				string text = source.ReadString();
				bool flag3 = text != null;
				if (flag3)
				{
					__bgserializer_inst3.userID = text;
				}
				continue;
			}
			case 3:
			{
				bool flag4 = __bgserializer_inst3 == null;
				if (flag4)
				{
					__bgserializer_inst3 = new BGRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst3, source);
				}
				string text = source.ReadString();
				bool flag5 = text != null;
				if (flag5)
				{
					__bgserializer_inst3.userPass = text;
				}
				continue;
			}
			case 4:
			{
				bool flag6 = __bgserializer_inst3 == null;
				if (flag6)
				{
					__bgserializer_inst3 = new BGRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst3, source);
				}
				string text = source.ReadString();
				bool flag7 = text != null;
				if (flag7)
				{
					__bgserializer_inst3.data = text;
				}
				continue;
			}
			}
			bool flag8 = __bgserializer_inst3 == null;
			if (flag8)
			{
				__bgserializer_inst3 = new BGRequest();
				ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst3, source);
			}
			source.AppendExtensionData(__bgserializer_inst3);
		}
		bool flag9 = __bgserializer_inst3 == null;
		if (flag9)
		{
			__bgserializer_inst3 = new BGRequest();
			ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst3, source);
		}
		return __bgserializer_inst3;
	}
	/// <summary>
	/// Mirrors the BGRequest writer, except that an id of 0 is skipped. A reader therefore keeps
	/// its existing or default id when this message carries 0.
	/// </summary>
	static void Write(BGResponse obj, ProtoWriter writer)
	{
		bool flag = obj.GetType() != typeof(BGResponse);
		if (flag)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGResponse), obj.GetType());
		}
		int id = obj.id;
		bool flag2 = id != 0;
		if (flag2)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(id, writer);
		}
		string text = obj.userID;
		bool flag3 = text != null && !(text == "");
		if (flag3)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		text = obj.userPass;
		bool flag4 = text != null && !(text == "");
		if (flag4)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		text = obj.data;
		bool flag5 = text != null && !(text == "");
		if (flag5)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(text, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads a BGResponse. The field layout is identical to BGRequest, so bytes written for one can
	/// be read as the other.
	/// </summary>
	static BGResponse Read(BGResponse __bgserializer_inst5, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				bool flag = __bgserializer_inst5 == null;
				if (flag)
				{
					__bgserializer_inst5 = new BGResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst5, source);
				}
				int iD = source.ReadInt32();
				__bgserializer_inst5.id = iD;
				continue;
			}
			case 2:
			{
				bool flag2 = __bgserializer_inst5 == null;
				if (flag2)
				{
					__bgserializer_inst5 = new BGResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst5, source);
				}
				string text = source.ReadString();
				bool flag3 = text != null;
				if (flag3)
				{
					__bgserializer_inst5.userID = text;
				}
				continue;
			}
			case 3:
			{
				bool flag4 = __bgserializer_inst5 == null;
				if (flag4)
				{
					__bgserializer_inst5 = new BGResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst5, source);
				}
				string text = source.ReadString();
				bool flag5 = text != null;
				if (flag5)
				{
					__bgserializer_inst5.userPass = text;
				}
				continue;
			}
			case 4:
			{
				bool flag6 = __bgserializer_inst5 == null;
				if (flag6)
				{
					__bgserializer_inst5 = new BGResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst5, source);
				}
				string text = source.ReadString();
				bool flag7 = text != null;
				if (flag7)
				{
					__bgserializer_inst5.data = text;
				}
				continue;
			}
			}
			bool flag8 = __bgserializer_inst5 == null;
			if (flag8)
			{
				__bgserializer_inst5 = new BGResponse();
				ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst5, source);
			}
			source.AppendExtensionData(__bgserializer_inst5);
		}
		bool flag9 = __bgserializer_inst5 == null;
		if (flag9)
		{
			__bgserializer_inst5 = new BGResponse();
			ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst5, source);
		}
		return __bgserializer_inst5;
	}
	/// <summary>
	/// Writes the RPC envelope. Only null values are skipped here, so an empty accessToken or
	/// messageIdentifier is still written as a zero-length string and reads back as "" rather than
	/// null.
	/// </summary>
	static void Write(BGRpcRequest obj, ProtoWriter writer)
	{
		bool flag = obj.GetType() != typeof(BGRpcRequest);
		if (flag)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGRpcRequest), obj.GetType());
		}
		string accessToken = obj.accessToken;
		bool flag2 = accessToken != null;
		if (flag2)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(accessToken, writer);
		}
		string messageIdentifier = obj.messageIdentifier;
		bool flag3 = messageIdentifier != null;
		if (flag3)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(messageIdentifier, writer);
		}
		byte[] requestBytes = obj.requestBytes;
		bool flag4 = requestBytes != null;
		if (flag4)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			// The byte array is written length-prefixed as-is. A zero-length array still produces
			// a header and a length of 0.
			ProtoWriter.WriteBytes(requestBytes, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads the RPC envelope. Strings overwrite on repetition, while the byte payload accumulates
	/// as described below.
	/// </summary>
	static BGRpcRequest Read(BGRpcRequest __bgserializer_inst7, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				bool flag = __bgserializer_inst7 == null;
				if (flag)
				{
					__bgserializer_inst7 = new BGRpcRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst7, source);
				}
				string text = source.ReadString();
				bool flag2 = text != null;
				if (flag2)
				{
					__bgserializer_inst7.accessToken = text;
				}
				continue;
			}
			case 2:
			{
				bool flag3 = __bgserializer_inst7 == null;
				if (flag3)
				{
					__bgserializer_inst7 = new BGRpcRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst7, source);
				}
				string text = source.ReadString();
				bool flag4 = text != null;
				if (flag4)
				{
					__bgserializer_inst7.messageIdentifier = text;
				}
				continue;
			}
			case 3:
			{
				bool flag5 = __bgserializer_inst7 == null;
				if (flag5)
				{
					__bgserializer_inst7 = new BGRpcRequest();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst7, source);
				}
				byte[] array = __bgserializer_inst7.requestBytes;
				// AppendBytes adds the incoming bytes to any existing array instead of replacing
				// it. A 2-byte requestBytes followed by a 3-byte field 3 yields 5 bytes.
				array = ProtoBuf.ProtoReader.AppendBytes(array, source);
				bool flag6 = array != null;
				if (flag6)
				{
					__bgserializer_inst7.requestBytes = array;
				}
				continue;
			}
			}
			bool flag7 = __bgserializer_inst7 == null;
			if (flag7)
			{
				__bgserializer_inst7 = new BGRpcRequest();
				ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst7, source);
			}
			source.AppendExtensionData(__bgserializer_inst7);
		}
		bool flag8 = __bgserializer_inst7 == null;
		if (flag8)
		{
			__bgserializer_inst7 = new BGRpcRequest();
			ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst7, source);
		}
		return __bgserializer_inst7;
	}
	/// <summary>
	/// Like the BGRpcRequest writer, except that an empty accessToken is skipped as well as a null
	/// one. An empty messageIdentifier or responseBytes is still written.
	/// </summary>
	static void Write(BGRpcResponse obj, ProtoWriter writer)
	{
		bool flag = obj.GetType() != typeof(BGRpcResponse);
		if (flag)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGRpcResponse), obj.GetType());
		}
		string accessToken = obj.accessToken;
		bool flag2 = accessToken != null && !(accessToken == "");
		if (flag2)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(accessToken, writer);
		}
		string messageIdentifier = obj.messageIdentifier;
		bool flag3 = messageIdentifier != null;
		if (flag3)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(messageIdentifier, writer);
		}
		byte[] responseBytes = obj.responseBytes;
		bool flag4 = responseBytes != null;
		if (flag4)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteBytes(responseBytes, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads the RPC response envelope with the same rules as the request reader.
	/// </summary>
	static BGRpcResponse Read(BGRpcResponse __bgserializer_inst9, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				bool flag = __bgserializer_inst9 == null;
				if (flag)
				{
					__bgserializer_inst9 = new BGRpcResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst9, source);
				}
				string text = source.ReadString();
				bool flag2 = text != null;
				if (flag2)
				{
					__bgserializer_inst9.accessToken = text;
				}
				continue;
			}
			case 2:
			{
				bool flag3 = __bgserializer_inst9 == null;
				if (flag3)
				{
					__bgserializer_inst9 = new BGRpcResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst9, source);
				}
				string text = source.ReadString();
				bool flag4 = text != null;
				if (flag4)
				{
					__bgserializer_inst9.messageIdentifier = text;
				}
				continue;
			}
			case 3:
			{
				bool flag5 = __bgserializer_inst9 == null;
				if (flag5)
				{
					__bgserializer_inst9 = new BGRpcResponse();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst9, source);
				}
				byte[] array = __bgserializer_inst9.responseBytes;
				// Repeated field 3 occurrences are concatenated into responseBytes, as with
				// requestBytes.
				array = ProtoBuf.ProtoReader.AppendBytes(array, source);
				bool flag6 = array != null;
				if (flag6)
				{
					__bgserializer_inst9.responseBytes = array;
				}
				continue;
			}
			}
			bool flag7 = __bgserializer_inst9 == null;
			if (flag7)
			{
				__bgserializer_inst9 = new BGRpcResponse();
				ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst9, source);
			}
			source.AppendExtensionData(__bgserializer_inst9);
		}
		bool flag8 = __bgserializer_inst9 == null;
		if (flag8)
		{
			__bgserializer_inst9 = new BGRpcResponse();
			ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst9, source);
		}
		return __bgserializer_inst9;
	}
	/// <summary>
	/// Writes the outer payload, which can carry a request, a response, both or neither as nested
	/// messages in fields 1 and 2.
	/// </summary>
	static void Write(BGWirePayload obj, ProtoWriter writer)
	{
		bool flag = obj.GetType() != typeof(BGWirePayload);
		if (flag)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGWirePayload), obj.GetType());
		}
		BGRpcRequest rpcRequest = obj.rpcRequest;
		bool flag2 = rpcRequest != null;
		if (flag2)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			// StartSubItem with the object reserves the length prefix, and EndSubItem fills it
			// once the nested Write has produced its bytes. Both calls must stay paired around the
			// nested write.
			SubItemToken token = ProtoWriter.StartSubItem(rpcRequest, writer);
			BGSerializer.Write(rpcRequest, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		BGRpcResponse rpcResponse = obj.rpcResponse;
		bool flag3 = rpcResponse != null;
		if (flag3)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token2 = ProtoWriter.StartSubItem(rpcResponse, writer);
			BGSerializer.Write(rpcResponse, writer);
			ProtoWriter.EndSubItem(token2, writer);
		}
		ProtoWriter.AppendExtensionData(obj, writer);
	}
	/// <summary>
	/// Reads the outer payload, delegating each nested message to the RPC request or response
	/// reader inside its own length-limited sub-item.
	/// </summary>
	static BGWirePayload Read(BGWirePayload __bgserializer_inst13, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				bool flag = __bgserializer_inst13 == null;
				if (flag)
				{
					__bgserializer_inst13 = new BGWirePayload();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst13, source);
				}
				// The current rpcRequest is passed so a repeated field 1 merges into it. Strings
				// get overwritten and requestBytes get appended.
				BGRpcRequest existingRequest = __bgserializer_inst13.rpcRequest;
				SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
				BGRpcRequest bGRpcRequest = BGSerializer.Read(existingRequest, source);
				ProtoBuf.ProtoReader.EndSubItem(token, source);
				BGRpcRequest bGRpcRequest2 = bGRpcRequest;
				bool flag2 = bGRpcRequest2 != null;
				if (flag2)
				{
					__bgserializer_inst13.rpcRequest = bGRpcRequest2;
				}
				continue;
			}
			case 2:
			{
				bool flag3 = __bgserializer_inst13 == null;
				if (flag3)
				{
					__bgserializer_inst13 = new BGWirePayload();
					ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst13, source);
				}
				// Same merge behaviour for the response, keeping the existing rpcResponse object
				// when one is present.
				BGRpcResponse existingResponse = __bgserializer_inst13.rpcResponse;
				SubItemToken token2 = ProtoBuf.ProtoReader.StartSubItem(source);
				BGRpcResponse bGRpcResponse = BGSerializer.Read(existingResponse, source);
				ProtoBuf.ProtoReader.EndSubItem(token2, source);
				BGRpcResponse bGRpcResponse2 = bGRpcResponse;
				bool flag4 = bGRpcResponse2 != null;
				if (flag4)
				{
					__bgserializer_inst13.rpcResponse = bGRpcResponse2;
				}
				continue;
			}
			}
			bool flag5 = __bgserializer_inst13 == null;
			if (flag5)
			{
				__bgserializer_inst13 = new BGWirePayload();
				ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst13, source);
			}
			source.AppendExtensionData(__bgserializer_inst13);
		}
		bool flag6 = __bgserializer_inst13 == null;
		if (flag6)
		{
			__bgserializer_inst13 = new BGWirePayload();
			ProtoBuf.ProtoReader.NoteObject(__bgserializer_inst13, source);
		}
		return __bgserializer_inst13;
	}
	/// <summary>
	/// Writes a BGTurtleBoatItem's twelve fields in number order, omitting every default: null or
	/// empty strings, zero ints and a false needHelp. A reader then keeps its own values for
	/// omitted fields.
	/// </summary>
	static void Write(BGTurtleBoatItem obj, ProtoWriter writer)
	{
		bool flag = obj.GetType() != typeof(BGTurtleBoatItem);
		if (flag)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGTurtleBoatItem), obj.GetType());
		}
		string id_obj = obj.id_obj;
		bool flag2 = id_obj != null && !(id_obj == "");
		if (flag2)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(id_obj, writer);
		}
		string id_sub = obj.id_sub;
		bool flag3 = id_sub != null && !(id_sub == "");
		if (flag3)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(id_sub, writer);
		}
		string id_helper = obj.id_helper;
		bool flag4 = id_helper != null && !(id_helper == "");
		if (flag4)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(id_helper, writer);
		}
		string id_type = obj.id_type;
		bool flag5 = id_type != null && !(id_type == "");
		if (flag5)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			ProtoWriter.WriteString(id_type, writer);
		}
		// Zero counts, gold, exp and level are left out entirely, so a reader can't tell 0 from
		// absent.
		int count = obj.count;
		bool flag6 = count != 0;
		if (flag6)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(count, writer);
		}
		int gold = obj.gold;
		bool flag7 = gold != 0;
		if (flag7)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(gold, writer);
		}
		int exp = obj.exp;
		bool flag8 = exp != 0;
		if (flag8)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(exp, writer);
		}
		string state = obj.state;
		bool flag9 = state != null && !(state == "");
		if (flag9)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
			ProtoWriter.WriteString(state, writer);
		}
		// Only true is written. A false needHelp is simply absent, which decodes to false on a
		// fresh object.
		bool needHelp = obj.needHelp;
		bool flag10 = needHelp;
		if (flag10)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(needHelp, writer);
		}
		string name = obj.name;
		bool flag11 = name != null && !(name == "");
		if (flag11)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		int level = obj.level;
		bool flag12 = level != 0;
		if (flag12)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
			ProtoWriter.WriteInt32(level, writer);
		}
		string facebookID = obj.facebookID;
		bool flag13 = facebookID != null && !(facebookID == "");
		if (flag13)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
			ProtoWriter.WriteString(facebookID, writer);
		}
		// Any unknown fields read earlier into the item are re-emitted after the known ones.
		ProtoWriter.AppendExtensionData(obj, writer);
	}
}
