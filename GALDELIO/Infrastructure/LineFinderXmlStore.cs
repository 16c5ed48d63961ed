/*
 * Keeps an LPKFLFParams value as XML in a named section under a root element whose name must match
 * the one given at construction. Save reads the current file, or starts an empty document if there
 * is none. It replaces a root of the wrong name, removes the old section, embeds the newly
 * serialized value and writes the entire file back indented with tabs. LoadAsString reads the same
 * section back as its inner XML and yields null if the file is absent or its root name is wrong.
 * Load turns that text back into a value or returns the given default. Save catches its errors and
 * shows them in a message box.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValmeVan;

namespace Infrastructure
{
    internal class LineFinderXmlStore : PersistStrategyBase
	{
		string m_strXmlRoot;		// root node in xml file
		/// <summary>
		/// The fOK flag makes the finally dispose the base only when copying the root name failed,
		/// such as string.Copy given null; the exception still propagates.
		/// </summary>
		public LineFinderXmlStore(string strFileName, string strSection, string strXmlRoot) : base(strFileName, strSection)
		{
			bool fOK = false;
			try
			{
				m_strXmlRoot = string.Copy(strXmlRoot);
				fOK = true;
			}
			finally
			{
				if (!fOK)
					base.Dispose(true);
			}
		}
		new void _MyDtor()
		{
		}
		public override string LoadAsString(string strKey)
		{
			// check whether file exists
			XmlDocument xmlDoc = null;
			XmlTextReader xmlReader = null;
			XmlNode xmlElementRoot = null;
			XmlSerializer xmlSerializer = null;
			XmlNode xmlLineNode = null;
			string strRetVal = null;
			Exception ex = null;

			// Starting from an empty string means a file whose root matches but lacks the section
			// returns "", which Load handles as not found.
			strRetVal = string.Empty;

			if (true != File.Exists(m_strFileName))
			{
				// file not found => unable to load data
				strRetVal = null;
			}
			else
			{
				// file exists
				xmlDoc = new XmlDocument();
				xmlReader = new XmlTextReader(m_strFileName);
				xmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
				// With no resolver, external DTDs or entities named in the file are not loaded.
				xmlReader.XmlResolver = null;
				try
				{
					// Errors from parsing propagate out of this method; the finally just closes
					// the reader first.
					xmlDoc.Load(xmlReader);
				}
				finally
				{
					xmlReader.Close();
				}
				xmlElementRoot = xmlDoc.DocumentElement; // get document root
				if (null != xmlElementRoot)
				{
					if (0 != string.Compare(xmlElementRoot.Name, m_strXmlRoot))
					{
						// root node not found => all configs in file are invalidated 
						// therefore unable to load data
						strRetVal = null;
					}
					else
					{
						try
						{
							xmlSerializer = new XmlSerializer(typeof(LPKFLFParams));
							xmlSerializer.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
							xmlSerializer.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);
							// The indexer returns the first child element with the section name;
							// any later duplicates are ignored on load.
							xmlLineNode = xmlElementRoot[this.m_strSection];
							if (null != xmlLineNode)
							{
                                // The section's inner XML is the serialized element alone, e.g.
                                // "<X>…</X>" out of <Section><X>…</X></Section>, which Load feeds
                                // back to the serializer.
                                strRetVal = string.Copy(xmlLineNode.InnerXml);
							}
						}
						catch(Exception e1)
						{
							ex = e1;
							// Errors in this block are shown to the user and the method returns
							// null rather than rethrowing.
							MessageBox.Show(ex.Message);
							return null;
						}
					}
				}
				return strRetVal;
			}
			
			return strRetVal;
		}
		// Reads back what Save wrote into the section; without it ret is false and the default comes back.
		public override System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret)
		{
			string strXml = LoadAsString(strKey);
			// ret is false both for null (no file or wrong root) and for "" (no section), so
			// defVal is returned in either case.
			ret = !string.IsNullOrEmpty(strXml);
			return ret ? (System.ValueType)new System.Xml.Serialization.XmlSerializer(typeof(LPKFLFParams)).Deserialize(new System.IO.StringReader(strXml)) : defVal;
		}

		[return: MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
		public override bool Save(string strKey, ValueType pData, int nSizeData)
		{
			XmlNode xmlElementRoot = null;
			XmlNodeList xmlElementList = null;
			XmlNode xmlNodeSectionPrev = null;
			XmlNode xmlNodeSectionNew = null;
			XmlDocument xmlDoc = null;
            XmlTextReader xmlReader = null;

			int i = 0;
			Exception ex = null;

			try
			{
				// load existing configuration file
				xmlDoc = new XmlDocument();
                xmlReader = new XmlTextReader(m_strFileName);
                xmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                xmlReader.XmlResolver = null;
                // A missing file leaves the document empty, so DocumentElement below is null and a
                // new root is made.
                if (true == File.Exists(m_strFileName))
                {
                    xmlDoc.Load(xmlReader);
                }
                xmlReader.Close();
				xmlElementRoot = null;
				// realtyNew says the root still has to be attached to the document after the
				// section is added.
				bool realtyNew = true;
				xmlElementRoot = xmlDoc.DocumentElement;
				if(null != xmlElementRoot)
				{
					realtyNew = false;
					if(0 != string.Compare( xmlElementRoot.Name, this.m_strXmlRoot )) {
						// When the root has another name, RemoveAll clears the document and all
						// earlier sections are lost; an empty root of the right name takes over.
						xmlDoc.RemoveAll();
						xmlElementRoot = xmlDoc.CreateNode ( System.Xml.XmlNodeType.Element, this.m_strXmlRoot, "" );
						realtyNew = true;
					}
				}
				else {
					xmlElementRoot = xmlDoc.CreateNode ( System.Xml.XmlNodeType.Element, this.m_strXmlRoot, "" );
				}
				xmlElementList = xmlElementRoot.ChildNodes;
				if (0 != xmlElementList.Count)
				{
					xmlNodeSectionPrev = null;
					// Only the last matching child is kept by the loop, and only that one is
					// removed.
					for (i = 0 ; i < xmlElementList.Count ; ++i)
					{
						if (0 == string.Compare(xmlElementList[i].Name, this.m_strSection))
						{
							xmlNodeSectionPrev = xmlElementList[i];
						}
					}
					if (null != xmlNodeSectionPrev)
					{
						xmlElementRoot.RemoveChild(xmlNodeSectionPrev);
					}
				}
				xmlNodeSectionNew = xmlDoc.CreateNode ( System.Xml.XmlNodeType.Element, this.m_strSection, "" );
                StringWriter sw = new StringWriter();
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(LPKFLFParams));
                xmlSerializer.Serialize( sw, pData );
                XmlDocument xmlElementTemp = new XmlDocument();
                // Loading the serializer output and importing just its document element strips the
                // XML declaration before it goes into the section.
                xmlElementTemp.InnerXml = sw.GetStringBuilder().ToString();
                XmlNode importNode = xmlDoc.ImportNode(xmlElementTemp.DocumentElement, true);
                xmlNodeSectionNew.AppendChild(importNode);
				// Appending puts the new section after any remaining siblings, so a rewritten
				// section ends up last.
				xmlElementRoot.AppendChild(xmlNodeSectionNew);
				if(realtyNew) {
					xmlDoc.AppendChild ( xmlElementRoot );
				}
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;
                xmlSettings.IndentChars = "\t";
				// Truncation happens after serialization, so a serialization error leaves the file
				// as it was.
				TextWriter writer = new StreamWriter(m_strFileName, false); // create new file
                XmlWriter xmlWriter = XmlWriter.Create(writer, xmlSettings);
                xmlDoc.WriteTo(xmlWriter);
                xmlWriter.Close();
				writer.Close();
			}
			catch(Exception e1)
			{
				ex = e1;
				// File errors and other failures alike end here: a message box, then false to the
				// caller.
				MessageBox.Show(ex.Message);
				return false;
			}
		    
			

			return true;
		}

		protected void UnkownXmlNodeHandler(object sender, XmlNodeEventArgs args)
		{
			// Reports an unmapped node by name together with its line and column in the input.
			MessageBox.Show( string.Format( "CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition ) );
		}
		protected void UnkownXmlAttributeHandler(object sender, XmlAttributeEventArgs args)
		{
			// Reports an unmapped attribute by line and column only, without its name.
			MessageBox.Show( string.Format( "CPersistStratXml: Unknown Xml attribute line number {0} position {1}", args.LineNumber, args.LinePosition ) );
		}
		protected override void Dispose([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool fDisposing)
		{	
			// When disposing, the empty _MyDtor runs and the finally always calls
			// base.Dispose(true); otherwise false goes straight to the base.
			if (fDisposing)
				try
				{
					_MyDtor();
				}
				finally
				{
					base.Dispose(true);
				}
			else
				base.Dispose(false);
		}
	}
}
