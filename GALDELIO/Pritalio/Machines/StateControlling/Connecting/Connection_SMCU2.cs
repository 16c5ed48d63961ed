/*
 * Connection_SMCU2 adapts the connection steps of Connection_Common to one controller variant by
 * overriding its members. Standby and wake-up are not supported, and the executed-steps check and
 * firmware-version adaptation succeed at once. Only the light preparation does real work, by
 * sending one script command through the machine's MotionIO.
 */
using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.CAAManager;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
    [ComVisible(false)]
    public class Connection_SMCU2 : Connection_Common
    {
        #region Constructor
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public Connection_SMCU2(PritalioController thePritalio) : base(thePritalio) { }
        #endregion

        #region Public methods
        /// <summary>
        /// Returning NOK_NotImplemented instead of OK lets callers see that standby is unsupported
        /// on this variant, rather than assume it happened.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override Result DeviceStandby()
        {
            return Result.NOK_NotImplemented;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public override Result DeviceWakeUp()
        {
            return Result.NOK_NotImplemented;
        }        
       #endregion

        #region Other methods
        /// <summary>
        /// Always OK, so no verification of executed steps can stop the connection here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override Result checkExecutedSteps()
        {
            return Result.OK;
        }

        /// <summary>
        /// Pritalio must be a Machine2D to reach MotionIO, or the cast throws InvalidCastException.
        /// The command's Result is passed back unchanged, so a failed send reaches the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override Result prepareLightInConnection()
        {
            Result result = ((Machine2D)this.Pritalio).MotionIO.PutScriptCommand("SCRIPT_COMMAND_PLACEHOLDER");
            return result;
        }

        /// <summary>
        /// OK is returned without reading the firmware version or changing any settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] protected override Result adaptSettingsToFWVersion()
        {
            return Result.OK;
        }
        #endregion


    }
}
