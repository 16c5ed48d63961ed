/*
 * Holds a file name and section pair, given to the constructor or defaulted, and returns them
 * through GetFileName and GetSection; disposal follows the same pattern as ILPKFPersistParam, with
 * both branches reaching InternalDispose.
 */
using System;

namespace TalteVio
{
    internal class ILPKFPersistStrat : IDisposable
    {
        protected string m_strFileName;
        protected string m_strSection;

        public ILPKFPersistStrat(string strFileName, string strSection)
        {
            // String.Copy throws ArgumentNullException on null, so both arguments must be
            // non-null.
            m_strFileName = String.Copy(strFileName);
            m_strSection = String.Copy(strSection);
        }

        public ILPKFPersistStrat()
        {
            m_strFileName = String.Copy("c:\\ILPKFPersistStrat_default.txt");
            m_strSection = String.Copy("ILPKFPersistStrat_defaultsection");
        }

        private void InternalDispose()
        {
        }

        private void ManagedDispose()
        {         
            InternalDispose();
        }

        public string GetFileName()
        {
            string oVal = m_strFileName;
            return oVal;
        }

        public string GetSection()
        {
            string oVal = m_strSection;
            return oVal;
        }

        /// <summary>
        /// bManaged is true when called from Dispose(); derived classes can override this to add
        /// their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool bManaged)
        {
            if (bManaged)
                ManagedDispose();
            else
            {
                try
                {
                    InternalDispose(); 
                }
                finally
                {
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
