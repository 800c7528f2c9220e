/*
 * Parses XML text into a List<T> and stores it as GZip-compressed XML under
 * Application.persistentDataPath; Load reads that file back. Both sides use an XmlSerializer for
 * List<T>, so a file only loads back as the same T.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using UnityEngine;

//BINARY COPY of a downloaded data file, kept in the persistent data folder
public class BGDataSaver<T>
{
    public void SaveToStream(string fileName, string xmlText)
    {
        // Parsing comes first, so malformed XML throws before any file is created, and the stored
        // copy is re-serialized rather than the raw text.
        List<T> data = new XMLManager<T>().LoadFromString(xmlText);
        using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, fileName)))
        using (GZipStream stream = new GZipStream(file, CompressionMode.Compress))
        {
            new XmlSerializer(typeof(List<T>)).Serialize(stream, data);
        }
    }

    public List<T> Load(string fileName)
    {
        // A missing file makes File.OpenRead throw FileNotFoundException; no null is returned.
        using (FileStream file = File.OpenRead(Path.Combine(Application.persistentDataPath, fileName)))
        using (GZipStream stream = new GZipStream(file, CompressionMode.Decompress))
        {
            return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
        }
    }
}
