using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Infrastructure
{
    // class designed as a central parameter map
    public class ParamSetMap : System.IDisposable
    {
        /// <summary>
        /// A private lock object, so outside code cannot lock on this map.
        /// </summary>
        private object m_lock;
        protected Dictionary<String, PersistentParamSet> m_mapParams;  // a map of key strings and pointers to the objects

        public ParamSetMap()
        {
            m_lock = new object();
            m_mapParams = new Dictionary<string,PersistentParamSet>();
        }

        private void DisposeManagedResources()
        {
            DisposeUnmanagedResources();
        }

        private void DisposeUnmanagedResources()
        {
        }

        //----------------------------------------
        /// <summary>
        /// Saves the specified (in memory) parameter to the settings file
        /// using the strategie specified before.
        /// </summary>
        /// <param name="strKey">key of the parameter to save</param>
        /// <returns>true if success, false if failed</returns>
        //---------------------------------------- 
        public virtual bool Save(string strKey)
        {
            bool ret = false;
            Lock();
            try
            {
            // Unknown keys return false without touching the file; only sets already in the map
            // are written.
            if (m_mapParams.ContainsKey(strKey))
            {
                // the paramset is already known -> we will thus overwrite the old one
                m_mapParams[strKey].Save();
                ret = true;
            }
            }
            finally
            {
                Unlock();
            }
            return ret;
        }   // Save()

        //----------------------------------------
        /// <summary>
        /// Loads the specified parameter and stores it in memory
        /// using the strategie specified before.
        /// </summary>
        /// <param name="strKey">key of the parameter to load</param>
        /// <param name="pDef">default paramset to use if file does not contain value</param>
        /// <returns>true if success, false if failed</returns>
        //----------------------------------------
        public virtual bool Load(string strKey, System.ValueType pDef)
        {
            bool ret = false;
            Lock();
            try
            {
            if (m_mapParams.ContainsKey(strKey))
            {
                // The map entry updates its own value in place; pDef only fills values that the
                // file lacks.
                m_mapParams[strKey].Load(pDef);
                ret = true;
            }
            }
            finally
            {
                Unlock();
            }
            return ret;
        }   // Load()

        //----------------------------------------
        /// <summary>
        /// Saves all (in memory) parameters to the settings file
        /// using the strategie specified before.
        /// </summary>
        /// <returns>true if success, false if failed</returns>
        //----------------------------------------
        public virtual bool SaveAll()
        {
            Lock();
            try
            {
            foreach (KeyValuePair<string,PersistentParamSet> kvp in m_mapParams)
            {
                kvp.Value.Save();
            }
            }
            finally
            {
                Unlock();
            }
            // Always true: a failing set throws from Save instead.
            return true;
        }   // SaveAll()

        //----------------------------------------
        /// <summary>
        /// Loads all known parameters from the settings file
        /// using the strategie specified before.
        /// </summary>
        /// <returns>true if success, false if failed</returns>
        //----------------------------------------
        public virtual bool LoadAll(System.ValueType pDef)
        {
            Lock();
            try
            {
            foreach (KeyValuePair<string,PersistentParamSet> kvp in m_mapParams)
            {
                kvp.Value.Load(pDef);
            }
            }
            finally
            {
                Unlock();
            }
            return true;
        }   // LoadAll()

        //----------------------------------------
        /// <summary>
        /// adds the specified paramset using the given key
        /// </summary>
        /// <param name="strKey"> </param>
        /// <param name="pValue"> </param>
        /// <returns></returns>
        //----------------------------------------
        public virtual bool AddParamSet(string strKey, PersistentParamSet pValue)
        {
            bool ret = false;
            Lock();
            if (!m_mapParams.ContainsKey(strKey))
            {
                // Add would throw on a duplicate key, so the ContainsKey check turns a duplicate
                // into a false return.
                m_mapParams.Add(strKey, pValue);
                ret = true;
            }
            Unlock();
            return ret;
        }   // AddParamSet()

        //----------------------------------------
        /// <summary>
        /// Removes the specified Params struct from the map
        /// </summary>
        /// <param name="strKey"> the key of the params to delete</param>
        /// <returns></returns>
        //----------------------------------------
        // Replaces the values of a known set; false for an unknown key.
        public virtual bool SetParamSetValues(string strKey, System.ValueType pParams)
        {
            PersistentParamSet pSet = GetParamSet(strKey);
            if (pSet == null)
                return false;
            pSet.ParamSetRef = pParams;
            return true;
        }

        public virtual bool RemoveParamsSet(string strKey)
        {
            Lock();
            bool ret = m_mapParams.Remove(strKey);
            Unlock();
            return ret;
        }   // RemoveParamsSet()

        //----------------------------------------
        /// <summary>
        /// Returns the number of known Params
        /// </summary>
        /// <returns> the number of known params</returns>
        //----------------------------------------
        public virtual int GetNumParamSets()
        {
            int ret;
            Lock();
            ret = m_mapParams.Count;
            Unlock();
            return ret;
        }

        //----------------------------------------
        /// <summary>
        /// Get the specified param set key
        /// </summary>
        /// <param name="nIdx"> the number of the param to request</param>
        /// <returns> null if an error has occured</returns>
        //----------------------------------------
        public virtual string GetKeyName(int nIdx)
        {
            string strRet = null;
            strRet = null;
            Lock();
            // An out-of-range index returns null rather than throwing. Finding a key walks the
            // enumerator, so the cost grows with nIdx.
            if ((nIdx >= 0) && (nIdx < m_mapParams.Count))
            {
                Dictionary<string, PersistentParamSet>.Enumerator enumerator = m_mapParams.GetEnumerator();
                bool moveNext = enumerator.MoveNext();
                for (int i = 0; i < nIdx; i++ )
                {
                     moveNext = enumerator.MoveNext();
                }
                if (moveNext)
                {
                    KeyValuePair<string, PersistentParamSet> kvp = enumerator.Current;
                    strRet = kvp.Key;
                }
            }   // if
            Unlock();
            return strRet;
        }   // GetKeyName()

        /// <summary>
        /// The index is ignored. The live Keys view is returned without the lock, so it reflects
        /// later changes and must not be enumerated while the map is being modified.
        /// </summary>
        public virtual ICollection<string> GetKeyNames(int nIdx)
        {
            ICollection<string> coll = m_mapParams.Keys;
            return coll;
        }

        //----------------------------------------
        /// <summary>
        /// Get the specified paramset
        /// </summary>
        /// <param name="strKey">the key of the param set</param>
        /// <returns></returns>
        //----------------------------------------
        public virtual PersistentParamSet GetParamSet(string strKey)
        {
            PersistentParamSet pRet = null;
            pRet = null;
            Lock();
            if (m_mapParams.ContainsKey(strKey))
            {
                // the paramset is known -> return it
                pRet = m_mapParams[strKey];
            }
            Unlock();
            return pRet;
        }   // GetParamSet()

        public void RemoveAllParamSets()
        {
            Lock();
            m_mapParams.Clear();
            Unlock();
        }

        /// <summary>
        /// Monitor is re-entrant, so a thread that holds the lock can call the other locked methods
        /// again.
        /// </summary>
        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }

        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        protected virtual void Dispose(bool a_bManagedRes)
        {
            if (a_bManagedRes)
            {
                DisposeManagedResources();
            }
            else
            {
                // try cleanup unmanaged resources
                DisposeUnmanagedResources();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
