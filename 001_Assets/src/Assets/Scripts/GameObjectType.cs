/*
 * Describes one visual object for XML serialization: the prefab name, animation clip names per
 * action, timing values, local position, depth, scale and state names, each stored as an XML
 * attribute. The vector properties are marked XmlIgnore, so they are derived from x, y, z and the
 * scale fields and never written to XML.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class GameObjectType
{   
    /// <summary>
    /// XmlSerializer leaves out attributes whose string is null, so unused clip slots take no space
    /// in the XML.
    /// </summary>
    [XmlAttribute]
    public string objectName;
    
    [XmlAttribute]
    public string targetObjectName;
    
    [XmlAttribute]
    public string idle;
    
    [XmlAttribute]
    public string base_idle;
    
    [XmlAttribute]
    public string destroy;
    
    [XmlAttribute]
    public string doit;
    
    [XmlAttribute]
    public string just_doit;
    
    [XmlAttribute]
    public string work;
    
    [XmlAttribute]
    public string done;
    
    [XmlAttribute]
    public string just_work;
    
    [XmlAttribute]
    public string click;
    
    [XmlAttribute]
    public string just_click;
    
    [XmlAttribute]
    public string incomplete;
    
    [XmlAttribute]
    public string complete;
    
    [XmlAttribute]
    public string walk;
    
    [XmlAttribute]
    public string walkAndEat;
    
    [XmlAttribute]
    public string eating;
    
    [XmlAttribute]
    public string happy;
    
    [XmlAttribute]
    public string shout;
    
    [XmlAttribute]
    public string sleep_1;
    
    [XmlAttribute]
    public string sleep_2;
    
    [XmlAttribute]
    public string hello;
    
    [XmlAttribute]
    public string special_Idle;
    
    [XmlAttribute]
    public string special_Idle_1;
    
    [XmlAttribute]
    public string special_Idle_2;
    
    [XmlAttribute]
    public string hungry;
    
    /// <summary>
    /// Timing values; their units depend on the code that reads them.
    /// </summary>
    [XmlAttribute]
    public float idleTime;
    
    [XmlAttribute]
    public float destroyTime;
    
    [XmlAttribute]
    public float workTime;
    
    [XmlAttribute]
    public float clickTime;
    
    [XmlAttribute]
    public float x;
    
    [XmlAttribute]
    public float y;
    
    [XmlAttribute]
    public float z;
    [XmlAttribute]
    public int depth;

    [XmlAttribute]
    public float scaleX;
    [XmlAttribute]
    public float scaleY;
    [XmlAttribute]
    public float scaleZ;

    [XmlAttribute]
    public string state;
    
    [XmlAttribute]
    public string state_1;
    
    [XmlAttribute]
    public string state_2;
    
    [XmlAttribute]
    public string state_3;
    
    [XmlAttribute]
    public string state_4;

    [XmlIgnore]
    public Vector3 Vector
    {
        // Builds a new Vector3 on each read. Fields left unset are 0, so the turtle boat's type
        // gives (0, 0, 0).
        get { return new Vector3(x, y, z); }
    }
    
    [XmlIgnore]
    public Vector2 VectorTwo
    {
        // Same as Vector but without z.
        get { return new Vector2(x, y); }
    }
    
    [XmlIgnore]
    public Vector3 ScaleVector
    {
        // scaleZ stays 0 unless it is set. The turtle boat data sets only scaleX and scaleY to 1,
        // which gives (1, 1, 0).
        get { return new Vector3(scaleX, scaleY, scaleZ); }
    }
    
    [XmlIgnore]
    public Vector2 ScaleVectorTwo
    {
        get { return new Vector2(scaleX, scaleY); }
    }
}
