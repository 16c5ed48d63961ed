/*
 * Keeps a keyed map of persistent parameter sets that belong to one parameter file, and guards
 * each map access with one monitor taken through Lock and Unlock. Derived classes supply the file
 * name. InitMapFromFile asks the single SectionNamesRequest handler for the file's section names,
 * turns each name that starts with the section base name into a key, then adds and loads that set.
 * Sets can then be changed, saved one at a time or all together, and removed; Dispose clears the
 * map and then disposes it.
 */
using System;
using System.IO;
using System.Threading;

namespace Infrastructure
{
	#region public abstract partial class ParamSetManager
	public abstract partial class ParamSetManager : IDisposable
	{
		#region private data members
		/// <summary>
		/// Holds the parameter sets by key; the public accessors below reach it only while holding
		/// m_lock.
		/// </summary>
		private ParamSetManager2 m_pLFParamMap;
		private string m_strSectionBaseName;
		private string m_strRoot;
		/// <summary>
		/// Slot for the one SectionNamesRequest handler; it is null until a handler is added, and
		/// null again once that handler is removed.
		/// </summary>
		private DeviceDelegates.SectionNamesRequestDelegate m_pSectionNamesRequestDelegate;
		#endregion

		#region protected data members
		protected string m_ParamFilePath;
		/// <summary>
		/// The field is typed ValueType, so the IntPtr assigned in the constructor is boxed once,
		/// and that same box is the object Monitor enters and exits on every call; boxing anew on
		/// each call would make Exit fail on an object that was never entered.
		/// </summary>
		protected ValueType m_lock;
		#endregion

		public abstract string MakeParamFileName();

		public abstract string GetParamFileName();

		#region private bool CheckIfFileExists(string strPath)
		private bool CheckIfFileExists(string strPath)
		{
			bool bExists = File.Exists(strPath);
			return bExists;
		}
		#endregion

		#region public event SectionNamesRequest
		// only one handler is accepted
		public event DeviceDelegates.SectionNamesRequestDelegate SectionNamesRequest
		{
			// While a handler is already set, further adds are silently ignored, so a second
			// subscriber is never called.
			add
			{
				Lock();
				if(m_pSectionNamesRequestDelegate == null)
				{
					m_pSectionNamesRequestDelegate = value;
				}
				Unlock();
			}
			remove
			{
				Lock();
				// Removing the stored handler leaves null here, which lets a later add succeed.
				m_pSectionNamesRequestDelegate = (DeviceDelegates.SectionNamesRequestDelegate)
					Delegate.Remove(m_pSectionNamesRequestDelegate, value);
				Unlock();
			}
		}
		#endregion

		#region public string[] raise_SectionNamesRequest(int nMaxChars, string strFileName, ref uint nFound)
		/// <summary>
		/// Returns null when no handler is set, and nFound is then left unchanged. The handler runs
		/// under the lock, so it must not wait on another thread that calls into this manager.
		/// </summary>
		public string[] raise_SectionNamesRequest(int nMaxChars, string strFileName, ref uint nFound)
		{
			string[] strSectionNames = null;

			Lock();
			try
			{
				if(m_pSectionNamesRequestDelegate != null)
				{
					strSectionNames = m_pSectionNamesRequestDelegate(nMaxChars, strFileName, ref nFound);
				}
			}
			finally
			{
				Unlock();
			}

			return strSectionNames;
		}
		#endregion

		#region public ParamSetManager(string strSectionBaseName, string strRoot)
		public ParamSetManager(string strSectionBaseName, string strRoot)
		{
			m_ParamFilePath = "";
			m_pSectionNamesRequestDelegate = null;

			// Gives the monitor its one boxed object; see m_lock.
			m_lock = new IntPtr();

			// string.Copy throws ArgumentNullException on null, so both names must be supplied.
			m_strSectionBaseName = string.Copy(strSectionBaseName);
			m_strRoot = string.Copy(strRoot);
			m_pLFParamMap = new ParamSetManager2();
		}
		#endregion

		#region private void Free()
		private void Free()
		{
			// Sets are removed under the lock before the map itself is disposed.
			RemoveAll();

			IDisposable disposable = m_pLFParamMap as IDisposable;

			if(disposable != null)
			{
				disposable.Dispose();
			}
		}
		#endregion

		#region public void SetParamFilePath(string path)
		public void SetParamFilePath(string path)
		{
			Lock();
			m_ParamFilePath = string.Copy(path);
			Unlock();
		}
		#endregion

		#region public string GetParamFilePath()
		public string GetParamFilePath()
		{
			string strPath = null;

			Lock();
			strPath = string.Copy(m_ParamFilePath);
			Unlock();

			return strPath;
		}
		#endregion

		#region public virtual int GetNumParamSets()
		public virtual int GetNumParamSets()
		{
			Lock();
			int nNumParamSets = m_pLFParamMap.GetNumParamSets();
			Unlock();

			return nNumParamSets;
		}
		#endregion

		#region public string GetKeyName(int nIdx)
		public string GetKeyName(int nIdx)
		{
			string strKeyName = null;

			Lock();
			strKeyName = m_pLFParamMap.GetKeyName(nIdx);
			Unlock();

			return strKeyName;
		}
		#endregion

		#region public bool Load(string strKey, ValueType pDef)
		/// <summary>
		/// A key not known yet is first added with default edge-blob values, then loaded using
		/// pDef. The lookup and the add happen outside one lock, so the check and insert are not
		/// atomic.
		/// </summary>
		// Adds and loads every set that the parameter file holds under this store's section base name; returns how many.
		public int InitMapFromFile(System.ValueType pDef)
		{
		    string strFile = MakeParamFileName();
		    // A missing file yields zero keys, and the handler is not asked.
		    if (!CheckIfFileExists(strFile))
		        return 0;
		    uint nFound = 0;
		    string[] astrSections = raise_SectionNamesRequest(0, strFile, ref nFound);
		    int nKeys = 0;
		    if (astrSections != null)
		        foreach (string strSection in astrSections)
		        {
		            // Skips sections with another prefix, and the section named exactly the base
		            // name, whose key would be empty; with base name "Blob", section "Blob3" gives
		            // key "3".
		            if (!strSection.StartsWith(m_strSectionBaseName) || strSection.Length == m_strSectionBaseName.Length)
		                continue;
		            string strKey = strSection.Substring(m_strSectionBaseName.Length);
		            // A set is counted only when both the add and the load succeed; overwrite true
		            // lets a key already in the map take pDef before it is loaded.
		            if (MakeAndAddParamSet(strKey, pDef, true) && Load(strKey, pDef))
		                nKeys++;
		        }
		    return nKeys;
		}

		// Adds a new set stored in this store's file; a known key is refused unless bOverwrite, which replaces its values.
		public bool MakeAndAddParamSet(string strKey, System.ValueType pParams, bool bOverwrite)
		{
		    bool bRes;
		    Lock();
		    // For an existing key with bOverwrite false, the result is false and the stored values
		    // stay as they were.
		    if (m_pLFParamMap.GetParamSet(strKey) != null)
		        bRes = bOverwrite && m_pLFParamMap.SetParamSetValues(strKey, pParams);
		    else
		        bRes = m_pLFParamMap.AddParamSet(strKey, new PersistentParamSet2(MakeParamFileName(), strKey, m_strSectionBaseName, pParams, m_strRoot));
		    Unlock();
		    return bRes;
		}

		public bool Load(string strKey, ValueType pDef)
		{
			bool bRetVal = true;
			ValueType vtParams = null;
			PersistentParamSet2 pParamSet = null;

			pParamSet = Get(strKey);

			if(pParamSet == null)
			{
				// param set not known yet: add one with default values
				ValmeVan.GALDELIOEdgeBlobParams defaultParams = new ValmeVan.GALDELIOEdgeBlobParams();
				vtParams = defaultParams;
				// An unknown key first gets default edge-blob values, so the map Load below finds
				// the key present.
				bRetVal = MakeAndAddParamSet(strKey, vtParams, true);
			}

			if(bRetVal)
			{
				Lock();
				try
				{
					// The try/finally releases the lock even if loading throws.
					bRetVal = m_pLFParamMap.Load(strKey, pDef);
				}
				finally
				{
					Unlock();
				}
			}

			return bRetVal;
		}
		#endregion

		#region public bool SetParamSet(string strKey, ValueType pParams)
		public bool SetParamSet(string strKey, ValueType pParams)
		{
			Lock();
			bool bRetVal = m_pLFParamMap.SetParamSetValues(strKey, pParams);
			Unlock();

			return bRetVal;
		}
		#endregion

		#region public bool Save(string strKey)
		public bool Save(string strKey)
		{
			Lock();
			bool bRetVal;
			try
			{
				bRetVal = m_pLFParamMap.Save(strKey);
			}
			finally
			{
				Unlock();
			}

			return bRetVal;
		}
		#endregion

		#region public bool SaveAll()
		public bool SaveAll()
		{
			string strFileName = null;

			// the whole file is written anew
			strFileName = MakeParamFileName();

			// The old file is deleted outside the lock and before any set is written, so
			// afterwards the file holds only what the map's SaveAll writes.
			if(CheckIfFileExists(strFileName))
			{
				File.Delete(strFileName);
			}

			Lock();
			bool bRetVal;
			try
			{
				bRetVal = m_pLFParamMap.SaveAll();
			}
			finally
			{
				Unlock();
			}

			return bRetVal;
		}
		#endregion

		#region public bool Remove(string strKey)
		public bool Remove(string strKey)
		{
			Lock();
			bool bRetVal = m_pLFParamMap.RemoveParamsSet(strKey);
			Unlock();

			return bRetVal;
		}
		#endregion

		#region public void RemoveAll()
		public void RemoveAll()
		{
			Lock();
			m_pLFParamMap.RemoveAllParamSets();
			Unlock();
		}
		#endregion

		#region public PersistentParamSet2 Get(string strKey)
		/// <summary>
		/// Returns null for an unknown key; whatever the caller does with the result afterwards is
		/// not covered by the lock.
		/// </summary>
		public PersistentParamSet2 Get(string strKey)
		{
			PersistentParamSet2 pParamSet = null;

			Lock();
			pParamSet = m_pLFParamMap.GetParamSet(strKey);
			Unlock();

			return pParamSet;
		}
		#endregion

		#region protected void Lock()
		protected void Lock()
		{
			Monitor.Enter(m_lock);
		}
		#endregion

		#region protected void Unlock()
		protected void Unlock()
		{
			Monitor.Exit(m_lock);
		}
		#endregion

		#region protected virtual void Dispose(bool bDisposing)
		/// <summary>
		/// bDisposing is not checked, so both dispose paths free the map.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			Free();
		}
		#endregion

		#region public void Dispose()
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	};
	#endregion
}
