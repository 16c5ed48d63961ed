/// <summary>
/// persistance Parameter fuer COMPortSettings
/// </summary>

using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Infrastructure;
using System.Xml.Serialization;

namespace Laser
{
	/// <summary>
	/// Keeps COMPortSettings in an XML file as root element m_strXmlRoot, then child element
	/// m_strSection, then the serialized object. m_strFileName and m_strSection come from the base
	/// class. Load and Save do not consult their strKey argument.
	/// </summary>
	internal class PortSettingsXmlPersist : PortSettingsPersistBase
	{
		// member vars
		private String m_strXmlRoot;

		// method implementations
		public PortSettingsXmlPersist(String strFileName, String strSection, String strXmlRoot)
			: base(strFileName, strSection)
		{
			bool WCallBaseDstructor = false;
			try
			{
				m_strXmlRoot = string.Copy(strXmlRoot);
				WCallBaseDstructor = true;
			}

			finally
			{
				if (!WCallBaseDstructor)
				{
					base.Dispose(true);
				}
			}
		}

		unsafe private void DisposeIt()
		{
		}

		/// <summary>
		/// Gives null with ret false in these cases: the file is missing, the file fails to parse
		/// (a message box is shown), the root name differs, or the section is absent. ret becomes
		/// true only after deserialization succeeds.
		/// </summary>
		override public COMPortSettings Load(string strKey, ref Boolean ret)
		{
			COMPortSettings retVal = null;
			ret = false;

			if (!File.Exists(m_strFileName))
			{
				return retVal;
			}

			XmlDocument doc = new XmlDocument();
			XmlTextReader reader = new XmlTextReader(m_strFileName);
			reader.WhitespaceHandling = WhitespaceHandling.None;
			// With no resolver, external resources such as DTDs referenced by the file are not
			// fetched.
			reader.XmlResolver = null;
			try
			{
				doc.Load(reader);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return retVal;
			}
			finally
			{
				// The reader is closed whether parsing succeeded or not.
				reader.Close();
			}

			XmlNode docNode = doc.DocumentElement;
			XmlNode Node = null;
			if (null != docNode)
			{
				// This comparison is case-sensitive, so a root named differently only by case
				// counts as a mismatch.
				if (String.Compare(docNode.Name, m_strXmlRoot) != 0)
				{
					return retVal;
				}
				try
				{
					// find segment root
					XmlSerializer serializer = new XmlSerializer(typeof(COMPortSettings));
					// Unknown nodes and attributes each show a message, but deserialization goes
					// on and skips them.
					serializer.UnknownNode += new System.Xml.Serialization.XmlNodeEventHandler(UnkownXmlNodeHandler);
					serializer.UnknownAttribute += new System.Xml.Serialization.XmlAttributeEventHandler(UnkownXmlAttributeHandler);

					// The indexer returns the first child element with this name. Its InnerXml is
					// the COMPortSettings element that Save wrote there.
					Node = docNode[m_strSection];
					if (null != Node)
					{
						StringReader stream = new StringReader(Node.InnerXml);
						retVal = (COMPortSettings)serializer.Deserialize(stream);
						ret = true;
					}
				}
				catch (Exception ex)
				{
					// exception handling ////////////////////
					MessageBox.Show(ex.Message);
					return retVal;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Read-modify-write: the existing document is loaded, the section is replaced, and the
		/// whole file is rewritten. Any exception shows a message and returns false.
		/// </summary>
		override public Boolean Save(string strKey, COMPortSettings pData)
		{
			XmlNode rootNode = null;
			XmlDocument doc = null;
			int i = 0;
			XmlNode segmentRoot = null;
			XmlNodeList rootList;
			XmlNode node;
			XmlTextReader reader = null;

			try
			{
				doc = new XmlDocument();
				if (File.Exists(m_strFileName))
				{
					FileAttributes attr = FileAttributes.Normal;
					// Resetting attributes to Normal clears ReadOnly, so the StreamWriter below
					// can overwrite the file.
					File.SetAttributes(m_strFileName, attr);
				}

				reader = new XmlTextReader(m_strFileName);
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.XmlResolver = null;
				if (File.Exists(m_strFileName))
				{
					doc.Load(reader);
				}

				reader.Close();

				rootNode = null;
				Boolean bAddNode = true;
				rootNode = doc.DocumentElement;
				if (null != rootNode)
				{
					bAddNode = false;
					// A file whose root has another name is emptied entirely, and any other
					// content in it is lost.
					if (String.Compare(rootNode.Name, m_strXmlRoot) != 0)
					{
						doc.RemoveAll();
						rootNode = doc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
						bAddNode = true;
					}
				}
				else
				{
					// An empty or new document gets a fresh root. bAddNode stays true, so the root
					// is attached at the end.
					rootNode = doc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
				}

				rootList = rootNode.ChildNodes;

				if (rootList.Count > 0)
				{
					node = null;
					// If the section name occurs more than once, only the last match is kept and
					// removed, so earlier duplicates remain.
					for (i = 0 ; i < rootList.Count ; i++)
					{
						if (String.Compare(rootList[i].Name, m_strSection) == 0)
						{
							node = rootList[i];
						}
					}
					if (null != node)
					{
						rootNode.RemoveChild(node);
					}
				}

				segmentRoot = doc.CreateNode(XmlNodeType.Element, m_strSection, "");
				// serialize node
				System.IO.StringWriter strWriter = new System.IO.StringWriter();

				XmlSerializer serializer = new XmlSerializer(typeof(COMPortSettings));
				serializer.Serialize(strWriter, pData);
				XmlDocument doc2 = new XmlDocument();
				// The serializer output is parsed into its own document so that its root element
				// can be deep-copied into doc with ImportNode.
				doc2.InnerXml = strWriter.GetStringBuilder().ToString();

				XmlNode root2 = doc.ImportNode(doc2.DocumentElement, true);
				segmentRoot.AppendChild(root2);
				rootNode.AppendChild(segmentRoot);
				if (bAddNode)
				{
					doc.AppendChild(rootNode);
				}

				XmlWriterSettings s = new XmlWriterSettings();
				s.Indent = true;
				s.IndentChars = "\t";
				// The file is opened (and emptied) only after serialization has succeeded.
				TextWriter writer = new StreamWriter(m_strFileName, false);
				XmlWriter w = XmlWriter.Create(writer, s);
				doc.WriteTo(w);
				w.Close();
				writer.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reports the name and position of an XML node that COMPortSettings has no member for.
		/// </summary>
		protected void UnkownXmlNodeHandler(object sender, System.Xml.Serialization.XmlNodeEventArgs args)
		{
			MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}",
				args.Name, args.LineNumber, args.LinePosition));
		}

		/// <summary>
		/// Reports only the position of an unknown attribute, not its name.
		/// </summary>
		protected void UnkownXmlAttributeHandler(object sender, System.Xml.Serialization.XmlAttributeEventArgs args)
		{
			MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}",
				args.LineNumber, args.LinePosition));
		}

		/// <summary>
		/// Unlike the disposing path, the finalizer path skips local cleanup and calls only
		/// base.Dispose(false).
		/// </summary>
		override protected void Dispose(System.Boolean bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					DisposeIt();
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

	}
}
