using System.IO;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The application's metadata, read from its assembly attributes (company, product and version).
    /// </summary>
    public class AppMetaDataManager
    {
        private readonly VersionInfo myAppVersion = new VersionInfo();

        public VersionInfo AppVersion
        {
            get { return myAppVersion; }
        }

        public class VersionInfo
        {
            /// <summary>
            /// The product's folder below a user or shared data root, with a leading separator:
            /// the manufacturer and the versioned product name (as SettingsConfiguration names them).
            /// </summary>
            public string CRootPath
            {
                get { return Path.DirectorySeparatorChar + ApplicationInfo.ProductSubDirectory; }
            }
        }
    }
}
