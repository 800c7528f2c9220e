/*
 * Converts notification and order-table message objects to and from the protobuf wire format
 * through protobuf-net's ProtoWriter and ProtoReader, as part of a TypeModel subclass. Each Write
 * overload first rejects subclasses and then emits the fields in ascending field-number order.
 * Singular fields are guarded by null or default checks, and list fields are written one header
 * per element. Each Read overload loops over field headers until the reader reports the end of the
 * message or sub-item. It creates the target object lazily on the first field or at the end, and
 * merges into a caller-supplied instance. The order-table response writer nests BGOrderTableItem
 * and BGOrderTableGold values as length-delimited sub-messages by calling their own Write
 * overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BGNotification;
using BGOrderTable;

#pragma warning disable CS1591
#pragma warning disable CS0612
#pragma warning disable CS3021
#pragma warning disable IDE1006
public sealed partial class BGSerializer: ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Serializes a notification request into b. The instance must be non-null, since the first
    /// statement calls a.GetType() and a null reference throws NullReferenceException before
    /// anything is written.
    /// </summary>
    private static void Write(BGNotification.BGNotificationRequest a, ProtoBuf.ProtoWriter b) 
    {
      // Only the exact type is accepted, because this writer knows only this type's fields; a
      // derived instance would lose its extra data, so ThrowUnexpectedSubtype aborts instead.
      if (a.GetType() != typeof(BGNotification.BGNotificationRequest))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGNotification.BGNotificationRequest), a.GetType());
      // Only null is skipped here, so an empty userID is still written as field 1 with length
      // zero, unlike the response writers, which also skip "".
      if (a.userID != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
        ProtoBuf.ProtoWriter.WriteString(a.userID, b);
      }
      // The three booleans have no default check and are emitted even when false; a false value
      // costs two bytes, the header byte (2<<3)|0 = 16 followed by varint 0.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
      ProtoBuf.ProtoWriter.WriteBoolean(a.roadSideShop, b);
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
      ProtoBuf.ProtoWriter.WriteBoolean(a.productionTree, b);
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
      ProtoBuf.ProtoWriter.WriteBoolean(a.turtleBoat, b);
      // Each list element becomes its own field-5 entry (unpacked). An empty list and a null list
      // both produce no bytes, so a reader cannot tell the two apart.
      if (a.id_friend != null)
      {
        List<string> val = a.id_friend;
        using (List<string>.Enumerator e = val.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      // Re-emits any unknown fields that a previous Read stored on this object, so data from field
      // numbers this code does not know survives a read-then-write round trip.
      ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Deserializes a notification request. A null a yields a new instance; a non-null a is filled
    /// in place, so fields absent from the input keep their current values rather than resetting.
    /// </summary>
    private static BGNotification.BGNotificationRequest Read(BGNotification.BGNotificationRequest a, ProtoBuf.ProtoReader b)
    {
      int num;
      // ReadFieldHeader returns 0 at the end of the message or of the current sub-item, which ends
      // the loop. Fields may arrive in any order, and a repeated singular field simply overwrites,
      // so the last one wins.
      while ((num = b.ReadFieldHeader()) > 0)
        if (num == 1)
        {
          // The same lazy-creation block guards every branch, so an instance is created once, on
          // the first field actually seen, and the branches after it reuse it.
          if (a == null)
          {
            BGNotification.BGNotificationRequest bgrequest = new BGNotification.BGNotificationRequest();
            // The new instance is registered with the reader before any of its fields are filled,
            // following protobuf-net's object-tracking protocol.
            ProtoBuf.ProtoReader.NoteObject(bgrequest, b);
            a = bgrequest;
          }
          string text = b.ReadString();
          // The null guard leaves any existing userID in place instead of replacing it with null.
          if (text != null)
            a.userID = text;
        }
        else if (num == 2)
        {
          if (a == null)
          {
            BGNotification.BGNotificationRequest bgrequest2 = new BGNotification.BGNotificationRequest();
            ProtoBuf.ProtoReader.NoteObject(bgrequest2, b);
            a = bgrequest2;
          }
          a.roadSideShop = b.ReadBoolean();
        }
        else if (num == 3)
        {
          if (a == null)
          {
            BGNotification.BGNotificationRequest bgrequest3 = new BGNotification.BGNotificationRequest();
            ProtoBuf.ProtoReader.NoteObject(bgrequest3, b);
            a = bgrequest3;
          }
          a.productionTree = b.ReadBoolean();
        }
        else if (num == 4)
        {
          if (a == null)
          {
            BGNotification.BGNotificationRequest bgrequest4 = new BGNotification.BGNotificationRequest();
            ProtoBuf.ProtoReader.NoteObject(bgrequest4, b);
            a = bgrequest4;
          }
          a.turtleBoat = b.ReadBoolean();
        }
        else if (num == 5)
        {
          if (a == null)
          {
            BGNotification.BGNotificationRequest bgrequest5 = new BGNotification.BGNotificationRequest();
            ProtoBuf.ProtoReader.NoteObject(bgrequest5, b);
            a = bgrequest5;
          }
          List<string> obj = a.id_friend;
          if (obj == null)
            obj = new List<string>();
          // Captures the current field number so TryReadFieldHeader consumes the next header only
          // when it is the same field. A run of consecutive entries is read in one pass; for
          // headers 5,5,2,5 this branch reads two strings, field 2 is handled, then this branch
          // runs again for the last one.
          int fieldNumber = b.FieldNumber;
          do
          {
            obj.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber));
        }
        else
        {
          if (a == null)
          {
            BGNotification.BGNotificationRequest bgrequest6 = new BGNotification.BGNotificationRequest();
            ProtoBuf.ProtoReader.NoteObject(bgrequest6, b);
            a = bgrequest6;
          }
          // Any field number other than 1 to 5 is kept as extension data on the object rather than
          // dropped, so the matching Write can append it again.
          b.AppendExtensionData(a);
        }
      // Reached when the input had no fields at all and a was null; an empty message therefore
      // still returns a fresh default instance, never null.
      if (a == null)
      {
        BGNotification.BGNotificationRequest bgrequest7 = new BGNotification.BGNotificationRequest();
        ProtoBuf.ProtoReader.NoteObject(bgrequest7, b);
        a = bgrequest7;
      }
      return a;
    }
    /// <summary>
    /// Serializes a notification response. It has the same exact-type rule as the request writer,
    /// and a null instance throws at GetType().
    /// </summary>
    private static void Write(BGNotification.BGNotificationResponse a, ProtoBuf.ProtoWriter b) 
    {
      if (a.GetType() != typeof(BGNotification.BGNotificationResponse))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGNotification.BGNotificationResponse), a.GetType());
      // Unlike the request writer, an empty userID is treated as a default and omitted. On
      // reading, the field is then absent, and the target's userID keeps whatever value it already
      // held.
      if (a.userID != null && !(a.userID == ""))
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
        ProtoBuf.ProtoWriter.WriteString(a.userID, b);
      }
      // Fields 2 to 9 are independent lists written in field order. Nothing ties their lengths
      // together, so a reader receives each list exactly as long as it was here.
      if (a.id_type != null)
      {
        List<string> val = a.id_type;
        using (List<string>.Enumerator e = val.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      if (a.id_notification != null)
      {
        List<string> val2 = a.id_notification;
        using (List<string>.Enumerator e = val2.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      if (a.id_helper != null)
      {
        List<string> val3 = a.id_helper;
        using (List<string>.Enumerator e = val3.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      if (a.farmName != null)
      {
        List<string> val4 = a.farmName;
        using (List<string>.Enumerator e = val4.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      if (a.facebookID != null)
      {
        List<string> val5 = a.facebookID;
        using (List<string>.Enumerator e = val5.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      // Levels are written as unpacked varints, one header per value. Under standard protobuf
      // int32 encoding, a negative level takes ten bytes, while 0 to 127 takes one.
      if (a.level != null)
      {
        List<int> val6 = a.level;
        using (List<int>.Enumerator e = val6.GetEnumerator()) { while (e.MoveNext()) {
          int id_number = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(id_number, b);
        }}
      }
      // Booleans go out as varint 0 or 1, each preceded by its own field-8 header, so a list of
      // three flags costs six bytes.
      if (a.needHelp != null)
      {
        List<bool> val7 = a.needHelp;
        using (List<bool>.Enumerator e = val7.GetEnumerator()) { while (e.MoveNext()) {
          bool applyNeed = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteBoolean(applyNeed, b);
        }}
      }
      if (a.id_friend != null)
      {
        List<string> val8 = a.id_friend;
        using (List<string>.Enumerator e = val8.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      // Unknown fields captured on an earlier read are appended last, after all known fields.
      ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Deserializes a notification response, merging into a when it is supplied, in the same way as
    /// the request reader.
    /// </summary>
    private static BGNotification.BGNotificationResponse Read(BGNotification.BGNotificationResponse a, ProtoBuf.ProtoReader b)
    {
      int num;
      while ((num = b.ReadFieldHeader()) > 0)
        if (num == 1)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse, b);
            a = bgresponse;
          }
          // An incoming userID replaces the current one; a missing field 1 leaves it unchanged.
          string text = b.ReadString();
          if (text != null)
            a.userID = text;
        }
        else if (num == 2)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse2 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse2, b);
            a = bgresponse2;
          }
          List<string> obj = a.id_type;
          if (obj == null)
            obj = new List<string>();
          // Each string list uses the same do/while run-reading pattern, consuming consecutive
          // same-numbered headers before returning to the outer loop.
          int fieldNumber = b.FieldNumber;
          do
          {
            obj.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber));
        }
        else if (num == 3)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse3 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse3, b);
            a = bgresponse3;
          }
          List<string> obj2 = a.id_notification;
          if (obj2 == null)
            obj2 = new List<string>();
          int fieldNumber2 = b.FieldNumber;
          do
          {
            obj2.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber2));
        }
        else if (num == 4)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse4 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse4, b);
            a = bgresponse4;
          }
          List<string> obj3 = a.id_helper;
          if (obj3 == null)
            obj3 = new List<string>();
          int fieldNumber3 = b.FieldNumber;
          do
          {
            obj3.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber3));
        }
        else if (num == 5)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse5 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse5, b);
            a = bgresponse5;
          }
          List<string> obj4 = a.farmName;
          if (obj4 == null)
            obj4 = new List<string>();
          int fieldNumber4 = b.FieldNumber;
          do
          {
            obj4.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber4));
        }
        else if (num == 6)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse6 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse6, b);
            a = bgresponse6;
          }
          List<string> obj5 = a.facebookID;
          if (obj5 == null)
            obj5 = new List<string>();
          int fieldNumber5 = b.FieldNumber;
          do
          {
            obj5.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber5));
        }
        else if (num == 7)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse7 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse7, b);
            a = bgresponse7;
          }
          List<int> obj6 = a.level;
          if (obj6 == null)
            obj6 = new List<int>();
          // Repeated scalars may arrive unpacked, with a Variant header per value, or packed into
          // one length-delimited block, so both forms are accepted even though the writer above
          // only produces the unpacked form.
          if (b.WireType != ProtoBuf.WireType.String)
          {
            int fieldNumber6 = b.FieldNumber;
            do
            {
              obj6.Add(b.ReadInt32());
            } while (b.TryReadFieldHeader(fieldNumber6));
          }
          else
          {
            // Packed case: StartSubItem limits the reader to the block's length, and HasSubValue
            // stays true until those bytes are used up. For [3,5] the input is header 58
            // ((7<<3)|2), length 2, then bytes 3 and 5, giving two Int32 reads.
            ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              obj6.Add(b.ReadInt32());
            // EndSubItem must be paired with the token from StartSubItem; it checks the block was
            // fully consumed and restores the outer message's limit so the main loop resumes
            // correctly.
            ProtoBuf.ProtoReader.EndSubItem(subItemToken, b);
          }
        }
        else if (num == 8)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse8 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse8, b);
            a = bgresponse8;
          }
          List<bool> obj7 = a.needHelp;
          if (obj7 == null)
            obj7 = new List<bool>();
          // Boolean flags get the same packed-or-unpacked handling as the level values above.
          if (b.WireType != ProtoBuf.WireType.String)
          {
            int fieldNumber7 = b.FieldNumber;
            do
            {
              obj7.Add(b.ReadBoolean());
            } while (b.TryReadFieldHeader(fieldNumber7));
          }
          else
          {
            ProtoBuf.SubItemToken subItemToken2 = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              obj7.Add(b.ReadBoolean());
            ProtoBuf.ProtoReader.EndSubItem(subItemToken2, b);
          }
        }
        else if (num == 9)
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse9 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse9, b);
            a = bgresponse9;
          }
          List<string> obj8 = a.id_friend;
          if (obj8 == null)
            obj8 = new List<string>();
          int fieldNumber8 = b.FieldNumber;
          do
          {
            obj8.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber8));
        }
        else
        {
          if (a == null)
          {
            BGNotification.BGNotificationResponse bgresponse10 = new BGNotification.BGNotificationResponse();
            ProtoBuf.ProtoReader.NoteObject(bgresponse10, b);
            a = bgresponse10;
          }
          // Field numbers above 9 are stored as extension data instead of being skipped.
          b.AppendExtensionData(a);
        }
      // A response with no fields still yields a default instance.
      if (a == null)
      {
        BGNotification.BGNotificationResponse bgresponse11 = new BGNotification.BGNotificationResponse();
        ProtoBuf.ProtoReader.NoteObject(bgresponse11, b);
        a = bgresponse11;
      }
      return a;
    }
    /// <summary>
    /// Serializes a gold order entry, skipping every field that holds its default: null or empty
    /// strings, a count of 0 and a timeEnd of 0. An all-default object writes only its extension
    /// data.
    /// </summary>
    private static void Write(BGOrderTable.BGOrderTableGold a, ProtoBuf.ProtoWriter b) 
    {
      if (a.GetType() != typeof(BGOrderTable.BGOrderTableGold))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGOrderTable.BGOrderTableGold), a.GetType());
      // Empty and null id_obj are both omitted, so after a round trip the reader's target keeps
      // its own value for this field.
      if (a.id_obj != null && !(a.id_obj == ""))
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
        ProtoBuf.ProtoWriter.WriteString(a.id_obj, b);
      }
      if (a.id_type != null && !(a.id_type == ""))
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
        ProtoBuf.ProtoWriter.WriteString(a.id_type, b);
      }
      // A count of 0 is not written; negative counts are written and cost ten bytes as varints.
      if (a.count != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(a.count, b);
      }
      // timeEnd is a 64-bit value written as a plain varint. Zero is omitted, so a timeEnd of 0
      // and an absent one look identical on the wire.
      if (a.timeEnd != 0L)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(a.timeEnd, b);
      }
      ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Deserializes a gold order entry, merging into a when supplied. Because the writer omits
    /// defaults, a fresh instance keeps its constructor defaults for every field not present.
    /// </summary>
    private static BGOrderTable.BGOrderTableGold Read(BGOrderTable.BGOrderTableGold a, ProtoBuf.ProtoReader b)
    {
      int num;
      while ((num = b.ReadFieldHeader()) > 0)
        if (num == 1)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableGold bgordertableGold = new BGOrderTable.BGOrderTableGold();
            ProtoBuf.ProtoReader.NoteObject(bgordertableGold, b);
            a = bgordertableGold;
          }
          string text = b.ReadString();
          if (text != null)
            a.id_obj = text;
        }
        else if (num == 2)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableGold bgordertableGold2 = new BGOrderTable.BGOrderTableGold();
            ProtoBuf.ProtoReader.NoteObject(bgordertableGold2, b);
            a = bgordertableGold2;
          }
          string text2 = b.ReadString();
          if (text2 != null)
            a.id_type = text2;
        }
        else if (num == 3)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableGold bgordertableGold3 = new BGOrderTable.BGOrderTableGold();
            ProtoBuf.ProtoReader.NoteObject(bgordertableGold3, b);
            a = bgordertableGold3;
          }
          // The count field is read as a 32-bit varint, matching WriteInt32 in the writer.
          a.count = b.ReadInt32();
        }
        else if (num == 4)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableGold bgordertableGold4 = new BGOrderTable.BGOrderTableGold();
            ProtoBuf.ProtoReader.NoteObject(bgordertableGold4, b);
            a = bgordertableGold4;
          }
          // timeEnd is read as Int64, so values beyond the 32-bit range written by WriteInt64 come
          // back intact.
          a.timeEnd = b.ReadInt64();
        }
        else
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableGold bgordertableGold5 = new BGOrderTable.BGOrderTableGold();
            ProtoBuf.ProtoReader.NoteObject(bgordertableGold5, b);
            a = bgordertableGold5;
          }
          // Unknown field numbers are preserved as extension data.
          b.AppendExtensionData(a);
        }
      if (a == null)
      {
        BGOrderTable.BGOrderTableGold bgordertableGold6 = new BGOrderTable.BGOrderTableGold();
        ProtoBuf.ProtoReader.NoteObject(bgordertableGold6, b);
        a = bgordertableGold6;
      }
      return a;
    }
    /// <summary>
    /// Serializes an order item made of three repeated fields, each element unpacked with its own
    /// header. Nothing is written for a null or empty list.
    /// </summary>
    private static void Write(BGOrderTable.BGOrderTableItem a, ProtoBuf.ProtoWriter b) 
    {
      if (a.GetType() != typeof(BGOrderTable.BGOrderTableItem))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGOrderTable.BGOrderTableItem), a.GetType());
      if (a.id_obj != null)
      {
        List<string> val = a.id_obj;
        using (List<string>.Enumerator e = val.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      if (a.id_type != null)
      {
        List<string> val2 = a.id_type;
        using (List<string>.Enumerator e = val2.GetEnumerator()) { while (e.MoveNext()) {
          string id_type = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_type, b);
        }}
      }
      // Counts are written as plain varints, one field-3 header per value.
      if (a.count != null)
      {
        List<int> val3 = a.count;
        using (List<int>.Enumerator e = val3.GetEnumerator()) { while (e.MoveNext()) {
          int id_number = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(id_number, b);
        }}
      }
      // Stored unknown fields are re-emitted after the three lists.
      ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Deserializes an order item. When called inside a sub-message, ReadFieldHeader returns 0 at
    /// the sub-item's end, so only that item's bytes are consumed.
    /// </summary>
    private static BGOrderTable.BGOrderTableItem Read(BGOrderTable.BGOrderTableItem a, ProtoBuf.ProtoReader b)
    {
      int num;
      while ((num = b.ReadFieldHeader()) > 0)
        if (num == 1)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableItem bgordertableItem = new BGOrderTable.BGOrderTableItem();
            ProtoBuf.ProtoReader.NoteObject(bgordertableItem, b);
            a = bgordertableItem;
          }
          List<string> obj = a.id_obj;
          if (obj == null)
            obj = new List<string>();
          // String entries for fields 1 and 2 are read in runs of consecutive same-numbered
          // headers.
          int fieldNumber = b.FieldNumber;
          do
          {
            obj.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber));
        }
        else if (num == 2)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableItem bgordertableItem2 = new BGOrderTable.BGOrderTableItem();
            ProtoBuf.ProtoReader.NoteObject(bgordertableItem2, b);
            a = bgordertableItem2;
          }
          List<string> obj2 = a.id_type;
          if (obj2 == null)
            obj2 = new List<string>();
          int fieldNumber2 = b.FieldNumber;
          do
          {
            obj2.Add(b.ReadString());
          } while (b.TryReadFieldHeader(fieldNumber2));
        }
        else if (num == 3)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableItem bgordertableItem3 = new BGOrderTable.BGOrderTableItem();
            ProtoBuf.ProtoReader.NoteObject(bgordertableItem3, b);
            a = bgordertableItem3;
          }
          List<int> obj3 = a.count;
          if (obj3 == null)
            obj3 = new List<int>();
          // Counts accept both the unpacked and the packed encoding; the packed block is framed by
          // StartSubItem and EndSubItem, which must stay paired.
          if (b.WireType != ProtoBuf.WireType.String)
          {
            int fieldNumber3 = b.FieldNumber;
            do
            {
              obj3.Add(b.ReadInt32());
            } while (b.TryReadFieldHeader(fieldNumber3));
          }
          else
          {
            ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              obj3.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(subItemToken, b);
          }
        }
        else
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableItem bgordertableItem4 = new BGOrderTable.BGOrderTableItem();
            ProtoBuf.ProtoReader.NoteObject(bgordertableItem4, b);
            a = bgordertableItem4;
          }
          // Fields other than 1 to 3 are kept as extension data.
          b.AppendExtensionData(a);
        }
      // Empty input still produces a default item instance.
      if (a == null)
      {
        BGOrderTable.BGOrderTableItem bgordertableItem5 = new BGOrderTable.BGOrderTableItem();
        ProtoBuf.ProtoReader.NoteObject(bgordertableItem5, b);
        a = bgordertableItem5;
      }
      return a;
    }
    /// <summary>
    /// Serializes an order-table request. userID is omitted only when null (an empty string is
    /// written), and timeHH is omitted when 0.
    /// </summary>
    private static void Write(BGOrderTable.BGOrderTableRequest a, ProtoBuf.ProtoWriter b) 
    {
      if (a.GetType() != typeof(BGOrderTable.BGOrderTableRequest))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGOrderTable.BGOrderTableRequest), a.GetType());
      if (a.userID != null)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
        ProtoBuf.ProtoWriter.WriteString(a.userID, b);
      }
      // With timeHH equal to 0 nothing is written for field 2, and a reader into a fresh object
      // gets the type's default for it.
      if (a.timeHH != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(a.timeHH, b);
      }
      ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
    /// <summary>
    /// Deserializes an order-table request, merging into a when it is given and otherwise creating
    /// an instance lazily.
    /// </summary>
    private static BGOrderTable.BGOrderTableRequest Read(BGOrderTable.BGOrderTableRequest a, ProtoBuf.ProtoReader b)
    {
      int num;
      while ((num = b.ReadFieldHeader()) > 0)
        if (num == 1)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableRequest bgordertableRequest = new BGOrderTable.BGOrderTableRequest();
            ProtoBuf.ProtoReader.NoteObject(bgordertableRequest, b);
            a = bgordertableRequest;
          }
          string text = b.ReadString();
          if (text != null)
            a.userID = text;
        }
        else if (num == 2)
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableRequest bgordertableRequest2 = new BGOrderTable.BGOrderTableRequest();
            ProtoBuf.ProtoReader.NoteObject(bgordertableRequest2, b);
            a = bgordertableRequest2;
          }
          // timeHH is read as a 32-bit varint, matching the writer's WriteInt32.
          a.timeHH = b.ReadInt32();
        }
        else
        {
          if (a == null)
          {
            BGOrderTable.BGOrderTableRequest bgordertableRequest3 = new BGOrderTable.BGOrderTableRequest();
            ProtoBuf.ProtoReader.NoteObject(bgordertableRequest3, b);
            a = bgordertableRequest3;
          }
          // Unknown field numbers are stored as extension data.
          b.AppendExtensionData(a);
        }
      if (a == null)
      {
        BGOrderTable.BGOrderTableRequest bgordertableRequest4 = new BGOrderTable.BGOrderTableRequest();
        ProtoBuf.ProtoReader.NoteObject(bgordertableRequest4, b);
        a = bgordertableRequest4;
      }
      return a;
    }
    /// <summary>
    /// Serializes an order-table response. The scalar lists go out unpacked, and the nested item
    /// list and gold entry are written as length-delimited sub-messages through their own Write
    /// overloads.
    /// </summary>
    private static void Write(BGOrderTable.BGOrderTableResponse a, ProtoBuf.ProtoWriter b) 
    {
      if (a.GetType() != typeof(BGOrderTable.BGOrderTableResponse))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(BGOrderTable.BGOrderTableResponse), a.GetType());
      // An empty userID is treated as a default and omitted, as in the notification response.
      if (a.userID != null && !(a.userID == ""))
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
        ProtoBuf.ProtoWriter.WriteString(a.userID, b);
      }
      if (a.id_obj != null)
      {
        List<string> val = a.id_obj;
        using (List<string>.Enumerator e = val.GetEnumerator()) { while (e.MoveNext()) {
          string id_obj = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(id_obj, b);
        }}
      }
      // Each integer list is written element by element, with its own field number and a Variant
      // header per value.
      if (a.id_customer != null)
      {
        List<int> val2 = a.id_customer;
        using (List<int>.Enumerator e = val2.GetEnumerator()) { while (e.MoveNext()) {
          int id_number = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(id_number, b);
        }}
      }
      if (a.index != null)
      {
        List<int> val3 = a.index;
        using (List<int>.Enumerator e = val3.GetEnumerator()) { while (e.MoveNext()) {
          int id_number = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(id_number, b);
        }}
      }
      if (a.gold != null)
      {
        List<int> val4 = a.gold;
        using (List<int>.Enumerator e = val4.GetEnumerator()) { while (e.MoveNext()) {
          int id_number = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(id_number, b);
        }}
      }
      if (a.exp != null)
      {
        List<int> val5 = a.exp;
        using (List<int>.Enumerator e = val5.GetEnumerator()) { while (e.MoveNext()) {
          int id_number = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(id_number, b);
        }}
      }
      // Flags are written as varint 0 or 1 under field 7.
      if (a.isDone != null)
      {
        List<bool> val6 = a.isDone;
        using (List<bool>.Enumerator e = val6.GetEnumerator()) { while (e.MoveNext()) {
          bool id_bool = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteBoolean(id_bool, b);
        }}
      }
      // timeEnd values are 64-bit and written with WriteInt64, one field-8 header each.
      if (a.timeEnd != null)
      {
        List<long> val7 = a.timeEnd;
        using (List<long>.Enumerator e = val7.GetEnumerator()) { while (e.MoveNext()) {
          long id_numberL = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt64(id_numberL, b);
        }}
      }
      // Each item becomes a field-9 sub-message. StartSubItem opens the length-delimited frame,
      // Write(id_class, b) resolves to the BGOrderTableItem overload, and EndSubItem closes the
      // frame with its length.
      if (a.item != null)
      {
        List<BGOrderTable.BGOrderTableItem> val8 = a.item;
        using (List<BGOrderTable.BGOrderTableItem>.Enumerator e = val8.GetEnumerator()) { while (e.MoveNext()) {
          BGOrderTable.BGOrderTableItem id_class = e.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoWriter.StartSubItem(id_class, b);
          Write(id_class, b);
          ProtoBuf.ProtoWriter.EndSubItem(subItemToken, b);
        }}
      }
      // The single gold entry is written as field 10 only when present; a null itemGold writes
      // nothing.
      if (a.itemGold != null)
      {
        BGOrderTable.BGOrderTableGold id_goldL = a.itemGold;
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
        ProtoBuf.SubItemToken subItemToken2 = ProtoBuf.ProtoWriter.StartSubItem(id_goldL, b);
        Write(id_goldL, b);
        // EndSubItem must receive the token from the matching StartSubItem so the sub-message's
        // length is recorded for this entry.
        ProtoBuf.ProtoWriter.EndSubItem(subItemToken2, b);
      }
      // Extension data from an earlier read is appended after field 10.
      ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
    }
}
#pragma warning restore CS3021
#pragma warning restore IDE1006
