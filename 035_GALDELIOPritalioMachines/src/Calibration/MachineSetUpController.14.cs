using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core;
using DeviceError;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Calibration;

public partial class MachineSetUpController
{
    /// <summary>
    /// Runs a single setup step.
    /// </summary>
    private delegate void ExecuteStepDelegate(SetUpSteps theStep);

    internal enum MeasurementMachineTypes : int
    {
        /// <summary>
        /// Zero is the default value of an enum field, so a type never set reads as UNKNOWN rather
        /// than as a real hardware kind.
        /// </summary>
        UNKNOWN = 0,
        NORMAL = 1,
        GLASMASTER_ONLY = 2,
    }
}
