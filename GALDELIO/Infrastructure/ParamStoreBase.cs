/*
 * Wraps a parameter set map with one monitor, so each read, write, save and removal runs under the
 * same lock. Subclasses supply the parameter file name, and optionally a handler that lists the
 * file's section names. InitMapFromFile uses that handler to find sections that start with the
 * base name, then adds and loads one set per section. Cleanup removes all sets and disposes the
 * map on either disposal path.
 */
using System;
using System.IO;
using System.Threading;

/*!
\brief     persistence strategies for parametric classes
*/
namespace Infrastructure
{
  public abstract partial class ParamStoreBase : IDisposable
  {
    //class to store all parameter sets and dielements
    private ParamSetMap m_pLFParamMap;
    private string m_strSectionBaseName, m_strRoot;
    private DeviceDelegates.SectionNamesRequestDelegate m_pSectionNamesRequestDelegate;
    protected string m_ParamFilePath;
    /// <summary>
    /// Assigning IntPtr.Zero boxes it once, so every Lock and Unlock enters the same box object,
    /// shared by all methods and subclasses.
    /// </summary>
    protected ValueType m_lock;

    public abstract string MakeParamFileName();
    public abstract string GetParamFileName();

    private bool CheckIfFileExists(string strPath)
    {
      bool isThere = File.Exists(strPath);
      return isThere;
    }

    public event DeviceDelegates.SectionNamesRequestDelegate SectionNamesRequest
    {
      // Only the first handler is kept. Later adds are ignored while a handler is set, so raising
      // calls at most one handler.
      add
      {
        Lock();
        if (m_pSectionNamesRequestDelegate == null)
        {
          m_pSectionNamesRequestDelegate = value;
        }
        Unlock();
      }
      remove
      {
        Lock();
        m_pSectionNamesRequestDelegate -= value;
        Unlock();
      }
    }

    public string[] raise_SectionNamesRequest(int nMaxChars, string strFileName, ref uint nFound)
    {
      string[] strRes = null;

      strRes = null;

      // The handler runs while the lock is held. Monitor is reentrant, so a handler that takes the
      // same lock does not block itself.
      Lock();
      try
      {
        if (m_pSectionNamesRequestDelegate != null)
        {
          strRes = m_pSectionNamesRequestDelegate(nMaxChars, strFileName, ref nFound);
        }
      }
      finally
      {
        Unlock();
      }

      return strRes;
    }

    ///***
    public ParamStoreBase(string strSectionBaseName, string strRoot)
    {
      m_ParamFilePath = "";
      m_pSectionNamesRequestDelegate = null;
      m_lock = IntPtr.Zero;
      m_strSectionBaseName = string.Copy(strSectionBaseName);
      m_strRoot = string.Copy(strRoot);
      m_pLFParamMap = new ParamSetMap();
    }

    //***
    private void Cleanup()
    {
      //As we are the creator of m_pLFParamMap we also have to destroy it
      this.RemoveAll();
      // RemoveAll runs before disposal, so the sets are removed while the map is still usable.
      if (m_pLFParamMap != null) ((IDisposable)m_pLFParamMap).Dispose();
    }

    public void SetParamFilePath(string path)
    {
      this.Lock();
      m_ParamFilePath = string.Copy(path);
      this.Unlock();
    }

    public string GetParamFilePath()
    {
      string strPath;

      this.Lock();
      strPath = string.Copy(m_ParamFilePath);
      this.Unlock();

      return strPath;
    }

    //! read access methods
    //***
    public virtual int GetNumParamSets()
    {
      int n;
      Lock();
      n = m_pLFParamMap.GetNumParamSets();
      Unlock();
      return n;
    }

    public string GetKeyName(int nIdx)
    {
      string strRes;
      Lock();
      strRes = m_pLFParamMap.GetKeyName(nIdx);
      Unlock();
      return strRes;
    }

    //   loads paramterset from hard disk, if it was not existing before
    //***
    // Adds and loads every set that the parameter file holds under this store's section base name; returns how many.
    public int InitMapFromFile(System.ValueType pDef)
    {
        string strFile = MakeParamFileName();
        if (!CheckIfFileExists(strFile))
            return 0;
        uint nFound = 0;
        string[] astrSections = raise_SectionNamesRequest(0, strFile, ref nFound);
        int nKeys = 0;
        if (astrSections != null)
            foreach (string strSection in astrSections)
            {
                // Example: with base name "Blob", the sections "Blob", "Blob2" and "Mask1" yield
                // only key "2". "Blob" is skipped because nothing follows the prefix, and "Mask1"
                // lacks the prefix.
                if (!strSection.StartsWith(m_strSectionBaseName) || strSection.Length == m_strSectionBaseName.Length)
                    continue;
                string strKey = strSection.Substring(m_strSectionBaseName.Length);
                // Overwrite is passed as true, so a key already in the map gets its values
                // replaced before Load reads it from the file.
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
        if (m_pLFParamMap.GetParamSet(strKey) != null)
            bRes = bOverwrite && m_pLFParamMap.SetParamSetValues(strKey, pParams);
        else
            bRes = m_pLFParamMap.AddParamSet(strKey, new PersistentParamSet(MakeParamFileName(), strKey, m_strSectionBaseName, pParams, m_strRoot));
        Unlock();
        return bRes;
    }

    public bool Load(string strKey, ValueType pDef)
    {
      bool bRes = true;
      ValueType pParams = null;
      //If there is no key with such name available, create it
      if (Get(strKey) == null)
      {
        // A fresh GALDELIOBlobParams is added as the set's initial values, so the map has a set
        // for the key before loading it with pDef.
        pParams = new ValmeVan.GALDELIOBlobParams();
        bRes = MakeAndAddParamSet(strKey, pParams, true);
      }//if
      if (bRes)
      {
        bRes = m_pLFParamMap.Load(strKey, pDef);
      }
      return bRes;
    }

    //! write access methods
    //***
    public bool SetParamSet(string strKey, ValueType pParams)
    {
      bool bRes;
      Lock();
      bRes = m_pLFParamMap.SetParamSetValues(strKey, pParams);
      Unlock();
      return bRes;
    }

    //***
    public bool Save(string strKey)
    {
      bool bRes;
      Lock();
      try
      {
        bRes = m_pLFParamMap.Save(strKey);
      }
      finally
      {
        Unlock();
      }
      return bRes;
    }

    //***
    public bool SaveAll()
    {
      bool bRes;
      string strPath;

      strPath = MakeParamFileName();
      if (CheckIfFileExists(strPath))
      {
        // The existing file is deleted before the map writes all sets, so the save starts without
        // a file.
        File.Delete(strPath);
      }//if

      Lock();
      try
      {
        bRes = m_pLFParamMap.SaveAll();
      }
      finally
      {
        Unlock();
      }
      return bRes;
    }

    //***
    public bool Remove(string strKey)
    {
      bool bRes;
      Lock();
      bRes = m_pLFParamMap.RemoveParamsSet(strKey);
      Unlock();
      return bRes;
    }

    //***
    public void RemoveAll()
    {
      Lock();
      m_pLFParamMap.RemoveAllParamSets();
      Unlock();
    }

    ///***
    public PersistentParamSet Get(string strKey)
    {
      PersistentParamSet pRes = null;
      Lock();
      pRes = m_pLFParamMap.GetParamSet(strKey);
      Unlock();
      return pRes;
    }

    protected void Lock()
    {
      Monitor.Enter(m_lock);
    }

    protected void Unlock()
    {
      Monitor.Exit(m_lock);
    }

    //***
    protected virtual void Dispose(bool dispo)
    {
      if (dispo)
      {
        this.Cleanup();
      }
      else
      {
        this.Cleanup();
      }
    }

    //***
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
