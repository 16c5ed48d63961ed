using System;

namespace GALDELIO.Core.ParameterServer
{
    public delegate void MachineStatusEventHandler(object sender, MachineStatusEventArgs e);

    public class MachineStatusEventArgs : EventArgs
    {
        public MachineStatusEventArgs(MachineStatus theStatus)
        {
            Status = theStatus;
        }

        public MachineStatus Status { get; private set; }
    }
}
