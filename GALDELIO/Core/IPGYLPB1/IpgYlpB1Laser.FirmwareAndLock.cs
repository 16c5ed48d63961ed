/*
 * Reads the laser's device ID to choose a firmware type, shuts the laser down by closing the gate
 * and disabling emission, and wraps Monitor enter and exit on a shared lock object.
 * getFirmwareVersion stores its finding in m_FirmwareType and shows any exception in a message box
 * rather than throwing it. Each Lock needs a matching Unlock on the same thread.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.UI;
using Infrastructure;
using Laser;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using Infrastructure;
using Laser;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result getFirmwareVersion()
    {
        string[] result = default;

        Result resultStatus;

        try
        {
            var retstring = string.Empty;

            // retstring holds the device's reply; it is parsed only when the request returns
            // Success.
            resultStatus = requestDevice(CommandCode.ReadDeviceID, CommandType.Read, out retstring);

            if (resultStatus == Result.Success)
            {
                // trim sreial number; format is 1CM004A-xxxx

                result = retstring.Split(new char[] { '-' });

                // extract ax portion of code then compare to eg 0191

                if (result != null)
                {
                    // Only the part after the first hyphen is compared: "1CM004A-0191" gives
                    // "0191" and YLP_V1, and any other suffix gives YLP_V2. With no hyphen,
                    // m_FirmwareType keeps its previous value.
                    if (result.Length >= 2)
                    {
                        var refString = result[1];

                        if (refString == "0191")
                            m_FirmwareType = FirmwareType.YLP_V1;
                        else
                            m_FirmwareType = FirmwareType.YLP_V2;
                    }
                }
            }

            return resultStatus;
        }
        catch (Exception e)
        {
            // Any exception is shown to the user and turned into FatalError, so callers get a
            // Result rather than an exception.
            var info = string.Format("{0}\n{1}\n{2}", e.Source, e.StackTrace, e.Message);

            MessageBox.Show(info, "Exception from ipgYlpB1:getFirmwareVersion", MessageBoxButtons.OK, MessageBoxIcon.Error);

            resultStatus = Result.FatalError;
        }

        return resultStatus;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void secureLaser()
    {
        // The gate is closed before emission is disabled, and each step asks for an affirmative
        // state check.
        SetGateState(false, VerifyState.Affirmative);
        EnableLaser(false, VerifyState.Affirmative);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Lock()
    {
        // When m_lock is null no lock is taken and callers run unsynchronized.
        if (m_lock != null)
            System.Threading.Monitor.Enter(m_lock);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Unlock()
    {
        // Monitor.Exit throws if the current thread does not hold m_lock.
        if (m_lock != null)
            System.Threading.Monitor.Exit(m_lock);
    }
}
