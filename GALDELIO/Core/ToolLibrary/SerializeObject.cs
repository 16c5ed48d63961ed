/*
 * Turns an object graph into a Base64 string with BinaryFormatter and restores it again, so
 * objects can be kept or passed as text; Deserialize expects a string made by Serialize.
 */
using System;
using System.IO;

namespace GALDELIO.Core.ToolLibrary
{
  internal class SerializeObject
  {
    public static string Serialize(object theObject)
    {
      string result = (string) null;
      MemoryStream serializationStream = new MemoryStream();
      try
      {
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize((Stream) serializationStream, theObject);
        byte[] buffer = serializationStream.ToArray();
        // Base64 lets the raw formatter bytes live in a string, and ToArray returns only the bytes
        // actually written.
        result = System.Convert.ToBase64String(buffer);
      }
      finally
      {
        if (serializationStream != null)
          serializationStream.Dispose();
      }
      return result;
    }

    public static object Deserialize(string theObjectString)
    {
      object deserialized = (object) null;
      byte[] buffer;
      // Invalid Base64 throws FormatException here, before any stream is created.
      buffer = System.Convert.FromBase64String(theObjectString);
      MemoryStream serializationStream;
      serializationStream = new MemoryStream(buffer);
      try
      {
        deserialized = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize((Stream) serializationStream);
      }
      finally
      {
        if (serializationStream != null)
          serializationStream.Dispose();
      }
      return deserialized;
    }
  }
}
