/*
 * Defines three fixed phase IDs, 1000 to 1002, for a manual toolpath, all phases and the selected
 * elements, along with one key string for each. Each key string is a private constant returned
 * unchanged by a static read-only property.
 */
using GALDELIO.Core.OCC.Common;
using GALDELIO.Machines.Pritalio.CncManagement;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using System.Drawing.Design;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Spezialphasen
    /// </summary>
    public class SpecialPhases
    {
        #region consts
        /// <summary>
        /// Absolut nicht belegte PhasenIDs
        /// </summary>
        public const int ManualPhaseID       = 1000;
        /// <summary>
        /// The IDs are consecutive after ManualPhaseID, so any change must keep them apart from
        /// each other and from the ordinary phase IDs.
        /// </summary>
        public const int AllPhaseID          = 1001;
        public const int SelectedElementsID  = 1002;
        #endregion

        #region ManualToolpath
        /// <summary>
        /// These are key strings, not display text; the property returns them unchanged.
        /// </summary>
        private const string myManualToolpath   = "IT_PROCESS_TOOLPATH";
        public static string ManualToolpath
        {
            get { return myManualToolpath; }
        }
        #endregion

        #region AllPhases
        private const string myAllPhases        = "IT_PROCESS_ALL";
        public static string AllPhases
        {
            get { return myAllPhases; }
        }
        #endregion    
    
        #region SelectedElements
        private const string mySelectedElements = "IT_PROCESS_SELECTED";
        public static string SelectedElements
        {
            get { return mySelectedElements; }
        }
        #endregion
    }
}
