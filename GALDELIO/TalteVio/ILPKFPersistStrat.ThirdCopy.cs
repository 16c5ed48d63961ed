/*
 * Holds a file name and a section name for one object, returns them through two getters, and
 * follows the same dispose pattern as the parameter base class, with an empty Free as the shared
 * cleanup step.
 */
using System;

namespace TalteVio
{
    class ILPKFPersistStrat : IDisposable 
    {

        protected string m_strFileName;
        protected string m_strSection;

        public ILPKFPersistStrat(string strFileName, string strSection)
        {
            // Both arguments are copied with String.Copy, which throws ArgumentNullException if
            // either is null.
            m_strFileName = String.Copy(strFileName);
            m_strSection = String.Copy(strSection);
        }
        public ILPKFPersistStrat()
        {
            // Without arguments, the file name and section both fall back to these fixed values.
            m_strFileName = String.Copy("c:\\ILPKFPersistStrat_default.txt");
            m_strSection = String.Copy("ILPKFPersistStrat_defaultsection");
        }
        private void Free()
        {
        }
        private void _Dispose()
        {
            Free();
        }
        public string GetFileName()
        {
            // Strings are immutable, so returning the field reference lets callers read the name
            // but not change it.
            string strBuf = m_strFileName;
            return strBuf;
        }
        public string GetSection()
        {
            string strBuf = m_strSection;
            return strBuf;
        }

        #region IDisposable Members


        /// <summary>
        /// Dispose(true) comes from Dispose() and Dispose(false) from the finalizer, and both reach
        /// Free.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // release resources at destructor call - deterministic
                _Dispose();
            }
            else
            {
               // release resources at GarbageCollection - nondeterministic
               try
               {
                 Free();
               }
               finally
               {
                 // Hier nichts tun
               }
            }
        }

        public void Dispose()
        {
          Dispose(true);
          // Suppressing finalization here stops the finalizer from calling Free again after
          // explicit disposal.
          GC.SuppressFinalize(this);
        }
        ~ILPKFPersistStrat()
        {
          // The finalizer passes false, the branch meant for cleanup during garbage collection.
          Dispose(false);
        }

        #endregion

    }
}
