/*
 * Keeps one process-wide configuration document in static fields: Filename loads it once, Parent
 * is set once, and GetElement reads typed data under Parent by xpath.
 */
using System;
using System.Xml;


namespace TalteVio
{
    public class PluginConfigurationXML
    {
        public static string Filename
        {
            get { return m_Filename; }
            set
            {
                if (m_XmlDoc != null)
                    throw new Exception("Cannot set the filename multiple times");

                // Loading happens before the name is stored, so if it throws, m_XmlDoc stays null
                // and setting Filename can be tried again.
                m_XmlDoc = InitXmlBaseHelper.LoadDocument(value);

                m_Filename = value;
            }
        }

        public static string Parent
        {
            get { return m_Parent; }
            set
            {
                // Null or empty values do not lock the parent; only a non-empty name does.
                if (! string.IsNullOrEmpty(m_Parent))
                    throw new Exception("Cannot change the parent name once it has been set");

                m_Parent = value;
            }
        }




        public static TData GetElement<TData>(string xpath)
        {
            return InitXmlBaseHelper.GetElement<TData>(m_XmlDoc, Parent, xpath);
        }


        private static XmlDocument m_XmlDoc = null;
        private static string      m_Filename = string.Empty;
        private static string      m_Parent = string.Empty;
    }
}
