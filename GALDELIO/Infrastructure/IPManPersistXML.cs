/*
 * Stores settings in an XML file as one serialized element inside a named section element under a
 * fixed root element. LoadAsString opens the file, checks the root name and returns the section's
 * inner XML as text. Save reloads the file, builds a fresh root when the file is missing, empty or
 * has a different root, removes an existing section of the same name, serializes the value with
 * XmlSerializer, and rewrites the whole file indented with tabs. Errors caught in either method
 * are shown in a message box and reported as null or false. PersistParam binds a key name to a
 * strategy and forwards its calls, passing the marshaled size of a default settings instance.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace Infrastructure
{
    abstract class XmlPersistStrategy : PersistStrategy
    {
        /// <summary>
        /// Required name of the document element; files with any other root are ignored by
        /// LoadAsString and replaced by Save.
        /// </summary>
        private string m_strXmlRoot;

        public XmlPersistStrategy(string strFileName, string strSection, string strXmlRoot)
            : base(strFileName, strSection)
        {
            m_strXmlRoot = String.Copy(strXmlRoot);
        }

        /// <summary>
        /// The lookup goes by m_strSection; strKey is not consulted. A missing file or a wrong root
        /// gives null, and a missing section gives the empty string.
        /// </summary>
        public override string LoadAsString(string strKey)
        {
            string val = "";

            XmlDocument doc = null;
            XmlTextReader tdoc = null;
            XmlSerializer ser = null;

            if (File.Exists(m_strFileName) == false)
                return null;

            doc = new XmlDocument();
            tdoc = new XmlTextReader(m_strFileName);
            // A null resolver keeps the reader from fetching external resources such as DTDs.
            tdoc.XmlResolver = null;
            // Dropping whitespace nodes keeps the tab indentation written by Save from turning
            // into child nodes.
            tdoc.WhitespaceHandling = WhitespaceHandling.None;
            doc.Load(tdoc);

            // Closing the reader right after loading releases the file handle before any further
            // work.
            tdoc.Close();

            XmlNode rt = doc.DocumentElement;

            if (rt != null)
            {
                if (String.Compare(rt.Name, m_strXmlRoot) != 0)
                    return null;

                try
                {
                    ser = new XmlSerializer(typeof(JallaNex.AF_Settings));

                    ser.UnknownNode += new XmlNodeEventHandler(UnkownXmlNodeHandler);
                    ser.UnknownAttribute += new XmlAttributeEventHandler(UnkownXmlAttributeHandler);

                    // The indexer returns the first child element with the section name; its
                    // InnerXml is the serialized settings element as text.
                    XmlNode selNode = rt[m_strSection];

                    if (selNode != null)
                    {
                        val = String.Copy(selNode.InnerXml);
                    }
                }
                catch (System.Exception e)
                {
                    Exception ex = e;

                    // Only exceptions inside this try are mapped to null; an exception from
                    // doc.Load above propagates to the caller.
                    MessageBox.Show(ex.Message);

                    return null;
                }
            }

            return val;
        }

        /// <summary>
        /// The section is chosen by m_strSection; strKey and nSizeData do not affect what is
        /// written.
        /// </summary>
        public override bool Save(string strKey, ValueType pData, int nSizeData)
        {
            XmlNode rt = null;
            XmlDocument doc = null;
            int ix;
            XmlNode oldNode;
            XmlNodeList nodes;
            XmlWriterSettings settings;
            XmlWriter xw;
            XmlNode el = null;
            oldNode = null;
            nodes = null;

            try
            {
                doc = new XmlDocument();
                XmlTextReader tdoc = new XmlTextReader(m_strFileName);
                tdoc.XmlResolver = null;
                tdoc.WhitespaceHandling = WhitespaceHandling.None;
                // When the file does not exist, doc stays empty and a new root is created below.
                if (File.Exists(m_strFileName))
                    doc.Load(tdoc);

                tdoc.Close();

                // True when the new root still has to be attached at the end (empty document or
                // wrong root).
                Boolean docInitialized = true;
                rt = doc.DocumentElement;
                if (rt != null)
                {
                    // After RemoveAll on a wrong root, a fresh root is created and attached at the end.
                    docInitialized = false;

                    //  first, check for a root-node with the correct name
                    if (String.Compare(rt.Name, m_strXmlRoot) != 0)
                    {
                        /* wrong document type */
                        doc.RemoveAll();
                        rt = doc.CreateElement(m_strXmlRoot);
                        docInitialized = true;
                    }
                }
                else
                {
                    rt = doc.CreateElement(m_strXmlRoot);
                }

                /* delete section that may be already existing */
                nodes = rt.ChildNodes;

                if (nodes.Count != 0)
                {
                    oldNode = null;
                    // The loop keeps the last match, so with two sections of the same name only
                    // the second is removed and the first stays.
                    for (ix = 0; ix < nodes.Count; ix++)
                    {
                        if (String.Compare(nodes[ix].Name, m_strSection) == 0)
                        {
                            oldNode = (nodes[ix]);
                        }
                    }
                    if (oldNode != null)
                    {
                        rt.RemoveChild(oldNode);
                    }
                }
                el = doc.CreateElement(m_strSection);

                /* serialize the new node and add it at the end */
                StringWriter mem = new StringWriter();
                XmlSerializer ser = new XmlSerializer(typeof(JallaNex.AF_Settings));
                // Serializing to a string and loading it into tmpDoc gives a separate document,
                // and ImportNode copies its element into doc, because nodes cannot be moved
                // between documents.
                ser.Serialize(mem, pData);
                XmlDocument tmpDoc = new XmlDocument();
                tmpDoc.InnerXml = mem.GetStringBuilder().ToString();

                XmlNode xNode = doc.ImportNode((XmlNode)(tmpDoc.DocumentElement), true);
                el.AppendChild(xNode);
                rt.AppendChild(el);

                // A root taken from the loaded file is already attached, so only a newly created
                // root is appended; appending the loaded one again would throw.
                if (docInitialized)
                    doc.AppendChild(rt);

                settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                // Opening the writer truncates the file at once, so it is opened only after the
                // serializing has succeeded.
                StreamWriter mfOut = new StreamWriter(m_strFileName, false);
                xw = XmlWriter.Create(mfOut, settings);

                doc.WriteTo(xw);

                // The XmlWriter is closed before the StreamWriter so its buffered output reaches
                // the stream first.
                xw.Close();
                mfOut.Close();
            }
            catch (System.Exception e)
            {
                Exception ex = e;
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;

        }

        /// <summary>
        /// These handlers report unknown nodes and attributes by message box when the serializer
        /// raises its UnknownNode and UnknownAttribute events.
        /// </summary>
        protected void UnkownXmlNodeHandler(Object sender, XmlNodeEventArgs args)
        {
            MessageBox.Show(string.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition));
        }

        protected void UnkownXmlAttributeHandler(Object sender, XmlAttributeEventArgs args)
        {
            MessageBox.Show(string.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}", args.LineNumber, args.LinePosition));
        }
    }

    class PersistParam : ILPKFPersistParam
    {
        protected PersistStrategy m_pPersist;

        public PersistParam(string strKeyName, PersistStrategy pPersist)
            : base(strKeyName)
        {

            m_pPersist = pPersist;
        }

        /// <summary>
        /// The length comes from Marshal.SizeOf on a freshly constructed default AF_Settings, so it
        /// is the same on every call, whatever value is passed to Write or Read.
        /// </summary>
        public int GetDataLen()
        {
            ValueType val = null;

            JallaNex.AF_Settings defaultSettings = new JallaNex.AF_Settings();

            val = defaultSettings;
            int sizeLpkfip = System.Runtime.InteropServices.Marshal.SizeOf(val.GetType());

            IDisposable dval = null;
            dval = val as IDisposable;
            if (dval != null)
                dval.Dispose();

            return sizeLpkfip;

        }

        /// <summary>
        /// Forwards the key, the value and the marshaled size to the strategy's Save and returns
        /// its success flag unchanged.
        /// </summary>
        public virtual bool Write(ValueType val)
        {
            bool ret = m_pPersist.Save(m_strKeyName, val, GetDataLen());
            return ret;
        }

        /// <summary>
        /// The strategy fills ret, and defVal is passed through to it for the case when no data is
        /// found.
        /// </summary>
        public virtual ValueType Read(ValueType defVal, ref bool ret)
        {
            ValueType outVal = m_pPersist.Load(m_strKeyName, defVal, GetDataLen(), ref ret);
            return outVal;
        }

        public virtual string ReadAsString()
        {
            string ret = m_pPersist.LoadAsString(m_strKeyName);
            return ret;
        }
    }
}
