using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.Machines.Common;

/// <summary>
/// Defines the type of the event argument for a change of the pressure state
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(false)]
public class PressureStateEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
{
    /// <summary>
    /// Holds the state given to the constructor. It can be replaced later through the setter.
    /// </summary>
    private PressureState m_CurrentPressureState;

    /// <summary>
    /// Gets or sets the state of the current pressure.
    /// </summary>
    public PressureState CurrentPressureState
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return m_CurrentPressureState;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // The setter lets a handler or the raiser change the state after the event is built,
            // so every listener sees the last value written.
            m_CurrentPressureState = value;
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="theState" type="?"> 
    /// <para>
    /// the pressure state
    /// </para> 
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PressureStateEventArgs(PressureState theState)
    {
        // The state is stored as given, with no check. It is what listeners see as
        // CurrentPressureState unless the setter changes it.
        m_CurrentPressureState = theState;
    }
}
