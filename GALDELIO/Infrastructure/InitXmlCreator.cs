using System;
using DeviceError;

namespace Infrastructure
{
    /// <summary>
    /// Helper class to write XML files containing init data
    /// for plugins.
    /// </summary>
    public class InitXmlCreator<TComponent> : PluginManagerInitXmlBase<TComponent>
    {
        /// <summary>
        /// This object can be used when a config element needs to be
        /// specifically sorted into the XML structure.
        /// 
        /// This is useful when the plugin manager of another DLL doesn't give you the 
        /// chance to write the data in right order.
        /// 
        /// See also decleration type: "GALDELIOPluginManagerInitXml"
        /// </summary>
        /// <typeparam name="TData">The serializable object of configuration data that will be stored in the XML file</typeparam>
        /// <param name="data">object containing the data</param>
        /// <param name="xpath">XML path of the element, e.g. "components-init".</param>
        public static void AddElement<TData>(TData data, string xpath)
        {
            // Works on the document shared by every class with the same TComponent, including
            // PluginManagerInitXmlBase.
            m_Doc = InitXmlBaseCreatorHelper.AddElement<TData>(m_Doc, data, xpath);
        }

        /// <summary>
        /// Saves the XML document as a file.
        /// </summary>
        /// <param name="Filename">The path and filename where thr information should be stored.</param>
        public static void Save(string Filename)
        {
            InitXmlBaseCreatorHelper.Save(m_Doc, Filename);
        }

        //---------------------------------------------------------------------------------------
        public static void Reset()
        {
            // XmlDocument does not implement IDisposable, so in practice this only clears the
            // reference. Clearing it lets XmlFile be set again.
            IDisposable disposable = m_Doc as IDisposable;
            if (null != disposable)
            {
                disposable.Dispose();
            }
            m_Doc = null;
        }

    } // .. InitXmlCreator
}
