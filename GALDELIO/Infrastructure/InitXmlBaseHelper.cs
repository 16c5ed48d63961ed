using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Infrastructure
{
	public class InitXmlBaseHelper
	{
		/// <summary>
		/// Loads an XML document from a file
		/// </summary>
		/// <param name="Filename">Name of file</param>
		/// <returns>The loaded XML document</returns>
		public static XmlDocument LoadDocument(string Filename)
		{
			XmlDocument oDoc = null;
			FileStream File = null;
			oDoc = null;

			Exception LastException = null;
			try
			{
				File = new FileStream(Filename, FileMode.Open, FileAccess.Read);
				oDoc = new XmlDocument();
				// No resolver means external DTDs and entities are not fetched during loading.
				oDoc.XmlResolver = null;
				oDoc.Load(File);
				File.Close();
				return oDoc;
			}
			catch (Exception e)
			{
				LastException = e;
				// Only the message is kept; the original exception and stack are dropped.
				throw new Exception("Failed to load XML document from file " + Filename + ": " + LastException.Message);
			}
		}

		/// <summary>
		/// Get an element from the XML document.
		/// </summary>
		/// <typeparam name="TData">Type of the expected data at the xpath given</typeparam>
		/// <param name="doc">The XML document</param>
		/// <param name="xpath">Path to XML element holding the desired data (whole path including the element)</param>
		public static TData GetElement<TData>(XmlDocument doc, string parent, string xpath)
		{
			XmlNode oNode;
			string xpath_full = null;
			oNode = null;

			if (null == doc)
				throw new Exception("XML document is empty.");

			// Issue with XPath in .NET: Querying below the document element does not work, unless document has been loaded from file.
			// workaround: query above the document element (i.e. on the document object itself, not on the document element).
			if (string.IsNullOrEmpty(parent))
				xpath_full = String.Format("child::{0}", xpath);
			else
				xpath_full = String.Format("child::{0}/{1}", parent, xpath);

			oNode = doc.SelectSingleNode(xpath_full);

			if (null == oNode) throw new Exception(string.Format("The requested element {0} does not exist in the XML document", xpath));

			// The cast throws when the path selects a non-element node such as an attribute.
			XmlElement element = (XmlElement)oNode;

			TData oResult;
			GenXmlStandard<TData> Gen;
			Gen = null;
			Gen = new GenXmlStandard<TData>();
			oResult = Gen.GetData(element);
			return oResult;
		}
	}
}
