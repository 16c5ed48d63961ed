using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ValmeVan;


namespace Infrastructure
{
	// Persist to XML file

	#region internal class XmlParamPersistence
	internal class XmlParamPersistence : PersistStrategyBase
	{
		private string m_strXmlRoot;

		#region public XmlParamPersistence(string strFileName, string strSection, string strXmlRoot)
		/// <summary>
		/// Keeps its own copy of the root tag name; if copying fails the base part is disposed
		/// before the exception is passed on, so a half-built object holds nothing.
		/// </summary>
		public XmlParamPersistence(string strFileName, string strSection, string strXmlRoot)
			: base(strFileName, strSection)
		{
			try 
			{
				// new root tag (replacing default root ) in xml file
				m_strXmlRoot = string.Copy(strXmlRoot);
			}
			catch
			{
				base.Dispose(true);
				throw; //rethrows the exception
			}
		}
		#endregion

		#region private void Free()
		
		private void Free()
		{

		}
		#endregion

		#region public override string LoadAsString(string strKey)
		/// <summary>
		/// Returns null when the file is missing or its root tag differs from the expected one, and
		/// an empty string when the root matches but the section is absent. strKey is not used; the
		/// section comes from the constructor.
		/// </summary>
		public override string LoadAsString(string strKey)
		{
			XmlDocument xmlDoc = null;
			XmlTextReader xmlReader = null;
			XmlNode xmlRootNode = null;
			

			XmlSerializer serializer = null;
			XmlNode xmlSectionNode = null;
			
			
			string strParamsXml = null;

			Exception eException = null;
			
			strParamsXml = String.Empty;

			if(!File.Exists(m_strFileName))
			{
				// xml file doesnt exist no need to issue an error message
				return null;
			}

			xmlDoc = new XmlDocument();
			xmlReader = new XmlTextReader(m_strFileName);
			// With no resolver the reader does not fetch external entities or DTDs named in the
			// file.
			xmlReader.XmlResolver = null;

			xmlReader.WhitespaceHandling = WhitespaceHandling.None;
			// A malformed file throws here, outside the try below, so the caller gets the
			// exception rather than a message box.
			try
			{
				xmlDoc.Load(xmlReader);
			}
			finally
			{
				xmlReader.Close();
			}

			xmlRootNode = xmlDoc.DocumentElement;

			if(xmlRootNode != null)
			{
				
				if(String.Compare(xmlRootNode.Name, m_strXmlRoot) != 0)
				{ 
					return null;
				}

				try
				{

					// The serializer is built and its handlers hooked, but only the section's
					// inner XML text is returned; the text is not deserialized here.
					serializer = new XmlSerializer(typeof(GALDELIOBlobParams));

					
					serializer.UnknownNode += new 
						XmlNodeEventHandler(UnkownXmlNodeHandler);
					
					serializer.UnknownAttribute += new 
						XmlAttributeEventHandler(UnkownXmlAttributeHandler);
				
						// The indexer returns the first child element with this name, or null.
						xmlSectionNode = xmlRootNode[m_strSection];

					
						if(xmlSectionNode != null)
						{
							strParamsXml = String.Copy(xmlSectionNode.InnerXml);
						}
				
				}
				catch(Exception e)
				{
					eException = e;
					MessageBox.Show(eException.Message);
					return null;
				}


			}

			return strParamsXml; 
		}
		#endregion

		#region public override ValueType Load(string strKey, ValueType defVal, int nSizeData, ref bool ret)
		// Reads back what Save wrote into the section; without it ret is false and the default comes back.
		public override ValueType Load(string strKey, ValueType defVal, int nSizeData, ref bool ret)
		{
			string strParamsXml = LoadAsString(strKey);
			ret = !String.IsNullOrEmpty(strParamsXml);
			return ret ? (ValueType)new XmlSerializer(defVal.GetType()).Deserialize(new StringReader(strParamsXml)) : defVal;
		}
		#endregion

		#region public override bool Save(string strKey, ValueType pData, int nSizeData)
		/// <summary>
		/// Rewrites the whole file with the section replaced by a freshly serialized copy of pData;
		/// nSizeData and strKey are not used. Errors are shown in a message box and reported as
		/// false.
		/// </summary>
		public override bool Save(string strKey, ValueType pData, int	nSizeData)
		{
			XmlNode xmlRootNode = null;
			XmlDocument xmlDoc = null;

			int nIndex = 0;

			XmlNode xmlSectionNode = null;
			XmlNode xmlNodeFound = null;

			XmlNodeList xmlNodeList = null;

			XmlWriterSettings settings = null;

			try
			{
				#region checkFileExistence, create xml file if necessary
				xmlDoc = new XmlDocument();
				// The reader is created even when the file does not exist; only Load touches the
				// file, so a missing file leaves an empty document.
				XmlTextReader xmlReader = new XmlTextReader(m_strFileName);
				xmlReader.XmlResolver = null;

				xmlReader.WhitespaceHandling = WhitespaceHandling.None;
				if(File.Exists(m_strFileName))
				{
					xmlDoc.Load(xmlReader);
				}
				xmlReader.Close();
				
				
				xmlRootNode = xmlDoc.DocumentElement;
				
				bool bAppendDocument = true;

				if(xmlRootNode != null)
				{
					// A foreign root tag is dropped with all its content and replaced, so the file
					// then holds only our root.
					bAppendDocument = false; // document element exists, no need to append root element
					// root node exists, check first if its the correct one

					if(String.Compare(xmlRootNode.Name, m_strXmlRoot) != 0)
					{
						// root doesnt match: write new root
						xmlDoc.RemoveAll();
						xmlRootNode = xmlDoc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
						bAppendDocument = true;
					}
					
				}
				else
				{
					// there is no root node yet fpr our xml file: make one
					// and add to document
					xmlRootNode = xmlDoc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
				}
				#endregion		

				// check first if section already exists as a sub node
				xmlNodeList = xmlRootNode.ChildNodes;

				if(xmlNodeList.Count != 0)
				{
					
					xmlNodeFound = null;

					for(nIndex = 0 ; nIndex < xmlNodeList.Count; nIndex++) 
					{
						// If several children share the section name, the loop keeps the last one
						// and only that one is removed.
						if(String.Compare(xmlNodeList[nIndex].Name, m_strSection) == 0)
						{						
							xmlNodeFound = xmlNodeList[nIndex];
						}
					}

					if(xmlNodeFound != null)
					{
						// node found, so remove from xml root tree
						xmlRootNode.RemoveChild(xmlNodeFound);
					}
				}

				//  make and add this node to the XMLroot tree .

				xmlSectionNode = xmlDoc.CreateNode(XmlNodeType.Element, m_strSection, ""); 

				StringWriter stringWriter = null;

				XmlSerializer XmlSer = 
					new XmlSerializer(pData.GetType());
					
				XmlSer.Serialize(stringWriter = new StringWriter(), pData);

				XmlDocument doc = new XmlDocument();

				// Round-tripping through a second document is needed because the serialized text
				// cannot be appended directly; ImportNode moves it into xmlDoc.
				doc.InnerXml = stringWriter.GetStringBuilder().ToString();

				XmlNode oNode = xmlDoc.ImportNode(doc.DocumentElement, true);

				xmlSectionNode.AppendChild(oNode);
				
				xmlRootNode.AppendChild(xmlSectionNode);

				// Only a newly created root is attached; an existing one is already part of the
				// document.
				if(bAppendDocument)
				{
					xmlDoc.AppendChild(xmlRootNode);
				}
				
				// write document to file!
				settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.IndentChars = ("\t");

				// Opening with append false truncates the file at once, so it is opened only after
				// serialization and import have succeeded.
				System.IO.TextWriter writer = new System.IO.StreamWriter(m_strFileName, false);
				XmlWriter writerXml = 
					XmlWriter.Create(writer, settings);

				xmlDoc.WriteTo(writerXml);
				writerXml.Close();
				writer.Close();

			}

			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			
			return true;
		}
		#endregion

		#region	protected void UnkownXmlNodeHandler(object sender, XmlNodeEventArgs args)
		protected void UnkownXmlNodeHandler(object sender, XmlNodeEventArgs args)
		{
			MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}"
				, args.Name, args.LineNumber, args.LinePosition));
		}
		#endregion

		#region protected void UnkownXmlAttributeHandler(object sender, XmlAttributeEventArgs args)

		protected void UnkownXmlAttributeHandler(object sender, XmlAttributeEventArgs args)
		{
			MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}"
				, args.LineNumber, args.LinePosition));
		}
		#endregion

		#region protected override void Dispose(bool bDisposing)
		protected override void Dispose(bool bDisposing)
		{
			if(bDisposing == true)
			{
				try
				{
					Free();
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

	};
	#endregion
}
