/*
 * Holds the names needed to address a stored value: ILPKFPersistStrat keeps a file name and a
 * section name, and the abstract ILPKFPersistParam keeps a key name. Both follow the dispose
 * pattern, where Dispose() calls Dispose(true) and then suppresses finalization; each branch ends
 * in an empty _Finalise, so disposing releases nothing.
 */
using System;
using System.Windows.Forms;
using DeviceError;

namespace Laser
{
    internal class ILPKFPersistStrat : IDisposable
    {
        protected string m_strFileName;
        protected string m_strSection;

        public ILPKFPersistStrat(string strFileName, string strSection)
        {
            // string.Copy makes a separate string instance and throws ArgumentNullException on a
            // null argument.
            m_strFileName = string.Copy(strFileName);
            m_strSection = string.Copy(strSection);
        }

        public ILPKFPersistStrat()
        {
            // The parameterless constructor falls back to fixed default file and section names.
            m_strFileName = string.Copy("c:\\ILPKFPersistStrat_default.txt");
            m_strSection = string.Copy("ILPKFPersistStrat_defaultsection");
        }

        private void _Dispose()
        {
            _Finalise();
        }

        private void _Finalise()
        {
        }

        public string GetFileName()
        {
            string strRet = m_strFileName;
            return strRet;
        }

        public string GetSection()
        {
            string strRet = m_strSection;
            return strRet;
        }
        /// <summary>
        /// With true, the call goes through _Dispose, which itself calls _Finalise, so both
        /// branches end in the same work.
        /// </summary>
        protected virtual
        void
        Dispose
        (
            bool bDisposing
        )
        {
            if (bDisposing)
                _Dispose();
            else
            {
                _Finalise();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Once disposed explicitly, the object is taken off the finalization queue.
            GC.SuppressFinalize(this);
        }
    } // ILPKFPersistStrat


    internal abstract class ILPKFPersistParam : IDisposable
    {
        protected string m_strKeyName;

        public ILPKFPersistParam(string strKeyName)
        {
            // A null key name throws here, as in ILPKFPersistStrat.
            m_strKeyName = string.Copy(strKeyName);
        }
        public ILPKFPersistParam()
        {
            m_strKeyName = string.Copy("key_default");
        }

        private void _Dispose()
        {
            _Finalise();
        }

        private void _Finalise()
        {
        }

        protected virtual
        void
        Dispose
        (
            bool bDisposing
        )
        {
            if (bDisposing)
                _Dispose();
            else
            {
                _Finalise();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    } // ILPKFPersistParam
}
