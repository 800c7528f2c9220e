/*
 * Names a sprite by atlas and sprite name, with x, y and depth, all read as XML attributes.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class SpriteType
{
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
}
