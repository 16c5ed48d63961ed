using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Common;

namespace GALDELIO.Machines.Pritalio.StateControlling.Connecting
{
    /// <summary>
    /// Abstract class of a connection with a GALDELIO Pritalio.  
    /// </summary>
    [System.Runtime.InteropServices.ComVisible (false)]
	public abstract class Connection
	{
        //==============================================================================================
        // Properties and Fields
        //==============================================================================================
        #region Fields and Properties

        /// <summary>
        /// Reference to a PritalioController 
        /// </summary>	
        protected Machine.PritalioController m_Pritalio;

        /// <summary>
        /// Internal setter lets the controller swap or attach the owning Pritalio after
        /// construction; nothing here checks it for null.
        /// </summary>
        internal Machine.PritalioController Pritalio
        {
            get { return m_Pritalio; }
            set { m_Pritalio = value; }
        }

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
        public Connection(Machine.PritalioController thePritalio)
        {
            // The controller reference may be null here; no check is made, so subclasses must
            // handle that themselves.
            this.m_Pritalio = thePritalio;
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
            out Dictionary<Common.ConnectionDescription.Immutable, PritalioTypes> theAvailableDevices,
            bool theStopIfCurrentMachineTypeFound);

        /// <summary>
        /// Disconnect the Pritalio.
        /// </summary>
        public abstract Result DisconnectDevice();
        #endregion

    }
}
