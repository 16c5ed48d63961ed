/*
 * Stores a key name for derived parameter types and implements the standard dispose pattern: both
 * explicit Dispose and the finalizer end in Free, whose body is empty.
 */
using System;

namespace TalteVio
{
    abstract class ILPKFPersistParam : IDisposable
    {

        protected string m_strKeyName;

        public ILPKFPersistParam(string strKeyName)
        {
            // String.Copy gives the field its own string instance and throws ArgumentNullException
            // if strKeyName is null.
            m_strKeyName = String.Copy(strKeyName);
        }
        public ILPKFPersistParam()
        {
            // Without an argument, every instance gets this same fixed key name.
            m_strKeyName = String.Copy("key_default");
        }
        private void Free()
        {

        }
        private void _Dispose()
        {
            Free();
        }
      
        #region IDisposable Members


        /// <summary>
        /// Dispose() passes true and the finalizer passes false, so both branches reach Free.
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
            // Once disposed explicitly, the finalizer is skipped, so Free does not run a second
            // time.
            GC.SuppressFinalize(this);
        }
        ~ILPKFPersistParam()
        {
            Dispose(false);
        }

        #endregion

    }
}
