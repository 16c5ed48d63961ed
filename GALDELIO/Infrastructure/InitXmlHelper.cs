/*
 * Reads a TData element from the base class's shared static document, using a caller-given parent
 * instead of the stored Parent.
 */
using System.Windows.Forms;

namespace Infrastructure
{
    public class InitXmlHelper<TComponent> : PluginManagerInitXmlBase<TComponent>
    {
        public static TData GetElement<TData>(string parent, string xpath)
        {
            TData data = InitXmlBaseHelper.GetElement<TData>(m_Doc, parent, xpath);
            return data;
        }
    }
}
