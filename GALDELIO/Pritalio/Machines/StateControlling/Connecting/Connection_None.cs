using System.Collections.Generic;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using static GALDELIO.Pritalio.Machines.Common.ConnectionDescription;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
    /// <summary>
    /// Stands for "no device attached": it never opens a connection and reports every connecting
    /// call as NotSupported.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Connection_None : Connection
    {
        public Connection_None(PritalioController thePritalio)
            : base(thePritalio)
        { }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// no standby via hibernate
        /// </summary>
        /// <Date>12.10.2012 09:40:12</Date>
        /// ------------------------------------------------------------------------
        public override Result DeviceStandby()
        {
            // Standby and wake-up are refused because there is no device to hibernate.
            return Result.NotSupported;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// no wake up from hibernate
        /// </summary>
        /// <Date>12.10.2012 09:40:12</Date>
        /// ------------------------------------------------------------------------
        public override Result DeviceWakeUp()
        {
            return Result.NotSupported;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Forces connection to machine
        /// </summary>
        /// <Date>27.08.2012 09:37:36</Date>
        /// ------------------------------------------------------------------------
        public override Result ConnectDevice(bool theAskIfFailed)
        {
            // Forcing a connection is refused outright, whatever theAskIfFailed says.
            return Result.NotSupported;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Does not touch the connection
        /// </summary>
        /// <Date>27.08.2012 07:43:29</Date>
        /// ------------------------------------------------------------------------
        public override Result TryConnectDevice(out bool theConnectionEstablished, out string theFirmwareVersion, out PritalioTypes theMachineType)
        {
            // Callers should check the returned Result first; false here only means nothing was
            // connected.
            theConnectionEstablished = false;
            // Out parameters must be assigned before returning, so neutral values are set even
            // though the call is not supported.
            theFirmwareVersion = string.Empty;
            // UNDEFINED marks that no machine type was detected.
            theMachineType = PritalioTypes.UNDEFINED;
            return Result.NotSupported;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// Does not touch the connection
        /// </summary>
        /// <param name="theAvailableDevices">result device list. if no device is found = 0 items</param>
        /// <param name="theStopIfCurrentMachineTypeFound">Stop if the current MachineType is found, this may leave devices which are not checked up.</param>
        /// <Date>27.08.2012 07:43:36</Date>
        /// ------------------------------------------------------------------------
        public override Result TryConnectDevices(out Dictionary<ConnectionDescription.Immutable, PritalioTypes> theAvailableDevices, bool theStopIfCurrentMachineTypeFound)
        {
            // An empty dictionary rather than null, so callers can iterate or count the result
            // without a null check.
            theAvailableDevices = new Dictionary<ConnectionDescription.Immutable, PritalioTypes>();
            return Result.NotSupported;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// No connection is required to be disconnected.
        /// </summary>
        /// <param name="theIsRegular">true: regular disconnection. false: irregular disconnection</param>
        /// <Date>27.08.2012 07:47:05</Date>
        /// ------------------------------------------------------------------------
        public override Result DisconnectDevice(bool theIsRegular)
        {
            // OK rather than NotSupported: with no device there is nothing to release, so
            // disconnecting always succeeds and never blocks teardown.
            return Result.OK;
        }
    }
}
