/*
 * Reads x, y and z from XML attributes, and its Vector property turns them into a Unity Vector3.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public struct VectorXML{
	[XmlAttribute]
    public float x;
    [XmlAttribute]
    public float y;
    [XmlAttribute]
    public float z;
	
	public Vector3 Vector { get{return new Vector3(x,y,z);} }
}
