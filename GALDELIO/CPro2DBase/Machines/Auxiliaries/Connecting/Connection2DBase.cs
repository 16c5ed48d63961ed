using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting
{
    /// <summary>
    /// Abstract class of a connection with a machine.  
    /// </summary>
    [System.Runtime.InteropServices.ComVisible (false)]
	public abstract class Connection2DBase
	{
        //==============================================================================================
        // Properties and Fields
        //==============================================================================================
        #region Fields and Properties

        /// <summary>
        /// Reference to the connected machine
        /// </summary>	
        protected Machine2D m_Machine;

        /// <summary>
        /// Indicates whether the connection was activated. 
        /// </summary>
        protected bool m_IsConnected;
        /// <summary>
        /// Read-only from outside; only subclasses write m_IsConnected, and SetToDisconnectedState
        /// is the only internal way to clear it.
        /// </summary>
        public bool IsConnected
        {
            get { return m_IsConnected; }
        }


        /// <summary>
        /// Clears the flag without calling DisconnectDevice, so no device is contacted; callers use
        /// it when the link is already known to be gone.
        /// </summary>
        internal void SetToDisconnectedState()
        {
            this.m_IsConnected = false;
        }        
        #endregion

        //==============================================================================================
        // Initialization, Model, and Free Resources
        //==============================================================================================
        #region Init, Model, and Free Resources

        /// <summary>
        /// Create a connection to a GALDELIO Pritalio.
        /// </summary>		
        protected Connection2DBase(Machine2D theMachine)
        {
            // The controller reference may be null here; no check is made, so subclasses must
            // handle that themselves.
            this.m_Machine = theMachine;
            // Every connection starts disconnected; a subclass sets the flag only after a
            // successful connect.
            this.m_IsConnected = false;
        }
        #endregion Init, Model, and Free Resources

        #region Methods

        /// <summary>
        /// Connects to a GALDELIO Pritalio.
        /// </summary>
        /// <param name="theAskIfFailed">
        ///     Indicates, whether a dialog should be shown, if the connection attempt fails.
        ///     Therefore the user can specify the correct connection parameters (e.g. COM1 or LPT2?)
        /// </param>
        public abstract Result ConnectDevice(bool theAskIfFailed);

        /// <summary>
        /// Connects to a GALDELIO Pritalio if possible.
        /// </summary>
        public Result ConnectDevice()
        {
            // Defaults to showing the parameter dialog on failure, so this overload may block on
            // user input.
            return this.ConnectDevice(true);//Currently a dialog is show to select the correct connection parameters.
        }

        /// <summary>
        /// Connects to a GALDELIO Pritalio if possible without asking a dialog to specify the connection parameters. 
        /// </summary>
        /// <returns>Success or an error code.</returns>
        public abstract Result TryConnectDevice(out bool theConnectionEstablished, out string theFirmwareVersion, out PritalioTypes theMachineType);
        /// <summary>
        /// When theStopIfCurrentMachineTypeFound is true, implementations may return a partial
        /// device list as soon as the configured machine type is seen.
        /// </summary>
        public abstract Result TryConnectDevices(
            out Dictionary<ConnectionDescription.Immutable, PritalioTypes> theAvailableDevices,
            bool theStopIfCurrentMachineTypeFound);

        /// <summary>
        /// Disconnect the machine; theIsRegular tells a regular disconnect from one after a failure.
        /// </summary>
        public abstract Result DisconnectDevice(bool theIsRegular);

        /// <summary>
        /// Disconnect the machine regularly.
        /// </summary>
        public Result DisconnectDevice()
        {
            return this.DisconnectDevice(true);
        }

        /// <summary>
        /// Puts the device into standby; a device that cannot hibernate answers FUNCTION_NOT_AVAILABLE.
        /// </summary>
        public virtual Result DeviceStandby()
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        /// <summary>
        /// Wakes the device from standby; a device that cannot hibernate answers FUNCTION_NOT_AVAILABLE.
        /// </summary>
        public virtual Result DeviceWakeUp()
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        /// <summary>
        /// Checks the order of the executed connecting steps; a device without such steps is OK.
        /// </summary>
        protected virtual Result checkExecutedSteps()
        {
            return Result.OK;
        }

        /// <summary>
        /// Prepares the lighting for the connection; a device without light control is OK.
        /// </summary>
        protected virtual Result prepareLightInConnection()
        {
            return Result.OK;
        }

        /// <summary>
        /// Adapts the settings to the firmware version; a device without such adaptions is OK.
        /// </summary>
        protected virtual Result adaptSettingsToFWVersion()
        {
            return Result.OK;
        }
        #endregion

    }
}
