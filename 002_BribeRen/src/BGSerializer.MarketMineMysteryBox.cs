/*
 * Converts a market response, a mine request and response, and a mystery box request and response
 * to and from the protocol buffer wire format, using a pair of static Write and Read methods per
 * type. Each Write rejects subclasses, emits set scalar fields and every list element under a
 * fixed field number, then appends any unknown fields that were kept. Each Read loops over field
 * headers until the message ends and creates the target object when it first needs one. It accepts
 * repeated numeric and boolean fields in both packed and one-header-per-value form, and stores
 * unrecognised fields as extension data so a later Write can emit them again.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class BGSerializer : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Emits the market response in ascending field order, 1 to 14. Scalars holding their
        /// defaults produce no bytes at all; for example marketSize 0 and marketTime 0 are simply
        /// absent, and a reader sees them as unset.
        /// </summary>
        private static void Write(global::BGMarket.BGMarketResponse a, ProtoBuf.ProtoWriter b)
        {
            // Requires an exact type match. A derived instance could carry members this method
            // does not know, so it throws rather than writing only the base fields.
            if ((object)a.GetType() != (object)typeof(global::BGMarket.BGMarketResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMarket.BGMarketResponse), a.GetType());
            // Skips both null and empty identifiers, so either value reads back as unset. The
            // header for field 1 with the String wire type is the single byte (1 << 3) | 2 = 10,
            // followed by a length prefix and the UTF-8 bytes.
            if(a.userID!=null && a.userID!="") { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.userID, b); }
            if (a.frienID!=null && a.frienID!="") { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.frienID, b); }
            // A value of 3 is written as the header byte (3 << 3) | 0 = 24 followed by the varint
            // 3. WriteInt32 does not zigzag-encode, so a negative value takes a ten-byte varint.
            if (a.marketSize!=default(int)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt32(a.marketSize, b); }
            if (a.marketTime!=default(long)) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt64(a.marketTime, b); }
            // Repeated strings are written unpacked, with a separate header for each element; a
            // list of three IDs produces three field-5 entries. An empty list writes nothing and
            // looks the same as null on the wire.
            if (a.facebookID!=null) { global::System.Collections.Generic.List<string> seq = a.facebookID; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            if (a.farmName!=null) { global::System.Collections.Generic.List<string> seq = a.farmName; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            if (a.id_buyer!=null) { global::System.Collections.Generic.List<string> seq = a.id_buyer; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            if (a.id_obj!=null) { global::System.Collections.Generic.List<string> seq = a.id_obj; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            if (a.id_type!=null) { global::System.Collections.Generic.List<string> seq = a.id_type; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            // Boolean lists are also written unpacked, each value as one Variant byte, 0 or 1. The
            // matching Read also accepts the packed form for this field.
            if (a.sold!=null) { global::System.Collections.Generic.List<bool> seq = a.sold; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteBoolean(item, b); } }
            if (a.isAd!=null) { global::System.Collections.Generic.List<bool> seq = a.isAd; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteBoolean(item, b); } }
            // Each timestamp becomes its own field-12 entry with the header byte (12 << 3) | 0 =
            // 96, followed by the value as a 64-bit varint.
            if (a.timeEnd!=null) { global::System.Collections.Generic.List<long> seq = a.timeEnd; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt64(item, b); } }
            // Prices and counts use the same unpacked layout. Each list is written on its own,
            // whatever the lengths of the other lists.
            if (a.price!=null) { global::System.Collections.Generic.List<int> seq = a.price; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt32(item, b); } }
            if (a.count!=null) { global::System.Collections.Generic.List<int> seq = a.count; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt32(item, b); } }
            // Appends the unknown fields captured by an earlier Read after the known ones, so
            // fields this code does not model survive a read-then-write round trip.
            ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)a, b);
        }
        /// <summary>
        /// Fills the object passed in, or a new one when it is null, and returns it. Fields already
        /// set on a passed-in object stay as they are unless the stream carries them.
        /// </summary>
        private static global::BGMarket.BGMarketResponse Read(global::BGMarket.BGMarketResponse a, ProtoBuf.ProtoReader b)
        {
            // ReadFieldHeader returns 0 at the end of the message or enclosing block, which ends
            // the loop. Each case consumes the payload of the header just read, and the list cases
            // also consume any directly following headers with the same number.
            while(b.ReadFieldHeader()>0) switch(b.FieldNumber) {
                case 1:
                    // Creates the object on the first field and registers it with NoteObject, so
                    // the reader's reference tracking sees the same instance that is finally
                    // returned.
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        // If the read value is null, the existing identifier is left unchanged.
                        if(tmp!=null) a.userID = tmp;
                    }
                    continue;
                case 2:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        if(tmp!=null) a.frienID = tmp;
                    }
                    continue;
                case 3:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
// Each occurrence overwrites the previous value, so if field 3 appears twice the last one wins.
a.marketSize = b.ReadInt32();
                    continue;
                case 4:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
a.marketTime = b.ReadInt64();
                    continue;
                case 5:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        // When the object already holds a list, new values are added to that list
                        // rather than replacing its contents.
                        var list = a.facebookID;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        // Saves the field number so the loop below can tell which following header
                        // counts as a continuation of this run.
                        int field = b.FieldNumber;
                        // Reads one value, then TryReadFieldHeader consumes the next header only
                        // if it has the same field number. For example, headers 5, 5, 5 and then 6
                        // yield three strings, and the field-6 header is left for the outer loop.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 6:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.farmName;
                        // Same run-grouping read as field 5. Strings cannot be packed, so there is
                        // no length-delimited block branch here.
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 7:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_buyer;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        // Reads consecutive field-7 entries as one run of strings, in the same way
                        // as the other string lists.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 8:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_obj;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        // Consecutive field-8 strings are gathered in one pass.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 9:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_type;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        // Consecutive field-9 strings are gathered in one pass.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 10:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.sold;
                        if(list==null) list = new global::System.Collections.Generic.List<bool>();
                        // Wire type String on a boolean or numeric field means the packed form:
                        // one length-prefixed block that holds all the values back to back without
                        // headers.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            // StartSubItem reads the length prefix and limits reading to that
                            // block. The returned token must be passed to EndSubItem to restore
                            // the outer limit.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadBoolean());
                            // Closes the block and returns reading to the enclosing message at the
                            // byte after it.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            // Otherwise each boolean arrived under its own Variant header and is
                            // gathered by the same run loop as the string lists.
                            int field = b.FieldNumber;
                            do { list.Add(b.ReadBoolean()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                case 11:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.isAd;
                        if(list==null) list = new global::System.Collections.Generic.List<bool>();
                        // Reads isAd in either packed or unpacked form, in the same way as sold.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadBoolean());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            do { list.Add(b.ReadBoolean()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                case 12:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.timeEnd;
                        if(list==null) list = new global::System.Collections.Generic.List<long>();
                        // Packed example: header byte (12 << 3) | 2 = 98, length 2, then varints 1
                        // and 2 gives two entries, 1 and 2.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            // Unpacked timestamps: each value has its own field-12 header, and the
                            // run ends at the first header with a different number.
                            do { list.Add(b.ReadInt64()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                case 13:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.price;
                        if(list==null) list = new global::System.Collections.Generic.List<int>();
                        // In a packed block, the bytes 0x05 0xAC 0x02 decode to 5 and 300, because
                        // 0xAC contributes 44 and the next byte adds 2 * 128. That gives two price
                        // entries.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            // Unpacked prices, one field-13 header per value, as written by the
                            // matching Write.
                            do { list.Add(b.ReadInt32()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                case 14:
                    if(a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.count;
                        if(list==null) list = new global::System.Collections.Generic.List<int>();
                        // Counts accept both layouts in the same way as prices, reading 32-bit
                        // varints.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            do { list.Add(b.ReadInt32()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                default:
                    if (a==null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
// Any field number not handled above is not dropped. It is kept as raw extension data on the
// object, and the object is created first if needed, so Write can emit it again.
b.AppendExtensionData((global::ProtoBuf.IExtensible)a);
                    continue;
            }
            // A message with no fields at all still yields a new object rather than null.
            if (a == null) { global::BGMarket.BGMarketResponse __found = new global::BGMarket.BGMarketResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found;  }
            return a;
        }
        /// <summary>
        /// Writes the two request strings. Unlike the response writers, this one still emits an
        /// empty string and skips only null.
        /// </summary>
        private static void Write(global::BGMine.BGMineRequest a, ProtoBuf.ProtoWriter b)
        {
            // Same exact-type check as the other writers, so a subclass instance throws here.
            if ((object)a.GetType() != (object)typeof(global::BGMine.BGMineRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMine.BGMineRequest), a.GetType());
            if(a.userID!=null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.userID, b); }
            // Here id_type is a single string written once under field 2; in the mine response it
            // is a list.
            if (a.id_type!=null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.id_type, b); }
            // Unknown fields kept from an earlier Read follow the two known fields.
            ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)a, b);
        }
        /// <summary>
        /// Reads the request's two string fields. If either field appears more than once, the last
        /// occurrence wins.
        /// </summary>
        private static global::BGMine.BGMineRequest Read(global::BGMine.BGMineRequest a, ProtoBuf.ProtoReader b)
        {
            while(b.ReadFieldHeader()>0) switch(b.FieldNumber) {
                case 1:
                    if(a==null) { global::BGMine.BGMineRequest __found = new global::BGMine.BGMineRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        // Assigns only a non-null result, so a passed-in object keeps its userID
                        // in that case.
                        if(tmp!=null) a.userID = tmp;
                    }
                    continue;
                case 2:
                    if(a==null) { global::BGMine.BGMineRequest __found = new global::BGMine.BGMineRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        if(tmp!=null) a.id_type = tmp;
                    }
                    continue;
                default:
                    if (a==null) { global::BGMine.BGMineRequest __found = new global::BGMine.BGMineRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
// Unrecognised fields are stored as extension data for a later Write.
b.AppendExtensionData((global::ProtoBuf.IExtensible)a);
                    continue;
            }
            // An empty request message still produces an object.
            if (a == null) { global::BGMine.BGMineRequest __found = new global::BGMine.BGMineRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found;  }
            return a;
        }
        /// <summary>
        /// Writes userID only when it is non-empty, then the two string lists as repeated unpacked
        /// fields 2 and 3.
        /// </summary>
        private static void Write(global::BGMine.BGMineResponse a, ProtoBuf.ProtoWriter b)
        {
            if ((object)a.GetType() != (object)typeof(global::BGMine.BGMineResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMine.BGMineResponse), a.GetType());
            if(a.userID!=null && a.userID!="") { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.userID, b); }
            if (a.id_obj!=null) { global::System.Collections.Generic.List<string> seq = a.id_obj; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            if (a.id_type!=null) { global::System.Collections.Generic.List<string> seq = a.id_type; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)a, b);
        }
        /// <summary>
        /// Mirrors the Write above. Fields 2 and 3 hold only strings, which cannot be packed, so
        /// neither case has a packed branch.
        /// </summary>
        private static global::BGMine.BGMineResponse Read(global::BGMine.BGMineResponse a, ProtoBuf.ProtoReader b)
        {
            while(b.ReadFieldHeader()>0) switch(b.FieldNumber) {
                case 1:
                    if(a==null) { global::BGMine.BGMineResponse __found = new global::BGMine.BGMineResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        if(tmp!=null) a.userID = tmp;
                    }
                    continue;
                case 2:
                    if(a==null) { global::BGMine.BGMineResponse __found = new global::BGMine.BGMineResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_obj;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        // Gathers a run of consecutive field-2 headers into id_obj values.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 3:
                    if(a==null) { global::BGMine.BGMineResponse __found = new global::BGMine.BGMineResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_type;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        // Gathers a run of consecutive field-3 headers into id_type values.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                default:
                    if (a==null) { global::BGMine.BGMineResponse __found = new global::BGMine.BGMineResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
// Unknown fields go into extension data rather than being skipped.
b.AppendExtensionData((global::ProtoBuf.IExtensible)a);
                    continue;
            }
            // Returns a fresh object when the stream held no fields.
            if (a == null) { global::BGMine.BGMineResponse __found = new global::BGMine.BGMineResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found;  }
            return a;
        }
        /// <summary>
        /// Writes only userID under field 1. A null userID gives a message that holds nothing but
        /// any kept unknown fields.
        /// </summary>
        private static void Write(global::BGMysteryBox.BGMysteryBoxRequest a, ProtoBuf.ProtoWriter b)
        {
            if ((object)a.GetType() != (object)typeof(global::BGMysteryBox.BGMysteryBoxRequest)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMysteryBox.BGMysteryBoxRequest), a.GetType());
            if(a.userID!=null) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.userID, b); }
            ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)a, b);
        }
        /// <summary>
        /// Reads the single userID field; every other field number goes to extension data.
        /// </summary>
        private static global::BGMysteryBox.BGMysteryBoxRequest Read(global::BGMysteryBox.BGMysteryBoxRequest a, ProtoBuf.ProtoReader b)
        {
            while(b.ReadFieldHeader()>0) switch(b.FieldNumber) {
                case 1:
                    if(a==null) { global::BGMysteryBox.BGMysteryBoxRequest __found = new global::BGMysteryBox.BGMysteryBoxRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        // Only a non-null string replaces userID.
                        if(tmp!=null) a.userID = tmp;
                    }
                    continue;
                default:
                    if (a==null) { global::BGMysteryBox.BGMysteryBoxRequest __found = new global::BGMysteryBox.BGMysteryBoxRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
b.AppendExtensionData((global::ProtoBuf.IExtensible)a);
                    continue;
            }
            // An empty input still yields a new request object.
            if (a == null) { global::BGMysteryBox.BGMysteryBoxRequest __found = new global::BGMysteryBox.BGMysteryBoxRequest(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found;  }
            return a;
        }
        /// <summary>
        /// Writes userID when non-empty, then six lists in field order 2 to 7. The string lists use
        /// String headers, and count, inFriend and timeEnd use Variant headers with one header per
        /// element.
        /// </summary>
        private static void Write(global::BGMysteryBox.BGMysteryResponse a, ProtoBuf.ProtoWriter b)
        {
            if ((object)a.GetType() != (object)typeof(global::BGMysteryBox.BGMysteryResponse)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::BGMysteryBox.BGMysteryResponse), a.GetType());
            if(a.userID!=null && a.userID!="") { global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(a.userID, b); }
            if (a.id_obj!=null) { global::System.Collections.Generic.List<string> seq = a.id_obj; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            if (a.id_type!=null) { global::System.Collections.Generic.List<string> seq = a.id_type; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            // A count of 7 is written as the header byte (4 << 3) | 0 = 32 followed by the varint
            // 7.
            if (a.count!=null) { global::System.Collections.Generic.List<int> seq = a.count; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt32(item, b); } }
            if (a.state!=null) { global::System.Collections.Generic.List<string> seq = a.state; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, b); global::ProtoBuf.ProtoWriter.WriteString(item, b); } }
            // Each flag is one Variant byte, 0 or 1, under its own field-6 header.
            if (a.inFriend!=null) { global::System.Collections.Generic.List<bool> seq = a.inFriend; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteBoolean(item, b); } }
            // Timestamps are written as int64 varints, one field-7 header each.
            if (a.timeEnd!=null) { global::System.Collections.Generic.List<long> seq = a.timeEnd; foreach (var item in seq) { global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, b); global::ProtoBuf.ProtoWriter.WriteInt64(item, b); } }
            ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)a, b);
        }
        /// <summary>
        /// Mirrors the Write above. The numeric and boolean fields 4, 6 and 7 also accept the
        /// packed form, while the string fields 2, 3 and 5 are read only as runs of headers.
        /// </summary>
        private static global::BGMysteryBox.BGMysteryResponse Read(global::BGMysteryBox.BGMysteryResponse a, ProtoBuf.ProtoReader b)
        {
            while(b.ReadFieldHeader()>0) switch(b.FieldNumber) {
                case 1:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var tmp = b.ReadString();
                        if(tmp!=null) a.userID = tmp;
                    }
                    continue;
                case 2:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_obj;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 3:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.id_type;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 4:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.count;
                        if(list==null) list = new global::System.Collections.Generic.List<int>();
                        // Packed counts arrive under the header byte (4 << 3) | 2 = 34 with all
                        // varints in one block.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadInt32());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            // Unpacked counts: one field-4 header per value, and the run ends at
                            // the first different field number.
                            do { list.Add(b.ReadInt32()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                case 5:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.state;
                        if(list==null) list = new global::System.Collections.Generic.List<string>();
                        int field = b.FieldNumber;
                        // State strings are gathered from a run of consecutive field-5 headers.
                        do { list.Add(b.ReadString()); } while(b.TryReadFieldHeader(field));
                    }
                    continue;
                case 6:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.inFriend;
                        if(list==null) list = new global::System.Collections.Generic.List<bool>();
                        // Packed flags arrive as one block of 0/1 bytes, read until the block's
                        // length is used up.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadBoolean());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            do { list.Add(b.ReadBoolean()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                case 7:
                    if(a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
                    {
                        var list = a.timeEnd;
                        if(list==null) list = new global::System.Collections.Generic.List<long>();
                        // Timestamps accept both the packed block and one header per value.
                        if(b.WireType==global::ProtoBuf.WireType.String) {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(b);
                            while(global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, b)) list.Add(b.ReadInt64());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, b);
                        } else {
                            int field = b.FieldNumber;
                            do { list.Add(b.ReadInt64()); } while(b.TryReadFieldHeader(field));
                        }
                    }
                    continue;
                default:
                    if (a==null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found; }
// Field numbers not handled above are kept as extension data so Write can append them again.
b.AppendExtensionData((global::ProtoBuf.IExtensible)a);
                    continue;
            }
            // With no fields in the stream, a new object is returned rather than null.
            if (a == null) { global::BGMysteryBox.BGMysteryResponse __found = new global::BGMysteryBox.BGMysteryResponse(); global::ProtoBuf.ProtoReader.NoteObject(__found, b); a = __found;  }
            return a;
        }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
