/*
 * Saves objects to XML files and loads them back with XmlSerializer. WriteXML lets failures reach
 * the caller, while ReadXML swallows them and returns default(T).
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace UnityWindowsSerializer
{
 public class WP8Serialize
 {
  public static void WriteXML(string fileName, object obj)
  {
   try
   {
    // File.Create overwrites any existing file at that path.
    using(FileStream fileStream = File.Create(fileName))
    {
     // The serializer is built from the runtime type, so a derived object keeps its own fields.
     var serializer = new XmlSerializer(obj.GetType());
     serializer.Serialize(fileStream, obj);
    }
   }
   catch(System.Exception)
   {
    throw; // caller must know the save failed
   }
  }
  
  public static T ReadXML<T>(string fileName)
  {
   try
   {
    using(FileStream fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read))
    {
     var serializer = new XmlSerializer(typeof(T));
     var settings = new XmlReaderSettings();
     // A null resolver stops the reader from fetching external resources named in the XML.
     settings.XmlResolver = null;
     using(XmlReader reader = XmlReader.Create(fileStream, settings))
     {
      return (T) serializer.Deserialize(reader);
     }
    }
   }
   catch (System.Exception)
 {

   }
   // This line is reached only when opening or deserializing throws, so a missing or malformed
   // file gives null for reference types.
   return default(T);
  }
 }
}
