using System;

namespace GALDELIO.Core.ToolLibrary.Xml
{
    /// <summary>
    /// Names the XML driver that reads and writes the marked class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class XmlDriverAttribute : Attribute
    {
        public XmlDriverAttribute(Type theDriverType)
        {
        }
    }
}
