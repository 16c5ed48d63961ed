using System;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Resolves the program's folders by kind, from the folders SettingsConfiguration already uses.
    /// </summary>
    public class PathsManager
    {
        public enum PathType
        {
            /// <summary>The root of the user's documents; the product's folder lies below it (AppVersion.CRootPath).</summary>
            UserData,
            /// <summary>The data the installation ships below its folder (the standard templates).</summary>
            ApplicationData,
        }

        public string GetPath(PathType theType)
        {
            if (theType == PathType.UserData)
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return SettingsConfiguration.GetStandardTemplatesPath();
        }
    }
}
