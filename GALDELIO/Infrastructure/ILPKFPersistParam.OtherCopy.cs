/*
 * Abstract base for a persisted parameter that stores a key name, taken from the caller or
 * defaulting to "key_default". It implements the dispose pattern around an empty FreeResources, so
 * disposal and finalization release nothing.
 */
using System;

namespace Infrastructure
{
	internal abstract class ILPKFPersistParam : IDisposable
    {
        protected string m_strKeyName;

        public ILPKFPersistParam(string strKeyName)
        {
            // String.Copy makes a distinct string instance, and a null strKeyName throws
            // ArgumentNullException.
            m_strKeyName = String.Copy(strKeyName);
        }

        public ILPKFPersistParam()
        {
            m_strKeyName = String.Copy("key_default");
        }

        private void FreeResources()
        {
        }

        private void Janus_Conversion_Helper1()
        {
            FreeResources();
        }

        ~ILPKFPersistParam()
        {
            Janus_Conversion_Helper1();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                Janus_Conversion_Helper1();
            }
            else
            {
                FreeResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
