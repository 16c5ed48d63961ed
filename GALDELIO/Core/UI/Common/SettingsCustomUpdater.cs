using System;


namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// Base class for updating settings whenever when
    /// changes are made to the preferences.
    /// </summary>
    public abstract class SettingsCustomUpdater
    {   
        /// <summary>
        /// Performs the update when changes have been made. After calling
        /// this method, the settings should be able to use without any
        /// further changes.
        /// </summary>
        /// <param name="theFuncToPerform">The func to perform the operation on the settings</param>
        public abstract void Perform(Action<PreferencesController> theFuncToPerform);
    }
}
