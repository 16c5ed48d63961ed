// Stand-in for the serial client GALDELIO.Core.SerialComm.GALDELIOSerialComm (a client control on
// a COM port) that 019's IPG YLP-B1 laser talks through, together with the laser source on that
// port. The source is not here: it answers as an idle, connected source would. The laser builds its
// requests from hidden strings, which the decryptor stand-in gives back as numbers, so the source
// cannot tell them apart: every request is answered "0;0" (the command echo, then a zero value: no
// status or fault bit set, no power, a zero range), handed on as received data like a line read
// from the port. Sending on a closed port fails as a missing port would.
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.SerialComm
{
    public class GALDELIOSerialComm : ClientControl
    {
        private const string IdleAnswer = "0;0";

        private bool m_PortOpen;

        public bool IsPortOpen => m_PortOpen;

        public Result OpenPort()
        {
            m_PortOpen = true;
            return Result.NO_ERROR;
        }

        public Result ClosePort()
        {
            m_PortOpen = false;
            return Result.NO_ERROR;
        }

        public Result SendString(string theText)
        {
            if (!m_PortOpen)
            {
                return Result.SerialPort_NotAvailable;
            }
            raiseInfo(new InfoEventArgs(ModuleID.IPG_YLP_B1, string.Empty, InfoType.ReceivedData, 0, IdleAnswer));
            return Result.NO_ERROR;
        }

        public Result SendRequest(string theText) => SendString(theText);
    }
}
