/*
 * Serializable record for one sale entry: identifiers, type, count, price, state, owner and
 * end-time values as auto-properties, plus plain fields for buyer details and a parent object.
 */
using System;
using UnityEngine;

[Serializable]
public class RoadSideTypeData
{
	public string ID { get; set; }
	public string UID { get; set; }
	public string Type { get; set; }
	public int Count { get; set; }
	public int Price { get; set; }
	public string State { get; set; }
	public string UserID { get; set; }
	public string UserName { get; set; }
	public string FriendID { get; set; }
	public int Expirience { get; set; }
	public bool NeedHelp { get; set; }
	public bool Advertise { get; set; }
	public long TimeEnd { get; set; }

	public string IDBuyer;

	public string buyerFarmName;
    public string facebookIDBuyer;
    public string facebookName;

	public GameObject soldUserParent;

    public override string ToString()
    {
        // The multi-line dump leaves out UID, FriendID, NeedHelp, Advertise, TimeEnd and the buyer
        // fields.
        return "ID -> [ " + ID +
            " ]\nType -> [ " + Type +
            " ]\nCount -> [ " + Count +
            " ]\nPrice -> [ " + Price +
            " ]\n State -> [ " + State +
            " ]\nUserID -> [ " + UserID +
            " ]\nUserName -> [ " + UserName +
            " ]\nExpirience -> [ " + Expirience + " ]";

    }
}
