/*
 * Reads and writes protobuf messages by hand. The map message is only read, the products and
 * request messages are read and written, and the response message is only written, with other
 * messages nested inside it. Each Read loops over field headers until the reader reports none left
 * and branches on the field number. It creates the target object the first time a field needs it
 * and routes unrecognised field numbers into extension data. Each Write checks the exact runtime
 * type, emits the set fields in ascending field-number order and ends with the stored extension
 * data. Repeated numbers are written with one header per value but read in both unpacked and
 * packed form.
 */
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class BGSerializer : TypeModel
{
	/// <summary>
	/// Decodes a map message into the given instance, or into a new one when map is null. Fields 1,
	/// 2, 6, 11, 12 and 13 are repeated strings. Fields 3, 4 and 5 are 32-bit integers, 7 and 8 are
	/// 64-bit integers, and 9 and 10 are booleans. Any number above 13 goes to extension data.
	/// </summary>
	private static BGLoadingData.BGLoadingDataMap Read(BGLoadingData.BGLoadingDataMap map, ProtoBuf.ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the message, which ends the loop. Each branch
		// must consume its whole field so that the next call starts on a header.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			// The field numbers split into the ranges 1-8, 9-10 and above 10 before the exact
			// checks. Since the loop only runs for numbers above zero, every number from 1 to 13
			// reaches a branch that reads it.
			if (num <= 8)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (num != 6)
									{
										if (num == 7)
										{
											// The target is created on the first field that needs
											// it, so a caller-supplied instance is filled in
											// place. NoteObject registers the newly created
											// instance with the reader.
											if (map == null)
											{
												BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
												ProtoBuf.ProtoReader.NoteObject(created, reader);
												map = created;
											}
											// When the field already holds a list, values are
											// appended to it. A reused instance therefore keeps
											// its earlier entries and gains the new ones.
											List<long> timeStart = map.timeStart;
											if (timeStart == null)
											{
												timeStart = new List<long>();
											}
											// A wire type other than String means unpacked, with a
											// separate header for each value. TryReadFieldHeader
											// consumes the next header only when it has the same
											// field number. For example, key 0x38, 10, key 0x38,
											// 20 is read here as 10 then 20, and a different
											// header is left for the outer loop.
											if (reader.WireType != ProtoBuf.WireType.String)
											{
												int fieldNumber = reader.FieldNumber;
												do
												{
													timeStart.Add(reader.ReadInt64());
												}
												while (reader.TryReadFieldHeader(fieldNumber));
											}
											else
											{
												// String wire type means packed: one length-prefixed
												// block of varints. For key 0x3A, length 2, then
												// bytes 10 and 20, two values are added. EndSubItem
												// must follow to return the reader to the enclosing
												// message.
												ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
												while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
												{
													timeStart.Add(reader.ReadInt64());
												}
												ProtoBuf.ProtoReader.EndSubItem(token, reader);
											}
										}
										else if (num == 8)
										{
											if (map == null)
											{
												BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
												ProtoBuf.ProtoReader.NoteObject(created, reader);
												map = created;
											}
											// timeEnd gets the same packed-or-unpacked handling as
											// timeStart, but under field 8.
											List<long> timeEnd = map.timeEnd;
											if (timeEnd == null)
											{
												timeEnd = new List<long>();
											}
											if (reader.WireType != ProtoBuf.WireType.String)
											{
												int fieldNumber = reader.FieldNumber;
												do
												{
													timeEnd.Add(reader.ReadInt64());
												}
												while (reader.TryReadFieldHeader(fieldNumber));
											}
											else
											{
												ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
												while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
												{
													timeEnd.Add(reader.ReadInt64());
												}
												ProtoBuf.ProtoReader.EndSubItem(token, reader);
											}
										}
									}
									else
									{
										if (map == null)
										{
											BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
											ProtoBuf.ProtoReader.NoteObject(created, reader);
											map = created;
										}
										// Strings are always length-delimited, so repeated strings
										// have no packed form. Each value has its own header, and
										// consecutive field-6 headers are consumed by this loop.
										List<string> state = map.state;
										if (state == null)
										{
											state = new List<string>();
										}
										int fieldNumber = reader.FieldNumber;
										do
										{
											state.Add(reader.ReadString());
										}
										while (reader.TryReadFieldHeader(fieldNumber));
									}
								}
								else
								{
									if (map == null)
									{
										BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
										ProtoBuf.ProtoReader.NoteObject(created, reader);
										map = created;
									}
									// Field 5 values are read as 32-bit varints. Both wire forms
									// are accepted, just as for the 64-bit columns.
									List<int> y = map.y;
									if (y == null)
									{
										y = new List<int>();
									}
									if (reader.WireType != ProtoBuf.WireType.String)
									{
										int fieldNumber = reader.FieldNumber;
										do
										{
											y.Add(reader.ReadInt32());
										}
										while (reader.TryReadFieldHeader(fieldNumber));
									}
									else
									{
										ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
										while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
										{
											y.Add(reader.ReadInt32());
										}
										ProtoBuf.ProtoReader.EndSubItem(token, reader);
									}
								}
							}
							else
							{
								if (map == null)
								{
									BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
									ProtoBuf.ProtoReader.NoteObject(created, reader);
									map = created;
								}
								// Field 4 works like field 5: each value is a 32-bit varint, in
								// unpacked or packed form.
								List<int> x = map.x;
								if (x == null)
								{
									x = new List<int>();
								}
								if (reader.WireType != ProtoBuf.WireType.String)
								{
									int fieldNumber = reader.FieldNumber;
									do
									{
										x.Add(reader.ReadInt32());
									}
									while (reader.TryReadFieldHeader(fieldNumber));
								}
								else
								{
									ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
									while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
									{
										x.Add(reader.ReadInt32());
									}
									ProtoBuf.ProtoReader.EndSubItem(token, reader);
								}
							}
						}
						else
						{
							if (map == null)
							{
								BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
								ProtoBuf.ProtoReader.NoteObject(created, reader);
								map = created;
							}
							// Field 3 uses the same 32-bit handling as fields 4 and 5.
							List<int> slotCount = map.slotCount;
							if (slotCount == null)
							{
								slotCount = new List<int>();
							}
							if (reader.WireType != ProtoBuf.WireType.String)
							{
								int fieldNumber = reader.FieldNumber;
								do
								{
									slotCount.Add(reader.ReadInt32());
								}
								while (reader.TryReadFieldHeader(fieldNumber));
							}
							else
							{
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
								while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
								{
									slotCount.Add(reader.ReadInt32());
								}
								ProtoBuf.ProtoReader.EndSubItem(token, reader);
							}
						}
					}
					else
					{
						if (map == null)
						{
							BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
							ProtoBuf.ProtoReader.NoteObject(created, reader);
							map = created;
						}
						// Field 2 is a repeated string, read one header per value like field 1.
						List<string> idType = map.id_type;
						if (idType == null)
						{
							idType = new List<string>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							idType.Add(reader.ReadString());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
				}
				else
				{
					if (map == null)
					{
						BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						map = created;
					}
					// Field 1 strings are read with one header per value. A run of field-1 entries
					// is consumed here without going back to the outer loop.
					List<string> idObj = map.id_obj;
					if (idObj == null)
					{
						idObj = new List<string>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						idObj.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
			}
			else if (num <= 10)
			{
				// Fields 9 and 10 hold booleans, each encoded as a varint 0 or 1. A packed block
				// is therefore walked with HasSubValue(Variant), just like the integer columns.
				if (num != 9)
				{
					if (num == 10)
					{
						if (map == null)
						{
							BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
							ProtoBuf.ProtoReader.NoteObject(created, reader);
							map = created;
						}
						List<bool> removed = map.removed;
						if (removed == null)
						{
							removed = new List<bool>();
						}
						if (reader.WireType != ProtoBuf.WireType.String)
						{
							int fieldNumber = reader.FieldNumber;
							do
							{
								removed.Add(reader.ReadBoolean());
							}
							while (reader.TryReadFieldHeader(fieldNumber));
						}
						else
						{
							ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
							while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
							{
								removed.Add(reader.ReadBoolean());
							}
							ProtoBuf.ProtoReader.EndSubItem(token, reader);
						}
					}
				}
				else
				{
					if (map == null)
					{
						BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						map = created;
					}
					List<bool> inverted = map.inverted;
					if (inverted == null)
					{
						inverted = new List<bool>();
					}
					if (reader.WireType != ProtoBuf.WireType.String)
					{
						int fieldNumber = reader.FieldNumber;
						do
						{
							inverted.Add(reader.ReadBoolean());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
						while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
						{
							inverted.Add(reader.ReadBoolean());
						}
						ProtoBuf.ProtoReader.EndSubItem(token, reader);
					}
				}
			}
			else if (num != 11)
			{
				if (num != 12)
				{
					if (num != 13)
					{
						if (map == null)
						{
							BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
							ProtoBuf.ProtoReader.NoteObject(created, reader);
							map = created;
						}
						// AppendExtensionData stores the unrecognised field on the object instead
						// of dropping it.
						reader.AppendExtensionData(map);
					}
					else
					{
						if (map == null)
						{
							BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
							ProtoBuf.ProtoReader.NoteObject(created, reader);
							map = created;
						}
						List<string> facebookId = map.facebookID;
						if (facebookId == null)
						{
							facebookId = new List<string>();
						}
						int fieldNumber = reader.FieldNumber;
						do
						{
							facebookId.Add(reader.ReadString());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
				}
				else
				{
					if (map == null)
					{
						BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						map = created;
					}
					List<string> farmName = map.farmName;
					if (farmName == null)
					{
						farmName = new List<string>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						farmName.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				if (map == null)
				{
					BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					map = created;
				}
				List<string> idHelper = map.id_helper;
				if (idHelper == null)
				{
					idHelper = new List<string>();
				}
				int fieldNumber = reader.FieldNumber;
				do
				{
					idHelper.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
			}
		}
		// When the message had no fields at all, the loop never created an instance, so an empty
		// one is made here. Callers can rely on a non-null result.
		if (map == null)
		{
			BGLoadingData.BGLoadingDataMap created = new BGLoadingData.BGLoadingDataMap();
			ProtoBuf.ProtoReader.NoteObject(created, reader);
			map = created;
		}
		return map;
	}

	/// <summary>
	/// Encodes a products message. Only the exact type is accepted: an instance of a subclass
	/// throws through ThrowUnexpectedSubtype. Null lists are skipped, and each element gets its own
	/// header, so a list of three queue values becomes three field-4 entries rather than one packed
	/// block.
	/// </summary>
	private static void Write(BGLoadingData.BGLoadingDataProducts products, ProtoBuf.ProtoWriter writer)
	{
		if (products.GetType() != typeof(BGLoadingData.BGLoadingDataProducts))
		{
			// ThrowUnexpectedSubtype raises an exception, so nothing is written for a subclass.
			TypeModel.ThrowUnexpectedSubtype(typeof(BGLoadingData.BGLoadingDataProducts), products.GetType());
		}
		List<string> id_obj = products.id_obj;
		if (id_obj != null)
		{
			foreach (string value in id_obj)
			{
				// The WireType.String header marks a length-delimited value. WriteString then
				// writes the UTF-8 byte count followed by the bytes, so an empty string becomes a
				// zero length.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		List<string> id_sub = products.id_sub;
		if (id_sub != null)
		{
			foreach (string value in id_sub)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		List<string> id_type = products.id_type;
		if (id_type != null)
		{
			foreach (string value in id_type)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		// The Read overload below expects queue under field 4 with varint values.
		List<int> queue = products.queue;
		if (queue != null)
		{
			foreach (int value in queue)
			{
				// Integers are written unpacked as plain varints. The Read overload below accepts
				// this form and also the packed one.
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(value, writer);
			}
		}
		List<string> state = products.state;
		if (state != null)
		{
			foreach (string value in state)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(value, writer);
			}
		}
		// Field numbers differ from the map message: timeStart is 6 and timeEnd is 7 here, but
		// they are 7 and 8 in the map reader. Numbers cannot be copied between the two types.
		List<long> timeStart = products.timeStart;
		if (timeStart != null)
		{
			foreach (long value in timeStart)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		List<long> timeEnd = products.timeEnd;
		if (timeEnd != null)
		{
			foreach (long value in timeEnd)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt64(value, writer);
			}
		}
		// Extension data gathered by Read is written after the known fields, so unknown fields
		// survive a read-then-write round trip.
		ProtoBuf.ProtoWriter.AppendExtensionData(products, writer);
	}

	/// <summary>
	/// Decodes a products message into the given instance or a new one, using the numbering of the
	/// Write above. Fields 1, 2, 3 and 5 are strings, 4 is 32-bit integers, and 6 and 7 are 64-bit
	/// integers. The result is never null.
	/// </summary>
	private static BGLoadingData.BGLoadingDataProducts Read(BGLoadingData.BGLoadingDataProducts products, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									// Because the checks are nested, every field number above 7
									// reaches the else branch below and becomes extension data.
									if (num == 7)
									{
										if (products == null)
										{
											BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
											ProtoBuf.ProtoReader.NoteObject(created, reader);
											products = created;
										}
										List<long> timeEnd = products.timeEnd;
										if (timeEnd == null)
										{
											timeEnd = new List<long>();
										}
										// Both forms are accepted: unpacked values each carrying a
										// field-7 header, as Write emits them, or a single packed
										// block. Either encoding of the same values gives the same
										// appended sequence.
										if (reader.WireType != ProtoBuf.WireType.String)
										{
											int fieldNumber = reader.FieldNumber;
											do
											{
												timeEnd.Add(reader.ReadInt64());
											}
											while (reader.TryReadFieldHeader(fieldNumber));
										}
										else
										{
											ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
											while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
											{
												timeEnd.Add(reader.ReadInt64());
											}
											ProtoBuf.ProtoReader.EndSubItem(token, reader);
										}
									}
									else
									{
										if (products == null)
										{
											BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
											ProtoBuf.ProtoReader.NoteObject(created, reader);
											products = created;
										}
										// Unknown fields are kept on the products object, and the
										// Write above emits them again.
										reader.AppendExtensionData(products);
									}
								}
								else
								{
									if (products == null)
									{
										BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
										ProtoBuf.ProtoReader.NoteObject(created, reader);
										products = created;
									}
									List<long> timeStart = products.timeStart;
									if (timeStart == null)
									{
										timeStart = new List<long>();
									}
									// The field-6 header is 0x30 for an unpacked value and 0x32
									// for a packed block. Both lead into timeStart.
									if (reader.WireType != ProtoBuf.WireType.String)
									{
										int fieldNumber = reader.FieldNumber;
										do
										{
											timeStart.Add(reader.ReadInt64());
										}
										while (reader.TryReadFieldHeader(fieldNumber));
									}
									else
									{
										ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
										while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
										{
											timeStart.Add(reader.ReadInt64());
										}
										ProtoBuf.ProtoReader.EndSubItem(token, reader);
									}
								}
							}
							else
							{
								if (products == null)
								{
									BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
									ProtoBuf.ProtoReader.NoteObject(created, reader);
									products = created;
								}
								List<string> state = products.state;
								if (state == null)
								{
									state = new List<string>();
								}
								// Each state string has its own field-5 header, and consecutive
								// ones are read in this loop.
								int fieldNumber = reader.FieldNumber;
								do
								{
									state.Add(reader.ReadString());
								}
								while (reader.TryReadFieldHeader(fieldNumber));
							}
						}
						else
						{
							if (products == null)
							{
								BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
								ProtoBuf.ProtoReader.NoteObject(created, reader);
								products = created;
							}
							List<int> queue = products.queue;
							if (queue == null)
							{
								queue = new List<int>();
							}
							// Write above emits queue values 3 and 5 as 0x20 3 0x20 5. The first
							// value is read right after the outer header, and the second after
							// TryReadFieldHeader(4) succeeds.
							if (reader.WireType != ProtoBuf.WireType.String)
							{
								int fieldNumber = reader.FieldNumber;
								do
								{
									queue.Add(reader.ReadInt32());
								}
								while (reader.TryReadFieldHeader(fieldNumber));
							}
							else
							{
								ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
								while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
								{
									queue.Add(reader.ReadInt32());
								}
								ProtoBuf.ProtoReader.EndSubItem(token, reader);
							}
						}
					}
					else
					{
						if (products == null)
						{
							BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
							ProtoBuf.ProtoReader.NoteObject(created, reader);
							products = created;
						}
						List<string> idType = products.id_type;
						if (idType == null)
						{
							idType = new List<string>();
						}
						int fieldNumber = reader.FieldNumber;
						// A run of id_type strings is consumed in one pass, because
						// TryReadFieldHeader(3) keeps matching.
						do
						{
							idType.Add(reader.ReadString());
						}
						while (reader.TryReadFieldHeader(fieldNumber));
					}
				}
				else
				{
					if (products == null)
					{
						BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						products = created;
					}
					List<string> idSub = products.id_sub;
					if (idSub == null)
					{
						idSub = new List<string>();
					}
					int fieldNumber = reader.FieldNumber;
					// id_sub is field 2 here, while field 2 in the map message is id_type.
					do
					{
						idSub.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				if (products == null)
				{
					BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					products = created;
				}
				List<string> idObj = products.id_obj;
				if (idObj == null)
				{
					idObj = new List<string>();
				}
				int fieldNumber = reader.FieldNumber;
				do
				{
					idObj.Add(reader.ReadString());
				}
				while (reader.TryReadFieldHeader(fieldNumber));
			}
		}
		// With no fields in the input, an empty instance is still created and registered, so the
		// return value is not null.
		if (products == null)
		{
			BGLoadingData.BGLoadingDataProducts created = new BGLoadingData.BGLoadingDataProducts();
			ProtoBuf.ProtoReader.NoteObject(created, reader);
			products = created;
		}
		return products;
	}

	/// <summary>
	/// Encodes a request with userID as field 1 and frienID as field 2. A null userID is omitted,
	/// but an empty one is still written as a zero-length string. frienID is omitted when null or
	/// empty.
	/// </summary>
	private static void Write(BGLoadingData.BGLoadingDataRequest request, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact request type is accepted; a subclass instance makes
		// ThrowUnexpectedSubtype throw.
		if (request.GetType() != typeof(BGLoadingData.BGLoadingDataRequest))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGLoadingData.BGLoadingDataRequest), request.GetType());
		}
		string userID = request.userID;
		if (userID != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(userID, writer);
		}
		string frienID = request.frienID;
		// When frienID is empty nothing is written, so the Read below leaves frienID unchanged on
		// its target.
		if (frienID != null && frienID != "")
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(frienID, writer);
		}
		// Unknown fields kept from an earlier Read are written after the two known strings.
		ProtoBuf.ProtoWriter.AppendExtensionData(request, writer);
	}

	/// <summary>
	/// Decodes a request: field 1 sets userID, field 2 sets frienID, and any other number goes to
	/// extension data. A field absent from the input leaves the current value on a supplied
	/// instance. A field that appears twice keeps the last value read.
	/// </summary>
	private static BGLoadingData.BGLoadingDataRequest Read(BGLoadingData.BGLoadingDataRequest request, ProtoBuf.ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (request == null)
					{
						BGLoadingData.BGLoadingDataRequest created = new BGLoadingData.BGLoadingDataRequest();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						request = created;
					}
					reader.AppendExtensionData(request);
				}
				else
				{
					if (request == null)
					{
						BGLoadingData.BGLoadingDataRequest created = new BGLoadingData.BGLoadingDataRequest();
						ProtoBuf.ProtoReader.NoteObject(created, reader);
						request = created;
					}
					// The value is assigned only when ReadString returns non-null, so the current
					// frienID is otherwise kept.
					string text = reader.ReadString();
					if (text != null)
					{
						request.frienID = text;
					}
				}
			}
			else
			{
				if (request == null)
				{
					BGLoadingData.BGLoadingDataRequest created = new BGLoadingData.BGLoadingDataRequest();
					ProtoBuf.ProtoReader.NoteObject(created, reader);
					request = created;
				}
				// userID follows the same rule as frienID: it is assigned only for a non-null
				// string.
				string text = reader.ReadString();
				if (text != null)
				{
					request.userID = text;
				}
			}
		}
		// An input with no fields still yields a new registered instance rather than null.
		if (request == null)
		{
			BGLoadingData.BGLoadingDataRequest created = new BGLoadingData.BGLoadingDataRequest();
			ProtoBuf.ProtoReader.NoteObject(created, reader);
			request = created;
		}
		return request;
	}

	/// <summary>
	/// Encodes a response: two string identifiers, then up to nine nested messages at fields 3 to
	/// 11, each skipped when null. Unlike the request writer, this one also omits an empty userID.
	/// </summary>
	private static void Write(BGLoadingData.BGLoadingDataResponse response, ProtoBuf.ProtoWriter writer)
	{
		// A subclass instance makes ThrowUnexpectedSubtype throw before any field is written.
		if (response.GetType() != typeof(BGLoadingData.BGLoadingDataResponse))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BGLoadingData.BGLoadingDataResponse), response.GetType());
		}
		string userID = response.userID;
		if (userID != null && userID != "")
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(userID, writer);
		}
		string frienID = response.frienID;
		if (frienID != null && frienID != "")
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(frienID, writer);
		}
		// One token variable serves every sub-message. Each StartSubItem must be closed by its
		// EndSubItem before the next field starts, or the length prefixes cover the wrong bytes.
		ProtoBuf.SubItemToken token;
		BGLoadingData.BGLoadingDataUser data = response.data;
		if (data != null)
		{
			// A nested message is a length-delimited field: the header uses WireType.String and
			// StartSubItem opens the body. The overload matching data's type writes the content,
			// and EndSubItem fills in its length.
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(data, writer);
			BGSerializer.Write(data, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataMap map = response.map;
		if (map != null)
		{
			// The map body goes under field 4, the same open, write and close sequence as for
			// data.
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(map, writer);
			BGSerializer.Write(map, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataAnimals animals = response.animals;
		if (animals != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(animals, writer);
			BGSerializer.Write(animals, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataCrops crops = response.crops;
		if (crops != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(crops, writer);
			BGSerializer.Write(crops, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		// The products body is produced by the products Write above, which also rejects
		// subclasses.
		BGLoadingData.BGLoadingDataProducts products = response.products;
		if (products != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(products, writer);
			BGSerializer.Write(products, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataFollows follows = response.follows;
		if (follows != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(follows, writer);
			BGSerializer.Write(follows, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataHelpers helpers = response.helpers;
		if (helpers != null)
		{
			// The field numbers keep rising in the order of these blocks, from 3 for data up to 11
			// for achievements.
			ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(helpers, writer);
			BGSerializer.Write(helpers, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataTutorial tutorial = response.tutorial;
		if (tutorial != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(tutorial, writer);
			BGSerializer.Write(tutorial, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		BGLoadingData.BGLoadingDataAchievements achievements = response.achievements;
		if (achievements != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
			token = ProtoBuf.ProtoWriter.StartSubItem(achievements, writer);
			BGSerializer.Write(achievements, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		// Extension data is appended last, after every nested message.
		ProtoBuf.ProtoWriter.AppendExtensionData(response, writer);
	}
}
