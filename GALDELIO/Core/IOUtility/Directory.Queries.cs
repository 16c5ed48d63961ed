using System.IO;

namespace GALDELIO.Core.IOUtility
{
    /// <summary>
    /// The directory functions that have no native long-path form here; they use System.IO.
    /// </summary>
    internal partial class Directory
    {
        public static bool Exists(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        public static void Delete(string path, bool recursive)
        {
            System.IO.Directory.Delete(path, recursive);
        }

        public static string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return System.IO.Directory.GetDirectories(path, searchPattern, searchOption);
        }

        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return System.IO.Directory.GetFiles(path, searchPattern, searchOption);
        }
    }
}
