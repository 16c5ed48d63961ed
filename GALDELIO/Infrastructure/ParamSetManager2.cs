/*
 * Keeps named parameter sets in a dictionary and persists each one as an XML section of a file.
 * ParamSetManager2 looks up a PersistentParamSet2 by key under its own lock and calls its Save or
 * Load. The set, under a second lock of its own, builds a short-lived PersistParam around its
 * PersistStrategyXml. That strategy serializes GALDELIOEdgeBlobParams into, or out of, a section
 * below a fixed root element. Write failures surface as a message box and then a
 * FileNotFoundException, and read misses fall back to the caller's default value.
 */
namespace Infrastructure {
public class ParamSetManager2 : System.IDisposable {
	/// <summary>
	/// Lock target for every locked member: one nint boxed once in the constructor, so
	/// Monitor.Enter and Exit always receive the same object.
	/// </summary>
	private System.ValueType m_lock;

	/// <summary>
	/// Sets by key; AddParamSet refuses a key that is already present, so it never overwrites an
	/// entry.
	/// </summary>
	protected System.Collections.Generic.Dictionary<string, PersistentParamSet2> m_mapParams;

	public ParamSetManager2() {
		System.ValueType lockObject;
		nint handle;

		handle = default(nint);
		lockObject = handle;
		m_lock = lockObject;
		m_mapParams = new System.Collections.Generic.Dictionary<string, PersistentParamSet2>();
	}

	private void DisposeManaged() {
		ReleaseResources();
	}

	private void ReleaseResources() {
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public virtual bool Save(string strKey) {
		bool bFound = false;

		Lock();

		try {
			// An unknown key returns false without touching any file; a failed write in the set
			// throws out of here after the finally has released the lock.
			if(m_mapParams.ContainsKey(strKey)) {
				m_mapParams[strKey].Save();
				bFound = true;
			}
		}finally {
			Unlock();
		}

		bool bRet = bFound;

		return bRet;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public virtual bool Load(string strKey, System.ValueType pDef) {
		bool bFound = false;

		Lock();

		try {
			// If the file or section is missing, the set's parameters become pDef itself, or stay
			// unchanged when pDef is null; a malformed file throws from the XML parse.
			if(m_mapParams.ContainsKey(strKey)) {
				m_mapParams[strKey].Load(pDef);
				bFound = true;
			}
		}finally {
			Unlock();
		}

		bool bRet = bFound;

		return bRet;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public virtual bool SaveAll() {
		Lock();

		try {
			// Sets are saved in dictionary order; the first failed write throws, so later sets are
			// not saved, and true is reached only when every write succeeded.
			foreach(System.Collections.Generic.KeyValuePair<string, PersistentParamSet2> entry in m_mapParams) {
				entry.Value.Save();
			}
		}finally {
			Unlock();
		}

		bool bRet = true;

		return bRet;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public virtual bool LoadAll(System.ValueType pDef) {
		Lock();

		try {
			// The same pDef is handed to every set as its fallback, so sets without a stored
			// section all end up holding that one default.
			foreach(System.Collections.Generic.KeyValuePair<string, PersistentParamSet2> entry in m_mapParams) {
				entry.Value.Load(pDef);
			}
		}finally {
			Unlock();
		}

		bool bRet = true;

		return bRet;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public virtual bool AddParamSet(string strKey, PersistentParamSet2 pValue) {
		bool bAdded = false;

		Lock();

		// For an existing key the set passed in is not stored, the registered one stays, and false
		// is returned.
		if(false == m_mapParams.ContainsKey(strKey)) {
			m_mapParams.Add(strKey, pValue);
			bAdded = true;
		}

		Unlock();

		bool bRet = bAdded;

		return bRet;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	// Replaces the values of a known set; false for an unknown key.
	public virtual bool SetParamSetValues(string strKey, System.ValueType pParams)
	{
	    // GetParamSet takes and releases the manager lock; the assignment below then goes through
	    // ParamSetRef under the set's own lock.
	    PersistentParamSet2 pSet = GetParamSet(strKey);
	    if (pSet == null)
	        return false;
	    pSet.ParamSetRef = pParams;
	    return true;
	}

	public virtual bool RemoveParamsSet(string strKey) {
		Lock();

		// Only the entry is dropped; the removed set is not disposed here.
		bool bRemoved = m_mapParams.Remove(strKey);

		Unlock();

		bool bRet = bRemoved;

		return bRet;
	}

	public virtual int GetNumParamSets() {
		Lock();

		int nCount = m_mapParams.Count;

		Unlock();

		int nRet = nCount;

		return nRet;
	}

	public virtual string GetKeyName(int nIdx) {
		int i;

		string strName = null;

		strName = null;

		Lock();
		
		// The enumerator advances nIdx + 1 times: for nIdx 2 MoveNext runs three times and the
		// third key in enumeration order is returned. Out-of-range indices give null, and
		// Dictionary order can change after removals, so an index only holds between changes.
		if((nIdx >= 0) && (nIdx < m_mapParams.Count)) {
			System.Collections.Generic.KeyValuePair<string, PersistentParamSet2> entry;
			System.Collections.Generic.Dictionary<string, PersistentParamSet2>.Enumerator enumerator = m_mapParams.GetEnumerator();

			bool bValid = enumerator.MoveNext();

			for(i = 0; i < nIdx; ++i) {
				bValid = enumerator.MoveNext();
			}

			if(bValid != false) {
				entry = enumerator.Current;
				strName = entry.Key;
			}
		}

		Unlock();

		string strResult = strName;

		return strResult;
	}

	public virtual System.Collections.Generic.ICollection<string> GetKeyNames(int nIdx) {
		System.Collections.Generic.ICollection<string> keys = m_mapParams.Keys;

		return keys;
	}

	public virtual PersistentParamSet2 GetParamSet(string strKey) {
		PersistentParamSet2 paramSet = null;

		paramSet = null;

		Lock();

		// An unknown key yields null, which SetParamSetValues checks to return false.
		if(m_mapParams.ContainsKey(strKey)) {
			paramSet = m_mapParams[strKey];
		}

		Unlock();

		PersistentParamSet2 result = paramSet;

		return result;
	}

	public void RemoveAllParamSets() {
		Lock();
		m_mapParams.Clear();
		Unlock();
	}

	/// <summary>
	/// Monitor is reentrant, so a thread already holding the lock can call other locked members;
	/// every Enter must be matched by an Exit on the same thread.
	/// </summary>
	protected void Lock() {
		System.Threading.Monitor.Enter(m_lock);
	}

	protected void Unlock() {
		System.Threading.Monitor.Exit(m_lock);
	}

	protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
		if(disposing) {
			DisposeManaged();
		}else {
			ReleaseResources();
		}
	}

	public void Dispose() {
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
/// <summary>
/// Holds one parameter value as a boxed ValueType together with the XML strategy that stores it;
/// every access to m_Params goes through this set's own lock, independent of the manager's lock.
/// </summary>
public class PersistentParamSet2 : System.IDisposable {
	private string m_strRoot;

	private System.ValueType m_lock;

	private PersistStrategy m_persistXml;

	/// <summary>
	/// After a Load that found data this holds a GALDELIOEdgeBlobParams.
	/// </summary>
	private System.ValueType m_Params;

	// The set is stored in the section named by its base name and class name, e.g. "Cam1" and "ICS_" give "Cam1ICS_".
	public PersistentParamSet2(string strFileName, string strClassname, string strBaseName, System.ValueType pDef, string strRoot)
	{
	    m_lock = new System.IntPtr(0);
	    // string.Copy throws ArgumentNullException for a null root, so a root element name is
	    // required.
	    m_strRoot = string.Copy(strRoot);
	    m_Params = pDef;
	    // A null base name gives an empty section key rather than the class name alone.
	    string strKey = strBaseName != null ? strBaseName + strClassname : "";
	    m_persistXml = new PersistStrategyXml(strFileName, strKey, m_strRoot);
	}

	/// <summary>
	/// A fresh PersistParam is built for this one read and disposed exactly once: by the finally if
	/// Read throws, otherwise by the call after the try. The strategy sets ret to whether stored
	/// data was found.
	/// </summary>
	private System.ValueType ReadParams(string strKey, PersistStrategy strat, System.ValueType defVal, ref bool ret) {
		PersistParam param = null;

		System.ValueType result;
		System.ValueType value;

		PersistParam registry = new PersistParam(strKey, strat);
		bool bDone = false;
		try {
			param = registry;

			value = param.Read(defVal, ref ret);

			bDone = true;
		}finally {
			if(!bDone) {
				((System.IDisposable)param).Dispose();
			}
		}

		((System.IDisposable)param).Dispose();

		result = value;

		return result;
	}

	/// <summary>
	/// A false result from the strategy, which has already shown a message box, becomes a
	/// FileNotFoundException naming the key; the PersistParam is disposed before it leaves.
	/// </summary>
	private void WriteParams(System.ValueType pParam, string strKey, PersistStrategy strat) {
		PersistParam param = null;

		string strMsg = null;

		bool bWritten;

		PersistParam registry = new PersistParam(strKey, strat);
		bool bDone = false;
		try {
			param = registry;

			bWritten = param.Write(pParam);

			if(bWritten) {
				bDone = true;
			}else {
				strMsg = string.Format("CPersistParamSetXML: Could not write parameter {0}, maybe file is write protected", strKey);

				throw new System.IO.FileNotFoundException(strMsg);
			}
		}finally {
			if(!bDone) {
				((System.IDisposable)param).Dispose();
			}
		}

		((System.IDisposable)param).Dispose();
	}

	private void ReleaseParams() {
		System.IDisposable disposable = m_Params as System.IDisposable;

		if(disposable != null) {
			disposable.Dispose();
		}
	}

	private void DisposeManaged() {
		ReleaseParams();
	}

	public void Save() {
		Lock();

		try {
			// The key is a placeholder: PersistStrategyXml ignores it and locates the section by
			// the section key given at construction.
			WriteParams(m_Params, "dummy", m_persistXml);
		}finally {
			Unlock();
		}
	}

	public void Load(System.ValueType pDef) {
		System.ValueType loaded = null;

		Lock();

		try {
			bool ret = false;

			// ret is not checked: a miss returns pDef, which then replaces m_Params whenever it is
			// non-null.
			loaded = ReadParams("dummy", m_persistXml, pDef, ref ret);

			// A null result keeps the current parameters; any non-null result must be
			// GALDELIOEdgeBlobParams or the cast throws.
			if(loaded != null) {
				m_Params = (ValmeVan.GALDELIOEdgeBlobParams)loaded;
			}
		}finally {
			Unlock();
		}
	}

	/// <summary>
	/// The setter does not check the type, but the next Save serializes the value as
	/// GALDELIOEdgeBlobParams, so a value of another type makes that Save fail and throw.
	/// </summary>
	public System.ValueType ParamSetRef {
		get {
			System.ValueType value = null;

			Lock();

			value = m_Params;

			Unlock();

			System.ValueType result = value;

			return result;
		}
		set {
			Lock();

			m_Params = value;

			Unlock();
		}
	}

	private void Lock() {
		System.Threading.Monitor.Enter(m_lock);
	}

	private void Unlock() {
		System.Threading.Monitor.Exit(m_lock);
	}

	/// <summary>
	/// m_Params is disposed only when its boxed value implements IDisposable.
	/// </summary>
	protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
		if(disposing) {
			DisposeManaged();
		}else {
			ReleaseParams();
		}
	}

	public void Dispose() {
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
// PersistStrategy (this file's repeat of it) is built from 040's Infrastructure/PersistStrategy.cs.
internal partial class PersistStrategyXml : PersistStrategy {
	/// <summary>
	/// Name the document element must have; LoadAsString ignores a file with another root, and Save
	/// rebuilds it.
	/// </summary>
	private string m_strXmlRoot;

	/// <summary>
	/// If copying the root name throws, for example on null, the base is disposed before the
	/// exception leaves the constructor.
	/// </summary>
	public PersistStrategyXml(string strFileName, string strSection, string strXmlRoot): base(strFileName, strSection) {
		bool bDone = false;
		try {
			m_strXmlRoot = string.Copy(strXmlRoot);
			bDone = true;
		}finally {
			if(!bDone) {
				base.Dispose(true);
			}
		}
	}

	private void DisposeManaged() {
	}

	public override string LoadAsString(string strKey) {
		string strResult;
		System.Xml.XmlNode root;
		System.Xml.XmlTextReader reader;
		System.Xml.XmlNode section;
		System.Xml.Serialization.XmlSerializer serializer;
		System.Xml.XmlDocument xmlDoc = null;
		xmlDoc = null;

		reader = null;

		root = null;

		serializer = null;

		section = null;
		System.Exception ex = null;

		string out_strValue = null;

		out_strValue = string.Empty;

		// Returns null when the file is missing, the root name differs or the section lookup
		// fails; an empty string when there is no root or no such section; otherwise the section's
		// inner XML, which is the element Save serialized.
		if(false == System.IO.File.Exists(m_strFileName)) {
			strResult = null;
		}else {
			xmlDoc = new System.Xml.XmlDocument();

			reader = new System.Xml.XmlTextReader(m_strFileName);
			// Dropping whitespace nodes keeps Save's tab indentation out of the returned XML; a
			// null resolver keeps external DTDs and entities from being fetched.
			reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
			reader.XmlResolver = null;
			// The reader is closed even if parsing fails; the parse exception for a malformed file
			// is not caught here and reaches the caller.
			try {
				xmlDoc.Load(reader);
			}finally {
				reader.Close();
			}

			root = xmlDoc.DocumentElement;

			if(root != null) {
				// string.Compare is case-sensitive, so "params" does not match an expected root of
				// "Params".
				if(string.Compare(root.Name, m_strXmlRoot) != 0) {
					strResult = null;
					return strResult;
				}

				try {
					serializer = new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOEdgeBlobParams));

					serializer.UnknownNode += new System.Xml.Serialization.XmlNodeEventHandler(UnkownXmlNodeHandler);

					serializer.UnknownAttribute += new System.Xml.Serialization.XmlAttributeEventHandler(UnkownXmlAttributeHandler);

					// The XmlNode indexer returns the first child element with this name, or null.
					section = root[m_strSection];

					if(null != section) {
						out_strValue = string.Copy(section.InnerXml);
					}
				}catch(System.Exception my_exception) {
					ex = my_exception;

					System.Windows.Forms.MessageBox.Show(ex.Message);
					strResult = null;
					return strResult;
				}
			}

			strResult = out_strValue;
		}

		return strResult;
	}

	// Reads back what Save wrote into the section; without it ret is false and the default comes back.
	public override System.ValueType Load(string strKey, System.ValueType defVal, int nSizeData, ref bool ret)
	{
		string strXml = LoadAsString(strKey);
		// Null and empty text both count as a miss, so a missing file, a wrong root and an absent
		// section all return defVal; section XML that does not fit GALDELIOEdgeBlobParams throws
		// from Deserialize.
		ret = !string.IsNullOrEmpty(strXml);
		return ret ? (System.ValueType)new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOEdgeBlobParams)).Deserialize(new System.IO.StringReader(strXml)) : defVal;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public override bool Save(string strKey, System.ValueType pData, int nSizeData) {
		System.Xml.XmlNode root;
		System.Xml.XmlDocument xmlDoc = null;
		int i;
		System.Xml.XmlNode sectionNode;
		System.Xml.XmlNodeList children;
		System.Xml.XmlWriterSettings settings;
		System.Xml.XmlNode oldSection;
		System.Xml.XmlTextReader reader = null;

		root = null;

		children = null;

		oldSection = null;

		sectionNode = null;

		System.Xml.XmlWriter xmlWriter;
		System.Xml.XmlDocument document;
		System.IO.StringWriter stream;
		System.IO.TextWriter writer = null;
		stream = null;

		bool bRet, bDef;
		System.Exception my_exception;
		System.Xml.XmlNode node;
		System.Xml.Serialization.XmlSerializer serializer = null;
		document = null;

		node = null;

		settings = null;

		xmlWriter = null;

		my_exception = null;

		try {
			i = 0;

			xmlDoc = new System.Xml.XmlDocument();

			// The reader is created even for an absent file but only read when the file exists;
			// otherwise the document stays empty and gets a new root.
			reader = new System.Xml.XmlTextReader(m_strFileName);
			reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
			reader.XmlResolver = null;

			if(System.IO.File.Exists(m_strFileName)) {
				xmlDoc.Load(reader);
			}

			reader.Close();

			root = null;

			// bDef marks that root is not yet attached to xmlDoc and must be appended before
			// writing.
			bDef = true;

			root = xmlDoc.DocumentElement;

			if(null != root) {
				bDef = false;

				// A file whose root has another name is cleared and rebuilt: with "Cfg" found and
				// "Params" expected, all of its content is lost on this save.
				if(string.Compare(root.Name, m_strXmlRoot) != 0) {
					xmlDoc.RemoveAll();
					root = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, m_strXmlRoot, "");
					bDef = true;
				}
			}else {
				root = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, m_strXmlRoot, "");
			}

			children = root.ChildNodes;

			if(children.Count != 0) {
				oldSection = null;

				// The loop keeps the last child with the section name, so only that child is
				// removed and replaced; other sections are written back unchanged.
				for(i = 0; i < children.Count; ++i) {
					if(string.Compare(children[i].Name, m_strSection) == 0) {
						oldSection = children[i];
					}
				}

				if(oldSection != null) {
					root.RemoveChild(oldSection);
				}
			}

			sectionNode = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, m_strSection, "");

			stream = new System.IO.StringWriter();

			serializer = new System.Xml.Serialization.XmlSerializer(typeof(ValmeVan.GALDELIOEdgeBlobParams));

			// Serializing to text and parsing into a separate document yields an element that
			// ImportNode copies into xmlDoc, because a node owned by another document cannot be
			// appended directly.
			serializer.Serialize((System.IO.TextWriter)stream, pData);
			document = new System.Xml.XmlDocument();
			document.InnerXml = stream.GetStringBuilder().ToString();
			node = xmlDoc.ImportNode(document.DocumentElement, true);
			sectionNode.AppendChild(node);
			root.AppendChild(sectionNode);
			if(bDef)
			{
				xmlDoc.AppendChild(root);
			}
			settings = new System.Xml.XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			// Tab indentation keeps the saved file readable and stable for diffing between saves.
			// Opening with append false empties the file at once, so it is opened only after
			// serialization and import have succeeded.
			writer = new System.IO.StreamWriter(m_strFileName, false);
			xmlWriter = System.Xml.XmlWriter.Create(writer, settings);
			xmlDoc.WriteTo(xmlWriter);
			xmlWriter.Close();
			writer.Close();
		}catch(System.Exception my_exception1) {
			my_exception = my_exception1;

			System.Windows.Forms.MessageBox.Show(my_exception.Message);

			bRet = false;

			return bRet;
		}

		bRet = true;

		return bRet;
	}

	protected void UnkownXmlNodeHandler(object sender, System.Xml.Serialization.XmlNodeEventArgs args) {
		System.Windows.Forms.MessageBox.Show(string.Format("CPersistStratXml: Unknown Xml node ({0}), line number {1} position {2}", args.Name, args.LineNumber, args.LinePosition));
	}

	protected void UnkownXmlAttributeHandler(object sender, System.Xml.Serialization.XmlAttributeEventArgs args) {
		System.Windows.Forms.MessageBox.Show(string.Format("CPersistStratXml: Unknown Xml attribute line number {0} position {1}", args.LineNumber, args.LinePosition));
	}

	protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
		if(disposing) {
			try {
				DisposeManaged();
			}finally {
				base.Dispose(true);
			}
		}else {
			base.Dispose(false);
		}
	}
}
/// <summary>
/// Binds a key name to a persistence strategy for a single read or write; PersistentParamSet2
/// creates one per call and disposes it right afterwards.
/// </summary>
internal class PersistParam : ILPKFPersistParam {
	protected PersistStrategy m_pPersist;

	public PersistParam(string strKeyName, PersistStrategy pPersist): base(strKeyName) {
		bool bDone = false;
		try {
			m_pPersist = pPersist;
			bDone = true;
		}finally {
			if(!bDone) {
				base.Dispose(true);
			}
		}
	}

	private void ReleaseResources() {
	}

	private void DisposeManaged() {
		ReleaseResources();
	}

	public int GetDataLen() {
		System.ValueType entry = null;
		System.IDisposable disposable;
		int nResult, nSize;

		ValmeVan.GALDELIOEdgeBlobParams regEntry = default(ValmeVan.GALDELIOEdgeBlobParams);
		entry = regEntry;

		// The size is the marshalled size of GALDELIOEdgeBlobParams, independent of the value
		// being read or written.
		nSize = System.Runtime.InteropServices.Marshal.SizeOf(entry.GetType());

		disposable = entry as System.IDisposable;

		if(disposable != null) {
			disposable.Dispose();
		}

		nResult = nSize;

		return nResult;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public virtual bool Write(System.ValueType val) {
		bool bRet;

		bRet = m_pPersist.Save(m_strKeyName, val, GetDataLen());

		return bRet;
	}

	public virtual System.ValueType Read(System.ValueType defVal, ref bool ret) {
		System.ValueType value;

		// ret and the fallback come from the strategy: PersistStrategyXml sets ret to false and
		// returns defVal when it finds no section text.
		value = m_pPersist.Load(m_strKeyName, defVal, GetDataLen(), ref ret);

		return value;
	}

	public virtual string ReadAsString() {
		string strValue;

		strValue = m_pPersist.LoadAsString(m_strKeyName);

		return strValue;
	}

	/// <summary>
	/// This class's own cleanup runs first, and base disposal sits in a finally on both paths, so
	/// it runs even if that cleanup throws.
	/// </summary>
	protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
		if(disposing) {
			try {
				DisposeManaged();
			}finally {
				base.Dispose(true);
			}
		}else {
			try {
				ReleaseResources();
			}finally {
				base.Dispose(false);
			}
		}
	}
}
}
