/*
 * Stores a key name for derived types, defaulting to key_default, and implements the dispose
 * pattern, in which both the managed and unmanaged branches of Dispose(bool) end in the same
 * InternalDispose call.
 */
using System;

namespace TalteVio
{
    internal abstract class ILPKFPersistParam : IDisposable
    {
        protected string m_strKeyName;
      
        public ILPKFPersistParam(string strKeyName) 
        {
            // String.Copy throws ArgumentNullException on null, so strKeyName must not be null.
            m_strKeyName = String.Copy(strKeyName);
        }

        public ILPKFPersistParam()
        {
            m_strKeyName = String.Copy("key_default");
        }

        private void InternalDispose()
        {
        }

        private void ManagedDispose()
        {      
            InternalDispose();
        }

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
