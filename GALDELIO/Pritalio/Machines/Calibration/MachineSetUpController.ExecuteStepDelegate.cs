/*
 * Declares a private delegate type for void methods that take a single set-up step.
 */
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
    /// Being private, this type can only be used inside this class.
    /// </summary>
    private delegate void ExecuteStepDelegate(SetUpSteps theStep);
}
