/*
 * AudioType holds the audio names for an object's events: click, work, placement, item click and
 * the construction stages. Each is read from an XML attribute, and an attribute left out stays
 * null.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class AudioType
{
	[XmlAttribute]
	public string click;
	[XmlAttribute]
	public string work;
	[XmlAttribute]
	public string place;
	[XmlAttribute]
	public string constructionWork;
	[XmlAttribute]
	public string constructionClick;
	[XmlAttribute]
	public string constructionReady;
	[XmlAttribute]
	public string constructionReadyClick;
	[XmlAttribute]
	public string constructionComplete;
	[XmlAttribute]
	public string constructionCompleteClick;
	
	[XmlAttribute]
	public string itemClick;
}
