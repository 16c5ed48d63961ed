/*
 * Maps a ToolLib root XML element with no namespace onto this class, reading and writing its
 * StructureVersion attribute through a public field.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Core.ToolLibrary.Deprecated
{
    [Serializable]
    [XmlType(Namespace = "")]
    [XmlRoot(Namespace="", IsNullable=false, ElementName="ToolLib")]
    public partial class TestToolLibraryData
    {
        [XmlAttribute("StructureVersion")]
        public string m_Version;

        public TestToolLibraryData()
        {
            // XmlSerializer runs this constructor before filling members, so a document without
            // StructureVersion keeps this default.
            m_Version = DecodeString(12778);
        }
    }
}
