using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Infrastructure;
using Laser;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
{
    //---------------------------------------------------------
    // OVERRIDES
    //---------------------------------------------------------

    /// <summary>   
    /// <para>REQUIRED METHOD FOR: Infrastructure.IPlugin</para>
    /// <para>Method to initialize the client. Called exactly once when the application is started. 
    /// The method should initialize internal data in the module. </para>
    /// </summary>
    /// <param name="theInitParameter">[in] initialization parameters</param>
    /// <returns> result </returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override Result InitClient(ClientInitParameter theInitParameter)
    {
        GALDELIO.Core.Client.IContracts.Enumerations.Result lRetVal;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "InitClient()");

            Lock();

            lRetVal = InitClient2(this, theInitParameter);

            //------------------------------------------------------------
            // init serial comm control

            string lstrSerialPort = "";
            // With an empty config file path the folder stays empty. Otherwise only its directory
            // part is passed, so a path like C:\cfg\laser.xml gives C:\cfg.
            if ((string)GetConfigFile(theInitParameter) != "")
            {
                lstrSerialPort = Path.GetDirectoryName((string)GetConfigFile(theInitParameter));
            }

            // The serial control must exist before the module id and settings below are used.
            initSerialCommControl(theInitParameter.InstanceIndex, lstrSerialPort);

            // init serial comm done
            //------------------------------------------------------------

            //------------------------------------------------------------
            // init module id later, serial interface class needed first

            m_ModuleID = (ModuleID)((int)theInitParameter.ModuleID + theInitParameter.InstanceIndex);

            m_nInstanceIndex = theInitParameter.InstanceIndex;

            // init module id done
            //------------------------------------------------------------

            double dSwitchingTime = 0.2;

            // The switching time is 0.2, passed on as the fault rate for this device.
            lRetVal = SetFaultRateForDevice(this, dSwitchingTime);

            // Read time out from configuration
            ((ClientSettings)GetClientSettings(this)).Get("8018", out m_ReadTimeOut_ms);

            // A zero or negative timeout from the settings is replaced by 1000 ms and written
            // back, so later reads use a positive value.
            if (m_ReadTimeOut_ms <= 0)
            {
                m_ReadTimeOut_ms = 1000;

                // set parameter with default value
                SetClientSetting(GetClientSettings(this), "8110", m_ReadTimeOut_ms);
            }

            // The initialized flag is set only when every step above finished without an
            // exception.
            m_bInitialized = true;

            Unlock();

            EndLastMethod(GetUtilityLastMethod(this), lRetVal);
        }
        catch (System.Exception ex)
        {
            // The format arguments are ordered so that {2} is the exception message and {0} the
            // source.
            string strMessage = String.Format("Error while initializing LPKFIPGYLPB1 module \n message = {2}, source = {0}, stack {1}", ex.Source, ex.StackTrace, ex.Message);
            MessageBox.Show(strMessage, "Error @ InitClient", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Every exception in this class's overrides maps to result 4130.
            lRetVal = (GALDELIO.Core.Client.IContracts.Enumerations.Result)4130;
        }

        return lRetVal;
    }

    /// <summary>   
    /// Allows to display another dialog.
    /// </summary>
    /// <param name="theDialogID">[in] dialog id, specifies which dialog should be displayed</param>
    /// <param name="theState">[in] display state</param>
    /// <returns>result </returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override Result ShowDialog(DialogID theDialogID, DialogState theState)
    {
        GALDELIO.Core.Client.IContracts.Enumerations.Result lRetVal;
        DialogID tempDialogID;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "ShowDialog()");

            tempDialogID = theDialogID;

            // In some modules the dialogs are handled differently!!! Therefore first we store the original dialog id and in case the switch below jumps to default, we use the original dialog id.
            switch ((int)tempDialogID)
            {
                // Dialog ids 3000 and 13000 belong to the serial comm control. All other ids go to
                // the controller dialog handling with the original id.
                case 3000:
                case 13000:
                    lRetVal = m_GALDELIOSerialComm.ShowDialog(theDialogID, theState);
                    break;

                default:
                    lRetVal = ShowControllerDialog(this, theDialogID, theState);
                    break;
            }

            EndLastMethod(GetUtilityLastMethod(this), lRetVal);
        }
        catch (System.Exception ex)
        {
            string strMessage = String.Format("Error while showing dialog \n message = {2}, source = {0}, stack {1}", ex.Source, ex.StackTrace, ex.Message);
            MessageBox.Show(strMessage, "Error @ ShowDialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
            lRetVal = (Result)4130;
        }
        return lRetVal;
    }


    /// <summary>   
    /// <para>REQUIRED METHOD FOR: GALDELIO.Core.Client.IContracts.IDevice</para>
    /// <para> Clears the fault in the device if possible (there are faults that cannot be cleared within the device). </para>
    /// </summary>
    /// <param name="theFaultID">[in] fault id to be cleared</param>
    /// <returns>  result </returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result ClearFault(int theFaultID)
    {
        GALDELIO.Core.Client.IContracts.Enumerations.Result lRetVal;
        InfoCode lInfoCodeFault;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "ClearFault()");

            lInfoCodeFault = (InfoCode)Enum.Parse(typeof(InfoCode), theFaultID.ToString(), true);

            // Only this fault code is cleared, by a full reconnect. Any other fault is left alone
            // and returns 7100.
            if ((int)lInfoCodeFault == 111011001)
            {
                lRetVal = ConnectDevice();

                // Notifications are enabled again after the reconnect, whatever result
                // ConnectDevice returned.
                enableAllFaultNotification();
            }
            else
            {
                lRetVal = (Result)7100;
            }

            EndLastMethod(GetUtilityLastMethod(this), lRetVal);
        }
        catch (System.Exception ex)
        {
            string strMessage = String.Format("Error while clearing fault \n message = {2}, source = {0}, stack {1}", ex.Source, ex.StackTrace, ex.Message);
            MessageBox.Show(strMessage, "Error @ ClearFault", MessageBoxButtons.OK, MessageBoxIcon.Error);
            lRetVal = (Result)4130;
        }

        return lRetVal;
    }


    /// <summary>
    /// <para>REQUIRED METHOD FOR: GALDELIO.Core.Client.IContracts.IDevice </para>
    /// <para>Executes the following actions:       </para>
    /// <para>  - activates the communication with the device and checks the validity of the communication.    </para>
    /// <para>  - if the communication is not validated an error is generated.    </para>
    /// <para>  - if the communication is validated, the device status is updated based on the response from the device.   </para>
    /// </summary>
    /// <returns>  result  </returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override Result ConnectDevice()
    {
        GALDELIO.Core.Client.IContracts.Enumerations.Result lRetVal;
        try
        {
            // The device is marked not ready before the connect starts. Nothing in this method
            // sets it ready again.
            SetReady2(this, false);

            BeginLastMethod(GetUtilityLastMethod(this), "ConnectDevice()");

            //------------------------------------------------------------
            // Open port

            Lock();
            try
            {
                // An already open port is closed first, so a reconnect from ClearFault always
                // starts on a freshly opened port.
                if (IsSerialPortOpen(m_GALDELIOSerialComm))
                {
                    ClosePort2(m_GALDELIOSerialComm);
                }

                lRetVal = OpenSerialPort(m_GALDELIOSerialComm);
            }
            finally
            {
                Unlock();
            }

            // Open port done
            //------------------------------------------------------------

            if (!IsSerialPortOpen(m_GALDELIOSerialComm))
            {
                // Send device state with error code
                SetDeviceConnectionState(this, (GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState)101);
            }
            else
            {
                // Order matters: check communication, then read firmware, then switch the link.
                // Any failure skips the later steps and publishes connection state 101.
                lRetVal = checkCommunication();

                if (lRetVal != (Result)0)
                {
                    // Send device state with error code
                    SetDeviceConnectionState(this, (GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState)101);
                }
                else
                {
                    lRetVal = getFirmwareVersion();

                    if (lRetVal != (Result)0)
                    {
                        // Send device state with error code
                        SetDeviceConnectionState(this, (GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState)101);
                    }
                    else
                    {
                        // Fault notifications are enabled before state 100 is published, so faults
                        // are reported once the device shows as connected.
                        enableAllFaultNotification();

                        Lock();

                        // Send device state without error code
                        SetDeviceConnectionState(this, (GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState)100);

                        // flag for check during disconnect
                        m_bConnected = true;

                        Unlock();

                        // This runs only after m_bConnected is set, so the DisconnectDevice call
                        // on refusal finds a connected device and secures it.
                        lRetVal = SwitchToRS232();

                        if (lRetVal != (Result)0)
                        {
                            // Answering Yes replaces the error with 0, so no error is sent at the
                            // end and the device stays marked connected with state 100. Answering
                            // No disconnects, keeps the error code and reports it below.
                            if (System.Windows.Forms.MessageBox.Show("Communication with Integrated laser unit failed!\nPossible causes:\n   1) Another instance of GALDELIO ProtoLaser R jv is running and has already initialized system.\n   2) What are you doing?\nShould application start in OFFLINE MODE?", "Starting in off line mode", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                lRetVal = (Result)0;
                            }
                            else
                            {
                                DisconnectDevice();
                            }
                        }
                    }
                }
            }

            EndLastMethod(GetUtilityLastMethod(this), lRetVal);

            // Errors are sent only when the final result is nonzero. This includes failures that
            // were already reported through connection state 101.
            if (lRetVal != (Result)0)
            {
                SendError("Laser initialization failed.", (int)lRetVal);
            }
        }
        catch (System.Exception ex)
        {
            ShowErrorMessage("Error @ ConnectDevice", ex.Message);
            lRetVal = (Result)4130;
        }

        return lRetVal;
    }

    /// <summary>
    /// <para>REQUIRED METHOD FOR: GALDELIO.Core.Client.IContracts.IDevice</para>
    /// <para>Executes the following actions:       </para>
    /// <para>  - disconnect from device and stops communication.          </para>
    /// <para>  - change the desktop device icon to red.   </para>
    /// </summary>
    /// <returns>result </returns>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result DisconnectDevice()
    {
        Result nReturnValue;

        // Update verify state of device
        InvokeEnableLaser(this, false, (GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState)0);

        SetDeviceConnectionState(this, (GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState)101);
        m_bConnected = false;

        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "DisconnectDevice()");

            //------------------------------------------------------------
            // Secure the laser

            secureLaser();

            // The port close is done under the lock, like the open in ConnectDevice.
            Lock();
            try
            {
                nReturnValue = ClosePort2(m_GALDELIOSerialComm);

                if (IsSerialPortOpen(m_GALDELIOSerialComm))
                {
                    // A port still open after the close fails the disconnect.
                    nReturnValue = (Result)4120;
                }
            }
            finally
            {
                Unlock();
            }

            // Secure the laser : done
            //------------------------------------------------------------

            if (nReturnValue != (Result)0)
            {
                SendError("Laser disconnection failed.", (int)nReturnValue);
            }

            EndLastMethod(GetUtilityLastMethod(this), nReturnValue);
        }
        catch (System.Exception ex)
        {
            string strMessage = String.Format("Error while sending disconnect \n message = {2}, source = {0}, stack {1}", ex.Source, ex.StackTrace, ex.Message);
            // Disconnect reports exceptions through SendError instead of a message box, and
            // returns the same 4130 used by the other catch blocks.
            SendError(strMessage, 4130);
            nReturnValue = (Result)4130;
        }

        return nReturnValue;
    }
}
