/*
 * Saves and loads one calibration parameter set as XML, with access guarded by a monitor.
 * ParamPersister keeps the current set as a boxed value in m_Params. Under Lock/Unlock on m_lock,
 * it passes that value and the strategy in m_persistXml to a short-lived PersistedParam with the
 * fixed key "dummy". XmlPersistStrategy2 is a strategy that reads or rewrites a file whose root
 * element must have the configured root name and that keeps each set as serialized XML inside a
 * child element named by the section. The strategy reports failures in a message box and returns
 * false or the default value; WriteParam turns a false write into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using Infrastructure;
using ValmeVan;
namespace Infrastructure
{
    #region DataBase
    /// <summary>
    /// Owns the current parameter set and serializes access to it: each public member enters the
    /// monitor on m_lock before it reads or replaces m_Params. Disposing, whether explicit or from
    /// the finalizer, disposes m_Params when its boxed value implements IDisposable.
    /// </summary>
    public class ParamPersister : IDisposable
    {
    #region Members
        string m_strRoot;
        /// <summary>
        /// Boxed object used as the monitor target; all callers lock this same box, because a value
        /// boxed again elsewhere would be a different lock object.
        /// </summary>
        ValueType m_lock;
        PersistStrategyBase m_persistXml;
        /// <summary>
        /// Current parameter set, held boxed; Load replaces it with a GALDELIOBlobCalibParams, and
        /// GetParamSet unboxes it as that type.
        /// </summary>
        ValueType m_Params;
    #endregion
        #region Helpers
        /// <summary>
        /// Wraps one read in a PersistedParam that is disposed even when Read throws; ret is passed
        /// through by reference so the caller sees the read's success flag, and defVal is handed to
        /// the read as its fallback.
        /// </summary>
        ValueType ReadParam(string strKey, PersistStrategyBase strat, ValueType defVal, ref bool ret)
        {
            PersistedParam param = null;
            ValueType val;
            param = new PersistedParam(strKey, strat);
            try
            {
                val = param.Read(defVal, ref ret);
            }
            finally
            {
                param.Dispose();
            }
            return val;
        }
        /// <summary>
        /// Writes pParam through a temporary PersistedParam, disposes it on every path, and turns a
        /// false result from Write into an exception that names strKey.
        /// </summary>
        void WriteParam(ValueType pParam, string strKey, PersistStrategyBase strat)
        {
            PersistedParam param = null;
            string strMsg = null;
            bool blSaveOk;
            param = new PersistedParam(strKey, strat);
            try
            {
                blSaveOk = param.Write(pParam);
                if (!blSaveOk)
                {
                    // A failed write is rethrown as FileNotFoundException; Save has no catch, so
                    // it reaches the caller after Save has released the monitor.
                    strMsg = string.Format("CPersistParamSetXML: Could not write parameter {0}, maybe file is write protected", strKey);
                    throw new System.IO.FileNotFoundException(strMsg);
                }
            }
            finally
            {
                param.Dispose();
            }
        }
        /// <summary>
        /// Only boxed values that implement IDisposable are disposed; a null m_Params or a plain
        /// struct is left alone.
        /// </summary>
        void CleanUp()
        {
            IDisposable p = m_Params as IDisposable;
            if (p != null)
            {
                p.Dispose();
            }
        }
        void Dispose2()
        {
            CleanUp();
        }
        #endregion
        /// <summary>
        /// Persists the current set under the fixed key "dummy"; the lock is held for the whole
        /// write, so a concurrent ParamSetRef set cannot swap m_Params during the save.
        /// </summary>
        public void Save()
        {
            Lock();
            try
            {
                WriteParam(m_Params, "dummy", m_persistXml);
            }
            finally
            {
                Unlock();
            }
        }
        /// <summary>
        /// pDef is the fallback passed to the read; m_Params is replaced only when the read returns
        /// non-null, so a null result keeps the previous set.
        /// </summary>
        public void Load(ValueType pDef)
        {
            ValueType pParamSet = null;
            Lock();
            try
            {
                bool blRetFromLoad = false;
                pParamSet = ReadParam("dummy", m_persistXml, pDef, ref blRetFromLoad);
                if (pParamSet != null)
                {
                    // The cast throws InvalidCastException if the strategy returns any other boxed
                    // type; the lock is still released.
                    m_Params = (GALDELIOBlobCalibParams)pParamSet;
                }
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Hands back the set by unboxing m_Params into pParams, so the caller gets its own copy of
        /// the struct; the unboxing throws if m_Params is null or holds another type.
        /// </summary>
        public void GetParamSet(ref GALDELIOBlobCalibParams pParams)
        {
            Lock();
            pParams = (GALDELIOBlobCalibParams)m_Params;
            Unlock();
        }
        /// <summary>
        /// Reads or replaces the boxed set itself under the lock; the getter returns the same box
        /// reference that m_Params holds, not an unboxed copy.
        /// </summary>
        public ValueType ParamSetRef
        {
            set { Lock(); m_Params = value; Unlock(); }
            get
            {
                ValueType pDummy = null;
                Lock();
                pDummy = m_Params;
                Unlock();
                return pDummy;
            }
        }
        void Lock()
        {
            Monitor.Enter(m_lock);
        }
        void Unlock()
        {
            Monitor.Exit(m_lock);
        }
        #region IDisposable Members
        /// <summary>
        /// Both branches end in CleanUp (the disposing branch through Dispose2), so explicit
        /// disposal and finalization release m_Params the same way.
        /// </summary>
        protected virtual void Dispose(
                    [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Dispose2();
                return;
            }
            CleanUp();
        }

        /// <summary>
        /// Suppressing finalization after Dispose(true) keeps the finalizer from running CleanUp a
        /// second time on an already disposed set.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        ~ParamPersister()
        {
            Dispose(false);
        }
    }
    #endregion
    #region Persistency
    #region Persistency - TXT
    #endregion
    #region Persistency - XML
    /// <summary>
    /// Strategy that stores each section as a child element of a root element named m_strXmlRoot,
    /// in the file named by the inherited m_strFileName.
    /// </summary>
    class XmlPersistStrategy2 : PersistStrategyBase
    {
        [MarshalAs(UnmanagedType.LPStr)]
        string m_strXmlRoot;
    #region Constructor/Destructor
        public XmlPersistStrategy2(
                            [MarshalAs(UnmanagedType.LPStr)] string strFileName,
                            [MarshalAs(UnmanagedType.LPStr)] string strSection,
                            [MarshalAs(UnmanagedType.LPStr)] string strXmlRoot)
            : base(strFileName, strSection)
        {
            // If copying strXmlRoot throws (string.Copy rejects null), the flag stays false, so
            // the finally block disposes the base before the exception leaves the constructor.
            bool blAllMemoryAllocated = false;
            try
            {
                m_strXmlRoot = string.Copy(strXmlRoot);
                blAllMemoryAllocated = true;
            }
            finally
            {
                if (!blAllMemoryAllocated)
                    base.Dispose(true);
            }
        }
        void CleanUp()
        {
            // nothing to do
        }
    #endregion
    #region Helpers
        /// <summary>
        /// Returns null when the file is missing, the root has another name, or the lookup throws;
        /// returns the section's inner XML when that element exists; otherwise returns an empty
        /// string. The element is named by m_strSection and strKey is not consulted; parse errors
        /// from doc.Load propagate to the caller.
        /// </summary>
        public override string LoadAsString([MarshalAs(UnmanagedType.LPStr)] string strKey)
        {
            if (!System.IO.File.Exists(m_strFileName))
                return null;
            XmlDocument doc = new XmlDocument();
            XmlTextReader xmlReader = new XmlTextReader(m_strFileName);

            xmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
            // With no resolver, external entities and DTD references in the file are not fetched.
            xmlReader.XmlResolver = null;

            try
            {
                doc.Load(xmlReader);
            }
            finally
            {
                // The reader is closed also when a parse error leaves Load.
                xmlReader.Close();
            }

            XmlNode root = doc.DocumentElement;
            if (root != null)
            {
                // The comparison is case-sensitive, so a root whose name differs only in case
                // counts as foreign and yields null.
                if (string.Compare(root.Name, m_strXmlRoot) != 0)
                    return null;

                try
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(GALDELIOBlobCalibParams));
                    serializer.UnknownNode += new XmlNodeEventHandler(this.UnkownXmlNodeHandler);
                    serializer.UnknownAttribute += new XmlAttributeEventHandler(this.UnkownXmlAttributeHandler);
                    // The indexer returns the first child element with that name; for example,
                    // root children <A/><S>x</S> with section "S" return "x".
                    XmlNode section = root[m_strSection];
                    if (section != null)
                    {
                        return string.Copy(section.InnerXml);
                    }
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return null;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Rewrites the whole file. The root keeps its other sections and gets a fresh section
        /// element that holds pData, serialized by its runtime type. strKey and nSizeData are not
        /// consulted. Any exception is shown in a message box and reported as false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Save([MarshalAs(UnmanagedType.LPStr)] string strKey, ValueType pData, int nSizeData)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlTextReader xmlReader = new XmlTextReader(m_strFileName);
                xmlReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                xmlReader.XmlResolver = null;

                // Without this check a missing file would make Load throw; a new file instead
                // starts from an empty document.
                if (System.IO.File.Exists(m_strFileName))
                {
                    doc.Load(xmlReader);
                }
                xmlReader.Close();
                XmlNode root = null;
                bool blAddRootNode = true;
                root = doc.DocumentElement;
                if (root != null)
                {
                    // not my section
                    blAddRootNode = false;
                    // A root with another name drops the whole existing document, and a new root
                    // is built; blAddRootNode is set again so that root is attached below.
                    if (string.Compare(root.Name, m_strXmlRoot) != 0)
                    {
                        doc.RemoveAll();
                        root = doc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
                        blAddRootNode = true;
                    }
                }
                else
                {
                    root = doc.CreateNode(XmlNodeType.Element, m_strXmlRoot, "");
                }
                // remove my entry first
                XmlNodeList nodeList = root.ChildNodes;
                if (nodeList.Count != 0)
                {
                    XmlNode cptbiNode = null;
                    // find my entry first
                    int nIdx = 0;
                    // The loop keeps scanning after a match, so only the last child with the
                    // section name is removed; children A, S, B, S with section S lose the second
                    // S and keep the first.
                    for (; nIdx < nodeList.Count; nIdx++)
                    {
                        if (string.Compare(nodeList[nIdx].Name, m_strSection) == 0)
                        {
                            cptbiNode = (nodeList[nIdx]);
                        }
                    }
                    if (cptbiNode != null)
                        root.RemoveChild(cptbiNode);
                }
                XmlNode sectionNode = doc.CreateNode(XmlNodeType.Element, m_strSection, "");

                StringWriter stringWriter = new StringWriter();
                System.Xml.Serialization.XmlSerializer serializer =
                        new System.Xml.Serialization.XmlSerializer(pData.GetType());
                serializer.Serialize(stringWriter, pData);
                // Serializing to text and parsing it into a separate document gives a node that
                // ImportNode can copy into doc, because a node cannot be appended to a document
                // other than its own.
                XmlDocument xTemp = new XmlDocument();
                xTemp.InnerXml = stringWriter.GetStringBuilder().ToString();
                XmlNode xDest = doc.ImportNode(xTemp.DocumentElement, true);
                sectionNode.AppendChild(xDest);
                root.AppendChild(sectionNode);
                // An existing root is already part of doc; only a newly created root is attached
                // here, as the document element.
                if (blAddRootNode)
                    doc.AppendChild(root);

                // save
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                // Opening with append false truncates the file immediately, so it is opened only
                // after serialization has succeeded.
                TextWriter textWriter = new StreamWriter(m_strFileName, false);
                var xw = System.Xml.XmlWriter.Create(textWriter, settings);
                doc.WriteTo(xw);
                xw.Close();
                textWriter.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Deserializes the section text as the runtime type of defVal, so defVal must be non-null;
        /// ret becomes true only on success. A missing file, a foreign root or an absent section
        /// returns defVal with ret false, and so does a deserialization error once its message box
        /// is closed.
        /// </summary>
        public override ValueType Load([MarshalAs(UnmanagedType.LPStr)] string strKey, ValueType defVal, int nSizeData, ref bool ret)
        {
            ret = false;
            string strSection = LoadAsString(strKey);
            if (string.IsNullOrEmpty(strSection))
                return defVal;
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(defVal.GetType());
                serializer.UnknownNode += new XmlNodeEventHandler(this.UnkownXmlNodeHandler);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(this.UnkownXmlAttributeHandler);
                // The section's inner XML is the single element that Save wrote, so it parses as a
                // standalone document.
                ValueType val = (ValueType)serializer.Deserialize(new StringReader(strSection));
                ret = true;
                return val;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return defVal;
            }
        }
        /// <summary>
        /// Runs for each unknown node during deserialization; each node opens its own modal message
        /// box, and deserialization resumes once that box is closed.
        /// </summary>
        protected void UnkownXmlNodeHandler(System.Object sender, XmlNodeEventArgs args)
        {
            MessageBox.Show(
                string.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition)
            );
        }

        protected void UnkownXmlAttributeHandler(System.Object sender,
                                                 XmlAttributeEventArgs args)
        {
            MessageBox.Show(
                string.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}",
                args.LineNumber, args.LinePosition)
            );
        }
    #endregion
        /// <summary>
        /// CleanUp sits in a try so that base.Dispose(true) still runs if it throws; the finalizer
        /// path skips CleanUp and goes straight to the base.
        /// </summary>
        protected override void Dispose(
                                    [MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    CleanUp();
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
    } // XmlPersistStrategy2
    #endregion
    #region Generic Persistency

    #endregion
    #endregion
}
