/*
 * Serialization code for protobuf messages, hand-written against the protobuf-net reader and
 * writer API, with one Read per message type and a Write for most of them. Each Read loops over
 * field headers and creates its instance lazily, the first time a field arrives or at the end. It
 * sends each field number to a branch that fills one member and keeps any other number as
 * extension data. Nested messages are read by calling the matching Read overload inside a
 * StartSubItem/EndSubItem pair. Writes emit known fields in field-number order, then append the
 * stored extension data so unknown fields survive a round trip.
 */
using System;
using ProtoBuf.Meta;

public sealed partial class BGSerializer : TypeModel
{
	/// <summary>
	/// Merges a loading-data response from the reader into instance, or into a new object when
	/// instance is null. Fields 1 and 2 are strings. Fields 3 to 11 are nested messages, each
	/// handed to its own Read overload. Any other field number is kept as extension data. The
	/// result is never null, even for an empty message.
	/// </summary>
	private static global::BGLoadingData.BGLoadingDataResponse Read(global::BGLoadingData.BGLoadingDataResponse instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or stream, which ends the
		// loop. Each iteration consumes exactly one field, so a branch must read its value or the
		// reader would be left mid-field.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// The nested ifs act as a switch on the field number: 1 userID, 2 frienID, 3 data, 4
			// map, 5 animals, 6 crops, 7 products, 8 follows, 9 helpers, 10 tutorial, 11
			// achievements. Everything else falls through to the innermost branch.
			if (num != 1)
			{
				if (num != 2)
				{
					global::BGLoadingData.BGLoadingDataUser bglodataUser;
					global::ProtoBuf.SubItemToken token;
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										if (num != 8)
										{
											if (num != 9)
											{
												if (num != 10)
												{
													if (num != 11)
													{
														// An unrecognised field still needs an object to
														// attach to, so the instance is created here if this
														// is the first field seen.
														if (instance == null)
														{
															global::BGLoadingData.BGLoadingDataResponse bglodataResponse = new global::BGLoadingData.BGLoadingDataResponse();
															// NoteObject registers the new object with the
															// reader before any of its fields are read, the same
															// step every lazy creation in this file performs.
															global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse, source);
															instance = bglodataResponse;
														}
														// AppendExtensionData copies the raw field into the
														// instance's extension store, which also moves the
														// reader past it. The matching Write puts it back
														// after the known fields.
														source.AppendExtensionData(instance);
													}
													else
													{
														if (instance == null)
														{
															global::BGLoadingData.BGLoadingDataResponse bglodataResponse2 = new global::BGLoadingData.BGLoadingDataResponse();
															global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse2, source);
															instance = bglodataResponse2;
														}
														// The current child is passed to Read, so a repeated
														// field 11 merges into the same achievements object
														// instead of replacing it.
														global::BGLoadingData.BGLoadingDataAchievements bglodataAchievements = instance.achievements;
														// Nested messages are length-delimited. StartSubItem
														// limits reading to that length, and EndSubItem
														// checks that the child consumed it exactly and
														// restores the outer limit. The two calls must stay
														// paired around the child Read.
														token = global::ProtoBuf.ProtoReader.StartSubItem(source);
														global::BGLoadingData.BGLoadingDataAchievements bglodataAchievements2 = global::BGSerializer.Read(bglodataAchievements, source);
														global::ProtoBuf.ProtoReader.EndSubItem(token, source);
														global::BGLoadingData.BGLoadingDataAchievements bglodataAchievements3 = bglodataAchievements2;
														// The child Read never returns null, so this test
														// always passes. The member is assigned whatever
														// object the child Read produced, whether merged or
														// newly built.
														if (bglodataAchievements3 != null)
														{
															instance.achievements = bglodataAchievements3;
														}
													}
												}
												else
												{
													if (instance == null)
													{
														global::BGLoadingData.BGLoadingDataResponse bglodataResponse3 = new global::BGLoadingData.BGLoadingDataResponse();
														global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse3, source);
														instance = bglodataResponse3;
													}
													// Field 10 follows the same merge pattern, using the
													// tutorial Read defined further down in this file.
													global::BGLoadingData.BGLoadingDataTutorial bglodataTutorial = instance.tutorial;
													token = global::ProtoBuf.ProtoReader.StartSubItem(source);
													global::BGLoadingData.BGLoadingDataTutorial bglodataTutorial2 = global::BGSerializer.Read(bglodataTutorial, source);
													global::ProtoBuf.ProtoReader.EndSubItem(token, source);
													global::BGLoadingData.BGLoadingDataTutorial bglodataTutorial3 = bglodataTutorial2;
													if (bglodataTutorial3 != null)
													{
														instance.tutorial = bglodataTutorial3;
													}
												}
											}
											else
											{
												if (instance == null)
												{
													global::BGLoadingData.BGLoadingDataResponse bglodataResponse4 = new global::BGLoadingData.BGLoadingDataResponse();
													global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse4, source);
													instance = bglodataResponse4;
												}
												// Field 9 merges into the existing helpers object,
												// if any, through its own Read overload.
												global::BGLoadingData.BGLoadingDataHelpers bglodataHelpers = instance.helpers;
												token = global::ProtoBuf.ProtoReader.StartSubItem(source);
												global::BGLoadingData.BGLoadingDataHelpers bglodataHelpers2 = global::BGSerializer.Read(bglodataHelpers, source);
												global::ProtoBuf.ProtoReader.EndSubItem(token, source);
												global::BGLoadingData.BGLoadingDataHelpers bglodataHelpers3 = bglodataHelpers2;
												if (bglodataHelpers3 != null)
												{
													instance.helpers = bglodataHelpers3;
												}
											}
										}
										else
										{
											if (instance == null)
											{
												global::BGLoadingData.BGLoadingDataResponse bglodataResponse5 = new global::BGLoadingData.BGLoadingDataResponse();
												global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse5, source);
												instance = bglodataResponse5;
											}
											// Field 8 merges into the existing follows object, if
											// any.
											global::BGLoadingData.BGLoadingDataFollows bglodataFollows = instance.follows;
											token = global::ProtoBuf.ProtoReader.StartSubItem(source);
											global::BGLoadingData.BGLoadingDataFollows bglodataFollows2 = global::BGSerializer.Read(bglodataFollows, source);
											global::ProtoBuf.ProtoReader.EndSubItem(token, source);
											global::BGLoadingData.BGLoadingDataFollows bglodataFollows3 = bglodataFollows2;
											if (bglodataFollows3 != null)
											{
												instance.follows = bglodataFollows3;
											}
										}
									}
									else
									{
										if (instance == null)
										{
											global::BGLoadingData.BGLoadingDataResponse bglodataResponse6 = new global::BGLoadingData.BGLoadingDataResponse();
											global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse6, source);
											instance = bglodataResponse6;
										}
										// Field 7 merges into the existing products object, if
										// any.
										global::BGLoadingData.BGLoadingDataProducts bglodataProducts = instance.products;
										token = global::ProtoBuf.ProtoReader.StartSubItem(source);
										global::BGLoadingData.BGLoadingDataProducts bglodataProducts2 = global::BGSerializer.Read(bglodataProducts, source);
										global::ProtoBuf.ProtoReader.EndSubItem(token, source);
										global::BGLoadingData.BGLoadingDataProducts bglodataProducts3 = bglodataProducts2;
										if (bglodataProducts3 != null)
										{
											instance.products = bglodataProducts3;
										}
									}
								}
								else
								{
									if (instance == null)
									{
										global::BGLoadingData.BGLoadingDataResponse bglodataResponse7 = new global::BGLoadingData.BGLoadingDataResponse();
										global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse7, source);
										instance = bglodataResponse7;
									}
									// Field 6 merges into the existing crops object, if any.
									global::BGLoadingData.BGLoadingDataCrops bglodataCrops = instance.crops;
									token = global::ProtoBuf.ProtoReader.StartSubItem(source);
									global::BGLoadingData.BGLoadingDataCrops bglodataCrops2 = global::BGSerializer.Read(bglodataCrops, source);
									global::ProtoBuf.ProtoReader.EndSubItem(token, source);
									global::BGLoadingData.BGLoadingDataCrops bglodataCrops3 = bglodataCrops2;
									if (bglodataCrops3 != null)
									{
										instance.crops = bglodataCrops3;
									}
								}
							}
							else
							{
								if (instance == null)
								{
									global::BGLoadingData.BGLoadingDataResponse bglodataResponse8 = new global::BGLoadingData.BGLoadingDataResponse();
									global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse8, source);
									instance = bglodataResponse8;
								}
								// Field 5 merges into the existing animals object, if any.
								global::BGLoadingData.BGLoadingDataAnimals bglodataAnimals = instance.animals;
								token = global::ProtoBuf.ProtoReader.StartSubItem(source);
								global::BGLoadingData.BGLoadingDataAnimals bglodataAnimals2 = global::BGSerializer.Read(bglodataAnimals, source);
								global::ProtoBuf.ProtoReader.EndSubItem(token, source);
								global::BGLoadingData.BGLoadingDataAnimals bglodataAnimals3 = bglodataAnimals2;
								if (bglodataAnimals3 != null)
								{
									instance.animals = bglodataAnimals3;
								}
							}
						}
						else
						{
							if (instance == null)
							{
								global::BGLoadingData.BGLoadingDataResponse bglodataResponse9 = new global::BGLoadingData.BGLoadingDataResponse();
								global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse9, source);
								instance = bglodataResponse9;
							}
							// Field 4 merges into the existing map object, if any.
							global::BGLoadingData.BGLoadingDataMap bglodataMap = instance.map;
							token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							global::BGLoadingData.BGLoadingDataMap bglodataMap2 = global::BGSerializer.Read(bglodataMap, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							global::BGLoadingData.BGLoadingDataMap bglodataMap3 = bglodataMap2;
							if (bglodataMap3 != null)
							{
								instance.map = bglodataMap3;
							}
						}
					}
					else
					{
						if (instance == null)
						{
							global::BGLoadingData.BGLoadingDataResponse bglodataResponse10 = new global::BGLoadingData.BGLoadingDataResponse();
							global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse10, source);
							instance = bglodataResponse10;
						}
						// Field 3 is stored in the member named data and is decoded by the user
						// Read defined below, which handles its two repeated fields.
						bglodataUser = instance.data;
						token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::BGLoadingData.BGLoadingDataUser bglodataUser2 = global::BGSerializer.Read(bglodataUser, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						global::BGLoadingData.BGLoadingDataUser bglodataUser3 = bglodataUser2;
						if (bglodataUser3 != null)
						{
							instance.data = bglodataUser3;
						}
					}
				}
				else
				{
					if (instance == null)
					{
						global::BGLoadingData.BGLoadingDataResponse bglodataResponse11 = new global::BGLoadingData.BGLoadingDataResponse();
						global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse11, source);
						instance = bglodataResponse11;
					}
					// Field 2 is read as a string and stored in frienID. A later occurrence of
					// field 2 overwrites the earlier value.
					string userID = source.ReadString();
					if (userID != null)
					{
						instance.frienID = userID;
					}
				}
			}
			else
			{
				if (instance == null)
				{
					global::BGLoadingData.BGLoadingDataResponse bglodataResponse12 = new global::BGLoadingData.BGLoadingDataResponse();
					global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse12, source);
					instance = bglodataResponse12;
				}
				// Field 1 goes to userID. If it appears more than once, the last value wins.
				string userID2 = source.ReadString();
				if (userID2 != null)
				{
					instance.userID = userID2;
				}
			}
		}
		// This is reached when the message had no fields at all. For example, a zero-length
		// sub-item still produces a fresh, registered response object.
		if (instance == null)
		{
			global::BGLoadingData.BGLoadingDataResponse bglodataResponse13 = new global::BGLoadingData.BGLoadingDataResponse();
			global::ProtoBuf.ProtoReader.NoteObject(bglodataResponse13, source);
			instance = bglodataResponse13;
		}
		return instance;
	}

	/// <summary>
	/// Serialises a tutorial message. Its only known field is id_tutorial, written as field 2; no
	/// field 1 is written.
	/// </summary>
	private static void Write(global::BGLoadingData.BGLoadingDataTutorial instance, global::ProtoBuf.ProtoWriter dest)
	{
		// Only the exact declared type is accepted. A subclass instance makes
		// ThrowUnexpectedSubtype throw, because this hand-written layout knows nothing about
		// members a subclass might add.
		if (instance.GetType() != typeof(global::BGLoadingData.BGLoadingDataTutorial))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataTutorial), instance.GetType());
		}
		string id_tutorial = instance.id_tutorial;
		// Null and empty strings are both omitted. A round trip of "" therefore comes back as
		// whatever the reading instance already held, typically the type's default.
		if (id_tutorial != null && id_tutorial != "")
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(id_tutorial, dest);
		}
		// Extension data goes last, after the known fields, so unknown fields captured by Read are
		// emitted again.
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads a tutorial message. Field 2 fills id_tutorial and every other field number is
	/// preserved as extension data, mirroring the Write above.
	/// </summary>
	private static global::BGLoadingData.BGLoadingDataTutorial Read(global::BGLoadingData.BGLoadingDataTutorial instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 2)
			{
				if (instance == null)
				{
					global::BGLoadingData.BGLoadingDataTutorial bglodataTutorial = new global::BGLoadingData.BGLoadingDataTutorial();
					global::ProtoBuf.ProtoReader.NoteObject(bglodataTutorial, source);
					instance = bglodataTutorial;
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					global::BGLoadingData.BGLoadingDataTutorial bglodataTutorial2 = new global::BGLoadingData.BGLoadingDataTutorial();
					global::ProtoBuf.ProtoReader.NoteObject(bglodataTutorial2, source);
					instance = bglodataTutorial2;
				}
				// ReadString consumes the length-delimited value, so the reader is positioned at
				// the next header afterwards.
				string id_tutorial = source.ReadString();
				if (id_tutorial != null)
				{
					instance.id_tutorial = id_tutorial;
				}
			}
		}
		// An empty tutorial sub-item still yields a non-null object.
		if (instance == null)
		{
			global::BGLoadingData.BGLoadingDataTutorial bglodataTutorial3 = new global::BGLoadingData.BGLoadingDataTutorial();
			global::ProtoBuf.ProtoReader.NoteObject(bglodataTutorial3, source);
			instance = bglodataTutorial3;
		}
		return instance;
	}

	/// <summary>
	/// Writes the two parallel repeated fields of the user message, name as field 1 and count as
	/// field 2, each in unpacked form. A null list writes nothing, and an empty list writes nothing
	/// too.
	/// </summary>
	private static void Write(global::BGLoadingData.BGLoadingDataUser instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::BGLoadingData.BGLoadingDataUser))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataUser), instance.GetType());
		}
		global::System.Collections.Generic.List<string> name = instance.name;
		if (name != null)
		{
			// Repeated strings get one header per element. For example, name ["a","b"] produces
			// header 1, "a", header 1, "b".
			foreach (string name2 in name)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(name2, dest);
			}
		}
		global::System.Collections.Generic.List<int> count = instance.count;
		if (count != null)
		{
			// The ints are written unpacked as well, one varint header per value. For example,
			// count [7, 300] gives header 2, 7, header 2, 300. Read accepts this form and the
			// packed form.
			foreach (int num in count)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads the user message. Field 1 is collected as repeated strings, field 2 as repeated Int32
	/// values in packed or unpacked form, and other fields go to extension data.
	/// </summary>
	private static global::BGLoadingData.BGLoadingDataUser Read(global::BGLoadingData.BGLoadingDataUser instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (instance == null)
					{
						global::BGLoadingData.BGLoadingDataUser bglodataUser = new global::BGLoadingData.BGLoadingDataUser();
						global::ProtoBuf.ProtoReader.NoteObject(bglodataUser, source);
						instance = bglodataUser;
					}
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						global::BGLoadingData.BGLoadingDataUser bglodataUser2 = new global::BGLoadingData.BGLoadingDataUser();
						global::ProtoBuf.ProtoReader.NoteObject(bglodataUser2, source);
						instance = bglodataUser2;
					}
					// The existing count list is reused when present; otherwise a new local list
					// receives the values.
					global::System.Collections.Generic.List<int> list = instance.count;
					if (list == null)
					{
						list = new global::System.Collections.Generic.List<int>();
					}
					// Packed ints arrive as one length-delimited field, wire type String. Unpacked
					// ints arrive as separate varint fields. Both encodings are accepted, as
					// protobuf parsers are expected to do for repeated scalars.
					if (source.WireType != global::ProtoBuf.WireType.String)
					{
						// The field number is captured first so the do-while can keep going while
						// the following headers repeat it. For example, three consecutive field-2
						// varints 1, 2, 3 are read in one pass. TryReadFieldHeader returns true
						// twice, then false at a different field or at the end, leaving that
						// header for the outer loop.
						int fieldNumber = source.FieldNumber;
						do
						{
							list.Add(source.ReadInt32());
						}
						while (source.TryReadFieldHeader(fieldNumber));
					}
					else
					{
						// For the packed form, the varints share one length prefix. HasSubValue
						// stays true while bytes remain inside it. For example, a payload holding
						// 3 and 5 adds two values before EndSubItem closes the sub-item.
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
						{
							list.Add(source.ReadInt32());
						}
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
					}
				}
			}
			else
			{
				if (instance == null)
				{
					global::BGLoadingData.BGLoadingDataUser bglodataUser3 = new global::BGLoadingData.BGLoadingDataUser();
					global::ProtoBuf.ProtoReader.NoteObject(bglodataUser3, source);
					instance = bglodataUser3;
				}
				global::System.Collections.Generic.List<string> list2 = instance.name;
				if (list2 == null)
				{
					list2 = new global::System.Collections.Generic.List<string>();
				}
				// Strings are never packed, so only the repeated-header form is handled. The first
				// value is read at once, since its header was already consumed by the outer loop.
				int fieldNumber2 = source.FieldNumber;
				do
				{
					list2.Add(source.ReadString());
				}
				while (source.TryReadFieldHeader(fieldNumber2));
			}
		}
		// A user message with no fields still returns a new object.
		if (instance == null)
		{
			global::BGLoadingData.BGLoadingDataUser bglodataUser4 = new global::BGLoadingData.BGLoadingDataUser();
			global::ProtoBuf.ProtoReader.NoteObject(bglodataUser4, source);
			instance = bglodataUser4;
		}
		return instance;
	}

	/// <summary>
	/// Writes the magazine request, which has one string field. Here userID is written whenever it
	/// is non-null, so an empty string is still emitted as field 1, unlike the empty-string check
	/// in the response Write.
	/// </summary>
	private static void Write(global::BGMagazine.BGMagazineRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::BGMagazine.BGMagazineRequest))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMagazine.BGMagazineRequest), instance.GetType());
		}
		string userID = instance.userID;
		if (userID != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(userID, dest);
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads the magazine request. Field 1 sets userID and any other field number is kept as
	/// extension data; the result is never null.
	/// </summary>
	private static global::BGMagazine.BGMagazineRequest Read(global::BGMagazine.BGMagazineRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (instance == null)
				{
					global::BGMagazine.BGMagazineRequest bgmagazineRequest = new global::BGMagazine.BGMagazineRequest();
					global::ProtoBuf.ProtoReader.NoteObject(bgmagazineRequest, source);
					instance = bgmagazineRequest;
				}
				source.AppendExtensionData(instance);
			}
			else
			{
				if (instance == null)
				{
					global::BGMagazine.BGMagazineRequest bgmagazineRequest2 = new global::BGMagazine.BGMagazineRequest();
					global::ProtoBuf.ProtoReader.NoteObject(bgmagazineRequest2, source);
					instance = bgmagazineRequest2;
				}
				string userID = source.ReadString();
				if (userID != null)
				{
					instance.userID = userID;
				}
			}
		}
		if (instance == null)
		{
			global::BGMagazine.BGMagazineRequest bgmagazineRequest3 = new global::BGMagazine.BGMagazineRequest();
			global::ProtoBuf.ProtoReader.NoteObject(bgmagazineRequest3, source);
			instance = bgmagazineRequest3;
		}
		return instance;
	}

	/// <summary>
	/// Writes the magazine response: userID as field 1, then nine repeated fields numbered 2 to 10,
	/// each element with its own header, followed by extension data. The lists are written
	/// independently, so nothing here checks that their lengths match.
	/// </summary>
	private static void Write(global::BGMagazine.BGMagazineResponse instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::BGMagazine.BGMagazineResponse))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMagazine.BGMagazineResponse), instance.GetType());
		}
		string userID = instance.userID;
		// An empty userID is skipped just like null, so field 1 is absent from the output in both
		// cases.
		if (userID != null && userID != "")
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(userID, dest);
		}
		global::System.Collections.Generic.List<string> id_user = instance.id_user;
		if (id_user != null)
		{
			// Each list is emitted unpacked. For example, id_user ["u1","u2"] becomes two field-2
			// strings in order; a null list contributes nothing.
			foreach (string text in id_user)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text, dest);
			}
		}
		global::System.Collections.Generic.List<string> id_obj = instance.id_obj;
		if (id_obj != null)
		{
			foreach (string text2 in id_obj)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text2, dest);
			}
		}
		global::System.Collections.Generic.List<int> level = instance.level;
		if (level != null)
		{
			foreach (int num in level)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num, dest);
			}
		}
		global::System.Collections.Generic.List<bool> needHelp = instance.needHelp;
		if (needHelp != null)
		{
			// The bools use varint headers, with one value per header, in field 5.
			foreach (bool flag in needHelp)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteBoolean(flag, dest);
			}
		}
		global::System.Collections.Generic.List<string> name = instance.name;
		if (name != null)
		{
			foreach (string text3 in name)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text3, dest);
			}
		}
		global::System.Collections.Generic.List<string> typeID = instance.typeID;
		if (typeID != null)
		{
			foreach (string text4 in typeID)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text4, dest);
			}
		}
		global::System.Collections.Generic.List<int> price = instance.price;
		if (price != null)
		{
			// The price and count ints, fields 8 and 9, are written unpacked. The reader also
			// accepts the packed form.
			foreach (int num2 in price)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num2, dest);
			}
		}
		global::System.Collections.Generic.List<int> count = instance.count;
		if (count != null)
		{
			foreach (int num3 in count)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
				global::ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
			}
		}
		global::System.Collections.Generic.List<string> facebookID = instance.facebookID;
		if (facebookID != null)
		{
			foreach (string text5 in facebookID)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(text5, dest);
			}
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads the magazine response. Field 1 sets userID. Fields 2, 3, 6, 7 and 10 are repeated
	/// strings; fields 4, 8 and 9 are repeated Int32; field 5 is repeated bool. Unknown numbers
	/// become extension data.
	/// </summary>
	private static global::BGMagazine.BGMagazineResponse Read(global::BGMagazine.BGMagazineResponse instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						// These two locals are shared by the string-list branches for fields 6, 7
						// and 10 in this scope. Each branch reassigns both before use, so no value
						// carries over from one branch to the next.
						System.Collections.Generic.List<string> list;
						int fieldNumber;
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										if (num != 8)
										{
											if (num != 9)
											{
												if (num != 10)
												{
													// Any field number other than 1 to 10 is stored as
													// extension data, on an instance created here if
													// needed.
													if (instance == null)
													{
														global::BGMagazine.BGMagazineResponse bgmagazineResponse = new global::BGMagazine.BGMagazineResponse();
														global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse, source);
														instance = bgmagazineResponse;
													}
													source.AppendExtensionData(instance);
												}
												else
												{
													if (instance == null)
													{
														global::BGMagazine.BGMagazineResponse bgmagazineResponse2 = new global::BGMagazine.BGMagazineResponse();
														global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse2, source);
														instance = bgmagazineResponse2;
													}
													// Field 10 is a string run. The do-while reads the
													// first value under the already-consumed header,
													// then keeps reading while the next header is also
													// 10.
													list = instance.facebookID;
													if (list == null)
													{
														list = new global::System.Collections.Generic.List<string>();
													}
													fieldNumber = source.FieldNumber;
													do
													{
														list.Add(source.ReadString());
													}
													while (source.TryReadFieldHeader(fieldNumber));
												}
											}
											else
											{
												if (instance == null)
												{
													global::BGMagazine.BGMagazineResponse bgmagazineResponse3 = new global::BGMagazine.BGMagazineResponse();
													global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse3, source);
													instance = bgmagazineResponse3;
												}
												System.Collections.Generic.List<int> list2 = instance.count;
												if (list2 == null)
												{
													list2 = new global::System.Collections.Generic.List<int>();
												}
												// Field 9 accepts both encodings: a length-delimited
												// packed block, or consecutive varint fields read by
												// the do-while below.
												if (source.WireType != global::ProtoBuf.WireType.String)
												{
													int fieldNumber2 = source.FieldNumber;
													do
													{
														list2.Add(source.ReadInt32());
													}
													while (source.TryReadFieldHeader(fieldNumber2));
												}
												else
												{
													global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
													while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
													{
														list2.Add(source.ReadInt32());
													}
													global::ProtoBuf.ProtoReader.EndSubItem(token, source);
												}
											}
										}
										else
										{
											if (instance == null)
											{
												global::BGMagazine.BGMagazineResponse bgmagazineResponse4 = new global::BGMagazine.BGMagazineResponse();
												global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse4, source);
												instance = bgmagazineResponse4;
											}
											System.Collections.Generic.List<int> list3 = instance.price;
											if (list3 == null)
											{
												list3 = new global::System.Collections.Generic.List<int>();
											}
											// Field 8 uses the same dual-encoding logic as field
											// 9.
											if (source.WireType != global::ProtoBuf.WireType.String)
											{
												int fieldNumber3 = source.FieldNumber;
												do
												{
													list3.Add(source.ReadInt32());
												}
												while (source.TryReadFieldHeader(fieldNumber3));
											}
											else
											{
												global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
												while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
												{
													list3.Add(source.ReadInt32());
												}
												global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
											}
										}
									}
									else
									{
										if (instance == null)
										{
											global::BGMagazine.BGMagazineResponse bgmagazineResponse5 = new global::BGMagazine.BGMagazineResponse();
											global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse5, source);
											instance = bgmagazineResponse5;
										}
										list = instance.typeID;
										if (list == null)
										{
											list = new global::System.Collections.Generic.List<string>();
										}
										fieldNumber = source.FieldNumber;
										do
										{
											list.Add(source.ReadString());
										}
										while (source.TryReadFieldHeader(fieldNumber));
									}
								}
								else
								{
									if (instance == null)
									{
										global::BGMagazine.BGMagazineResponse bgmagazineResponse6 = new global::BGMagazine.BGMagazineResponse();
										global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse6, source);
										instance = bgmagazineResponse6;
									}
									list = instance.name;
									if (list == null)
									{
										list = new global::System.Collections.Generic.List<string>();
									}
									fieldNumber = source.FieldNumber;
									do
									{
										list.Add(source.ReadString());
									}
									while (source.TryReadFieldHeader(fieldNumber));
								}
							}
							else
							{
								if (instance == null)
								{
									global::BGMagazine.BGMagazineResponse bgmagazineResponse7 = new global::BGMagazine.BGMagazineResponse();
									global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse7, source);
									instance = bgmagazineResponse7;
								}
								System.Collections.Generic.List<bool> list4 = instance.needHelp;
								if (list4 == null)
								{
									list4 = new global::System.Collections.Generic.List<bool>();
								}
								// Field 5 holds bools. In packed form each varint inside the block
								// becomes one bool via ReadBoolean.
								if (source.WireType != global::ProtoBuf.WireType.String)
								{
									int fieldNumber4 = source.FieldNumber;
									do
									{
										list4.Add(source.ReadBoolean());
									}
									while (source.TryReadFieldHeader(fieldNumber4));
								}
								else
								{
									global::ProtoBuf.SubItemToken token3 = global::ProtoBuf.ProtoReader.StartSubItem(source);
									while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
									{
										list4.Add(source.ReadBoolean());
									}
									global::ProtoBuf.ProtoReader.EndSubItem(token3, source);
								}
							}
						}
						else
						{
							if (instance == null)
							{
								global::BGMagazine.BGMagazineResponse bgmagazineResponse8 = new global::BGMagazine.BGMagazineResponse();
								global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse8, source);
								instance = bgmagazineResponse8;
							}
							System.Collections.Generic.List<int> list5 = instance.level;
							if (list5 == null)
							{
								list5 = new global::System.Collections.Generic.List<int>();
							}
							// Field 4 is handled like the other Int32 lists, with packed and
							// unpacked input both accepted.
							if (source.WireType != global::ProtoBuf.WireType.String)
							{
								int fieldNumber5 = source.FieldNumber;
								do
								{
									list5.Add(source.ReadInt32());
								}
								while (source.TryReadFieldHeader(fieldNumber5));
							}
							else
							{
								global::ProtoBuf.SubItemToken token4 = global::ProtoBuf.ProtoReader.StartSubItem(source);
								while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source))
								{
									list5.Add(source.ReadInt32());
								}
								global::ProtoBuf.ProtoReader.EndSubItem(token4, source);
							}
						}
					}
					else
					{
						if (instance == null)
						{
							global::BGMagazine.BGMagazineResponse bgmagazineResponse9 = new global::BGMagazine.BGMagazineResponse();
							global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse9, source);
							instance = bgmagazineResponse9;
						}
						// Field 3 is collected like the other string lists, one value per header.
						System.Collections.Generic.List<string> list = instance.id_obj;
						if (list == null)
						{
							list = new global::System.Collections.Generic.List<string>();
						}
						int fieldNumber = source.FieldNumber;
						do
						{
							list.Add(source.ReadString());
						}
						while (source.TryReadFieldHeader(fieldNumber));
					}
				}
				else
				{
					if (instance == null)
					{
						global::BGMagazine.BGMagazineResponse bgmagazineResponse10 = new global::BGMagazine.BGMagazineResponse();
						global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse10, source);
						instance = bgmagazineResponse10;
					}
					System.Collections.Generic.List<string> list = instance.id_user;
					if (list == null)
					{
						list = new global::System.Collections.Generic.List<string>();
					}
					// The field number is remembered so the do-while stops at the first header
					// with a different number, leaving that header for the outer loop to dispatch.
					int fieldNumber = source.FieldNumber;
					do
					{
						list.Add(source.ReadString());
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
			}
			else
			{
				if (instance == null)
				{
					global::BGMagazine.BGMagazineResponse bgmagazineResponse11 = new global::BGMagazine.BGMagazineResponse();
					global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse11, source);
					instance = bgmagazineResponse11;
				}
				// Field 1 sets userID; if it repeats, the last value wins.
				string userID = source.ReadString();
				if (userID != null)
				{
					instance.userID = userID;
				}
			}
		}
		// An empty response message still produces a new, registered object, so callers never
		// receive null.
		if (instance == null)
		{
			global::BGMagazine.BGMagazineResponse bgmagazineResponse12 = new global::BGMagazine.BGMagazineResponse();
			global::ProtoBuf.ProtoReader.NoteObject(bgmagazineResponse12, source);
			instance = bgmagazineResponse12;
		}
		return instance;
	}

	/// <summary>
	/// Writes the market request. userID, field 1, is written when non-null even if empty. frienID,
	/// field 2, is skipped when null or empty. Extension data follows.
	/// </summary>
	private static void Write(global::BGMarket.BGMarketRequest instance, global::ProtoBuf.ProtoWriter dest)
	{
		if (instance.GetType() != typeof(global::BGMarket.BGMarketRequest))
		{
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMarket.BGMarketRequest), instance.GetType());
		}
		string userID = instance.userID;
		if (userID != null)
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(userID, dest);
		}
		string frienID = instance.frienID;
		if (frienID != null && frienID != "")
		{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
			global::ProtoBuf.ProtoWriter.WriteString(frienID, dest);
		}
		global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
	}

	/// <summary>
	/// Reads the market request. Field 1 sets userID, field 2 sets frienID, and anything else is
	/// preserved as extension data. A new instance is created if none was passed in or no field
	/// arrived.
	/// </summary>
	private static global::BGMarket.BGMarketRequest Read(global::BGMarket.BGMarketRequest instance, global::ProtoBuf.ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (instance == null)
					{
						global::BGMarket.BGMarketRequest bgmarketRequest = new global::BGMarket.BGMarketRequest();
						global::ProtoBuf.ProtoReader.NoteObject(bgmarketRequest, source);
						instance = bgmarketRequest;
					}
					source.AppendExtensionData(instance);
				}
				else
				{
					if (instance == null)
					{
						global::BGMarket.BGMarketRequest bgmarketRequest2 = new global::BGMarket.BGMarketRequest();
						global::ProtoBuf.ProtoReader.NoteObject(bgmarketRequest2, source);
						instance = bgmarketRequest2;
					}
					// The frienID read mirrors the Write above. An absent field 2 leaves the
					// instance's existing value untouched.
					string frienID = source.ReadString();
					if (frienID != null)
					{
						instance.frienID = frienID;
					}
				}
			}
			else
			{
				if (instance == null)
				{
					global::BGMarket.BGMarketRequest bgmarketRequest3 = new global::BGMarket.BGMarketRequest();
					global::ProtoBuf.ProtoReader.NoteObject(bgmarketRequest3, source);
					instance = bgmarketRequest3;
				}
				string userID = source.ReadString();
				if (userID != null)
				{
					instance.userID = userID;
				}
			}
		}
		// A zero-length market request still yields a non-null object.
		if (instance == null)
		{
			global::BGMarket.BGMarketRequest bgmarketRequest4 = new global::BGMarket.BGMarketRequest();
			global::ProtoBuf.ProtoReader.NoteObject(bgmarketRequest4, source);
			instance = bgmarketRequest4;
		}
		return instance;
	}
}
