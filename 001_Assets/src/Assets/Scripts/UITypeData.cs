/*
 * Serializable settings for one UI element, read from XML attributes: UI type, state, atlas and
 * sprite names, x and y values, and depth.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// UI type data.
/// </summary>
[System.Serializable]
public class UITypeData {
	[XmlAttribute]
	public string ui_type;
	[XmlAttribute]
	public string state;
	[XmlAttribute]
	public string atlas_name;
	[XmlAttribute]
	public string sprite_name;
	[XmlAttribute]
	public float x;
	[XmlAttribute]
	public float y;
	[XmlAttribute]
	public int depth;

	public UITypeData() {

	}
}
