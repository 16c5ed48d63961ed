using DeviceError;

namespace Infrastructure
{
    public class PluginConfigurationXMLHelper<TComponent> : PluginConfigurationXML<TComponent>
    {
        /// <summary>
        /// The parent is passed in explicitly, and the static Parent is not used.
        /// </summary>
        public static TData GetElement<TData>(string parent, string xpath)
        {
            TData data = InitXmlBaseHelper.GetElement<TData>(m_XmlDoc, parent, xpath);
            return data;
        }

        public static void AddElement<TData>(TData data, string xpath)
        {
            // If Filename was never set, m_XmlDoc may be null here, and the helper decides what to
            // do with that.
            m_XmlDoc = InitXmlBaseCreatorHelper.AddElement<TData>(m_XmlDoc, data, xpath);
        }

        /// <summary>
        /// Saves the XML document as a file.
        /// </summary>
        /// <param name="Filename">The path and filename where thr information should be stored.</param>
        public static void Save(string Filename)
        {
            InitXmlBaseCreatorHelper.Save(m_XmlDoc, Filename);
        }

    } // .. PluginConfigurationXMLHelper
}
