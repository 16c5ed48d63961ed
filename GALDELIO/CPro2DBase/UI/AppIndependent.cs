using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The program's own folders and version data, independent of the machine type: the installation
    /// folder, the paths manager and the application's metadata.
    /// </summary>
    public class AppIndependent
    {
        private static readonly AppIndependent ourInstance = new AppIndependent();
        private readonly PathsManager myPathsManager = new PathsManager();
        private readonly AppMetaDataManager myAppMetaDataManager = new AppMetaDataManager();

        public static AppIndependent Instance
        {
            get { return ourInstance; }
        }

        /// <summary>The folder the program was installed to (the folder of its executable).</summary>
        public string InstallationPath
        {
            get { return Application.StartupPath; }
        }

        public PathsManager GetPathsManager()
        {
            return myPathsManager;
        }

        public AppMetaDataManager GetAppMetaDataManager()
        {
            return myAppMetaDataManager;
        }
    }
}
