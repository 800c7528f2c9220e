/*
 * Reads and writes a set of request and response message types in the Protocol Buffers wire
 * format, as part of a protobuf-net TypeModel subclass. Each Write method checks the object's
 * exact runtime type, then emits each member that passes its presence test as a field header plus
 * value, and ends by appending any extension data captured earlier. Each Read method loops over
 * incoming field headers, creates the target object on the first field it sees, and stores field
 * numbers it does not know as extension data so a later Write can emit them again. Repeated
 * members are always written one header per element, while the readers also accept the packed,
 * length-delimited form for integer, long and boolean lists. The obsolete-member warnings CS0612
 * and CS0618 are switched off for the whole class and restored after it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
#pragma warning disable CS0612
#pragma warning disable 618
public sealed partial class BGSerializer : ProtoBuf.Meta.TypeModel
{

    /// <summary>
    /// Gives each of the 39 listed message types a distinct index from 0 to 38. The indices run
    /// without gaps in the order of the entries, and the entries follow the alphabetical order of
    /// the full type names. A type missing from this table has no index here.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>
    {
        { typeof(global::BGCommand.BGCommandRequest), 0 },
        { typeof(global::BGCommand.BGCommandResponse), 1 },
        { typeof(global::BGFriendData.BGFriendDataRequest), 2 },
        { typeof(global::BGFriendData.BGFriendDataResponse), 3 },
        { typeof(global::BGLoadingData.BGLoadingDataAchievements), 4 },
        { typeof(global::BGLoadingData.BGLoadingDataAnimals), 5 },
        { typeof(global::BGLoadingData.BGLoadingDataCrops), 6 },
        { typeof(global::BGLoadingData.BGLoadingDataFollows), 7 },
        { typeof(global::BGLoadingData.BGLoadingDataHelpers), 8 },
        { typeof(global::BGLoadingData.BGLoadingDataMap), 9 },
        { typeof(global::BGLoadingData.BGLoadingDataProducts), 10 },
        { typeof(global::BGLoadingData.BGLoadingDataRequest), 11 },
        { typeof(global::BGLoadingData.BGLoadingDataResponse), 12 },
        { typeof(global::BGLoadingData.BGLoadingDataTutorial), 13 },
        { typeof(global::BGLoadingData.BGLoadingDataUser), 14 },
        { typeof(global::BGMagazine.BGMagazineRequest), 15 },
        { typeof(global::BGMagazine.BGMagazineResponse), 16 },
        { typeof(global::BGMarket.BGMarketRequest), 17 },
        { typeof(global::BGMarket.BGMarketResponse), 18 },
        { typeof(global::BGMine.BGMineRequest), 19 },
        { typeof(global::BGMine.BGMineResponse), 20 },
        { typeof(global::BGMysteryBox.BGMysteryBoxRequest), 21 },
        { typeof(global::BGMysteryBox.BGMysteryResponse), 22 },
        { typeof(global::BGNotification.BGNotificationRequest), 23 },
        { typeof(global::BGNotification.BGNotificationResponse), 24 },
        { typeof(global::BGOrderTable.BGOrderTableGold), 25 },
        { typeof(global::BGOrderTable.BGOrderTableItem), 26 },
        { typeof(global::BGOrderTable.BGOrderTableRequest), 27 },
        { typeof(global::BGOrderTable.BGOrderTableResponse), 28 },
        { typeof(global::BGProtocol.BGRequest), 29 },
        { typeof(global::BGProtocol.BGResponse), 30 },
        { typeof(global::BGRpc.BGRpcRequest), 31 },
        { typeof(global::BGRpc.BGRpcResponse), 32 },
        { typeof(global::BGRpc.BGWirePayload), 33 },
        { typeof(global::BGTurtleBoat.BGTurtleBoatItem), 34 },
        { typeof(global::BGTurtleBoat.BGTurtleBoatRequest), 35 },
        { typeof(global::BGTurtleBoat.BGTurtleBoatResponse), 36 },
        { typeof(global::BGVisitor.BGVisitorRequest), 37 },
        { typeof(global::BGVisitor.BGVisitorResponse), 38 }    };

    #region Serializers

    /// <summary>
    /// Writes fields 1 to 7 in ascending order. Some fields are always written, some only when
    /// non-null, and some only when non-empty or non-zero, so the byte length depends on which
    /// members hold defaults.
    /// </summary>
    private static void Write(global::BGCommand.BGCommandRequest obj, ProtoBuf.ProtoWriter dest)
    {
        // Type objects are unique per type, so a reference comparison is an exact-type test. An
        // instance of a derived class makes ThrowUnexpectedSubtype throw instead of silently
        // dropping the derived members. A null obj fails earlier, with a NullReferenceException
        // from GetType, so callers must always pass an instance.
        if (!object.ReferenceEquals(typeof(global::BGCommand.BGCommandRequest), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGCommand.BGCommandRequest), ((object)obj).GetType());
        global::BGCommand.BGCommandRequest hazzer = obj;
        string userId = hazzer.userID;
        // userID is only null-checked, so an empty string is still written. It costs two bytes:
        // the header 0x0A, which is (1 << 3) | 2 for field 1 with the length-delimited wire type,
        // followed by a zero length byte 0x00.
        if(userId != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(userId, dest);
        }
        // commID is written with no default check. A value of 0 therefore still produces header
        // 0x10, which is (2 << 3) | 0, followed by 0x00, and the reader always sees field 2
        // present for requests written here.
        int commandId = hazzer.commID;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(commandId, dest);
        string itemId = hazzer.itemID;
        // Null and empty strings are both skipped for itemID, placeID and typeID. A reader
        // therefore cannot tell them apart and leaves whatever value the target instance already
        // holds.
        if(itemId != null && itemId != "")
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(itemId, dest);
        }
        string placeId = hazzer.placeID;
        if(placeId != null && placeId != "")
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(placeId, dest);
        }
        string typeId = hazzer.typeID;
        if(typeId != null && typeId != "")
        {
            ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
            ProtoWriter.WriteString(typeId, dest);
        }
        int x = hazzer.x;
        // Zero coordinates are omitted. A negative value uses the standard int32 varint encoding,
        // sign-extended to ten bytes: for example x = -1 becomes header 0x30, which is (6 << 3) |
        // 0, followed by nine 0xFF bytes and a final 0x01.
        if (x != default(int)) 
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(x, dest);
        }
        int y = hazzer.y;
        if (y != default(int)) 
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(y, dest);
        }
        // Emits the fields that an earlier Read kept as extension data, so unknown field numbers
        // survive a read-then-write cycle. This call comes after the known fields, so those extra
        // fields always follow them in the output.
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Merges the message into obj, or into a new instance when obj is null. It never returns null,
    /// because at the latest an instance is created after the loop.
    /// </summary>
    private static global::BGCommand.BGCommandRequest Read(global::BGCommand.BGCommandRequest obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns the next field number, or zero once the current message has no
        // more fields, which ends the loop. Fields may arrive in any order. A field that appears
        // twice is simply assigned twice, so the last occurrence wins.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        // The instance is created when the first field arrives, and it is
                        // registered with the reader through NoteObject before any member is set.
                        // Every case repeats this step because any field number may be the first
                        // one in the input.
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string userId = source.ReadString();
                        if(userId != null) obj.userID = userId;
                        break;
                    }
                // commID is assigned with no default check. A field-2 record carrying 0 therefore
                // overwrites a non-zero commID already held by a passed-in obj.
                case 2:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        int commandId = source.ReadInt32();
                        obj.commID = commandId;
                        break;
                    }
                case 3:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // A present but zero-length field 3 sets itemID to the empty string. This
                        // writer never produces that, but any other encoder of the same message
                        // may.
                        string itemId = source.ReadString();
                        if(itemId != null) obj.itemID = itemId;
                        break;
                    }
                case 4:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string placeId = source.ReadString();
                        if(placeId != null) obj.placeID = placeId;
                        break;
                    }
                case 5:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string typeId = source.ReadString();
                        if(typeId != null) obj.typeID = typeId;
                        break;
                    }
                case 6:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        int x = source.ReadInt32();
                        obj.x = x;
                        break;
                    }
                case 7:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        int y = source.ReadInt32();
                        obj.y = y;
                        break;
                    }
                
                // A field number not handled above is neither skipped nor lost.
                // AppendExtensionData consumes its value from the reader and stores it on the
                // object, where the matching Write call later emits it again.
                default:
                    if(obj == null)
                    {
                        obj = new global::BGCommand.BGCommandRequest();
                        ProtoReader.NoteObject(obj, source);
                    }
                    source.AppendExtensionData((IExtensible)obj);
                    break;
            }
        }
        // This is reached when the payload contained no fields at all and no obj was passed in.
        // The caller then gets a fresh default instance instead of null.
        if(obj == null)
        {
            obj = new global::BGCommand.BGCommandRequest();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Unlike the request writer, every member here is skipped at its default. A response with an
    /// empty userID, commID 0, isDone false and null data therefore writes nothing except any
    /// extension data.
    /// </summary>
    private static void Write(global::BGCommand.BGCommandResponse obj, ProtoBuf.ProtoWriter dest)
    {
        if (!object.ReferenceEquals(typeof(global::BGCommand.BGCommandResponse), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGCommand.BGCommandResponse), ((object)obj).GetType());
        global::BGCommand.BGCommandResponse hazzer = obj;
        string userId = hazzer.userID;
        if(userId != null && userId != "")
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(userId, dest);
        }
        // A zero commID is left out here, whereas the request writer always emits field 2. When a
        // response is read back without field 2, it keeps the commID its instance already holds.
        int commandId = hazzer.commID;
        if (commandId != default(int)) 
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(commandId, dest);
        }
        // A true isDone is written as header 0x18, which is (3 << 3) | 0, followed by the varint
        // 0x01. A false isDone writes nothing.
        bool isDone = hazzer.isDone;
        if (isDone != default(bool)) 
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isDone, dest);
        }
        string data = hazzer.data;
        if(data != null && data != "")
        {
            ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
            ProtoWriter.WriteString(data, dest);
        }
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Uses the same lazy-create and merge loop as the request reader. A missing field leaves its
    /// member untouched, so omitted defaults only round-trip when the target instance starts out
    /// holding those defaults.
    /// </summary>
    private static global::BGCommand.BGCommandResponse Read(global::BGCommand.BGCommandResponse obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string userId = source.ReadString();
                        if(userId != null) obj.userID = userId;
                        break;
                    }
                case 2:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        int commandId = source.ReadInt32();
                        obj.commID = commandId;
                        break;
                    }
                case 3:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        bool isDone = source.ReadBoolean();
                        obj.isDone = isDone;
                        break;
                    }
                case 4:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGCommand.BGCommandResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string data = source.ReadString();
                        if(data != null) obj.data = data;
                        break;
                    }
                
                default:
                    if(obj == null)
                    {
                        obj = new global::BGCommand.BGCommandResponse();
                        ProtoReader.NoteObject(obj, source);
                    }
                    source.AppendExtensionData((IExtensible)obj);
                    break;
            }
        }
        if(obj == null)
        {
            obj = new global::BGCommand.BGCommandResponse();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// userID is written whenever it is non-null, including when empty, and each facebookID entry
    /// becomes its own field-2 record. For example, the list ["a", "b"] becomes 0x12 0x01 'a' 0x12
    /// 0x01 'b', where 0x12 is (2 &lt;&lt; 3) | 2. A null list and an empty list both write
    /// nothing.
    /// </summary>
    private static void Write(global::BGFriendData.BGFriendDataRequest obj, ProtoBuf.ProtoWriter dest)
    {
        if (!object.ReferenceEquals(typeof(global::BGFriendData.BGFriendDataRequest), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGFriendData.BGFriendDataRequest), ((object)obj).GetType());
        global::BGFriendData.BGFriendDataRequest hazzer = obj;
        string userId = hazzer.userID;
        if(userId != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(userId, dest);
        }
        List<string> facebookIds = hazzer.facebookID;
        if(facebookIds != null)
        {
            List<string> facebookIdList = facebookIds;
            foreach(string facebookId in facebookIdList)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(facebookId, dest);
            }
        }
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads userID and the repeated facebookID entries. Any other field number is kept as
    /// extension data, and an instance is always returned, even for an empty payload.
    /// </summary>
    private static global::BGFriendData.BGFriendDataRequest Read(global::BGFriendData.BGFriendDataRequest obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string userId = source.ReadString();
                        if(userId != null) obj.userID = userId;
                        break;
                    }
                case 2:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataRequest();
                            ProtoReader.NoteObject(obj, source);
                        }
                        // The outer loop has already consumed the first header, so the do-while
                        // reads that value first. TryReadFieldHeader then takes the next header
                        // only if it carries the same field number, so back-to-back entries are
                        // consumed in one pass. If another field appears between entries, the
                        // outer loop enters this case again for the later ones.
                        List<string> facebookIds = obj.facebookID;
                        if(facebookIds == null) facebookIds = new List<string>();
                        // The field number is captured before reading, because every later header
                        // in the run must be compared against the field that started it.
                        int fieldNumber = source.FieldNumber;
                        do facebookIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                
                default:
                    if(obj == null)
                    {
                        obj = new global::BGFriendData.BGFriendDataRequest();
                        ProtoReader.NoteObject(obj, source);
                    }
                    source.AppendExtensionData((IExtensible)obj);
                    break;
            }
        }
        if(obj == null)
        {
            obj = new global::BGFriendData.BGFriendDataRequest();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes userID and then five repeated members, each element under its own header: string
    /// records for fields 2 to 4, and varints for level and needHelp. The lists are written
    /// independently of one another, and no packed form is produced even though the reader accepts
    /// one for fields 5 and 6.
    /// </summary>
    private static void Write(global::BGFriendData.BGFriendDataResponse obj, ProtoBuf.ProtoWriter dest)
    {
        if (!object.ReferenceEquals(typeof(global::BGFriendData.BGFriendDataResponse), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGFriendData.BGFriendDataResponse), ((object)obj).GetType());
        global::BGFriendData.BGFriendDataResponse hazzer = obj;
        string userId = hazzer.userID;
        if(userId != null && userId != "")
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(userId, dest);
        }
        List<string> facebookIds = hazzer.facebookID;
        if(facebookIds != null)
        {
            List<string> facebookIdList = facebookIds;
            foreach(string facebookId in facebookIdList)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(facebookId, dest);
            }
        }
        List<string> friendIds = hazzer.id_friend;
        if(friendIds != null)
        {
            List<string> friendIdList = friendIds;
            foreach(string friendId in friendIdList)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(friendId, dest);
            }
        }
        List<string> farmNames = hazzer.farmName;
        if(farmNames != null)
        {
            List<string> farmNameList = farmNames;
            foreach(string farmName in farmNameList)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(farmName, dest);
            }
        }
        // Each level gets its own header. For example, the list [3, 5] comes out as 0x28 0x03 0x28
        // 0x05, where 0x28 is (5 << 3) | 0.
        List<int> levels = hazzer.level;
        if(levels != null)
        {
            List<int> levelList = levels;
            foreach(int level in levelList)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(level, dest);
            }
        }
        // Every flag is written, false ones included, as header 0x30 followed by 0x01 or 0x00.
        // Each flag's position within the list is therefore kept on the wire.
        List<bool> needHelpFlags = hazzer.needHelp;
        if(needHelpFlags != null)
        {
            List<bool> needHelpList = needHelpFlags;
            foreach(bool needHelp in needHelpList)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(needHelp, dest);
            }
        }
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Merges the response into obj or into a new instance. When the instance already holds a list,
    /// the incoming entries are added after its existing ones rather than replacing them.
    /// </summary>
    private static global::BGFriendData.BGFriendDataResponse Read(global::BGFriendData.BGFriendDataResponse obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        string userId = source.ReadString();
                        if(userId != null) obj.userID = userId;
                        break;
                    }
                case 2:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> facebookIds = obj.facebookID;
                        if(facebookIds == null) facebookIds = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do facebookIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 3:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> friendIds = obj.id_friend;
                        if(friendIds == null) friendIds = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do friendIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 4:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> farmNames = obj.farmName;
                        if(farmNames == null) farmNames = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do farmNames.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 5:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<int> levels = obj.level;
                        levels = levels == null ? new List<int>() : levels;
                        // Wire type String means the levels arrived packed: one length-delimited
                        // block holds back-to-back varints, which are read until HasSubValue
                        // reports the block is used up. The list [3, 5] packed reads as 0x2A 0x02
                        // 0x03 0x05, where 0x2A is (5 << 3) | 2 and 0x02 is the block's byte
                        // length. Any other wire type is handled as one value per header.
                        if (source.WireType == WireType.String)
                        {
                            // StartSubItem and EndSubItem must be called as a pair. The token
                            // records where the block ends, and EndSubItem returns the reader to
                            // the outer message's bounds so the next field header is read from the
                            // right place.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            levels.Add(source.ReadInt32());
                            ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNumber = source.FieldNumber;
                            // This is the unpacked form that the writer above produces: one value
                            // per header, read in a run of equal field numbers just as for the
                            // string lists.
                            do levels.Add(source.ReadInt32());
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    }
                case 6:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGFriendData.BGFriendDataResponse();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<bool> needHelpFlags = obj.needHelp;
                        needHelpFlags = needHelpFlags == null ? new List<bool>() : needHelpFlags;
                        // needHelp accepts the same two encodings as level. A packed block holds
                        // one varint per flag, and the flags are read in order until the block
                        // ends.
                        if (source.WireType == WireType.String)
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            needHelpFlags.Add(source.ReadBoolean());
                            ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNumber = source.FieldNumber;
                            do needHelpFlags.Add(source.ReadBoolean());
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    }
                
                default:
                    if(obj == null)
                    {
                        obj = new global::BGFriendData.BGFriendDataResponse();
                        ProtoReader.NoteObject(obj, source);
                    }
                    source.AppendExtensionData((IExtensible)obj);
                    break;
            }
        }
        if(obj == null)
        {
            obj = new global::BGFriendData.BGFriendDataResponse();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes only repeated string field 1. A null list and an empty list both produce no bytes
    /// apart from extension data, so a reader cannot tell them apart.
    /// </summary>
    private static void Write(global::BGLoadingData.BGLoadingDataAchievements obj, ProtoBuf.ProtoWriter dest)
    {
        if (!object.ReferenceEquals(typeof(global::BGLoadingData.BGLoadingDataAchievements), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataAchievements), ((object)obj).GetType());
        global::BGLoadingData.BGLoadingDataAchievements hazzer = obj;
        List<string> achievementIds = hazzer.id_achievement;
        if(achievementIds != null)
        {
            List<string> achievementIdList = achievementIds;
            foreach(string achievementId in achievementIdList)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(achievementId, dest);
            }
        }
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads field 1 in runs of equal headers. Unknown fields are stored as extension data, and an
    /// empty payload still yields a new instance.
    /// </summary>
    private static global::BGLoadingData.BGLoadingDataAchievements Read(global::BGLoadingData.BGLoadingDataAchievements obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAchievements();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> achievementIds = obj.id_achievement;
                        if(achievementIds == null) achievementIds = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do achievementIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                
                default:
                    if(obj == null)
                    {
                        obj = new global::BGLoadingData.BGLoadingDataAchievements();
                        ProtoReader.NoteObject(obj, source);
                    }
                    source.AppendExtensionData((IExtensible)obj);
                    break;
            }
        }
        if(obj == null)
        {
            obj = new global::BGLoadingData.BGLoadingDataAchievements();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Writes four repeated string members as fields 1 to 4 and two repeated long members as fields
    /// 5 and 6. Each element is written in list order under its own header, and each list is
    /// written independently, with no check that the lists have equal lengths.
    /// </summary>
    private static void Write(global::BGLoadingData.BGLoadingDataAnimals obj, ProtoBuf.ProtoWriter dest)
    {
        if (!object.ReferenceEquals(typeof(global::BGLoadingData.BGLoadingDataAnimals), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataAnimals), ((object)obj).GetType());
        global::BGLoadingData.BGLoadingDataAnimals hazzer = obj;
        List<string> objectIds = hazzer.id_obj;
        if(objectIds != null)
        {
            List<string> objectIdList = objectIds;
            foreach(string objectId in objectIdList)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(objectId, dest);
            }
        }
        List<string> subIds = hazzer.id_sub;
        if(subIds != null)
        {
            List<string> subIdList = subIds;
            foreach(string subId in subIdList)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(subId, dest);
            }
        }
        List<string> typeIds = hazzer.id_type;
        if(typeIds != null)
        {
            List<string> typeIdList = typeIds;
            foreach(string typeId in typeIdList)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(typeId, dest);
            }
        }
        List<string> states = hazzer.state;
        if(states != null)
        {
            List<string> stateList = states;
            foreach(string state in stateList)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(state, dest);
            }
        }
        // Times are written with WriteInt64 as plain varints, not zigzag. A value such as
        // 1,000,000 therefore takes three bytes, but any negative value takes ten.
        List<long> startTimes = hazzer.timeStart;
        if(startTimes != null)
        {
            List<long> startTimeList = startTimes;
            foreach(long startTime in startTimeList)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt64(startTime, dest);
            }
        }
        List<long> endTimes = hazzer.timeEnd;
        if(endTimes != null)
        {
            List<long> endTimeList = endTimes;
            foreach(long endTime in endTimeList)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt64(endTime, dest);
            }
        }
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    /// <summary>
    /// Reads the six repeated fields, accepting the string fields only one per header and the long
    /// fields in either packed or unpacked form. Field numbers it does not recognise are stored as
    /// extension data.
    /// </summary>
    private static global::BGLoadingData.BGLoadingDataAnimals Read(global::BGLoadingData.BGLoadingDataAnimals obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAnimals();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> objectIds = obj.id_obj;
                        if(objectIds == null) objectIds = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do objectIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 2:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAnimals();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> subIds = obj.id_sub;
                        if(subIds == null) subIds = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do subIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 3:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAnimals();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> typeIds = obj.id_type;
                        if(typeIds == null) typeIds = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do typeIds.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 4:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAnimals();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<string> states = obj.state;
                        if(states == null) states = new List<string>();
                        int fieldNumber = source.FieldNumber;
                        do states.Add(source.ReadString());
                        while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    }
                case 5:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAnimals();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<long> startTimes = obj.timeStart;
                        startTimes = startTimes == null ? new List<long>() : startTimes;
                        // Field 5 may come as a packed block of int64 varints, read until the
                        // block's length is used up, or as separate headers. Both forms add to the
                        // same list in the order the values arrive.
                        if (source.WireType == WireType.String)
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            startTimes.Add(source.ReadInt64());
                            ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNumber = source.FieldNumber;
                            do startTimes.Add(source.ReadInt64());
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    }
                case 6:
                    {
                        if(obj == null)
                        {
                            obj = new global::BGLoadingData.BGLoadingDataAnimals();
                            ProtoReader.NoteObject(obj, source);
                        }
                        List<long> endTimes = obj.timeEnd;
                        endTimes = endTimes == null ? new List<long>() : endTimes;
                        if (source.WireType == WireType.String)
                        {
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            endTimes.Add(source.ReadInt64());
                            ProtoReader.EndSubItem(token, source);
                        }
                        else
                        {
                            int fieldNumber = source.FieldNumber;
                            do endTimes.Add(source.ReadInt64());
                            while (source.TryReadFieldHeader(fieldNumber));
                        }
                        break;
                    }
                
                default:
                    if(obj == null)
                    {
                        obj = new global::BGLoadingData.BGLoadingDataAnimals();
                        ProtoReader.NoteObject(obj, source);
                    }
                    source.AppendExtensionData((IExtensible)obj);
                    break;
            }
        }
        if(obj == null)
        {
            obj = new global::BGLoadingData.BGLoadingDataAnimals();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }
    /// <summary>
    /// Uses the same field numbers and wire types as the BGLoadingDataAnimals writer, member for
    /// member. The id and state lists go out as string fields 1 to 4, and timeStart and timeEnd as
    /// int64 varint fields 5 and 6.
    /// </summary>
    private static void Write(global::BGLoadingData.BGLoadingDataCrops obj, ProtoBuf.ProtoWriter dest)
    {
        if (!object.ReferenceEquals(typeof(global::BGLoadingData.BGLoadingDataCrops), ((object)obj).GetType()))
            TypeModel.ThrowUnexpectedSubtype(typeof(global::BGLoadingData.BGLoadingDataCrops), ((object)obj).GetType());
        global::BGLoadingData.BGLoadingDataCrops hazzer = obj;
        List<string> objectIds = hazzer.id_obj;
        if(objectIds != null)
        {
            List<string> objectIdList = objectIds;
            foreach(string objectId in objectIdList)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(objectId, dest);
            }
        }
        List<string> subIds = hazzer.id_sub;
        if(subIds != null)
        {
            List<string> subIdList = subIds;
            foreach(string subId in subIdList)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(subId, dest);
            }
        }
        List<string> typeIds = hazzer.id_type;
        if(typeIds != null)
        {
            List<string> typeIdList = typeIds;
            foreach(string typeId in typeIdList)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(typeId, dest);
            }
        }
        List<string> states = hazzer.state;
        if(states != null)
        {
            List<string> stateList = states;
            foreach(string state in stateList)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(state, dest);
            }
        }
        List<long> startTimes = hazzer.timeStart;
        if(startTimes != null)
        {
            List<long> startTimeList = startTimes;
            foreach(long startTime in startTimeList)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt64(startTime, dest);
            }
        }
        List<long> endTimes = hazzer.timeEnd;
        if(endTimes != null)
        {
            List<long> endTimeList = endTimes;
            foreach(long endTime in endTimeList)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
                ProtoWriter.WriteInt64(endTime, dest);
            }
        }
        // This comes last, after all six known fields, so any fields stored by an earlier read of
        // a crops message follow them on the wire.
        ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, dest);
    }
    #endregion
}
#pragma warning restore CS0612
#pragma warning restore 618
