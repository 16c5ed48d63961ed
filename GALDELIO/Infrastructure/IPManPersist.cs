/*
 * Defines the base types for keyed settings persistence: a strategy base that holds a file name
 * and section, a parameter base that holds a key name, and an abstract strategy contract for
 * string load, typed load and save. ParamSetManager keeps one boxed settings value behind a
 * monitor. Load reads that value through a temporary PersistParam bound to its strategy and stores
 * it only when the read returns non-null. GetParamSet and ParamSetRef read or replace the same
 * value under the same lock, and Dispose releases it when its type implements IDisposable.
 */
using System;
using System.Threading;
using System.Xml.Serialization;

using System.Windows.Forms;

namespace Infrastructure
{
    class ILPKFPersistStrat : IDisposable
    {
        protected string m_strFileName;
        protected string m_strSection;

        public ILPKFPersistStrat(string strFileName, string strSection)
        {
            // String.Copy gives the strategy its own string instances, and a null argument throws
            // ArgumentNullException here instead of later.
            m_strFileName = String.Copy(strFileName);
            m_strSection = String.Copy(strSection);
        }

        /// <summary>
        /// Without arguments the strategy falls back to fixed default file and section names.
        /// </summary>
        public ILPKFPersistStrat()
        {
            m_strFileName = String.Copy("c:\\ILPKFPersistStrat_default.txt");
            m_strSection = String.Copy("ILPKFPersistStrat_defaultsection");
        }

        public string GetFileName()
        {
            string ret = m_strFileName;
            return ret;
        }

        public string GetSection()
        {
            string ret = m_strSection;
            return ret;
        }

        /// <summary>
        /// Empty hook for subclasses; the public Dispose calls it with true and then suppresses
        /// finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    abstract class ILPKFPersistParam : IDisposable
    {
        protected string m_strKeyName;

        /// <summary>
        /// The key name identifies the parameter towards its strategy and is copied the same way as
        /// the strategy's names.
        /// </summary>
        public ILPKFPersistParam(string strKeyName)
        {
            m_strKeyName = String.Copy(strKeyName);
        }

        public ILPKFPersistParam()
        {
            m_strKeyName = String.Copy("key_default");
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Implementations supply three operations: LoadAsString returns raw section text, Load takes a
    /// default value and a byte size and reports success through ret, and Save writes a value and
    /// returns success.
    /// </summary>
    abstract class PersistStrategy : ILPKFPersistStrat
    {
        public abstract string LoadAsString(string strKey);
        public abstract ValueType Load(string strKey, ValueType defVal, int nSizeData, ref bool ret);
        public abstract bool Save(string strKey, ValueType pData, int nSizeData);

        public PersistStrategy(string strFileName, string strSection)
            : base(strFileName, strSection)
        {
        }
    }

    public class ParamSetManager : IDisposable
    {
        private string m_strRoot;
        /// <summary>
        /// Guards m_Params; every read and write of it goes through Lock and Unlock on this object.
        /// </summary>
        private readonly object m_lock = new object(); // monitor
        private PersistStrategy m_persistXml;
        /// <summary>
        /// Boxed settings value, null until Load finds data or the ParamSetRef setter assigns one.
        /// </summary>
        private ValueType m_Params;

        /// <summary>
        /// A PersistParam is created per call for strKey, and the finally disposes it even when
        /// Read throws, so nothing outlives the call.
        /// </summary>
        private ValueType LoadParams(string strKey, PersistStrategy strat, ValueType defVal, ref bool ret)
        {
            ValueType pParams = null;
            PersistParam pPersist = new PersistParam(strKey, strat);
            try
            {
                pParams = pPersist.Read(defVal, ref ret);
            }
            finally
            {
                pPersist.Dispose();
            }
            return pParams;
        }

        private void Lock()
        {
            Monitor.Enter(m_lock);
        }

        private void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        public void Load(ValueType pDef)
        {
            ValueType val = null;

            // Lock and Unlock are paired by try/finally, so an exception between them still
            // releases the monitor.
            Lock();
            try
            {
                bool bFound = false;
                // Only the null check below decides whether the loaded value replaces m_Params, so
                // a null result keeps the previous set in place.
                val = LoadParams("dummy", m_persistXml, pDef, ref bFound);

                if (val != null)
                    m_Params = (JallaNex.AF_Settings)val;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Copies the current value out under the monitor, so the caller gets the value that some
        /// complete Load or setter call stored.
        /// </summary>
        public void GetParamSet(ref JallaNex.AF_Settings pParams)
        {
            Lock();
            pParams = (JallaNex.AF_Settings)m_Params;
            Unlock();
            return;
        }

        /// <summary>
        /// Reads and replaces the boxed value under the same monitor as Load, so neither side sees
        /// the other midway through an assignment.
        /// </summary>
        public ValueType ParamSetRef
        {
            get
            {
                ValueType ret = null;

                Lock();

                ret = m_Params;

                Unlock();

                return ret;
            }
            set
            {
                Lock();

                m_Params = value;

                Unlock();
            }
        }

        /// <summary>
        /// The held value is disposed only when its boxed type implements IDisposable; the
        /// disposing flag does not change this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            IDisposable dm_Params = m_Params as IDisposable;

            if (dm_Params != null)
                dm_Params.Dispose();
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
