/*
 * Stores one PowermapData object per section inside an XML file whose document element must have a
 * set root name. Load reads the file, checks the root name, finds the child element named after
 * the section and deserializes its inner XML with XmlSerializer. Save reloads the file, keeps or
 * rebuilds the root, removes the section's old child and appends a newly serialized copy, then
 * rewrites the whole file indented with tabs. Errors in either path are shown in a message box and
 * returned as null or false instead of being thrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Laser
{
	internal class XmlPersist : PowermapPersistBase
	{
		public XmlPersist(string strFileName, string strSection, string strXmlRoot) : base (strFileName, strSection)
		{
			m_strXmlRoot = string.Copy(strXmlRoot);
		}
		#region Private methods
		private void DisposeManaged ()
		{
		}
		#endregion
		#region Public methods
		/// <summary>
		/// ret starts false and becomes true only when the section element is found and
		/// deserialized; a missing file, a different root name or an absent section all return null
		/// with ret still false.
		/// </summary>
		public override PowermapData Load(string strKey, ref bool ret) 
		{
			PowermapData rc = null;
			ret = false;
			if (!File.Exists(m_strFileName))
				return (rc);
	
			XmlDocument doc = new XmlDocument();
			XmlTextReader reader = new XmlTextReader(m_strFileName);			
			reader.WhitespaceHandling = WhitespaceHandling.None;
			// A null resolver keeps external DTDs and entities from being fetched while the file
			// is parsed.
			reader.XmlResolver = null;
			try
			{
				doc.Load(reader);
			}
			catch (Exception e)
			{
				MessageBox.Show (e.Message);
				return (rc);
			}
			finally
			{
				reader.Close();
			}
			XmlNode nodeDoc = doc.DocumentElement;
			if (nodeDoc == null)
				return(rc);
			if (string.Compare (nodeDoc.Name, m_strXmlRoot) != 0)
				return (rc);

			try
			{
				XmlSerializer pXml = new XmlSerializer (typeof (PowermapData));
				pXml.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
				pXml.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);
				// The indexer gives the first child element with this name, or null when there is
				// none.
				XmlNode node = nodeDoc[m_strSection];
				if (node != null)
				{
					// The section's inner XML is the serialized PowermapData element itself, which
					// is how Save nests it.
					StringReader xmlStrReader = new StringReader (node.InnerXml);
					rc = (PowermapData)pXml.Deserialize (xmlStrReader);
					ret = true;
				}

			}
			catch (Exception e)
			{
				MessageBox.Show (e.Message);
				return (rc);
			}
			return (rc);
		}

		public override bool Save(string strKey, PowermapData pData) 
		{			
			XmlNode nodeDoc=null;
			XmlNode nodeFind=null;
			bool bNewDoc=true;
			XmlDocument doc = null;
			try
			{
				int i=0;
		
				doc = new XmlDocument();
				if (File.Exists (m_strFileName))
				{
					// Clearing attributes such as read-only lets the file be overwritten at the
					// end of this method.
					File.SetAttributes(m_strFileName, FileAttributes.Normal);
				}			
				XmlTextReader reader = new XmlTextReader(m_strFileName);			
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.XmlResolver = null;
		
				if (File.Exists (m_strFileName))
				{
					doc.Load(reader);
				}
				reader.Close();
		
				nodeDoc = null;
		
				bNewDoc = true;
				nodeDoc = doc.DocumentElement;
				if (nodeDoc != null)
				{
					bNewDoc = false;
					// A file with a different root is discarded and a new root is built, so any
					// other sections in that file are lost on save.
					if (string.Compare (nodeDoc.Name, m_strXmlRoot) != 0)
					{
						doc.RemoveAll();
						nodeDoc = doc.CreateNode (XmlNodeType.Element, m_strXmlRoot, "");
						bNewDoc = true;
					}
				}
				else
				{
					nodeDoc= doc.CreateNode (XmlNodeType.Element, m_strXmlRoot, "");
				}

				XmlNodeList nodeLst=nodeDoc.ChildNodes;
		
				if (nodeLst.Count!=0)
				{
					nodeFind=null;
					// When several children share the section name, only the last one found is
					// removed.
					for (i=0;i<nodeLst.Count;i++)
					{
						if (string.Compare (nodeLst[i].Name, m_strSection) == 0)
						{
							nodeFind=nodeLst[i];
						}
					}
					if (nodeFind != null)
					{
						nodeDoc.RemoveChild(nodeFind);
					}
				}
				XmlNode root = doc.CreateNode(XmlNodeType.Element, m_strSection, "");
		
				// Set application node as the current section
				XmlNode appNode = root;
		
				// Get a text writer and serialize the power map data
				StringWriter fpn = new StringWriter();
				XmlSerializer  s = new XmlSerializer(typeof(PowermapData));
				s.Serialize(fpn, pData);
				// The serialized text is parsed into a separate document and then imported,
				// because a node created by one XmlDocument cannot be appended to another.
				XmlDocument xdoc = new XmlDocument();
				xdoc.InnerXml = fpn.GetStringBuilder().ToString();
				XmlNode node = doc.ImportNode (xdoc.DocumentElement, true);
			 
				appNode.AppendChild(node);
				nodeDoc.AppendChild(appNode);
				// A newly created root is not yet part of doc, so it is attached here; an existing
				// root is already in place.
				if (bNewDoc)
				{
					doc.AppendChild(nodeDoc);		
				}
				XmlWriterSettings xmlSettings = new XmlWriterSettings();
				xmlSettings.Indent = true;
				xmlSettings.IndentChars = "\t";
				
					// Passing false truncates the file, so the written document replaces all of
					// its earlier contents.
					StreamWriter fp = new StreamWriter(m_strFileName, false);
					XmlWriter xmlwriter = XmlWriter.Create(fp, xmlSettings);

					doc.WriteTo(xmlwriter);
					xmlwriter.Close();
					fp.Close();
			}
			catch (Exception  e)
			{
				MessageBox.Show (e.Message);
				return (false);
			}
			return (true); 
		}
		/// <summary>
		/// Unknown nodes and attributes found during deserialization are only reported;
		/// deserialization goes on.
		/// </summary>
		protected void UnkownXmlNodeHandler (object sender, XmlNodeEventArgs args)
		{
			MessageBox.Show (string.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}",args.Name, args.LineNumber, args.LinePosition));
		}
		protected void UnkownXmlAttributeHandler (object sender, XmlAttributeEventArgs args)
		{
			MessageBox.Show (string.Format ("CPersistStratXml: Unknown Xml attribute line number {0} position {1}",args.LineNumber, args.LinePosition));
		}

		#endregion
		#region System overridables
		#endregion

		#region Member data
		private string m_strXmlRoot;
		#endregion
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				this.DisposeManaged();
				base.Dispose(true);
				return;
			}
			// Release unmanaged resources
			// If disposing equals false, the method has been called by the
			// runtime from inside the finalizer and you should not reference
			// other objects. Only unmanaged resources can be disposed.
			// Call Dispose on your base class.
			base.Dispose(false);
		}
		#endregion
	}
}
