using System;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// The result of a machine operation, handed to the set-up controller's protocol handlers.
    /// </summary>
    public class MachineProtocolEventArgs : EventArgs
    {
        public MachineProtocolEventArgs(Result theResult)
        {
            Result = theResult;
        }

        public Result Result { get; private set; }
    }
}
