/*
 * Builds up one static XML document: AddElement passes the shared m_Doc to the helper and keeps
 * the returned document, Save writes it, and Reset drops it.
 */
namespace TalteVio
{
    public class InitXmlCreator : PluginManagerInitXmlBase
    {
        public static void AddElement<TData>(TData data, string xpath)
        {
            m_Doc = InitXmlBaseCreatorHelper.AddElement<TData>(m_Doc, data, xpath);
        }

        public static void Save(string Filename)
        {
            InitXmlBaseCreatorHelper.Save(m_Doc, Filename);
        }

        public static void Reset()
        {
            m_Doc = null;
        }
    }
}
