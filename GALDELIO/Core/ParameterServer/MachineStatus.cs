using System;

namespace GALDELIO.Core.ParameterServer
{
    /// <summary>
    /// A status message of a machine, as the status information service sends it.
    /// </summary>
    [Serializable]
    public class MachineStatus
    {
        public MachineStatus(DateTime theTime, MachineStatusType theStatusType, MachineStatusOriginCP theOrigin, string theMessage)
        {
            Time = theTime;
            StatusType = theStatusType;
            Origin = theOrigin;
            Message = theMessage;
        }

        public MachineStatus(string theMachineName, MachineStatusType theStatusType, MachineStatusOriginCP theOrigin, string theMessage)
            : this(DateTime.Now, theStatusType, theOrigin, theMessage)
        {
            MachineName = theMachineName;
        }

        public DateTime Time { get; private set; }

        public string MachineName { get; private set; }

        public MachineStatusType StatusType { get; private set; }

        public MachineStatusOriginCP Origin { get; private set; }

        public string Message { get; private set; }
    }
}
