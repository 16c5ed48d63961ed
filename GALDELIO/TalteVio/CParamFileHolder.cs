/*
 * Keeps one shared holder for a parameter-file directory. GetObj creates it on first use, and
 * FreeObj disposes it and clears the static reference. SetParamFilePath stores the directory part
 * of a path that has an extension, or the whole path otherwise, and GetParamFilePath returns what
 * was stored.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace TalteVio
{
    [ComVisible(true)]
    public class CParamFileHolder : IDisposable
    {
        private string m_strParamFilePath;

        private CParamFileHolder(CParamFileHolder obj)
        { }
        private CParamFileHolder()
        {
            this.m_strParamFilePath = string.Copy(Directory.GetCurrentDirectory());
            // The stored path starts out empty, so GetParamFilePath returns "" until
            // SetParamFilePath is called.
            this.m_strParamFilePath = "";
        }
        private void DisposeResources() {}

        private static CParamFileHolder m_pObj = null;

        public static CParamFileHolder GetObj()
        {
            if (m_pObj == null)
            {
                m_pObj = new CParamFileHolder();
            }
            return m_pObj;
        }
        public static void FreeObj()
        {
            if (m_pObj != null)
            {
                (m_pObj as IDisposable).Dispose();
            }
            // Because the reference is cleared, the next GetObj call builds a new holder with an
            // empty path.
            m_pObj = null;
        }
        public void SetParamFilePath(string strPath)
        {
            string szExt = null;
            szExt = Path.GetExtension(strPath);
            // For example, "C:\cfg\run.prm" has the extension ".prm", so "C:\cfg" is stored, while
            // "C:\cfg" has no extension and is kept as it is.
            if (!string.IsNullOrEmpty(szExt))
            {
                this.m_strParamFilePath = string.Copy(Path.GetDirectoryName(strPath));

            }
            else
            {
                // A path without an extension is stored whole; a null path is stored as empty.
                this.m_strParamFilePath = strPath == null ? "" : string.Copy(strPath);
            }

        }
        public string GetParamFilePath()
        {
            return this.m_strParamFilePath;
        }

        protected virtual void Dispose(bool bDisposing)
        {
            // Resources are released only on the explicit Dispose path.
            if (bDisposing)
            {
                (this as CParamFileHolder).DisposeResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
