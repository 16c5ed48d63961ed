/*
 * Stores a GALDELIOCornerFinderParams value as XML in a file, inside a section element that sits
 * under a root element with a required name. Save loads any existing file and replaces a root of
 * the wrong name. It drops the earlier section, serializes the value into a new section and
 * rewrites the whole file indented with tabs. LoadAsString returns the section's inner XML, or
 * null when the file is missing or the root name differs. Load deserializes that text or hands
 * back the caller's default. The constructor fixes the file, section and root names, and Save
 * reports its errors in a message box instead of throwing.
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
	internal class CornerFinderXmlStore : PersistStrategyBase
	{
		string m_strXmlRoot;		// root node in xml file
		/// <summary>
		/// If storing the root name throws, for example string.Copy on a null strXmlRoot, fOK stays
		/// false and the base is disposed before the exception leaves the constructor.
		/// </summary>
		public CornerFinderXmlStore(string strFileName, string strSection, string strXmlRoot) : base(strFileName, strSection)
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
			XmlNode xmlCornerNode = null;
			string strRetVal = null;
			Exception ex = null;

			// Empty rather than null: this is what comes back when the root matches but has no
			// child of the section name, and Load treats it as missing, like null.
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
				// A null resolver keeps the reader from fetching external DTDs or entities the
				// file refers to.
				xmlReader.XmlResolver = null;
				try
				{
					// A parse error is not caught here and reaches the caller; the finally only
					// makes sure the file handle is released.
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
							xmlSerializer = new XmlSerializer(typeof(GALDELIOCornerFinderParams));
							xmlSerializer.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
							xmlSerializer.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);
							// The XmlNode indexer yields the first child element with this name,
							// so if sections are duplicated the first one is read.
							xmlCornerNode = xmlElementRoot[this.m_strSection];
							if (null != xmlCornerNode)
							{
								// InnerXml drops the section wrapper: for
								// <Section><X>…</X></Section> the result is "<X>…</X>", the text
								// Load deserializes.
								strRetVal = string.Copy(xmlCornerNode.InnerXml);
							}
						}
						catch(Exception e1)
						{
							ex = e1;
							// A failure in this block is shown to the user and becomes a null
							// result instead of an exception.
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
			// Both null (file missing or root mismatch) and an empty string (section missing) make
			// ret false.
			ret = !string.IsNullOrEmpty(strXml);
			return ret ? (System.ValueType)new System.Xml.Serialization.XmlSerializer(typeof(GALDELIOCornerFinderParams)).Deserialize(new System.IO.StringReader(strXml)) : defVal;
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
				// With no file, the document stays empty, DocumentElement is null and a new root
				// is built below.
				if (true == File.Exists(m_strFileName))
				{
					xmlDoc.Load(xmlReader);
				}
				xmlReader.Close();
				xmlElementRoot = null;
				// realtyNew marks a root that is not yet attached to the document and must be
				// appended once the section is in place.
				bool realtyNew = true;
				xmlElementRoot = xmlDoc.DocumentElement;
				if(null != xmlElementRoot)
				{
					realtyNew = false;
					if(0 != string.Compare( xmlElementRoot.Name, this.m_strXmlRoot )) {
						// A root of another name makes the whole document be discarded, along with
						// every section under it, and replaced by an empty root of the expected
						// name.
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
					// The loop keeps the last child whose name matches, and only that one node is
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
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(GALDELIOCornerFinderParams));
				xmlSerializer.Serialize( sw, pData );
				XmlDocument xmlElementTemp = new XmlDocument();
				// Parsing the serializer output and importing only its document element leaves out
				// the XML declaration, so just the parameters element goes into the section.
				xmlElementTemp.InnerXml = sw.GetStringBuilder().ToString();
				XmlNode importNode = xmlDoc.ImportNode(xmlElementTemp.DocumentElement, true);
				xmlNodeSectionNew.AppendChild(importNode);
				// The section is appended at the end, so a replaced section moves after its
				// siblings.
				xmlElementRoot.AppendChild(xmlNodeSectionNew);
				if(realtyNew) {
					xmlDoc.AppendChild ( xmlElementRoot );
				}
				XmlWriterSettings xmlSettings = new XmlWriterSettings();
				xmlSettings.Indent = true;
				xmlSettings.IndentChars = "\t";
				// The file is truncated here, after serialization, so a serialization failure
				// leaves it as it was.
				TextWriter writer = new StreamWriter(m_strFileName, false); // create new file
				XmlWriter xmlWriter = XmlWriter.Create(writer, xmlSettings);
				xmlDoc.WriteTo(xmlWriter);
				xmlWriter.Close();
				writer.Close();
			}
			catch(Exception e1)
			{
				ex = e1;
				// Any failure, file access included, is shown in a message box and reported to the
				// caller only by the false return.
				MessageBox.Show(ex.Message);
				return false;
			}
		    
			

			return true;
		}

		protected void UnkownXmlNodeHandler(object sender, XmlNodeEventArgs args)
		{
			// Shows the name and input position of a node the serializer could not map.
			MessageBox.Show( string.Format( "CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition ) );
		}
		protected void UnkownXmlAttributeHandler(object sender, XmlAttributeEventArgs args)
		{
			MessageBox.Show( string.Format( "CPersistStratXml: Unknown Xml attribute line number {0} position {1}", args.LineNumber, args.LinePosition ) );
		}
		protected override void Dispose([MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool fDisposing)
		{	
			// On the disposing path the empty _MyDtor runs first, and the finally still reaches
			// base.Dispose(true) if it throws; the finalizer path passes false straight to the
			// base.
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
