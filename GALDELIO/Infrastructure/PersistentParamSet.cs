/*
 * Keeps one parameter set as a boxed value type and persists it through an XML strategy built by
 * the file-name constructor. Save and Load each take the set's monitor, create a short-lived
 * PersistedParam over the strategy under the entry key "dummy", and dispose it in a finally block.
 * Every set uses that same entry key, so the section name chosen in the constructor is what keeps
 * sets apart in the file. ParamSetRef reads and replaces the values under the same lock.
 */
using System;
using System.IO;
using System.Threading;

namespace Infrastructure
{
    //--------------------------------------
    //
    // a single parameter set which is persisted using a persistence strategy
    // 
    public class PersistentParamSet : System.IDisposable
    {
        /// <summary>
        /// m_persistXml is set by the constructor that takes the file name; the empty constructor
        /// leaves it unset, so Save and Load need a set made by the former.
        /// </summary>
        private string m_strRoot;
        private object m_lock;
        private PersistStrategyBase m_persistXml;
        private System.ValueType m_Params;

        // The set is stored in the section named by its base name and class name, e.g. "Cam1" and "ICS_" give "Cam1ICS_".
        public PersistentParamSet(string strFileName, string strClassname, string strBaseName, System.ValueType pDef, string strRoot)
        {
            m_lock = new object();
            // string.Copy throws ArgumentNullException when strRoot is null.
            m_strRoot = string.Copy(strRoot);
            m_Params = pDef;
            string strKey = strBaseName != null ? strBaseName + strClassname : "";
            m_persistXml = new XmlParamPersistence(strFileName, strKey, m_strRoot);
        }

        /// <summary>
        /// Returns whatever PersistedParam.Read yields for the key, passing defVal and the status
        /// flag through unchanged.
        /// </summary>
        System.ValueType ReadUsingStrat(string strKey, PersistStrategyBase strat, System.ValueType defVal, ref bool ret)
        {
            PersistedParam persSect = null;
            System.ValueType retVal;
            PersistedParam persSect1 = new PersistedParam(strKey, strat);
            try
            {
                persSect = persSect1;
                retVal = persSect.Read(defVal, ref ret);
            }
            finally
            {
                ((IDisposable)persSect).Dispose();
            }
            return retVal;
        }   // ReadUsingStrat()

        void WriteUsingStrat(System.ValueType pParam, string strKey, PersistStrategyBase strat)
        {
            PersistedParam persSect = null;
            string tmpString = null;
            bool retValue;
            PersistedParam persSect1 = new PersistedParam(strKey, strat);
            try
            {
                persSect = persSect1;
                retValue = persSect.Write(pParam);
                // A failed write becomes a FileNotFoundException naming the key, so Save reports
                // failure only by throwing.
                if (false == retValue)
                {
                    // raise exception, maybe file is write protected
                    tmpString = string.Format(
                        "CPersistParamSetXML: Could not write parameter {0}, maybe file is write protected", strKey);
                    throw new FileNotFoundException(tmpString);
                }
            }
            finally
            {
                ((IDisposable)persSect).Dispose();
            }
        }

        /// <summary>
        /// Only a boxed value that implements IDisposable is disposed; plain structs are left
        /// alone.
        /// </summary>
        private void DisposeParams()
        {
            IDisposable tmpObj = m_Params as IDisposable;
            if (null != tmpObj)
            {
                tmpObj.Dispose();
            }
        }

        private void DisposeManagedResources()
        {
            DisposeParams();
        }

        public void Save()
        {
            //
            // Lock it
            //
            Lock();
            // The lock is released in finally even when the write throws.
            try
            {
                WriteUsingStrat(m_Params, "dummy", m_persistXml);
            }
            finally
            {
                Unlock();
            }

        }

        public void Load(System.ValueType pDef)
        {
            System.ValueType paramRead = null;        // set to null if value reading failed
            //
            // Lock it
            //
            Lock();
            try
            {
                bool bStatus = false;
                // Only the returned value decides the outcome here; a null result keeps the
                // previous values in m_Params.
                paramRead = ReadUsingStrat("dummy", m_persistXml, pDef, ref bStatus);
                if (paramRead != null)
                {
                    m_Params = paramRead;
                }
            }
            finally
            {
                Unlock();
            }

        }   // Load()

        /// <summary>
        /// This constructor only creates the lock; m_Params stays null until ParamSetRef is
        /// assigned.
        /// </summary>
        public PersistentParamSet()
        {
            m_lock = new object();
        }   // empty ctor


        /// <summary>
        /// Getter and setter take the same lock as Save and Load, so a swap cannot interleave with
        /// a write.
        /// </summary>
        public System.ValueType ParamSetRef
        {
            get
            {
                System.ValueType pRet = null;
                Lock();
                pRet = m_Params;
                Unlock();
                return pRet;
            }
            set
            {
                Lock();
                m_Params = value;
                Unlock();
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

        /// <summary>
        /// Both branches dispose the held parameter values; the managed branch reaches them through
        /// DisposeManagedResources.
        /// </summary>
        protected virtual void Dispose(bool a_bManagedRes)
        {
            if (a_bManagedRes)
            {
                DisposeManagedResources();
            }
            else
            {
                // try cleanup unmanaged resources
                DisposeParams();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }   // class
}   // namespace
