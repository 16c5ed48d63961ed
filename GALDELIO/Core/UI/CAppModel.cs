using System;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Values of the application model that the view frames read.
    /// </summary>
    public static class CAppModel
    {
        /// <summary>
        /// A new identity for each view frame that asks; frames that keep their place in saved layouts
        /// are given a fixed one by the main frame afterwards.
        /// </summary>
        public static string CurrentGuid
        {
            get { return Guid.NewGuid().ToString(); }
        }
    }
}
