using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Infrastructure
{
    /// <summary>
    /// Standard implementation of ParamFileHolder (a singleton class)
    /// </summary>
    [ComVisible(true)]
    public class CParamFileHolder : IDisposable
    {
        /// <summary>
        /// The path stays empty until SetParamFilePath is called; the constructor leaves it empty
        /// as well.
        /// </summary>
        private string m_strParamFilePath = "";

        /// <summary>
        /// Private, so callers cannot make a second instance through this constructor.
        /// </summary>
        private CParamFileHolder(CParamFileHolder obj) { }
        private static CParamFileHolder m_pObj = null;
        /// <summary>
        /// The default constructor is private, so it cannot be created externally
        /// </summary>
        private CParamFileHolder()
        {
            this.m_strParamFilePath = String.Copy(Directory.GetCurrentDirectory());
            // This replaces the current-directory value, so a fresh instance always starts with an
            // empty path.
            this.m_strParamFilePath = "";
        }
        /// <summary>
        /// Returns the one-and-only instance, which is created on-the-fly the first time is called
        /// </summary>
        /// <returns></returns>
        public static CParamFileHolder GetObj()
        {
            if (m_pObj == null)
            {
                // Created on first use. After FreeObj, the next call builds a new instance whose
                // path is empty again.
                m_pObj = new CParamFileHolder();
            }
            return m_pObj;
        }
        public static void FreeObj()
        {
            if (m_pObj != null)
            {
                m_pObj.Dispose();
            }
            // Cleared even if disposal did nothing, so the next GetObj always creates a fresh
            // object.
            m_pObj = null;
        }

        #region ParamFilePath Members

        /// <summary>
        /// Sets the parameter file path; if a file name is given, its directory is used
        /// </summary>
        public void SetParamFilePath(String strPath)
        {
            String strFileExt = null;
            strFileExt = Path.GetExtension(strPath);
            // A non-empty extension means a file name was passed, e.g. "C:\data\params.ini" gives
            // "C:\data". A folder whose name contains a dot, such as "C:\data.v2", is also treated
            // as a file and gives "C:\".
            if (!String.IsNullOrEmpty(strFileExt))
            {
                this.m_strParamFilePath = String.Copy(Path.GetDirectoryName(strPath));
            }
            else
            {
                // A path without an extension is stored whole; a null path is stored as empty.
                this.m_strParamFilePath = strPath == null ? "" : String.Copy(strPath);
            }
        }

        /// <summary>
        /// Returns the parameter file path
        /// </summary>
        public String GetParamFilePath()
        {
            return this.m_strParamFilePath;
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                //Managed cleanup code here, while managed refs still valid
            }
            else
            {
            }
        }

        /// <see cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already done the cleanup.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
