/*
 * Drives the tool clamp through I/O port 20 with the base helper, waiting a settling time of 1000
 * ms for each change. The clamp cycle count is kept in the lifetime data of the controller
 * settings. The state starts as Closed and cannot be read back from the machine.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
    public class ToolClamp_SMCU2_HX : ToolClamp
    {
        #region [...] Constants [...]

        public const uint IO_PORT_FOR_CLAMP = 20;
        protected const int m_SettlingTime_ms = 1000;
        
        #endregion

        #region [..] Construction / Destruction [..]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolClamp_SMCU2_HX(PritalioController thePritalio) : base(thePritalio)
        {
            // The state is assumed Closed at construction, because it is not queried from the
            // hardware.
            m_State = ToolClampState.Closed;
        }

        #endregion

        #region [..] Methods [..]

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            // Passes the port, direction and settling time to the shared helper and returns its
            // result unchanged.
            Result theResult = setClampStateByIoPort(IO_PORT_FOR_CLAMP, theOpen, m_SettlingTime_ms);

            return theResult;
        }

        #endregion

        protected override uint ClampOperationCounter
        {
            // Reads and writes ClampCycles in the controller's LifeTimeData rather than a field of
            // this class.
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // Reading back is not supported: the state is always Unknown, with Result.Unknown.
            theState = ToolClampState.Unknown;
            return Result.Unknown;
        }

    }
}
