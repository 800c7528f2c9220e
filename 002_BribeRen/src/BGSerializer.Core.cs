/*
 * Converts the turtle-boat and visitor message types to and from the protobuf wire format, and
 * routes serialization for 39 message types by integer key. Each Write method first rejects any
 * runtime type other than the declared one. It then emits the non-default fields in ascending
 * field-number order, each after its own header, and appends any preserved unknown-field data
 * last. Each Read method loops over field headers until the reader reports none left, creating and
 * registering the target object when it is first needed, and keeps unknown fields as extension
 * data. GetKeyImpl looks a type up in knownTypes to get its key, and Serialize and Deserialize
 * switch on that key to pick the matching typed Write or Read. The turtle-boat response nests
 * BGTurtleBoatItem values as length-delimited sub-items.
 */
using System;
using BGVisitor;
using BGMysteryBox;
using BGNotification;
using BGOrderTable;
using BGLoadingData;
using BGRpc;
using BGFriendData;
using BGCommand;
using BGProtocol;
using BGMine;
using BGMarket;
using BGMagazine;
using BGTurtleBoat;

public sealed partial class BGSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Fills obj, or a new BGTurtleBoatItem when obj is null, from the current message or sub-item.
    /// Fields 1–4, 8, 10 and 12 are strings, 5–7 and 11 are Int32, and 9 is a Boolean. Fields
    /// absent from the input keep the value the object already had, so passing an existing instance
    /// merges into it. BGTurtleBoatResponse's reader calls this with null for each element of its
    /// field 8.
    /// </summary>
    private static BGTurtleBoat.BGTurtleBoatItem Read(BGTurtleBoat.BGTurtleBoatItem obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns the next field number, or zero or less once the message or
        // current sub-item is exhausted, which ends the loop. A field that appears twice is
        // handled twice, so for scalar fields the last occurrence wins.
        while ((num = source.ReadFieldHeader()) > 0) {
            string s;
            switch (num) {
            default:
                // The object is created lazily inside each branch rather than before the loop, so
                // whichever field arrives first triggers creation, including an unknown one.
                if (obj == null) {
                    global::BGTurtleBoat.BGTurtleBoatItem obj2 = new global::BGTurtleBoat.BGTurtleBoatItem();
                    // NoteObject registers the freshly built instance with the reader for
                    // protobuf-net's object tracking before any field is stored in it.
                    ProtoBuf.ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                // An unrecognised field number is not just skipped: AppendExtensionData copies the
                // raw field into obj's extension data, and ProtoWriter.AppendExtensionData
                // re-emits it when the object is written.
                source.AppendExtensionData(obj);
                break;
            case 1: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj3 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj3, source);
                        obj = obj3;
                    }
                    // ReadString returns a non-null string for a zero-length value, so an empty
                    // string on the wire still overwrites id_obj; only a null result leaves the
                    // field alone.
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_obj = s;
                    }
                    break;
                }
            case 2: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj4 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj4, source);
                        obj = obj4;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_sub = s;
                    }
                    break;
                }
            case 3: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj5 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj5, source);
                        obj = obj5;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_helper = s;
                    }
                    break;
                }
            case 4: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj6 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj6, source);
                        obj = obj6;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_type = s;
                    }
                    break;
                }
            case 5: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj7 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj7, source);
                        obj = obj7;
                    }
                    // ReadInt32 decodes a varint: the bytes 0xAC 0x02 give 44 + 2 × 128 = 300,
                    // because each byte contributes its low seven bits and a set high bit means
                    // another byte follows.
                    int x = source.ReadInt32();
                    obj.count = x;
                    break;
                }
            case 6: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj8 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj8, source);
                        obj = obj8;
                    }
                    int x7 = source.ReadInt32();
                    obj.gold = x7;
                    break;
                }
            case 7: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj9 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj9, source);
                        obj = obj9;
                    }
                    int x13 = source.ReadInt32();
                    obj.exp = x13;
                    break;
                }
            case 8: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj10 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj10, source);
                        obj = obj10;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.state = s;
                    }
                    break;
                }
            case 9: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj11 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj11, source);
                        obj = obj11;
                    }
                    bool x24 = source.ReadBoolean();
                    obj.needHelp = x24;
                    break;
                }
            case 10: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj12 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj12, source);
                        obj = obj12;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.name = s;
                    }
                    break;
                }
            case 11: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj13 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj13, source);
                        obj = obj13;
                    }
                    int x23 = source.ReadInt32();
                    obj.level = x23;
                    break;
                }
            case 12: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatItem obj14 = new global::BGTurtleBoat.BGTurtleBoatItem();
                        ProtoBuf.ProtoReader.NoteObject(obj14, source);
                        obj = obj14;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.facebookID = s;
                    }
                    break;
                }
            }
        }
        // Reached with obj still null only when the input held no fields at all and no instance
        // was passed in, as with a zero-length sub-item. Creating one here means the method never
        // returns null.
        if (obj == null) {
            global::BGTurtleBoat.BGTurtleBoatItem obj15 = new global::BGTurtleBoat.BGTurtleBoatItem();
            ProtoBuf.ProtoReader.NoteObject(obj15, source);
            obj = obj15;
        }
        return obj;
    }

    /// <summary>
    /// Writes a BGTurtleBoatRequest as userID in field 1 and friendID in field 2, both
    /// length-delimited strings, followed by any preserved unknown fields.
    /// </summary>
    private static void Write(BGTurtleBoat.BGTurtleBoatRequest obj, ProtoBuf.ProtoWriter dest)
    {
        // A runtime type other than the declared one goes to ThrowUnexpectedSubtype, which raises
        // an error for an unexpected subtype instead of writing a derived object as its base.
        if (obj.GetType() != typeof(BGTurtleBoat.BGTurtleBoatRequest)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGTurtleBoat.BGTurtleBoatRequest), obj.GetType());
        }
        string userID = obj.userID;
        // userID is checked for null only, so an empty userID is still written, as the tag byte
        // 0x0A followed by length 0x00. The tag comes from field 1 and wire type 2: (1 << 3) | 2 =
        // 10.
        if (userID != null) {
            // WriteFieldHeader must come before each value, since it encodes the field number and
            // wire type that the reader's switch dispatches on.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(userID, dest);
        }
        string friendID = obj.friendID;
        // friendID, unlike userID, is also omitted when empty. A reader then leaves friendID at
        // whatever the new object starts with, so empty and unset look the same on the wire.
        if (friendID != null && !(friendID == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(friendID, dest);
        }
        // Unknown fields captured by an earlier Read are emitted after all known fields; the
        // reader's default branch takes them wherever they appear.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Merges fields 1 and 2 into obj or a new BGTurtleBoatRequest, assigning a string only when
    /// the reader returns one; any other field number is kept as extension data.
    /// </summary>
    private static BGTurtleBoat.BGTurtleBoatRequest Read(BGTurtleBoat.BGTurtleBoatRequest obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            string s;
            switch (num) {
            default:
                if (obj == null) {
                    global::BGTurtleBoat.BGTurtleBoatRequest obj2 = new global::BGTurtleBoat.BGTurtleBoatRequest();
                    ProtoBuf.ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.AppendExtensionData(obj);
                break;
            case 1: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatRequest obj3 = new global::BGTurtleBoat.BGTurtleBoatRequest();
                        ProtoBuf.ProtoReader.NoteObject(obj3, source);
                        obj = obj3;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.userID = s;
                    }
                    break;
                }
            case 2: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatRequest obj4 = new global::BGTurtleBoat.BGTurtleBoatRequest();
                        ProtoBuf.ProtoReader.NoteObject(obj4, source);
                        obj = obj4;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.friendID = s;
                    }
                    break;
                }
            }
        }
        if (obj == null) {
            global::BGTurtleBoat.BGTurtleBoatRequest obj5 = new global::BGTurtleBoat.BGTurtleBoatRequest();
            ProtoBuf.ProtoReader.NoteObject(obj5, source);
            obj = obj5;
        }
        return obj;
    }

    /// <summary>
    /// Writes BGTurtleBoatResponse fields 1 to 9 in ascending order, skipping null or empty strings
    /// and zero numbers so that default values take no bytes. For example, with expTotal 0 and
    /// helpCount 3, the only bytes for those two fields are 0x28 0x03, since (5 &lt;&lt; 3) | 0 =
    /// 40 = 0x28.
    /// </summary>
    private static void Write(BGTurtleBoat.BGTurtleBoatResponse obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(BGTurtleBoat.BGTurtleBoatResponse)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGTurtleBoat.BGTurtleBoatResponse), obj.GetType());
        }
        string userID = obj.userID;
        // Unlike the request, the response omits an empty userID as well as a null one.
        if (userID != null && !(userID == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(userID, dest);
        }
        string id_obj = obj.id_obj;
        if (id_obj != null && !(id_obj == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(id_obj, dest);
        }
        int expTotal = obj.expTotal;
        // Int32 fields use the Variant wire type. A negative value is non-zero and is written,
        // taking ten bytes because Int32 varints are sign-extended to 64 bits in the protobuf
        // encoding.
        if (expTotal != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(expTotal, dest);
        }
        string state = obj.state;
        if (state != null && !(state == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(state, dest);
        }
        int helpCount = obj.helpCount;
        if (helpCount != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(helpCount, dest);
        }
        // timeStart and timeEnd are Int64 varints and, like the Int32 fields, are left out of the
        // output when zero.
        long timeStart = obj.timeStart;
        if (timeStart != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(timeStart, dest);
        }
        long timeEnd = obj.timeEnd;
        if (timeEnd != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64(timeEnd, dest);
        }
        System.Collections.Generic.List<global::BGTurtleBoat.BGTurtleBoatItem> item = obj.item;
        // A null item list writes nothing, and an empty list also writes nothing, so after a round
        // trip the two cases cannot be told apart from the bytes.
        if (item != null) {
            global::System.Collections.Generic.List<global::BGTurtleBoat.BGTurtleBoatItem> list = item;
            foreach (global::BGTurtleBoat.BGTurtleBoatItem item2 in list) {
                // Each element gets its own field-8 header with the length-delimited wire type, so
                // the tag byte (8 << 3) | 2 = 66 (0x42) repeats once per item rather than the list
                // being packed into one block.
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                // StartSubItem reserves room for the element's length and returns a token.
                // EndSubItem with that same token closes the element and fixes the length, so the
                // Write call between them must emit only the element's own fields.
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item2, dest);
                Write(item2, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
        // ruby is field 9 and is written after the field-8 list, which keeps the output in
        // ascending field order.
        int ruby = obj.ruby;
        if (ruby != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(ruby, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads a BGTurtleBoatResponse into obj or a new instance. Field 8 is a repeated nested
    /// BGTurtleBoatItem handled by the sub-item loop; the other fields are scalars assigned as they
    /// arrive, and unknown ones go to extension data.
    /// </summary>
    private static BGTurtleBoat.BGTurtleBoatResponse Read(BGTurtleBoat.BGTurtleBoatResponse obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            string s;
            switch (num) {
            default:
                if (obj == null) {
                    global::BGTurtleBoat.BGTurtleBoatResponse obj2 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                    ProtoBuf.ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.AppendExtensionData(obj);
                break;
            case 1: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj3 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj3, source);
                        obj = obj3;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.userID = s;
                    }
                    break;
                }
            case 2: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj4 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj4, source);
                        obj = obj4;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_obj = s;
                    }
                    break;
                }
            case 3: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj5 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj5, source);
                        obj = obj5;
                    }
                    int x = source.ReadInt32();
                    obj.expTotal = x;
                    break;
                }
            case 4: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj6 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj6, source);
                        obj = obj6;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.state = s;
                    }
                    break;
                }
            case 5: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj7 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj7, source);
                        obj = obj7;
                    }
                    int x7 = source.ReadInt32();
                    obj.helpCount = x7;
                    break;
                }
            case 6: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj8 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj8, source);
                        obj = obj8;
                    }
                    // ReadInt64 reads the full 64-bit varint written by WriteInt64 for timeStart;
                    // the same applies to timeEnd below.
                    long x12 = source.ReadInt64();
                    obj.timeStart = x12;
                    break;
                }
            case 7: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj9 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj9, source);
                        obj = obj9;
                    }
                    long x13 = source.ReadInt64();
                    obj.timeEnd = x13;
                    break;
                }
            case 8: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj10 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj10, source);
                        obj = obj10;
                    }
                    System.Collections.Generic.List<global::BGTurtleBoat.BGTurtleBoatItem> list = obj.item;
                    if (list == null) {
                        list = new global::System.Collections.Generic.List<global::BGTurtleBoat.BGTurtleBoatItem>();
                    }
                    // FieldNumber is the number of the header just read, 8 here. It is saved so
                    // TryReadFieldHeader can check whether the following header belongs to the
                    // same repeated field.
                    int fieldNumber = source.FieldNumber;
                    do {
                        System.Collections.Generic.List<global::BGTurtleBoat.BGTurtleBoatItem> obj11 = list;
                        // StartSubItem limits the reader to the element's length prefix, so the
                        // nested Read sees the element's end as end of input and its header loop
                        // stops there; EndSubItem then returns to the enclosing message.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // Passing null makes the nested Read construct a fresh BGTurtleBoatItem
                        // for every element instead of merging into an earlier one.
                        global::BGTurtleBoat.BGTurtleBoatItem obj12 = Read((global::BGTurtleBoat.BGTurtleBoatItem)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        obj11.Add(obj12);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    break;
                }
            case 9: {
                    if (obj == null) {
                        global::BGTurtleBoat.BGTurtleBoatResponse obj13 = new global::BGTurtleBoat.BGTurtleBoatResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj13, source);
                        obj = obj13;
                    }
                    int x17 = source.ReadInt32();
                    obj.ruby = x17;
                    break;
                }
            }
        }
        // An empty response message still yields a non-null object, with every field at the value
        // the constructor gave it.
        if (obj == null) {
            global::BGTurtleBoat.BGTurtleBoatResponse obj14 = new global::BGTurtleBoat.BGTurtleBoatResponse();
            ProtoBuf.ProtoReader.NoteObject(obj14, source);
            obj = obj14;
        }
        return obj;
    }

    /// <summary>
    /// Writes BGVisitorRequest with userID as its only field, emitted whenever it is non-null,
    /// empty strings included, then any preserved unknown fields.
    /// </summary>
    private static void Write(BGVisitor.BGVisitorRequest obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(BGVisitor.BGVisitorRequest)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGVisitor.BGVisitorRequest), obj.GetType());
        }
        string userID = obj.userID;
        if (userID != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(userID, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads BGVisitorRequest field 1 into userID on obj or a new instance; every other field
    /// number is stored as extension data.
    /// </summary>
    private static BGVisitor.BGVisitorRequest Read(BGVisitor.BGVisitorRequest obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
            default:
                if (obj == null) {
                    global::BGVisitor.BGVisitorRequest obj2 = new global::BGVisitor.BGVisitorRequest();
                    ProtoBuf.ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.AppendExtensionData(obj);
                break;
            case 1: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorRequest obj3 = new global::BGVisitor.BGVisitorRequest();
                        ProtoBuf.ProtoReader.NoteObject(obj3, source);
                        obj = obj3;
                    }
                    string s = source.ReadString();
                    if (s != null) {
                        obj.userID = s;
                    }
                    break;
                }
            }
        }
        if (obj == null) {
            global::BGVisitor.BGVisitorRequest obj4 = new global::BGVisitor.BGVisitorRequest();
            ProtoBuf.ProtoReader.NoteObject(obj4, source);
            obj = obj4;
        }
        return obj;
    }

    /// <summary>
    /// Writes BGVisitorResponse fields 1 to 7 in order. Strings 1, 2 and 5 are written only when
    /// non-empty, Int32 fields 3, 4 and 6 only when non-zero, and arrived only when true.
    /// </summary>
    private static void Write(BGVisitor.BGVisitorResponse obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(BGVisitor.BGVisitorResponse)) {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGVisitor.BGVisitorResponse), obj.GetType());
        }
        string userID = obj.userID;
        if (userID != null && !(userID == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(userID, dest);
        }
        string id_obj = obj.id_obj;
        if (id_obj != null && !(id_obj == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(id_obj, dest);
        }
        int id_customer = obj.id_customer;
        if (id_customer != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(id_customer, dest);
        }
        int gold = obj.gold;
        if (gold != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(gold, dest);
        }
        string id_type = obj.id_type;
        if (id_type != null && !(id_type == "")) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(id_type, dest);
        }
        int count = obj.count;
        if (count != 0) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(count, dest);
        }
        bool arrived = obj.arrived;
        // A false arrived is omitted. When true, it is written as the tag 0x38, because (7 << 3) |
        // 0 = 56, followed by the byte 0x01.
        if (arrived) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(arrived, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }

    /// <summary>
    /// Reads BGVisitorResponse fields 1 to 7 into obj or a new instance. An omitted field keeps the
    /// object's initial value, for example arrived after a false was written.
    /// </summary>
    private static BGVisitor.BGVisitorResponse Read(BGVisitor.BGVisitorResponse obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            string s;
            switch (num) {
            default:
                if (obj == null) {
                    global::BGVisitor.BGVisitorResponse obj2 = new global::BGVisitor.BGVisitorResponse();
                    ProtoBuf.ProtoReader.NoteObject(obj2, source);
                    obj = obj2;
                }
                source.AppendExtensionData(obj);
                break;
            case 1: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj3 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj3, source);
                        obj = obj3;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.userID = s;
                    }
                    break;
                }
            case 2: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj4 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj4, source);
                        obj = obj4;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_obj = s;
                    }
                    break;
                }
            case 3: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj5 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj5, source);
                        obj = obj5;
                    }
                    int x = source.ReadInt32();
                    obj.id_customer = x;
                    break;
                }
            case 4: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj6 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj6, source);
                        obj = obj6;
                    }
                    int x7 = source.ReadInt32();
                    obj.gold = x7;
                    break;
                }
            case 5: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj7 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj7, source);
                        obj = obj7;
                    }
                    s = source.ReadString();
                    if (s != null) {
                        obj.id_type = s;
                    }
                    break;
                }
            case 6: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj8 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj8, source);
                        obj = obj8;
                    }
                    int x12 = source.ReadInt32();
                    obj.count = x12;
                    break;
                }
            case 7: {
                    if (obj == null) {
                        global::BGVisitor.BGVisitorResponse obj9 = new global::BGVisitor.BGVisitorResponse();
                        ProtoBuf.ProtoReader.NoteObject(obj9, source);
                        obj = obj9;
                    }
                    // arrived arrives as a varint; since the writer never emits false, receiving
                    // this field normally sets the flag to true.
                    bool x13 = source.ReadBoolean();
                    obj.arrived = x13;
                    break;
                }
            }
        }
        // With no fields present and no instance given, a default BGVisitorResponse is still
        // returned.
        if (obj == null) {
            global::BGVisitor.BGVisitorResponse obj10 = new global::BGVisitor.BGVisitorResponse();
            ProtoBuf.ProtoReader.NoteObject(obj10, source);
            obj = obj10;
        }
        return obj;
    }

    /// <summary>
    /// Maps a CLR type to the integer key used by Serialize and Deserialize. A type found in
    /// knownTypes returns its stored key; any other type gets -1, meaning this model has no entry
    /// for it.
    /// </summary>
    protected override int GetKeyImpl(System.Type type)
    {
        int value;
        if (knownTypes.TryGetValue(type, out value)) {
            return value;
        }
        return -1;
    }

    /// <summary>
    /// Dispatches a write by key. Each key from 0 to 38 casts value to one message type and calls
    /// the matching Write overload. A non-null value of another type makes the cast throw
    /// InvalidCastException, and a key outside 0 to 38 writes nothing and raises no error. For
    /// example, key 36 sends a BGTurtleBoatResponse to the Write that also emits its nested items.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
    {
        // These case numbers must stay in step with the values stored in knownTypes, because
        // GetKeyImpl supplies the key this switch receives; changing one without the other would
        // route objects to the wrong Write.
        switch (key) {
        case 0:
            Write((global::BGCommand.BGCommandRequest)value, dest);
            break;
        case 1:
            Write((global::BGCommand.BGCommandResponse)value, dest);
            break;
        case 2:
            Write((global::BGFriendData.BGFriendDataRequest)value, dest);
            break;
        case 3:
            Write((global::BGFriendData.BGFriendDataResponse)value, dest);
            break;
        case 4:
            Write((global::BGLoadingData.BGLoadingDataAchievements)value, dest);
            break;
        case 5:
            Write((global::BGLoadingData.BGLoadingDataAnimals)value, dest);
            break;
        case 6:
            Write((global::BGLoadingData.BGLoadingDataCrops)value, dest);
            break;
        case 7:
            Write((global::BGLoadingData.BGLoadingDataFollows)value, dest);
            break;
        case 8:
            Write((global::BGLoadingData.BGLoadingDataHelpers)value, dest);
            break;
        case 9:
            Write((global::BGLoadingData.BGLoadingDataMap)value, dest);
            break;
        case 10:
            Write((global::BGLoadingData.BGLoadingDataProducts)value, dest);
            break;
        case 11:
            Write((global::BGLoadingData.BGLoadingDataRequest)value, dest);
            break;
        case 12:
            Write((global::BGLoadingData.BGLoadingDataResponse)value, dest);
            break;
        case 13:
            Write((global::BGLoadingData.BGLoadingDataTutorial)value, dest);
            break;
        case 14:
            Write((global::BGLoadingData.BGLoadingDataUser)value, dest);
            break;
        case 15:
            Write((global::BGMagazine.BGMagazineRequest)value, dest);
            break;
        case 16:
            Write((global::BGMagazine.BGMagazineResponse)value, dest);
            break;
        case 17:
            Write((global::BGMarket.BGMarketRequest)value, dest);
            break;
        case 18:
            Write((global::BGMarket.BGMarketResponse)value, dest);
            break;
        case 19:
            Write((global::BGMine.BGMineRequest)value, dest);
            break;
        case 20:
            Write((global::BGMine.BGMineResponse)value, dest);
            break;
        case 21:
            Write((global::BGMysteryBox.BGMysteryBoxRequest)value, dest);
            break;
        case 22:
            Write((global::BGMysteryBox.BGMysteryResponse)value, dest);
            break;
        case 23:
            Write((global::BGNotification.BGNotificationRequest)value, dest);
            break;
        case 24:
            Write((global::BGNotification.BGNotificationResponse)value, dest);
            break;
        case 25:
            Write((global::BGOrderTable.BGOrderTableGold)value, dest);
            break;
        case 26:
            Write((global::BGOrderTable.BGOrderTableItem)value, dest);
            break;
        case 27:
            Write((global::BGOrderTable.BGOrderTableRequest)value, dest);
            break;
        case 28:
            Write((global::BGOrderTable.BGOrderTableResponse)value, dest);
            break;
        case 29:
            Write((global::BGProtocol.BGRequest)value, dest);
            break;
        case 30:
            Write((global::BGProtocol.BGResponse)value, dest);
            break;
        case 31:
            Write((global::BGRpc.BGRpcRequest)value, dest);
            break;
        case 32:
            Write((global::BGRpc.BGRpcResponse)value, dest);
            break;
        case 33:
            Write((global::BGRpc.BGWirePayload)value, dest);
            break;
        case 34:
            Write((global::BGTurtleBoat.BGTurtleBoatItem)value, dest);
            break;
        case 35:
            Write((global::BGTurtleBoat.BGTurtleBoatRequest)value, dest);
            break;
        case 36:
            Write((global::BGTurtleBoat.BGTurtleBoatResponse)value, dest);
            break;
        case 37:
            Write((global::BGVisitor.BGVisitorRequest)value, dest);
            break;
        case 38:
            Write((global::BGVisitor.BGVisitorResponse)value, dest);
            break;
        }
    }

    /// <summary>
    /// Dispatches a read by key to the matching Read overload and returns its result as object.
    /// value is the existing instance to merge into, or null to have the Read method build one;
    /// casting null to the target type succeeds, so a null value reaches Read unchanged.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source)
    {
        // Uses the same key-to-type table as Serialize, so a type written under one key is read
        // back with the Read overload for the same type.
        switch (key) {
        case 0:
            return Read((global::BGCommand.BGCommandRequest)value, source);
        case 1:
            return Read((global::BGCommand.BGCommandResponse)value, source);
        case 2:
            return Read((global::BGFriendData.BGFriendDataRequest)value, source);
        case 3:
            return Read((global::BGFriendData.BGFriendDataResponse)value, source);
        case 4:
            return Read((global::BGLoadingData.BGLoadingDataAchievements)value, source);
        case 5:
            return Read((global::BGLoadingData.BGLoadingDataAnimals)value, source);
        case 6:
            return Read((global::BGLoadingData.BGLoadingDataCrops)value, source);
        case 7:
            return Read((global::BGLoadingData.BGLoadingDataFollows)value, source);
        case 8:
            return Read((global::BGLoadingData.BGLoadingDataHelpers)value, source);
        case 9:
            return Read((global::BGLoadingData.BGLoadingDataMap)value, source);
        case 10:
            return Read((global::BGLoadingData.BGLoadingDataProducts)value, source);
        case 11:
            return Read((global::BGLoadingData.BGLoadingDataRequest)value, source);
        case 12:
            return Read((global::BGLoadingData.BGLoadingDataResponse)value, source);
        case 13:
            return Read((global::BGLoadingData.BGLoadingDataTutorial)value, source);
        case 14:
            return Read((global::BGLoadingData.BGLoadingDataUser)value, source);
        case 15:
            return Read((global::BGMagazine.BGMagazineRequest)value, source);
        case 16:
            return Read((global::BGMagazine.BGMagazineResponse)value, source);
        case 17:
            return Read((global::BGMarket.BGMarketRequest)value, source);
        case 18:
            return Read((global::BGMarket.BGMarketResponse)value, source);
        case 19:
            return Read((global::BGMine.BGMineRequest)value, source);
        case 20:
            return Read((global::BGMine.BGMineResponse)value, source);
        case 21:
            return Read((global::BGMysteryBox.BGMysteryBoxRequest)value, source);
        case 22:
            return Read((global::BGMysteryBox.BGMysteryResponse)value, source);
        case 23:
            return Read((global::BGNotification.BGNotificationRequest)value, source);
        case 24:
            return Read((global::BGNotification.BGNotificationResponse)value, source);
        case 25:
            return Read((global::BGOrderTable.BGOrderTableGold)value, source);
        case 26:
            return Read((global::BGOrderTable.BGOrderTableItem)value, source);
        case 27:
            return Read((global::BGOrderTable.BGOrderTableRequest)value, source);
        case 28:
            return Read((global::BGOrderTable.BGOrderTableResponse)value, source);
        case 29:
            return Read((global::BGProtocol.BGRequest)value, source);
        case 30:
            return Read((global::BGProtocol.BGResponse)value, source);
        case 31:
            return Read((global::BGRpc.BGRpcRequest)value, source);
        case 32:
            return Read((global::BGRpc.BGRpcResponse)value, source);
        case 33:
            return Read((global::BGRpc.BGWirePayload)value, source);
        case 34:
            return Read((global::BGTurtleBoat.BGTurtleBoatItem)value, source);
        case 35:
            return Read((global::BGTurtleBoat.BGTurtleBoatRequest)value, source);
        case 36:
            return Read((global::BGTurtleBoat.BGTurtleBoatResponse)value, source);
        case 37:
            return Read((global::BGVisitor.BGVisitorRequest)value, source);
        case 38:
            return Read((global::BGVisitor.BGVisitorResponse)value, source);
        // An unknown key returns null rather than throwing, so the caller receives no object for a
        // type this switch does not list.
        default:
            return null;
        }
    }
}
