/*
 * Reads a List<T> from an XML TextAsset under TextAssets/ObjectsData/, or from a string, and
 * writes one back into the project's Resources folder with XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

//XML DATA FILES: a list of T, read from the data folder (Resources) and written by the editor tools
public class XMLManager<T>
{
    private const string RESOURCES_PATH = "TextAssets/ObjectsData/";

    public List<T> Load(string fileName)
    {
        // The name goes to Resources.Load without an extension, while Save adds .xml, so the same
        // name finds the saved file again.
        TextAsset textAsset = Resources.Load<TextAsset>(RESOURCES_PATH + fileName);
        if (textAsset == null)
        {
            Debug.LogError("XMLManager: no data file " + fileName);
            // A missing asset logs and returns null instead of throwing, which is why MapHandler
            // and VFXHandler check for null.
            return null;
        }
        return LoadFromString(textAsset.text);
    }

    public List<T> LoadFromString(string xml)
    {
        using (StringReader reader = new StringReader(xml))
        {
            return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
        }
    }

    public void Save(List<T> data, string fileName)
    {
        // The folder path must already exist, or the StreamWriter throws.
        using (StreamWriter writer = new StreamWriter(Path.Combine(Application.dataPath, "Resources", RESOURCES_PATH, fileName + ".xml")))
        {
            new XmlSerializer(typeof(List<T>)).Serialize(writer, data);
        }
    }
}
