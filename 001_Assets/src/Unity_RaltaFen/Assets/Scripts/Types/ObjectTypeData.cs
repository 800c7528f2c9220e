/*
 * Defines a building or item in a form XmlSerializer can read. The members are identity and text,
 * store pricing in gold or ruby, required level, XP reward, build time, grid shapes, animation and
 * audio references, and voucher data. It has exactly the same properties as ObjectData.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// XmlSerializer needs public read-write members and a parameterless constructor, which the
/// auto-properties and the implicit constructor supply.
/// </summary>
[System.Serializable]
public class ObjectTypeData 
{
	public string id { get; set; }
	public string name { get; set; }
	public string description { get; set; }
	public SpriteType previewSprite { get; set; }
	public string type { get; set; }
	public string storeType { get; set; }
	public int requireLevel { get; set; }
	public int count { get; set; }
	public int countInStore { get; set; }
	public int countWasBought { get; set; }
	public int addXP { get; set; }
	public int costGold { get; set; }
	public int costRuby { get; set; }
	public bool buyForRuby { get; set; }
	public int buildTime { get; set; }
	public bool isNoDrag { get; set; }
	public bool isNoInvert { get; set; }
	public bool isNoSelected {get; set; }
	public List<GridPosition> shape { get; set; }
	public List<GridPosition> blockShape { get; set; }
	public List<SpritePosition> colVecs { get; set; }
	public GridPosition position { get; set; }
	public GameObjectType objectAnimation { get; set; }
	public GameObjectType constructionAnimationIncomplete { get; set; }
	public GameObjectType constructionAnimationComplete { get; set; }
	public List<string> requireId { get; set; }
	public string gatherId { get; set; }
	public string createId { get; set; }
	public string dragInfoType { get; set; }
	public string additionalRequireId { get; set; }
	
	/// <summary>
	/// VectorXML is a struct, so an element missing from the XML leaves this at (0,0,0) rather than
	/// null.
	/// </summary>
	public VectorXML uiOffset { get; set; }
	
	public AudioType audioType { get; set; }
	
	public bool invert { get; set; }
	
	public int stateNumber { get; set; }
	
	public string voucherName { get; set; }
	public int voucherCount { get; set; }
	
	public VectorXML productStartLocalPosition { get; set; }
}
