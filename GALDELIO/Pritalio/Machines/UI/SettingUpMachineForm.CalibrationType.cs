/*
 * Adds a nested enum of two calibration kinds to the partial SettingUpMachineForm; being internal,
 * it is visible only within this assembly.
 */
using System.Windows.Forms;
using DeviceError;
using Infrastructure;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.UI
{
    public partial class SettingUpMachineForm : FormBase
    {
        #region Enums

        internal enum CalibrationType
        {
            /// <summary>
            /// Both values are set explicitly, so reordering the members leaves their numbers
            /// unchanged.
            /// </summary>
            DrillPattern = 0, Glasmaster = 1
        } ;

        #endregion
    }
}
