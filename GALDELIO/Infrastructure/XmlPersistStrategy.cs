  using System;
  using System.IO;
  using System.Xml;
  using System.Xml.Serialization;
  using System.Windows.Forms;

  using JallaNex;

namespace Infrastructure { 
  /// <summary>
  /// Persistence strategy with XML.
  /// In many applications Xml is the adequate method to save configuration or other more complex data.
  /// </summary>
  internal class XmlPersistStrategy : PersistStrategy
  {
	#region Fields
	private String m_strXmlRoot;
	#endregion

	#region Construction / Destruction
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="strFileName">name of file</param>
	/// <param name="strSection">section name</param>
	/// <param name="strXmlRoot">root element name</param>
	public XmlPersistStrategy(String strFileName, String strSection, String strXmlRoot) : base (strFileName, strSection)
	{
		// If copying the root name throws, e.g. for null, the base is disposed before the
		// exception leaves the constructor.
		bool bLegalCast = false;
		try
		{
			m_strXmlRoot = String.Copy(strXmlRoot);
			bLegalCast = true;
		}
		finally
		{
			if (bLegalCast == false)
			{
				base.Dispose(true);
			}
		}
	}


	private void Cleanup()
  {
  }

	protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]bool disposing)
	{
		// The finalizer path goes straight to the base. The dispose path runs the empty Cleanup
		// and then the base in finally.
		if (disposing == false)
		{
			base.Dispose(false);
		}
		else
		{
			try
			{
				Cleanup();
			}
			finally
			{
				base.Dispose(true);
			}
		}
	}
	#endregion

	#region Methods / Properties

	/// <summary>
	/// Load the inner XML of the section as string
	/// </summary>
	/// <param name="strKey">Key</param>
	/// <returns>inner XML of the section, null if file or root element is not valid</returns>
	public override string LoadAsString(string strKey)
	{
	  string strNodeText = String.Empty;
	  System.Xml.XmlTextReader reader = null;
	  System.Xml.XmlDocument doc = null;
	  System.Xml.XmlNode root = null;
	  System.Xml.XmlNode node = null;
	  System.Xml.Serialization.XmlSerializer serializer = null;
	  System.Exception excepCaught = null;

	  // A missing file gives null. A present but unparsable file throws from doc.Load, since that
	  // call lies outside the try that catches.
	  if (File.Exists(m_strFileName) == false)
	  {
		return null;
	  }

	  doc = new System.Xml.XmlDocument();

	  reader = new System.Xml.XmlTextReader(m_strFileName);
	  // Whitespace-only nodes are dropped, so InnerXml carries no formatting whitespace.
	  reader.WhitespaceHandling = WhitespaceHandling.None;
	  // With no resolver, external DTDs and entities are not fetched while reading.
	  reader.XmlResolver = null;

	  try
	  {
		doc.Load(reader);
	  }
	  finally
	  {
		reader.Close();
	  }

	  root = doc.DocumentElement;

	  if (root != null)
	  {
		// String.Compare without options is case-sensitive, so the root name must match exactly in
		// case. A mismatch gives null.
		if (String.Compare(root.Name, m_strXmlRoot) != 0)
		{
		  return null;
		}

		try
		{
		  serializer = new System.Xml.Serialization.XmlSerializer(typeof(IntensityControlParams));
		  serializer.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
		  serializer.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);

		  // The indexer returns the first child element with this name. A missing section leaves
		  // the result as String.Empty.
		  node = root[m_strSection];

		  if (node != null)
		  {
			strNodeText = String.Copy(node.InnerXml);
		  }
		}
		catch (Exception e)
		{
		  excepCaught = e;
		  MessageBox.Show(excepCaught.Message);
		  return null;
		}
	  }

	  return strNodeText;
	}

	/// <summary>
	/// Load the parameters corresponding to the given key
	/// </summary>
	/// <param name="strKey">Key</param>
	/// <param name="defVal">pointer to desired return type, this approach was necessary due to the fact
	/// that overloading of gerenics not possible, if inherited the class could not provide the necessary
	/// type information</param>
	/// <param name="nSizeData">void</param>
	/// <param name="ret">return parameter, which indicates if load process was successfull</param>
	public override System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret)
	{
	  System.ValueType pRes = null;
	  System.ValueType pParam = null;
	  System.Xml.XmlTextReader reader = null;
	  System.Xml.XmlDocument doc = null;
	  System.Xml.XmlNode root = null;
	  System.Xml.XmlNode node = null;
	  System.Xml.Serialization.XmlSerializer serializer = null;
	  System.Exception excepCaught = null;
	  String strNodeText = null;
	  // ret stays false on every failure path, and the method returns null whenever ret is false.
	  ret = false;
	  try 
	  {
		if (File.Exists(m_strFileName) == false)
		{
		  ret = false;
		}
		else
		{
				doc = new System.Xml.XmlDocument();

				reader = new System.Xml.XmlTextReader(m_strFileName);
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.XmlResolver = null;
      
				doc.Load(reader);
				reader.Close();

        
				root = doc.DocumentElement;

				if (root == null)
				{
					ret = false;
				}
				else
				{
					if (String.Compare(root.Name, m_strXmlRoot) != 0)
					{
						ret = false;
					}
					else
					{
						serializer = new System.Xml.Serialization.XmlSerializer(typeof(IntensityControlParams));
						serializer.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
						serializer.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);

						node = root[m_strSection];
						
						if (node != null)
						{
							strNodeText = String.Copy(node.InnerXml);

							// The section's inner XML is the serialized IntensityControlParams
							// element written by Save. Unknown nodes or attributes trigger the
							// handlers' message boxes, but deserialization continues.
							pParam = (IntensityControlParams)serializer.Deserialize(new StringReader(strNodeText));

							ret = true;
						}
					}
				}
			}
      }
      catch(Exception e)
      {
		excepCaught = e;
		// Any failure shows a message box, so this must run where UI can be displayed. The caller
		// then gets null with ret false.
		MessageBox.Show(excepCaught.Message);
		pRes = null;
		ret = false;
	  }

	  if (ret == true)
	  {
        pRes = pParam;
      }

      return pRes; 
  }


  /// <summary>
  /// Save the parameters corresponding to the given key
  /// </summary>
  /// <param name="strKey">Key</param>
  /// <param name="pData">Pointer to data which shall be saved</param>
  /// <param name="nSizeData">Size of the data structure</param>
  /// <returns>Return value</returns>
  public override bool Save(string strKey, System.ValueType pData, int nSizeData)
	{  
		System.Xml.XmlNode root;
		System.Xml.XmlDocument doc = null;
		
		System.Xml.XmlNode node;
		System.Xml.XmlNodeList children;
		System.Xml.XmlWriterSettings settings;
		System.Xml.XmlNode curChild;
		System.Xml.XmlTextReader curReader = null;
		System.Xml.XmlWriter writer;

		root = null;
		children = null;
		curChild = null;
		node = null;

		System.IO.TextWriter txtwriter = null;
		System.IO.StringWriter strwriter = null;
		System.Xml.Serialization.XmlSerializer serializer = null; 
		XmlDocument docTemp = null;
		XmlNode sourceNode = null;
		settings = null;

		writer = null;
		System.Exception excepCaught = null;

		try
		{
			int i;
			doc = new System.Xml.XmlDocument();
			curReader = new System.Xml.XmlTextReader(m_strFileName);
			curReader.WhitespaceHandling = WhitespaceHandling.None;
			curReader.XmlResolver = null;

			if (File.Exists(m_strFileName) == true)
			{
				doc.Load(curReader);
				}
			// The reader must be closed before the StreamWriter below reopens the same file for
			// overwrite.
			curReader.Close();

			root = null;
			bool docAppend = true;
			// if children are existing, load existing root and remove first all 
			// children with name strSection, afterwards add the section again
			root = doc.DocumentElement;
			if (root != null)
			{
				docAppend = false;
				if (String.Compare(root.Name, m_strXmlRoot) != 0)
				{
					// A root with a different name causes the whole document to be cleared. Every
					// other section in that file is lost on write.
					doc.RemoveAll();
					root = doc.CreateNode(System.Xml.XmlNodeType.Element, m_strXmlRoot, "");
					docAppend = true;
				}
			}
			else
			{
				root = doc.CreateNode(System.Xml.XmlNodeType.Element, m_strXmlRoot, "");
			}

			children = root.ChildNodes;
			if (children.Count != 0)
			{
				curChild = null;
				// Only the last child named after the section is removed, so earlier duplicates
				// stay in the file.
				for (i = 0; i<children.Count; i++)
				{
					if(String.Compare(children[i].Name, m_strSection) == 0)
					{
						curChild = children[i];
					}
				}
				if (curChild != null)
				{
					// root already contains a node with the given name that equals the key,
					// thus delete the child - later on write actual params
					root.RemoveChild(curChild);
				}
			}
			
			// create node
			node = doc.CreateNode(System.Xml.XmlNodeType.Element, m_strSection,"");

			// Serialize to Node 
			strwriter = new StringWriter();
			serializer = new System.Xml.Serialization.XmlSerializer(typeof(IntensityControlParams));
			
			// pData is serialized as IntensityControlParams. Any other type throws
			// InvalidOperationException, and the catch below turns that into false.
			serializer.Serialize(strwriter, pData);
			
			docTemp = new XmlDocument();
			// The serialized text is parsed into a separate document and imported, because a node
			// from another document cannot be appended directly.
			docTemp.InnerXml = strwriter.GetStringBuilder().ToString();
			sourceNode = doc.ImportNode(docTemp.DocumentElement, true);
			node.AppendChild(sourceNode);

			root.AppendChild(node);
			// Only a newly created root is appended. An existing root is already part of doc.
			if (docAppend == true)
			{
				doc.AppendChild(root);
			}

			// Line indents
			settings = new System.Xml.XmlWriterSettings();
			settings.Indent = true;
			// Output is indented with tabs, one per nesting level.
			settings.IndentChars = ("\t");
			// The file is opened (and emptied) only now, after serialization has succeeded.
			txtwriter = new StreamWriter(m_strFileName, false);
			writer = System.Xml.XmlWriter.Create(txtwriter, settings);

			// probably bug in .NET impl. of XmlWriter, XmlWriter does not close document, thus
			// we use to be resulted in a "unified" XML file containing all presets thus invalid
			// XML file, realized only by reading in the persisted xml file in Visual Studio - crazy.
			doc.WriteTo(writer);
			// The XmlWriter is closed first so its buffer is flushed to txtwriter. Closing
			// txtwriter then writes the file.
			writer.Close();
			txtwriter.Close();
		}
		catch(Exception e)
		{
			excepCaught = e;
			MessageBox.Show(excepCaught.Message);
			// Errors are shown in a message box and reported as false, so no exception leaves
			// Save.
			return false;
		}
		return true;
	}

	/// <summary>
	/// A message box is shown for each unknown node while deserialization continues, so one bad
	/// file can show many boxes.
	/// </summary>
	protected void UnkownXmlNodeHandler(object sender, XmlNodeEventArgs args)
	{
		MessageBox.Show(
			String.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}",
			args.Name,
			args.LineNumber,
			args.LinePosition));
	}

	protected void UnkownXmlAttributeHandler(object sender, XmlAttributeEventArgs args)
	{
		MessageBox.Show(
			String.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}",
			args.LineNumber,
			args.LinePosition));
	}

	#endregion
}; // public class XmlPersistStrategy : PersistStrategy
}; // namespace Infrastructure


//EOF
