/*
 * Holds a file name and a section name for a persistence strategy, which GetFileName and
 * GetSection return unchanged. The parameterless constructor fills both with fixed defaults.
 * FreeResources is empty, so Dispose and the finalizer release nothing.
 */
using System;

namespace Infrastructure
{
	internal class ILPKFPersistStrat : IDisposable
    {
        protected string m_strFileName;
        protected string m_strSection;

        public ILPKFPersistStrat(string strFileName, string strSection)
        {
            // Both values go through String.Copy, which throws ArgumentNullException on null, so
            // neither field can be left null by this constructor.
            m_strFileName = String.Copy(strFileName);
            m_strSection = String.Copy(strSection);
        }

        public ILPKFPersistStrat()
        {
            m_strFileName = String.Copy(@"c:\ILPKFPersistStrat_default.txt");
            m_strSection = String.Copy("ILPKFPersistStrat_defaultsection");
        }

        private void FreeResources()
        {
        }

        private void Janus_Conversion_Helper1()
        {
            FreeResources();
        }

        ~ILPKFPersistStrat()
        {
            Janus_Conversion_Helper1();
        }
        public string GetFileName()
        {
            return (m_strFileName);
        }

        public string GetSection()
        {
            return (m_strSection);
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
