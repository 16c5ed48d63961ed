using System;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace Infrastructure
{
	public class InitXmlBaseCreatorHelper
	{
		/// <summary>
		/// Add a XML-containing structure to an XML tree. 
		/// All parent elements that are necessary to store the data at the given xpath will be generated.
		/// If an equal element needs to be replaced (i.e. and element with equal xpath), then this must be present.
		/// </summary>
		public static XmlDocument AddElement<TData>(XmlDocument Doc, TData data, string xpath)
		{
			XmlNode e = null;
			XmlElement NewElement;
			GenXmlStandard<TData> Gen;
			XmlNode Parent = null;
			Gen = null;
			NewElement = null;

			if (null == Doc)
				Doc = new XmlDocument();

			// replace?
			e = Doc.SelectSingleNode("child::" + xpath);
			// Only the first match is replaced when several elements share the path.
			if (e != null) Parent = e.ParentNode;

			Gen = new GenXmlStandard<TData>();
			// The last path segment becomes the element name, e.g. "cfg/net/port" gives "port".
			NewElement = Gen.GetXml(data, Doc, xpath.Substring(xpath.LastIndexOf('/') + 1));

			if (e != null)
				Parent.ReplaceChild(NewElement, e);
			else
				AppendChildRecursive.Do(Doc, NewElement, xpath);

			return Doc;
		}

		/// <summary>
		/// Save the XML document to a file.
		/// </summary>
		/// <param name="Doc">The XML document</param>
		/// <param name="Filename">Name of file to save it to.</param>
		public static void Save(XmlDocument Doc, string Filename)
		{
			XmlWriterSettings oS;
			XmlWriter oWriter;
			FileStream File = null;
			oS = null;
			oWriter = null;
			Exception LastException = null;
			try
			{
				if (null == Doc)
					throw new Exception("XML document is empty");

				// FileMode.Create truncates an existing file; FileShare.None blocks other readers
				// while writing.
				File = System.IO.File.Open(Filename, FileMode.Create, FileAccess.Write, FileShare.None);
				oS = new XmlWriterSettings();
				oS.Indent = true;
				oS.IndentChars = "\t";
				oWriter = XmlWriter.Create(File, oS);
				Doc.WriteTo(oWriter);

				oWriter.Close();
				File.Close();
			}
			catch (Exception e)
			{
				LastException = e;
				// The original exception is kept as inner; the stream is not closed on failure.
				throw new Exception(string.Format("Failed to write XML document to file {0}", Filename), LastException);
			}
		}
	}
}
