using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DeviceDelegates;
using ValmeVan;

namespace Infrastructure
{
    public abstract partial class FidParamStore : IDisposable
    {
        // the key/value mapping
        private FidParamSetMap m_pLFParamMap;
        // helper attributes
        private string m_strSectionBaseName;
        private string m_strRoot;
        protected string m_ParamFilePath = "";
        protected ValueType m_lock;
        // delegate for async. section names enumeration
        private SectionNamesRequestDelegate m_pSectionNamesRequestDelegate = null;

        /**
         * constructor
         * \param [in] strSectionBaseName name of section, it should be unique
         * \param [in] strRoot name of the file 
         */
        public FidParamStore(string strSectionBaseName, string strRoot)
        {
            // The IntPtr is boxed once into this field, and every Lock/Unlock pair needs that same
            // object reference. Assigning the field again would make Monitor.Exit run on an object
            // that was never entered.
            m_lock = default(IntPtr);
            m_strSectionBaseName = string.Copy(strSectionBaseName);
            m_strRoot = string.Copy(strRoot);
            m_pLFParamMap = new FidParamSetMap();
        }

        private void DestroyClass()
        {
            // The map is cleared before it is disposed. Entries are only dropped from the
            // dictionary, not disposed one by one.
            RemoveAll();
            ((IDisposable) m_pLFParamMap).Dispose();
        }
        private void CleanupManagedObjects()
        {
            DestroyClass();
        }

        public abstract string MakeParamFileName();
        public abstract string GetParamFileName();

        public virtual int GetNumParamSets()
        {
            int i;

            // Monitor is reentrant, so this method can be called while the same thread already
            // holds the store's lock.
            Lock();

            i = m_pLFParamMap.GetNumParamSets();

            Unlock();

            return i;
        }

        public void RemoveAll()
        {
            Lock();

            m_pLFParamMap.RemoveAllParamSets();

            Unlock();
        }

        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }

        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        /// <param name="f"></param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            // Both branches run the same cleanup, which takes locks and touches the map, including
            // when called from a finalizer.
            if (f == true)
                CleanupManagedObjects();
            else
                DestroyClass();
        }

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIfFileExists(string strPath)
        {
            // File.Exists returns false for an empty or invalid path, and also when access is
            // denied, so File.Delete is skipped in those cases.
            return  File.Exists(strPath);
        }

        /// <summary>
        /// set the path to the parameter file
        /// </summary>
        /// <param name="path"></param>
        public void SetParamFilePath(string path)
        {
            //lock the mutex
            Lock();

            // A null path makes string.Copy throw ArgumentNullException while the lock is held,
            // and Unlock is not reached.
            m_ParamFilePath = string.Copy(path);

            Unlock();
        }

        /// <summary>
        /// get the path to the parameter file
        /// </summary>
        /// <returns></returns>
        public string GetParamFilePath()
        {
            string s = null;

            //lock the mutex
            Lock();


            s = string.Copy(m_ParamFilePath);

            Unlock();

            return s;
        }

        public string GetKeyName(Int32 nIdx)
        {
            string strName = null;

            Lock();

            strName = m_pLFParamMap.GetKeyName(nIdx);

            Unlock();

            return (strName);
        }

        [return: MarshalAs(UnmanagedType.U1)]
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
                    if (!strSection.StartsWith(m_strSectionBaseName) || strSection.Length == m_strSectionBaseName.Length)
                        continue;
                    string strKey = strSection.Substring(m_strSectionBaseName.Length);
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
                bRes = m_pLFParamMap.AddParamSet(strKey, new ParamSetEntry(MakeParamFileName(), strKey, m_strSectionBaseName, pParams, m_strRoot));
            Unlock();
            return bRes;
        }

        public bool Load(string strKey, ValueType pDef)
        {
            bool f = true;

            ParamSetEntry pParam = null;
            ValueType newParamSet = null;

            // A key with no entry first gets a default-constructed parameter set, so the map's
            // Load below can find it. The lookup and the add are two separate locked steps, not
            // one.
            pParam = Get(strKey);
            if (pParam == null)
            {
                GALDELIOFidParams dummy = new GALDELIOFidParams();

                newParamSet = dummy;
                
                // there is no default, build default parameter set values
                f = MakeAndAddParamSet(strKey, newParamSet,true);
            }

           // if default parameter value could be created or allready exists, load xml parameter 
            if (f == true)
                    f = m_pLFParamMap.Load(strKey, pDef);

            return f;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetParamSet(string strKey, ValueType pParams)
        {
            bool ret;
            Lock();
            ret = m_pLFParamMap.SetParamSetValues(strKey, pParams);
            Unlock();

            return ret;
        }        

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Save(string strKey)
        {

            bool ret;

            Lock();

            try
            {
                ret = m_pLFParamMap.Save(strKey);
            }
            finally
            {
                Unlock();
            }

            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveAll()
        {
            String parameterFile = null;
            
            parameterFile = MakeParamFileName();
            // The old file is deleted before any entry is written, so the result holds only the
            // sets now in the map. This step runs outside the lock.
            if(CheckIfFileExists(parameterFile))
                File.Delete(parameterFile);
 
            Lock();

            bool ret;

            try
            {
                // The map always returns true here. A write failure shows up instead as the
                // FileNotFoundException thrown from StoreParams.
                ret = m_pLFParamMap.SaveAll();
            }
            finally
            {
                Unlock();
            }

            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Remove(string strKey)
        {

            bool ret;

            Lock();

            ret = m_pLFParamMap.RemoveParamsSet(strKey);

            Unlock();

            return ret;
        }

        public ParamSetEntry  Get(string strKey)
        {
            ParamSetEntry pParam = null;

            Lock();

            pParam = m_pLFParamMap.GetParamSet(strKey);
            
            Unlock();

            return pParam;
        }

 
        public event SectionNamesRequestDelegate SectionNamesRequest
        {
            add
            {
                Lock();
                // Only the first handler is kept, and later adds are ignored silently. Remove
                // still works through Delegate.Remove, so after a remove a new handler can be
                // installed.
                if (m_pSectionNamesRequestDelegate == null)
                {
                    m_pSectionNamesRequestDelegate = value;
                }
                Unlock();
            }
            remove
            {
                Lock();
                m_pSectionNamesRequestDelegate =
                    (SectionNamesRequestDelegate)Delegate.Remove(m_pSectionNamesRequestDelegate, value);
                Unlock();
            }
        }

        public string[] raise_SectionNamesRequest(int nMaxChars, string strFileName, ref UInt32 nFound)
        {
            string[] pstrSectionNames = null;
            
            pstrSectionNames = null;

            Lock();

            try
            {
                if (m_pSectionNamesRequestDelegate != null)
                {
                    // The handler runs while the store's lock is held. A handler that waits on another
                    // thread which needs this store would block.
                    pstrSectionNames = m_pSectionNamesRequestDelegate(nMaxChars, strFileName, ref nFound);
                }
            }
            finally
            {
                Unlock();
            }

            return pstrSectionNames;
        }


    }
    /** Maps key names to parameter sets
     *  \ingroup grp_paramsetmap
     */
    public class FidParamSetMap : IDisposable
    {
        // the mutex used for thread saftey
        private ValueType m_lock;
        // Stores param sets, as groups of same type of param set
        protected Dictionary<string, ParamSetEntry> m_mapParams;

        /** 
         * Default constructor
         * use MakeAndAddParamSet or AddParamSet to fill the map of parameter sets
         */
        public FidParamSetMap()
        {
            // The map keeps its own boxed lock object, separate from the store's. A call from the
            // store therefore holds two monitors: the store's on the outside and the map's on the
            // inside.
            m_lock = default(IntPtr);
            m_mapParams = new Dictionary<string, ParamSetEntry>();
        }

        private void DestroyClass()
        {
        }
        private void CleanupManagedObjects()
        {
            DestroyClass();
        }


        /** 
         * stores one parameter set in the xml file 
         * use this function when you want to explicitly save 
         * one parameter set.
         * This issue is kept separate so that the user can choose to not 
         * save all the parameter sets, but just some of them at any time.
         * This is done because each time all the parameter sets need to be 
         * written the xml will treated like a ram rather than as a file.
         * \param [in] strKey the name by which the parameter is identified
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Save(string strKey)
        {
            bool f = false;

            Lock();

            try
            {
                // A missing key returns false without touching the file.
                if (m_mapParams.ContainsKey(strKey) == true)
                {
                    // just save the info in the memory to the file
                    m_mapParams[strKey].Save();
                    f = true;
                }
            }
            finally
            {
                Unlock();
            }

            return f;
        }

        /**
         * load one parameter set from the xml file 
         * use this function when you want to explicitly load
         * one parameter set.
         * \param [in] strKey the name by which the parameter is identified
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Load(string strKey, ValueType pDef)
        {
            bool f = false;

            Lock();

            try
            {
                // first time it makes sure that the key exists
                if (m_mapParams.ContainsKey(strKey) == true)
                {
                    // then loads the param set related to it
                    m_mapParams[strKey].Load(pDef);
                    f = true;
                }
            }
            finally
            {
                Unlock();
            }

            return f;
        }

        /**
         * Calls Save on all the parameter sets making the map.
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SaveAll()
        {
            Lock();

            // Entries are written in dictionary order, each one through its own persist object. An
            // exception stops the loop; the lock is still released.
            try
            {
                foreach(KeyValuePair<string, ParamSetEntry> entry in m_mapParams)
                {
                    entry.Value.Save();
                }
            }
            finally
            {
                Unlock();
            }
            return true;
        }

        /**
         * Calls Load on all the parameter sets making the map.
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool LoadAll(ValueType pDef)
        {
            Lock();

            try
            {
                foreach (KeyValuePair<string, ParamSetEntry> entry in m_mapParams)
                {
                    entry.Value.Load(pDef);
                
                }
            }
            finally
            {
                Unlock();
            }

            return true;
        }

        /**
         * \brief Add a parameter set to the map
         * parameter is not loaded automatically
         * \param [in] strKey the name by which the parameter is identified
         * \param [in] pValue pointer to the parameter set that is being added
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddParamSet(string strKey, ParamSetEntry pValue)
        {
            // Boolean variable states the success or failure
            // of the try to add the param set
            bool f = false;

            Lock();

            // if the key doesnt exist the try to add the param set
            if (m_mapParams.ContainsKey(strKey) == false)
            {
                // add the param set
                m_mapParams.Add(strKey, pValue);
                f = true;
            }

            Unlock();

            return f;
        }

        /**
         * \brief Remove a parameter set from the map
         * \param [in] strKey the name by which the parameter is identified
         */
        [return: MarshalAs(UnmanagedType.U1)]
        // Replaces the values of a known set; false for an unknown key.
        public virtual bool SetParamSetValues(string strKey, System.ValueType pParams)
        {
            ParamSetEntry pSet = GetParamSet(strKey);
            if (pSet == null)
                return false;
            pSet.ParamSetRef = pParams;
            return true;
        }

        public virtual bool RemoveParamsSet(string strKey)
        {

            bool f;

            Lock();

            // Dictionary.Remove returns false for an absent key. A null key throws.
            f = m_mapParams.Remove(strKey);

            Unlock();

            return f;
        }

        /**
         * \brief Get the number of parameter sets present in the map
         * \return the number of parameter sets in the map
         */
        public virtual int GetNumParamSets()
        {
            int i;
            Lock();

            i = m_mapParams.Count;

            Unlock();

            return i;
        }


        public virtual string GetKeyName(Int32 nIdx)
        {
            string strKey = null;

            strKey = null;

            Lock();

            // An index below 0, or equal to or above Count, returns null without enumerating.
            if(nIdx >= 0 && nIdx < m_mapParams.Count)
            {
                KeyValuePair<string, ParamSetEntry> pe;

                // Index order is the order the dictionary enumerates in, not the order the keys
                // were added. After a removal, an index can map to a different key. For example,
                // nIdx 2 takes three MoveNext calls and returns the third key enumerated.
                Dictionary<string, ParamSetEntry>.Enumerator e = m_mapParams.GetEnumerator();
                bool b = e.MoveNext();

                for (int i = 0; i < nIdx; ++i)
                {
                    b = e.MoveNext();
                }

                if (b == true)
                {
                    pe = e.Current;
                    strKey = pe.Key;
                }
            }
            
            Unlock();

            return strKey;
        }

        /// <summary>
        /// nIdx is not used. The live KeyCollection is returned without taking the lock, so it
        /// reflects later adds and removes, and enumerating it while another thread changes the map
        /// can throw.
        /// </summary>
        public virtual ICollection<string> GetKeyNames(Int32 nIdx)
        {
            IEnumerable<string> pstrKeyNames = null;

            pstrKeyNames = m_mapParams.Keys;


            return (ICollection<string>)pstrKeyNames;
        }


        /**
         * \brief Get pointer to parameter set for particular key
         * \param [in] strKey the name by which the parameter is identified
         * \return pointer to the parameter set
         */
        public virtual ParamSetEntry GetParamSet(string strKey)
        {
            ParamSetEntry pParamSet = null;

            // if there isnt any parameter set with the strKey variable as key then the function stops
            pParamSet = null;
            Lock();
            // A missing key gives null, which the store's Load treats as the cue to create a
            // default set.
            if (m_mapParams.ContainsKey(strKey) == true)
            {
                // else the pointer to the parameter set gets returned
                pParamSet = m_mapParams[strKey];
            }   
            Unlock();

            return pParamSet;
        }

        /**
         * \brief Function that removes all parameter sets from the map
         */
        public void RemoveAllParamSets()
        {
            Lock();
            
            //  clear all the elements from the map 
            m_mapParams.Clear();

            Unlock();
        }


        /**
         * lock the mutex
         */
        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }

        /**
         * unlock the mutex
         */
        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        #region IDisposable Members

        /** 
         * Implementation of the Idisposable interface.
         */
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            if (f == true)
                CleanupManagedObjects();
            else
                DestroyClass();

        }

        /** 
         * Implementation of the Idisposable interface.
         */
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /**
     *  @brief base class for parameter handling, especially
     *  persisting parameters on the disk
     */
    public class ParamSetEntry : IDisposable
    {
        private string m_strRoot;
        // the mutex used for thread saftey
        private ValueType m_lock;
        /* generic pointer to the persister parameter file
         * it is repsonsible for storing / retrieving the parameter values
         */
        private PersistStrategyBase2 m_persistXml;
        ValueType m_Params;

        // The set is stored in the section named by its base name and class name, e.g. "Cam1" and "ICS_" give "Cam1ICS_".
        public ParamSetEntry(string strFileName, string strClassname, string strBaseName, System.ValueType pDef, string strRoot)
        {
            m_lock = new IntPtr(0);
            m_strRoot = string.Copy(strRoot);
            m_Params = pDef;
            string strKey = strBaseName != null ? strBaseName + strClassname : "";
            m_persistXml = new XmlSectionStore(strFileName, strKey, m_strRoot);
        }
        /**
         * loads the parameter values, the default values are used if no settings are found
         * \param [in] strKey  the name of the section to be searched from the xml file
         * \param [in] strat  the persister storage layer
         * \param [in] defVal  the default value to be used if the key value is not found in the file \see GALDELIOFidParams  
         * \param [in,out] ret success or failure of the operation
         * \return the parameter values \see GALDELIOFidParams
         */
        private ValueType LoadParams(string strKey, PersistStrategyBase2 strat, ValueType defVal, ref bool ret)
        {
            ValueType pValue;

            // Disposing the PersistParam2 object does not dispose the shared strategy it was
            // given.
            using (PersistParam2 persist = new PersistParam2(strKey, strat))
            {
                pValue = persist.Read(defVal, ref ret);
            }

            return pValue;
        }

        /** 
         *  generic template function for storing the params in the param file
         *  it delegates the actual write function to PersistParam2 class
         *  \param [in] m_Params the values to be stored in the xml file \see GALDELIOFidParams
         *  \param [in] strKey string indicating the section where the values should be stored
         *  \param [in] strat the layer responsible for storing the values in the xml file
         */
        private void StoreParams(ValueType pParam,string strKey, PersistStrategyBase2 strat)
        {
            string strMsg;

            using (PersistParam2 persist = new PersistParam2(strKey, strat))
            {

                // A false result from Write turns into an exception, so callers of Save see
                // failure only as a FileNotFoundException, never as a return value.
                if (persist.Write(pParam) == false)
                {
                    strMsg = String.Format("CPersistParamSetXML: Could not write parameter {0}, maybe file is write protected", strKey);
                    throw new FileNotFoundException(strMsg);

                }
            }

        }

        private void DestroyClass()
        {
            (m_Params as IDisposable)?.Dispose();
        }
        private void CleanupManagedObjects()
        {
            DestroyClass();
        }


        /**
         *  store the parameter values in the param file
         */
        public  void Save()
        {
            Lock();

            // Save and Load pass the same fixed section key, so they always pair up on the same
            // section.
            try
            {
                StoreParams(m_Params, "dummy", m_persistXml);
            }
            finally
            {
                Unlock();
            }
        }


        /**
         *  read the contents of the file the to LFParamSet_FidParams struct
         *  \param [in] pDef pointer to default values
         */
        public  void Load(ValueType pDef)
        {
            ValueType newParams = null;

            Lock();

            try
            {
                bool ret = false;

                newParams = LoadParams("dummy", m_persistXml, pDef, ref ret);

                // A null result keeps the previous values. Any other result must unbox as
                // GALDELIOFidParams, or an InvalidCastException escapes; the lock is still
                // released.
                if(newParams != null)
                    m_Params = (GALDELIOFidParams)newParams;
            }
            finally
            {
                Unlock();
            }
        }
        /** 
         *   Access the internal parameter struct \b without copying
         *   use only at your own save \b and @b only if you are sure, what you're doing
         *   \return pointer to internal parameter struct
         */
        public ValueType ParamSetRef
        {
            get
            {
                ValueType pRet = null;
                Lock();
                // This is the boxed struct reference itself, not a copy, and the lock only guards
                // swapping the field. Callers sharing the box see the same values.
                pRet = m_Params;
                Unlock();
                return pRet;
            }
            set
            {
                Lock();
                // The value is stored as given. Load later casts to GALDELIOFidParams, so a box of
                // another type stays here until then.
                m_Params = value;                
                Unlock();
            }
        }


        /**
         * lock the mutex
         */
        private void Lock()
        {
            Monitor.Enter(m_lock);
        }

        /**
         * unlock the mutex
         */
        private void Unlock()
        {
            Monitor.Exit(m_lock);
        }


        #region IDisposable Members

        /** 
         * Implementation of the Idisposable interface.
         */
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            if (f == true)
                CleanupManagedObjects();
            else
                DestroyClass();

        }

        /** 
         * Implementation of the Idisposable interface.
         */
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    internal abstract class PersistStrategyBase2 : ILPKFPersistStrat
    {
        /**
         * \brief save Config in XML file
         *
         *@param [in] strKey the key field under which the parameter is saved <br>
         *associated with each key there would be a parameter set which would be saved
         *@param [in] pData pointer to the parameter set which would be saved
         *@param [in] nSizeData how much itmes have to be saved for this parameter
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool Save(string strKey, ValueType pData, int nSizeData);

        /**
         * \brief load config from an XML file
         *
         *@param [in] strKey section title associated with the data
         *@param [in] defVal pointer to default values, if not configured. Attention! it will not get validated!
         *@param [in] nSizeData how much items have to be written for this parameter
         *@param [in,out] ret True, if strKey/nSizeData value could be found
         *@return  pointer to the Key/Data pair. Returns NULL if defVal is NULL and strKey/nSizeData is not found in the XML file
         */
        public abstract ValueType Load(string strKey, ValueType defVal, int nSizeData, ref bool ret);

        public abstract string LoadAsString(string strKey);

        private void DestroyClass()
        {
        }
        private void CleanupManagedObjects()
        {
            DestroyClass();
        }

        /// <summary>
        /// The base Dispose runs in finally, so it happens even if this class's cleanup throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            // If disposing equals true, the method has been called directly or 
            // indirectly by a user's code. Managed and unmanaged resources 
            // can be disposed.
            if (f == true)
            {
                // Dispose managed resources.
                try
                {
                    CleanupManagedObjects();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            // If disposing is false, the method has been called by the 
            // runtime from inside the finalizer and you should not reference 
            // other objects. Only unmanaged resources can be disposed.
            else
            {
                try
                {
                    DestroyClass();
                }
                finally
                {
                    base.Dispose(false);
                }
            }

        }


        public PersistStrategyBase2(String  strFileName, String strSection)
            : base(strFileName, strSection)
        {
        }
    }

    internal class PersistParam2: ILPKFPersistParam
    {
        protected PersistStrategyBase2 m_pPersist;


        public PersistParam2(String strKeyName, PersistStrategyBase2 pPersist)
            : base(strKeyName)
        {
            bool  f = false;
            try
            {
                m_pPersist = pPersist;
                f = true;
            }
            finally
            {

            // If storing the strategy fails, the base is disposed before the exception leaves the
            // constructor, so no half-built object keeps its resources.
            if (f == false)
                base.Dispose(true);

            }
        }


        private void DestroyClass()
        {
        }
        private void CleanupManagedObjects()
        {
            DestroyClass();
        }


        public int GetDataLen()
        {
            int nLen = 0;

            ValueType p;
            // A new instance is built on every call just to get its type. The IDisposable check
            // below only has an effect if that struct implements the interface.
            GALDELIOFidParams p2 = new GALDELIOFidParams();
            p = p2;

            // The size is the marshalled size of the GALDELIOFidParams struct. It is passed as the
            // item count for every Save and Load, so a layout change alters what matches in the
            // file.
            nLen = Marshal.SizeOf( p.GetType() );

            object pObject = p as IDisposable;
            if (pObject != null)
                ((IDisposable)pObject).Dispose();

            return nLen;        
        }

        /**
         * \brief write Fiducital detection params to xml file
         *
         *@param [out] val pointer to the parameter to be written 
         *@return True , if success; False otherwise
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Write(ValueType val)
        {
            bool ret = m_pPersist.Save(m_strKeyName, val, GetDataLen());

            return ret;
        }

        /**
         * \brief read Fiducital detection params to xml file
         *
         *@param [in] defVal pointer which may describe the default value; NULL allowed to check, if the value does not exist in the xml file
         *@param [in,out] ret stores the return value of call of the PersistStrategyBase2.Load method 
         *@return pointer to LFParamSet_FidParams struct
         */
        public virtual ValueType Read(ValueType  defVal, ref bool ret)
        {
            ValueType val = null;

            val = m_pPersist.Load(m_strKeyName, defVal, GetDataLen(), ref ret);

            return val;
        }

        public virtual string ReadAsString()
        {
            string strValue;

            strValue = null;

            strValue = m_pPersist.LoadAsString(m_strKeyName);

            return strValue;

        }


        #region IDisposable Members

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            // If disposing equals true, the method has been called directly or 
            // indirectly by a user's code. Managed and unmanaged resources 
            // can be disposed.
            if (f == true)
            {
                // Dispose managed resources.
                try
                {
                    CleanupManagedObjects();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            // If disposing is false, the method has been called by the 
            // runtime from inside the finalizer and you should not reference 
            // other objects. Only unmanaged resources can be disposed.
            else
            {
                try
                {
                    DestroyClass();
                }
                finally
                {
                    base.Dispose(false);
                }
            }

        }

        #endregion
    }

    public abstract partial class FidRectParamStore : IDisposable
    {
        // the key/value mapping
        private RectParamSetMap m_pLFParamMap;
        // helper attributes
        private string m_strSectionBaseName;
        private string m_strRoot;
        // delegate for async. section names enumeration
        private SectionNamesRequestDelegate m_pSectionNamesRequestDelegate = null;
        protected string m_ParamFilePath = "";
        protected ValueType m_lock;

        public abstract string MakeParamFileName();
        public abstract string GetParamFileName();

        public event SectionNamesRequestDelegate SectionNamesRequest
        {
            add
            {
                Lock();
                // only the first handler gets installed
                if (m_pSectionNamesRequestDelegate == null)
                {
                    m_pSectionNamesRequestDelegate = value;
                }
                Unlock();
            }
            remove
            {
                Lock();
                m_pSectionNamesRequestDelegate =
                    (SectionNamesRequestDelegate)Delegate.Remove(m_pSectionNamesRequestDelegate, value);
                Unlock();
            }
        }

        public string[] raise_SectionNamesRequest(int nMaxChars, string strFileName, ref UInt32 nFound)
        {
            string[] pstrNames = null;

            Lock();

            try
            {
                if (m_pSectionNamesRequestDelegate != null)
                {
                    // The handler runs while the store's lock is held. If no handler is installed,
                    // null is returned and nFound is left unchanged.
                    pstrNames = m_pSectionNamesRequestDelegate(nMaxChars, strFileName, ref nFound);
                }
            }
            finally
            {
                Unlock();
            }

            return pstrNames;
        }

        /**
         * constructor
         * \param [in] strSectionBaseName name of section, it should be unique
         * \param [in] strRoot name of the file 
         */
        public FidRectParamStore(string strSectionBaseName, string strRoot)
        {
            // The IntPtr is boxed once into this field, and every Lock/Unlock pair needs that same
            // object reference. Assigning the field again would make Monitor.Exit run on an object
            // that was never entered.
            m_lock = default(IntPtr);
            m_strSectionBaseName = string.Copy(strSectionBaseName);
            m_strRoot = string.Copy(strRoot);
            m_pLFParamMap = new RectParamSetMap();
        }

        private void DestroyClass()
        {
            // RemoveAll runs first and uses the map, so the null check below does not protect
            // against a null map.
            RemoveAll();
            if (m_pLFParamMap != null)
                ((IDisposable)m_pLFParamMap).Dispose();
        }
        private void CleanupManagedObjects()
        {
            DestroyClass();
        }

        public virtual int GetNumParamSets()
        {
            int nCount;

            Lock();

            nCount = m_pLFParamMap.GetNumParamSets();

            Unlock();

            return nCount;
        }

        public void RemoveAll()
        {
            Lock();

            m_pLFParamMap.RemoveAllParamSets();

            Unlock();
        }

        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }

        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        /// <param name="f"></param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            if (f == true)
                CleanupManagedObjects();
            else
                DestroyClass();
        }

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIfFileExists(string strPath)
        {
            return File.Exists(strPath);
        }

        /// <summary>
        /// set the path to the parameter file
        /// </summary>
        /// <param name="path"></param>
        public void SetParamFilePath(string path)
        {
            Lock();

            m_ParamFilePath = string.Copy(path);

            Unlock();
        }

        /// <summary>
        /// get the path to the parameter file
        /// </summary>
        /// <returns></returns>
        public string GetParamFilePath()
        {
            string strPath = null;

            Lock();

            strPath = string.Copy(m_ParamFilePath);

            Unlock();

            return strPath;
        }

        public string GetKeyName(Int32 nIdx)
        {
            string strName = null;

            Lock();

            strName = m_pLFParamMap.GetKeyName(nIdx);

            Unlock();

            return strName;
        }

        [return: MarshalAs(UnmanagedType.U1)]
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
                    if (!strSection.StartsWith(m_strSectionBaseName) || strSection.Length == m_strSectionBaseName.Length)
                        continue;
                    string strKey = strSection.Substring(m_strSectionBaseName.Length);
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
                bRes = m_pLFParamMap.AddParamSet(strKey, new ParamSetStore(MakeParamFileName(), strKey, m_strSectionBaseName, pParams, m_strRoot));
            Unlock();
            return bRes;
        }

        public bool Load(string strKey, ValueType pDef)
        {
            bool f = true;

            // A key with no entry first gets a default-constructed parameter set, so the map's
            // Load below can find it. The lookup and the add are two separate locked steps, not
            // one.
            ParamSetStore pParam = Get(strKey);
            if (pParam == null)
            {
                // there is no parameter set yet, build one from default values
                ValueType defaultParams = new GALDELIOFidRectParams();

                f = MakeAndAddParamSet(strKey, defaultParams, true);
            }

            // if the parameter set could be created or already exists, load xml parameter
            if (f == true)
                f = m_pLFParamMap.Load(strKey, pDef);

            return f;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetParamSet(string strKey, ValueType pParams)
        {
            bool ret;

            Lock();
            // The result comes straight from the map, so its meaning for a missing key is whatever
            // the map decides.
            ret = m_pLFParamMap.SetParamSetValues(strKey, pParams);
            Unlock();

            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Save(string strKey)
        {
            bool ret;

            Lock();
            try
            {
                ret = m_pLFParamMap.Save(strKey);
            }
            finally
            {
                Unlock();
            }

            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveAll()
        {
            String parameterFile = MakeParamFileName();

            // the param file is written from scratch
            if (CheckIfFileExists(parameterFile))
                File.Delete(parameterFile);

            bool ret;

            Lock();
            try
            {
                ret = m_pLFParamMap.SaveAll();
            }
            finally
            {
                Unlock();
            }

            return ret;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Remove(string strKey)
        {
            bool ret;

            Lock();
            ret = m_pLFParamMap.RemoveParamsSet(strKey);
            Unlock();

            return ret;
        }

        public ParamSetStore Get(string strKey)
        {
            ParamSetStore pParam = null;

            Lock();
            pParam = m_pLFParamMap.GetParamSet(strKey);
            Unlock();

            return pParam;
        }
    }

    /** Maps key names to rectangular fiducial parameter sets
     */
    public class RectParamSetMap : IDisposable
    {
        // the mutex used for thread saftey
        private ValueType m_lock;
        // Stores param sets by key name
        protected Dictionary<string, ParamSetStore> m_mapParams;

        /** 
         * Default constructor
         */
        public RectParamSetMap()
        {
            // The map keeps its own boxed lock object, separate from the store's. A call from the
            // store therefore holds two monitors: the store's on the outside and the map's on the
            // inside.
            m_lock = default(IntPtr);
            m_mapParams = new Dictionary<string, ParamSetStore>();
        }

        private void CleanupManagedObjects()
        {
            DestroyClass();
        }
        private void DestroyClass()
        {
        }

        /** 
         * stores one parameter set in the xml file 
         * \param [in] strKey the name by which the parameter is identified
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Save(string strKey)
        {
            bool f = false;

            Lock();

            try
            {
                if (m_mapParams.ContainsKey(strKey) == true)
                {
                    m_mapParams[strKey].Save();
                    f = true;
                }
            }
            finally
            {
                Unlock();
            }

            return f;
        }

        /**
         * load one parameter set from the xml file 
         * \param [in] strKey the name by which the parameter is identified
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Load(string strKey, ValueType pDef)
        {
            bool f = false;

            Lock();

            try
            {
                if (m_mapParams.ContainsKey(strKey) == true)
                {
                    m_mapParams[strKey].Load(pDef);
                    f = true;
                }
            }
            finally
            {
                Unlock();
            }

            return f;
        }

        /**
         * Calls Save on all the parameter sets making the map.
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SaveAll()
        {
            Lock();

            try
            {
                foreach (KeyValuePair<string, ParamSetStore> entry in m_mapParams)
                {
                    entry.Value.Save();
                }
            }
            finally
            {
                Unlock();
            }

            return true;
        }

        /**
         * Calls Load on all the parameter sets making the map.
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool LoadAll(ValueType pDef)
        {
            Lock();

            try
            {
                foreach (KeyValuePair<string, ParamSetStore> entry in m_mapParams)
                {
                    entry.Value.Load(pDef);
                }
            }
            finally
            {
                Unlock();
            }

            return true;
        }

        /**
         * \brief Add a parameter set to the map
         * \param [in] strKey the name by which the parameter is identified
         * \param [in] pValue the parameter set that is being added
         */
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AddParamSet(string strKey, ParamSetStore pValue)
        {
            bool f = false;

            Lock();

            // only add if the key is not yet used
            if (m_mapParams.ContainsKey(strKey) == false)
            {
                // A duplicate key is rejected above, so Add never throws for one here.
                m_mapParams.Add(strKey, pValue);
                f = true;
            }

            Unlock();

            return f;
        }

        /**
         * \brief Remove a parameter set from the map
         * \param [in] strKey the name by which the parameter is identified
         */
        [return: MarshalAs(UnmanagedType.U1)]
        // Replaces the values of a known set; false for an unknown key.
        public virtual bool SetParamSetValues(string strKey, System.ValueType pParams)
        {
            ParamSetStore pSet = GetParamSet(strKey);
            if (pSet == null)
                return false;
            pSet.ParamSetRef = pParams;
            return true;
        }

        public virtual bool RemoveParamsSet(string strKey)
        {
            bool f;

            Lock();
            f = m_mapParams.Remove(strKey);
            Unlock();

            return f;
        }

        /**
         * \brief Get the number of parameter sets present in the map
         */
        public virtual int GetNumParamSets()
        {
            int nCount;

            Lock();
            nCount = m_mapParams.Count;
            Unlock();

            return nCount;
        }

        public virtual string GetKeyName(Int32 nIdx)
        {
            string strKey = null;

            Lock();

            // An index below 0, or equal to or above Count, returns null without enumerating.
            if (nIdx >= 0 && nIdx < m_mapParams.Count)
            {
                // Index order is the order the dictionary enumerates in, not the order the keys
                // were added. For example, nIdx 0 needs one MoveNext call and nIdx 3 needs four.
                Dictionary<string, ParamSetStore>.Enumerator e = m_mapParams.GetEnumerator();
                bool bValid = e.MoveNext();

                // walk forward to the requested position
                for (int i = 0; i < nIdx; ++i)
                {
                    bValid = e.MoveNext();
                }

                if (bValid == true)
                {
                    strKey = e.Current.Key;
                }
            }

            Unlock();

            return strKey;
        }

        /// <summary>
        /// nIdx is not used. The live KeyCollection is returned without taking the lock, so it
        /// reflects later adds and removes.
        /// </summary>
        public virtual ICollection<string> GetKeyNames(Int32 nIdx)
        {
            return m_mapParams.Keys;
        }

        /**
         * \brief Get the parameter set for a particular key
         * \param [in] strKey the name by which the parameter is identified
         * \return the parameter set or null
         */
        public virtual ParamSetStore GetParamSet(string strKey)
        {
            ParamSetStore pParamSet = null;

            Lock();

            if (m_mapParams.ContainsKey(strKey) == true)
            {
                pParamSet = m_mapParams[strKey];
            }

            Unlock();

            return pParamSet;
        }

        /**
         * \brief Function that removes all parameter sets from the map
         */
        public void RemoveAllParamSets()
        {
            Lock();
            m_mapParams.Clear();
            Unlock();
        }

        /**
         * lock the mutex
         */
        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }

        /**
         * unlock the mutex
         */
        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
        {
            if (f == true)
                CleanupManagedObjects();
            else
                DestroyClass();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}

/** \defgroup grp_fidrecparamsetmap Fiducial code parameters
* \ingroup grp_ImagOpCodes
*/ 
    /** 
*  @brief specialisation code to store the fiducial detection params in a param file.
*  for details about the individual params see \see GALDELIOFidRectParams
*  @ingroup grp_fidrecparamsetmap
*/
public class CFidRectParamSetMap : Infrastructure.FidRectParamStore
{
    // delegate for async. section names enumeration
    private string[] OnSectionNamesRequest(int nMaxChars, string strFileName, ref UInt32 nFound)
    {
        return Infrastructure.CPersistXmlHelper.GetSectionNames(nMaxChars, strFileName, ref nFound);
    }
    /**
        * ctor, install a delegate for section names enumeration and param file name creation
        * \param [in] strSectionBaseName
        * \param [in] strRoot
        */
    public CFidRectParamSetMap(string strSectionBaseName, string strRoot)
        : base(strSectionBaseName, strRoot)
    {
        bool f = false;

        try
        {
            // This handler answers section-name requests from the XML helper. It is the only one
            // the store accepts, because the base keeps just the first handler.
            SectionNamesRequest += new SectionNamesRequestDelegate(OnSectionNamesRequest);
            f = true;
        }
        finally
        {

        // If adding the handler fails, the base is disposed before the constructor's exception
        // propagates.
        if (f == false)
            base.Dispose(true);

        }
    }


    private void DestroyClass()
    {
        // Removing an equal delegate works because delegate equality compares target and method,
        // not the instance.
        SectionNamesRequest -= new SectionNamesRequestDelegate(OnSectionNamesRequest);
    }
    private void CleanupManagedObjects()
    {
        DestroyClass();
    }

    public override string MakeParamFileName()
    {
        string strFilePath = null;

        Lock();

        // For example, a path of "params" gives "params\FidRectSearchParams.xml". This must name
        // the same file that SaveAll deletes and the entries write to.
        strFilePath = Path.Combine(m_ParamFilePath, "FidRectSearchParams.xml");

        Unlock();

        return strFilePath;
    }


    public override string GetParamFileName()
    {
        // Only the bare file name is returned, with no folder. MakeParamFileName adds the folder.
        string strFileName = "FidRectSearchParams.xml";

        return strFileName;

    }


    #region IDisposable Members

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool f)
    {
        // If disposing equals true, the method has been called directly or 
        // indirectly by a user's code. Managed and unmanaged resources 
        // can be disposed.
        if (f == true)
        {
            // Dispose managed resources.
            try
            {
                // The handler is removed before the base clears and disposes the map.
                CleanupManagedObjects();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        // If disposing is false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        else
        {
            try
            {
                DestroyClass();
            }
            finally
            {
                base.Dispose(false);
            }
        }

    }


    #endregion
}
