/*
 * Keeps one named section inside an XML file whose root element must have a given name, storing a
 * ValmeVan.GALDELIOFidParams value there. Save reads the existing file if there is one, removes
 * the old section, serializes the value into a new section and rewrites the whole file with tab
 * indentation. LoadAsString returns the section's inner XML, and Load turns that text back into a
 * value. The strKey and nSizeData parameters are not read by any method here. Errors caught during
 * loading or saving are shown in a message box instead of being thrown.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace Infrastructure
{
    internal class XmlSectionStore : PersistStrategyBase2
    {
        /// <summary>
        /// Root element name that both reading and writing require; a file whose root has another
        /// name counts as foreign.
        /// </summary>
        string m_strXmlRoot;
        public XmlSectionStore(string strFileName, string strSection, string strXmlRoot)
            : base(strFileName, strSection)
        {
            // bRes stays false if copying the root name throws (for example on a null name), so
            // the finally block disposes the base before the exception propagates.
            bool bRes = false;
            try
            {
                m_strXmlRoot = string.Copy(strXmlRoot);
                bRes = true;
            }
            finally
            {
                if (!bRes)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Holds nothing to release; Dispose calls it so that managed cleanup has one place.
        /// </summary>
        private void ReleaseManagedResources()
        {
            return;
        }

        public override string LoadAsString(string strKey)
        {
            string strData = null;

            XmlDocument xmlDoc = null;
            XmlTextReader xmlReader = null;
            XmlNode xmlRoot = null;
            XmlSerializer serializer = null;

            strData = String.Empty;
            XmlNode xmlSect = null;
            Exception e = null;
            if (!File.Exists(m_strFileName))
            {
                // A missing file yields null, which Load treats the same as an empty section.
                return null;
            }
            xmlDoc = new XmlDocument();
            xmlReader = new XmlTextReader(m_strFileName);
            xmlReader.XmlResolver = null;
            xmlReader.WhitespaceHandling = WhitespaceHandling.None;
            try
            {
                xmlDoc.Load(xmlReader);
            }
            finally
            {
                // The reader is closed even when parsing fails; a parse exception is not caught
                // here and reaches the caller.
                xmlReader.Close();
            }

            // Check if XML-File belongs to Class / Structure
            xmlRoot = xmlDoc.DocumentElement;

            if (xmlRoot != null)
            {
                if (String.Compare(xmlRoot.Name, m_strXmlRoot) != 0)
                {
                    // A root name mismatch gives null, while an existing root without the section
                    // gives String.Empty; Load treats both as "not found".
                    return null;
                }

                try
                {
                    serializer = new XmlSerializer(typeof(ValmeVan.GALDELIOFidParams));
                    serializer.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
                    serializer.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);
                    // The indexer returns the first child element with the section's name, or
                    // null.
                    xmlSect = xmlRoot[m_strSection];
                    if (xmlSect != null)
                    {
                        strData = String.Copy(xmlSect.InnerXml);
                    }
                }
                catch (System.Exception ex)
                {
                    e = ex;
                    MessageBox.Show(e.Message);
                    return null;
                }
            }
            return strData;
        }

        // Reads back what Save wrote into the section; without it ret is false and the default comes back.
        public override System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret)
        {
        	string strXml = LoadAsString(strKey);
        	ret = !string.IsNullOrEmpty(strXml);
        	// The section's inner XML is the complete serialized GALDELIOFidParams element that
        	// Save placed there, so it deserializes directly.
        	return ret ? (System.ValueType)new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOFidParams)).Deserialize(new System.IO.StringReader(strXml)) : defVal;
        }

        public override bool Save(string strKey, System.ValueType pData,int nSizeData)
        {
            int i = 0;
            XmlDocument xmlDoc = null;
            XmlNode pRoot = null, pSect;
            XmlNodeList xmlNodeList;
            XmlNode pOld;
            
            XmlTextReader xmlReader = null;
            
            pRoot = null;
            xmlNodeList = null;
            pOld = null;
            pSect = null;

            XmlWriter w;
            XmlDocument xmlFrag;
            StringWriter s;

            TextWriter writer = null;
            s = null;
            XmlSerializer serializer = null;
            xmlFrag = null;
            XmlNode pFrag;
            XmlWriterSettings xmlSetting;
            w = null;
            Exception e = null;
            bool bNewDoc;

            try
            {
                i = 0;

                xmlDoc = new XmlDocument();
                xmlReader = new XmlTextReader(m_strFileName);
                xmlReader.XmlResolver = null;
                xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                // The document is loaded only when the file exists, so the first Save starts from
                // an empty document.
                if (File.Exists(m_strFileName))
                {
                    xmlDoc.Load(xmlReader);
                }
                xmlReader.Close();
                pRoot = null;
                bNewDoc = true;

                pRoot = xmlDoc.DocumentElement;
                if (pRoot != null)
                {
                    bNewDoc = false;
                    if (String.Compare(pRoot.Name, m_strXmlRoot) != 0)
                    {
                        // The foreign content is discarded and a fresh root is built, so saving
                        // over another kind of file replaces it completely.
                        xmlDoc.RemoveAll();
                        pRoot = xmlDoc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
                        bNewDoc = true;
                    }
                }
                else
                {
                    pRoot = xmlDoc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
                }

                xmlNodeList = pRoot.ChildNodes;
                if (xmlNodeList.Count > 0)
                {
                    pOld = null;
                    // The loop keeps the last matching child, and only that one is removed. With
                    // children [A, Sec, B, Sec], the Sec at index 3 is removed and the one at
                    // index 1 stays.
                    for (i = 0; i < xmlNodeList.Count; i++)
                    {
                        if (String.Compare(xmlNodeList[i].Name, m_strSection) == 0)
                        {
                            pOld = xmlNodeList[i];
                        }
                    }
                    if (pOld != null)
                    {
                        pRoot.RemoveChild(pOld);
                    }
                }
                // The new section is appended at the end of the root's children, so a re-saved
                // section moves after its siblings.
                pSect = xmlDoc.CreateNode(XmlNodeType.Element, m_strSection, "");

                s = new StringWriter();
                serializer = new XmlSerializer(typeof(ValmeVan.GALDELIOFidParams));

                serializer.Serialize(s, pData);
                xmlFrag = new XmlDocument();
                // The serializer's output is parsed into a separate document. Its element must be
                // imported before it can be appended to xmlDoc, because nodes cannot be moved
                // directly between documents.
                xmlFrag.InnerXml = s.GetStringBuilder().ToString();
                pFrag = xmlDoc.ImportNode(xmlFrag.DocumentElement, true);
                pSect.AppendChild(pFrag);

                pRoot.AppendChild(pSect);
                // Only a newly created root has to be attached to the document; an existing root
                // is already part of it.
                if (bNewDoc)
                {
                    xmlDoc.AppendChild(pRoot);
                }

                xmlSetting = new XmlWriterSettings();
                xmlSetting.Indent = true;
                xmlSetting.IndentChars = "\t";
                // Opening with append false empties the file at once, so it is opened only after
                // the serializing has succeeded.
                writer = new StreamWriter(m_strFileName, false);
                w = XmlWriter.Create(writer, xmlSetting);
                xmlDoc.WriteTo(w);
                // Closing the XmlWriter first flushes its buffered output into the StreamWriter
                // before that writer closes the file.
                w.Close();
                writer.Close();
            }
            catch (System.Exception ex)
            {
                e = ex;
                MessageBox.Show(e.Message);
                return false;
            }

            return true;
        }

        protected void UnkownXmlNodeHandler(object sender, XmlNodeEventArgs args)
        {
            // Called if deserialization meets a node that GALDELIOFidParams does not map; it
            // reports the node's name and position.
            MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition));
        }
        protected void UnkownXmlAttributeHandler(object sender, XmlAttributeEventArgs args)
        {
            // Reports only the position, because the attribute's name is not included in the
            // message.
            MessageBox.Show(String.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}", args.LineNumber, args.LinePosition));
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes sure the base is disposed even if the local release
                // throws.
                try
                {
                    // Release the managed resources
                    this.ReleaseManagedResources();
                }
                finally
                {
                    // Dispose the base object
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
