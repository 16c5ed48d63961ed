using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Common;

namespace GALDELIO.Machines.Pritalio.StateControlling.Connecting
{
    /// <summary>
    /// Concrete class of a connection with a GALDELIO Pritalio.  
    /// </summary>

    [System.Runtime.InteropServices.ComVisible(false)]		
	public class Connection_None: Connection
	{
        /// <summary>
        /// Placeholder used when no connection type is configured; m_IsConnected stays false for
        /// its whole life.
        /// </summary>
        public Connection_None(Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Connects to a GALDELIO Pritalio.
        /// </summary>
        /// <param name="theAskIfFailed">
        ///     Indicates, whether a dialog should be shown, if the connection attempt fails.
        ///     Therefore the user can specify the correct connection parameters (e.g. COM1 or LPT2?)
        /// </param>
        public override Result ConnectDevice(bool theAskIfFailed)
        {
            // Fails whether or not a dialog is requested, so theAskIfFailed has no effect.
            return Result.ERROR_NO_CONNECTION_TYPE;
        }

        /// <summary>
        /// Connects to a GALDELIO Pritalio if possible without asking a dialog to specify the connection parameters. 
        /// </summary>
        /// <returns>the Result of the connection establishment</returns>
        public override Result TryConnectDevice(out bool theConnectionEstablished, out string theFirmwareVersion, out PritalioTypes theMachineType)
        {
            // Out values are always set to "nothing found" so callers can read them even on the
            // error result.
            theConnectionEstablished = false;
            theFirmwareVersion = string.Empty;
            theMachineType = PritalioTypes.UNDEFINED;
			
            return Result.ERROR_NO_CONNECTION_TYPE;
        }    

        public override Result TryConnectDevices(
            out Dictionary<Common.ConnectionDescription.Immutable, PritalioTypes> theAvailableDevices,
            bool theStopIfCurrentMachineTypeFound)
        {
            // Returns an empty dictionary rather than null, so callers can iterate without a null
            // check.
            theAvailableDevices = new Dictionary<Common.ConnectionDescription.Immutable, PritalioTypes>();
            return Result.ERROR_NO_CONNECTION_TYPE;
        }

        /// <summary>
        /// Disconnect the Pritalio.
        /// </summary>
        public override Result DisconnectDevice()
        {
            // Reports success because there is never anything to close, keeping shutdown paths
            // free of errors.
            return Result.OK;
        }

    }
}
