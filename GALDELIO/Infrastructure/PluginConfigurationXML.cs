using System;

namespace Infrastructure
{
	/// <summary>
	/// Static state is kept apart for each TComponent. It is not shared with
	/// PluginManagerInitXmlBase even for the same TComponent.
	/// </summary>
	public class PluginConfigurationXML<TComponent>
	{
		protected static System.Xml.XmlDocument m_XmlDoc = null;
		protected static string m_Filename = string.Empty;
		protected static string m_Parent = string.Empty;
		private TComponent m_Comp = default(TComponent);

		/// <summary>
		/// Filename with initialization data
		/// </summary>
		public static string Filename
		{
			get { return m_Filename; }
			set
			{
				// The document can be loaded only once, and a second set throws. There is no reset
				// here.
				if (null != m_XmlDoc)
				{
					throw new Exception("Cannot set the filename multiple times");
				}
				m_XmlDoc = InitXmlBaseHelper.LoadDocument(value);
				m_Filename = value;
			}
		}

		/// <summary>
		/// Parent
		/// </summary>
		public static string Parent
		{
			get { return m_Parent; }
			set
			{
				// A non-empty parent is fixed. Null or empty values can still be overwritten.
				if (!string.IsNullOrEmpty(m_Parent))
				{
					throw new Exception("Cannot change the parent name once it has been set");
				}
				m_Parent = value;
			}
		}

		/// <summary>
		/// Diese Funktion ließt einen Xml-Daten-Block aus dem geladenen Dokument.
		/// </summary>
		/// <typeparam name="TData">Type of the data to read.</typeparam>
		/// <param name="xpath">XPath of the element below the parent</param>
		/// <returns>an object of type TData</returns>
		public static TData GetElement<TData>(string xpath)
		{
			TData data = InitXmlBaseHelper.GetElement<TData>(m_XmlDoc, PluginConfigurationXML<TComponent>.Parent, xpath);
			return data;
		}
	}
}
