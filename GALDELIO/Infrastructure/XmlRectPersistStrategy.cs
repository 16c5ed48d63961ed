using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValmeVan;



namespace Infrastructure 
{
	/// <summary>
	/// CPersistStratXml, 
	/// implements the "persistence" (=saving of ptu device file) strategy
	/// 
	/// The xml persistence strategy looks as follows:
	///
	/// <MyRoot_GALDELIOFidRectParams_ >
	///		<MySection_GALDELIOFidRectParams_ >
	///			<Key0></Key0>
	///			<Key1></Key1>
	///		</MySection_GALDELIOFidRectParams_ >
	/// </MyRoot_GALDELIOFidRectParams_ >
	/// </summary>
	internal class XmlRectPersistStrategy  : PersistStrategy2
	{

		private String m_strXmlRoot;

	
		public XmlRectPersistStrategy(String strFileName, String strSection, String strXmlRoot) 
			: base(strFileName, strSection)
		{
			bool ff = false;
			try
			{
				// String.Copy throws if strXmlRoot is null. ff then stays false and the base is
				// disposed.
				m_strXmlRoot = String.Copy(strXmlRoot);	
				ff = true;
			}
			finally 
			{
				if (!ff)
				{
					base.Dispose(true);
				}
			}

		}
		private void ReleaseManaged()
		{
			
		}
		public override String LoadAsString(String strKey)
		{
			String strParams;
			XmlNode   nodeRoot;
			XmlNode   nodeSelf;
			
			XmlTextReader xmlReader;
			System.Xml.Serialization.XmlSerializer xmlSer;

			XmlDocument xmlDoc;
			xmlDoc = null;
			xmlReader = null;
			nodeRoot = null;
			nodeSelf = null;			
			xmlSer = null;
			nodeSelf = null;
			
			strParams = String.Empty;
			if (!File.Exists(m_strFileName))
			{                
                // A missing file gives null, while a present file with no matching section gives
                // an empty string.
                return null;
			}
			
            xmlDoc  = new XmlDocument();
			xmlReader = new XmlTextReader(m_strFileName);
            xmlReader.WhitespaceHandling = WhitespaceHandling.None;
            // A null resolver stops the reader from fetching external entities or DTDs.
            xmlReader.XmlResolver = null;
            try
            {
                xmlDoc.Load(xmlReader);
            }
            finally
            {
                // The reader is closed also when Load throws, so no file handle is left open.
                xmlReader.Close();
            }
			nodeRoot = xmlDoc.DocumentElement;
			if (nodeRoot != null)
			{
				// find root node


				if (String.Compare(nodeRoot.Name, m_strXmlRoot) != 0)
				{

					// root name doesn't fit
					return null;
				}


				//	find section (parameter struct)
				try
				{
					// The serializer and its handlers are created, but this method only returns
					// the raw inner XML of the section.
					xmlSer = new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOFidRectParams));
					xmlSer.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
					xmlSer.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);
					
					// The section is searched by name. The strKey argument is not used.
					nodeSelf = nodeRoot[m_strSection];
					if (nodeSelf != null)
					{
						strParams = String.Copy(nodeSelf.InnerXml);
					}

				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message);
					return null;
				}
                 
			}
            return strParams;
		}

		// Reads back what Save wrote into the section; without it ret is false and the default comes back.
		public override System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret)
		{
			string strXml = LoadAsString(strKey);
			ret = !string.IsNullOrEmpty(strXml);
			return ret ? (System.ValueType)new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOFidRectParams)).Deserialize(new System.IO.StringReader(strXml)) : defVal;
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public override bool Save(String strKey, ValueType pData, int nSizeData)
		{
			XmlNode nodeRoot = null;
			XmlNode nodeSelf;
            XmlDocument xmlDoc;
			int nIdx;
			XmlNodeList nodeList;
			
			XmlWriterSettings settings;

			nodeRoot = null;
			nodeList = null;
			nodeSelf = null;

				
            System.Xml.Serialization.XmlSerializer xmlSer = null;

            XmlDocument serDoc = null;
			XmlNode     serNode = null;

            XmlWriter writer = null;

            TextWriter stringWriterReal = null;
            StringWriter stringWriterSer = null;

			try
			{
				nIdx = 0;
				xmlDoc = new XmlDocument();
				
				// Creating the reader does not open the file, so a missing file is fine as long as
				// Load is skipped.
				using (XmlTextReader reader = new XmlTextReader(m_strFileName))
                {
					reader.WhitespaceHandling = WhitespaceHandling.None;
					reader.XmlResolver = null;
					if (File.Exists(m_strFileName))
					{
						xmlDoc.Load(reader);
					}
				}

				nodeRoot = null;

				bool bMustAttachToDoc = true;

				nodeRoot = xmlDoc.DocumentElement;
				if (nodeRoot != null)
				{
					// doc element was not null, so it contains
					// something and we now may overwrite existing

					bMustAttachToDoc = false;

					if (String.Compare(nodeRoot.Name, m_strXmlRoot) != 0)
					{
						// root name doesn't fit:
						// delete contained stuff
						
						xmlDoc.RemoveAll();
						// A foreign root is dropped along with all its content, and the file is
						// rewritten with only this store's root.
						nodeRoot = xmlDoc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
						bMustAttachToDoc = true;
					}
				}
				else
				{
					nodeRoot = xmlDoc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
				}
				
				// make sure that no other instance of
				// strKey gets stored here...
				nodeList = nodeRoot.ChildNodes;
				if (nodeList.Count != 0)
				{
					XmlNode nodeToDel = null;

					// Only the last matching section is removed. Earlier duplicates stay in the
					// file.
					for (nIdx = 0; nIdx < nodeList.Count; nIdx++)
					{
						if (String.Compare(nodeList[nIdx].Name, m_strSection) == 0)
						{
							nodeToDel = nodeList[nIdx];
						}
					}

					if (nodeToDel != null)
					{
						nodeRoot.RemoveChild(nodeToDel);
					}
				}

				nodeSelf = xmlDoc.CreateNode(XmlNodeType.Element, m_strSection, "");
				nodeSelf = (XmlNode)nodeSelf;

				// serialize data struct...
				StringWriter textWriterSer = new StringWriter();
			    stringWriterSer = textWriterSer;
				

				xmlSer = new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOFidRectParams));
				xmlSer.Serialize(textWriterSer, pData);
			

				// move data back to xml storage xmlDoc...
				serDoc = new XmlDocument();
				// The serialized text goes through a temporary document so its root element can be
				// imported into xmlDoc.
				serDoc.InnerXml = textWriterSer.GetStringBuilder().ToString();

				serNode = xmlDoc.ImportNode(serDoc.DocumentElement, true);

				nodeSelf.AppendChild(serNode);

				nodeRoot.AppendChild(nodeSelf);

				// a little optimization:
				// root node had to be attached to the document
				if (bMustAttachToDoc)
				{
					// New or replaced roots are attached only after the section is filled in.
					xmlDoc.AppendChild(nodeRoot);
				}
				
				//
				// save xmlDoc (as XmlText) to file
				//
                settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";

                // writing out xml document; the file is opened (and truncated) only now, after
                // serialization has succeeded
                StreamWriter writerReal = new StreamWriter(m_strFileName, false);
                stringWriterReal = writerReal;
                writer = XmlWriter.Create(stringWriterReal, settings);
                
                xmlDoc.WriteTo(writer);
                
                
                // The XmlWriter is closed first to flush it, then the underlying file stream.
                writer.Close();
                stringWriterReal.Close();
			} 
			catch (Exception excC)
			{
				// Any error is reported by a message box and a false result. WriteParamSet turns
				// that false into an exception.
				MessageBox.Show(excC.Message);
				return false;
			}
            
            

			return true;
		}


        protected void UnkownXmlNodeHandler(Object sender, XmlNodeEventArgs args)
        {
            // These handlers show a modal box for each unknown node, which blocks the calling
            // thread.
            MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}",
                args.Name, args.LineNumber, args.LinePosition));
        }

        protected void UnkownXmlAttributeHandler(Object sender, XmlAttributeEventArgs args)
        {
            MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}",
                args.LineNumber, args.LinePosition));
        }



        #region IDisposable Members
        
		/// <summary>
		/// Socalled virtual dtor,
		/// to let the member vars cleanup themselfs
		/// </summary>
		/// <param name="f"></param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
		{
			if (f)
			{
				try
				{
					ReleaseManaged();
				}
				finally
				{
					base.Dispose(true);
				}

			}		
			else
			{
				base.Dispose(false);
			}




		}

        #endregion
	} // end of class CPersistStratXml
}
