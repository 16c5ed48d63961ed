/*
 * Converts data objects from an XmlElement, and into a named XmlElement within a given document.
 */
using System.Xml;

namespace Infrastructure
{
     public interface IGeneratorXmlIn<Data>
     {
         Data GetData(XmlElement e);

     }

     public interface IGeneratorXmlOut<Data>
     {
         XmlElement GetXml(Data d, XmlDocument doc, string name);
     }

      
}
