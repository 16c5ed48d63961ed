using System;
using DeviceError;

namespace Infrastructure
{
    /// <summary>
    /// The document, file name and parent are static. There is one set per closed generic type,
    /// shared by all instances with the same TComponent.
    /// </summary>
    public class PluginManagerInitXmlBase<TComponent>
    {
        protected static System.Xml.XmlDocument m_Doc = null;

        private TComponent m_pComp = default(TComponent);
        protected static string m_XmlFile;
        protected static string m_Parent;

        /// <summary>
        /// Filename with initialization data
        /// </summary>
        public static string XmlFile
        {
            get { return m_XmlFile; }
            set
            {
                // The file can be loaded once per TComponent. A second assignment throws even when
                // the same name is given.
                if (null != m_Doc)
                {
                    throw new Exception("Cannot set the filename multiple times");
                }
                m_Doc = InitXmlBaseHelper.LoadDocument(value);
                m_XmlFile = value;
            }
        }

        public static string Parent
        {
            get { return m_Parent; }
            set
            {
                // The parent can be set once. Setting null or an empty string leaves it open to be
                // set again.
                if (!string.IsNullOrEmpty(m_Parent))
                {
                    throw new Exception("Cannot change the parent name once it has been set");
                }
                m_Parent = value;
            }
        }

        protected PluginManagerInitXmlBase()
        {
        }

        protected PluginManagerInitXmlBase(TComponent pComp)
        {
            m_pComp = pComp;
        }

        /// <summary>
        /// Diese Funktion ließt einen Xml-Daten-Block aus dem geladenen Dokument.
        /// </summary>
        /// <typeparam name="TData">Type of the data to read.</typeparam>
        /// <param name="xpath">XPath of the element below the parent</param>
        /// <returns>an object of type TData</returns>
        public static TData GetElement<TData>(string xpath)
        {
            // Reads relative to the stored parent. This needs XmlFile to have been set first,
            // otherwise m_Doc is null.
            TData result = InitXmlBaseHelper.GetElement<TData>(m_Doc, m_Parent, xpath);
            return result;
        }
    }
}
