using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// This Enum is used to determine the way of serializing the settings.
    /// SingleEntity serializes the settings to a single entity.
    /// EntityPerSettings serializes each single content of a settingsobject as an new entity.
    /// </summary>
    [ComVisible(false)]
    public enum SettingsSerializerOptions
    {
        /// <summary>
        /// The spelling SingleEnttity is part of the public name; changing it breaks every caller
        /// that uses it.
        /// </summary>
        SingleEnttity,
        EntityPerSettings
    }
}
