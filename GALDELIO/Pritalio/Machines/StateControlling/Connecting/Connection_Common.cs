/*
 * Connects the application to a Pritalio machine over a COM port, USB or a virtual device, and
 * takes that connection down again. ConnectDevice drives the sequence. EstablishConnection opens
 * the MotionIO link, and askIfFailed decides, with the user or automatically, whether to retry,
 * pick a COM port, search or give up. Then checkDeviceState sends the init string and checks the
 * device type, and synchronizeSettings reads and writes the machine settings. Searching is done by
 * TryConnectDevices and testComPorts, which probe each candidate through TryConnectDevice; it
 * connects and disconnects again at once. The inherited m_IsConnected flag and the connection
 * fields in PritalioSettings are shared state: most methods rewrite TypeOfConnection and
 * ConnectionPortID before connecting, and port ids are stored as the COM number minus one.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;


using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Common;

using DialogID = GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID;
using ModuleID = GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID;
using DialogState = GALDELIO.Core.Client.IContracts.Enumerations.State.DialogState;
using InfoType = GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType;
using SpindleType = GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType;
using SystemType = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType;
using PritalioDeviceInfo = GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling.DeviceInfo;

namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
    /// <summary>
    /// Summary description for Connecting.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract partial class Connection_Common : Connection
    {
        /// <summary>
        /// After the next failed connect the devices are searched for automatically.
        /// </summary>
        private bool m_StartAutoSearchAfterNextFailure;

        /// <summary>
        /// Only hands the controller to the base class. The auto-search flag starts false and is
        /// set again for each connect run inside ConnectDevice.
        /// </summary>
        protected Connection_Common(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Executes the operation no connection information.
        /// </summary>
        /// <param name="isConnectionEstablished">if set to <c>true</c> [is connection established].</param>
        /// <param name="theFirmwareVersion">The firmware version.</param>
        /// <param name="theConnectedType">Type of the connected.</param>
        /// <param name="theConnectResultFromMotionIO">The connect result from motion io.</param>
        /// <param name="theTryConnectResult">The try connect result.</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void executeOperationNoConnectionInfo(ref bool isConnectionEstablished,
                                                        ref string theFirmwareVersion,
                                                        ref PritalioTypes theConnectedType,
                                                        ref Result theConnectResultFromMotionIO,
                                                        ref Result theTryConnectResult)
        {
            // Runs when no usable connection is known or the user chose to search. A device that
            // can identify itself is found by probing ports; otherwise the user picks the
            // connection in the MotionIO connect dialog. A null controller or null DeviceInfo also
            // takes the dialog branch.
            if (this.Pritalio != null &&
                this.Pritalio.DeviceInfo != null &&
                this.Pritalio.DeviceInfo.CanIdentify)
            {
                // searchDevice may overwrite all five ref values, including the established flag
                // and the try result that ConnectDevice evaluates after its loop.
                searchDevice(ref isConnectionEstablished, 
                             ref theFirmwareVersion,
                             ref theConnectedType,
                             ref theConnectResultFromMotionIO, 
                             ref theTryConnectResult);
                return;
            }
            // The dialog branch only updates the two result values. The established flag, firmware
            // version and connected type keep the values the caller passed in.
            showMotionIOConnectDialog(ref theConnectResultFromMotionIO, ref theTryConnectResult);
        }

        /// <summary>
        /// Shows the motion io connect dialog.
        /// </summary>
        /// <param name="theConnectResultFromMotionIO">The connect result from motion io.</param>
        /// <param name="theTryConnectResult">The try connect result.</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void showMotionIOConnectDialog(ref Result theConnectResultFromMotionIO,
                                              ref Result theTryConnectResult)
        {
            // In CONNECT_ONLY mode the MotionIO dialog makes the connection itself. Any result
            // below SUCCESS returns here with the try result untouched, so the failure the caller
            // already had stays in place.
            theConnectResultFromMotionIO = this.Pritalio.MotionIO.ShowDialog(DialogID.MOTIONIO_ID_CONNECT_DIALOG,
                                                                DialogState.CONNECT_ONLY);
            if (theConnectResultFromMotionIO < Result.SUCCESS)
            {
                return;
            }
            // The dialog chose the port, so it is read back from MotionIO into the settings before
            // the attempt is reported as successful.
            this.readConnectionInfo();
            theTryConnectResult = Result.SUCCESS;
            // With no status light there is nothing more to do. The light is switched to AllesOK
            // only if prepareLightInConnection succeeds; a failure there does not change the
            // result.
            if (this.Pritalio.StatusLight == null)
            {
                return;
            }
            Result res = this.prepareLightInConnection();
            if (res == Result.SUCCESS)
            {
                this.Pritalio.StatusLight.SetLight(StatusLightColor.AllesOK);
            }
        }

        /// <summary>
        /// Searches the device.
        /// </summary>
        /// <param name="isConnectionEstablished">if set to <c>true</c> [is connection established].</param>
        /// <param name="theFirmwareVersion">The firmware version.</param>
        /// <param name="theConnectedType">Type of the connected.</param>
        /// <param name="theConnectResultFromMotionIO">The connect result from motion io.</param>
        /// <param name="theTryConnectResult">The try connect result.</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void searchDevice(ref bool isConnectionEstablished,
                                  ref string theFirmwareVersion,
                                  ref PritalioTypes theConnectedType,
                                  ref Result theConnectResultFromMotionIO,
                                  ref Result theTryConnectResult)
        {
            // Probes every COM port and then USB, one after another. It stops early once a device
            // of the configured machine type answers, because the second argument is true. Each
            // probe connects and disconnects again.
            Dictionary<ConnectionDescription.Immutable, PritalioTypes> anAvailableDevices;
            // Test all ports
            TryConnectDevices(out anAvailableDevices, true);

            // Only a device of the configured machine type is connected to here. Devices of other
            // types are only offered to the user through the message further below.
            if (anAvailableDevices.ContainsValue(this.Pritalio.MachineType))
            {
                // The first matching entry, in dictionary enumeration order, becomes the
                // connection info that EstablishConnection uses just below.
                foreach (var aDevice in anAvailableDevices)
                {
                    if (aDevice.Value == this.Pritalio.MachineType)
                    {
                        this.Pritalio.PritalioSettings.ConnectionInfo = new ConnectionDescription(aDevice.Key);
                        break;
                    }
                }
                // EstablishConnection overwrites all four outputs, using the connection info
                // chosen just above.
                theTryConnectResult = this.EstablishConnection(out isConnectionEstablished,
                                                               out theFirmwareVersion,
                                                               out theConnectedType,
                                                               out theConnectResultFromMotionIO);
            }
            else
            {
                // No matching device was found, so the try result keeps whatever value the caller
                // passed in.
                isConnectionEstablished = false;
            }

            // On a real connection the MotionIO connection state is queried once. The end-loop
            // flag it fills is not used afterwards.
            if (theTryConnectResult == Result.SUCCESS && isConnectionEstablished)
            {
                bool isEndLoop = false;
                this.Pritalio.MotionIO.GetConnectionState(ref isEndLoop);
                return;
            }

            // On failure, or when no matching device was found, the devices found are shown to the
            // user as connection options. The dictionary may be empty. Nothing returned from this
            // call is used here.
            this.Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(
                this,
                (Control)this.m_Machine.MainApplicationForm,
                InfoType.Question,
                MessageWithDataType.FOUND_CONNECTION_OPTIONS,
                new object[] { anAvailableDevices });

            // A SUCCESS still left at this point becomes CONNECT_VIRTUAL. ConnectDevice treats
            // every value other than SUCCESS as a failed connect and then returns CONNECT_VIRTUAL
            // itself.
            if (theTryConnectResult == Result.SUCCESS)
            {
                theTryConnectResult = Result.CONNECT_VIRTUAL;
            }
        }

        /// <summary>
        /// Tries to connect a device.
        /// </summary>
        /// <param name="theAskIfFailed">If set to <code>true</code> an inquiry is displayed as to how the connecting operation shall be continued if it failed (the default).</param>
        /// <returns>Depending on the outcome of the connecting operation, either of the following result codes is returned: Result.SUCCESS or Result.CONNECT_VIRTUAL...</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ConnectDevice(bool theAskIfFailed)
        {
            // Public entry point, in which wrong device types count as errors. After every
            // attempt, successful or not, the focus distance is set to -1 whenever a camera with a
            // focus controller exists.
            Result aResult = ConnectDevice(theAskIfFailed, false);

            if (this.m_Machine.Camera != null &&
                this.m_Machine.Camera.FocusController != null)
            {
                this.m_Machine.Settings2D.Camera.CurrentFocusDistanceToSurface_mm = -1;
            }
            return aResult;
        }


        /// <summary>
        /// Determines whether a dialog shall be shown if the connection procedure has failed.
        /// </summary>
        /// <returns>Returns <code>true</code> for a real machine whose device cannot identify itself.
        /// In all other cases <code>false</code> is returned.</returns>
        protected bool askIfComUndefined
        {
            // Decides whether the COM port must be asked for before connecting. It is true only
            // for a real, non-virtual machine with device info whose device cannot identify
            // itself. A missing controller or missing device info yields false, so askForCom then
            // returns OK without asking.
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (this.Pritalio == null)
                {
                    return false;
                }
                if (this.Pritalio.DeviceInfo == null)
                {
                    return false;
                }
                if (this.Pritalio.IsVirtual)
                {
                   return false;
                }
                return !this.Pritalio.DeviceInfo.CanIdentify;
            }
        }

        /// <summary>
        /// Does the actual connect routine for the connect methods.
        /// </summary>
        /// <param name="theAskIfFailed">If failed.</param>
        /// <param name="theIgnoreWrongDeviceTypes">If set to <code>true</code> a wrong device type is not treated as an error.</param>
        /// <returns>Returns a Result. In case of success Result.SUCCESS, otherwise (a number of) other value(s).</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result ConnectDevice(bool theAskIfFailed, bool theIgnoreWrongDeviceTypes)
        {
            // Already connected: nothing is redone, no messages are shown and SUCCESS is returned
            // at once.
            if (this.m_IsConnected)
            {
                return Result.SUCCESS;
            }
            // These flags record which temporary progress messages are open. Each successful step
            // closes its message as Finished and clears its flag. The finally block therefore only
            // closes messages left open by an early return or an exception, and marks those
            // Failed.
            bool isConnectingMessageActive = false;
            bool isCheckDeviceMessageActive = false;
            bool isSyncSettingsMessageActive = false;
            try
            {
                // The startup state is set to INITIALIZING before connecting. EstablishConnection
                // sets it again right before the MotionIO connect.
                this.Pritalio.Startup.IsMachineReady = Startup2DBase.StartupState.INITIALIZING;

                // The try result starts as ERROR and the MotionIO result as SUCCESS, so the run
                // counts as failed unless EstablishConnection reports success. The loop flag
                // starts true, so at least one attempt is made.
                Result aConnectResultFromMotionIO = Result.SUCCESS;
                bool aTryWithTheParametersThatAreSet = true;
                Result aTryConnectResult = Result.ERROR;
                bool aConnectionEstablished;
                string aFirmwareVersion;
                PritalioTypes aConnectedType;

                // The auto-search flag applies to one run. It is reset here, then set when the
                // machine supports writing its memory and no settings version has been read from
                // it yet. While it is set, the first failure searches for devices without asking,
                // provided the device can identify itself.
                this.m_StartAutoSearchAfterNextFailure = false;
                if (this.Pritalio.SupportsWritingToMachineMemory &&
                    this.Pritalio.PritalioSettings.MachineSynchronization != null &&
                    string.IsNullOrEmpty(this.Pritalio.PritalioSettings.MachineSynchronization.VersionRead))
                {
                    // No settings have been read from a machine yet: search the devices after the next failure
                    this.m_StartAutoSearchAfterNextFailure = true;
                }
                // Asks for a COM port only when askIfComUndefined holds and no COM port is set
                // yet. The dialog result is not checked: a Cancel just leaves the settings as they
                // were, and the attempt below goes ahead.
                this.askForCom(false, false);

                //Connect
                while (aTryWithTheParametersThatAreSet)
                {
                    // Each pass shows the Connecting message and clears the loop flag. Only
                    // askIfFailed sets the flag again, on Retry or after a COM port was picked,
                    // and the loop then tries once more with the changed settings.
                    this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                        this.Pritalio,
                        TemporaryMessageEventArgs.Type.Connecting,
                        TemporaryMessageEventArgs.Status.Show);
                    isConnectingMessageActive = true;
                    aTryWithTheParametersThatAreSet = false;

                    // Uses whatever connection settings are current, including ones just changed
                    // by askForCom or askIfFailed.
                    aTryConnectResult = this.EstablishConnection(out aConnectionEstablished,
                                                                 out aFirmwareVersion,
                                                                 out aConnectedType,
                                                                 out aConnectResultFromMotionIO);

                    // Failures are handled even without theAskIfFailed when the auto-search flag
                    // is set. A first connect to a machine whose settings were never read may
                    // therefore search, or show the failure dialog, even though the caller asked
                    // for no inquiry.
                    if (theAskIfFailed || this.m_StartAutoSearchAfterNextFailure)
                    {
                        this.askIfFailed(ref aConnectionEstablished,
                                         ref aFirmwareVersion,
                                         ref aConnectedType,
                                         ref aConnectResultFromMotionIO,
                                         ref aTryWithTheParametersThatAreSet,
                                         ref aTryConnectResult,
                                         ref isConnectingMessageActive);
                    }
                }

                // Check whether a machine has been found
                if (aTryConnectResult != Result.SUCCESS || aConnectResultFromMotionIO < Result.SUCCESS)
                {
                    // Both results must be good to continue; any other combination is reported as
                    // CONNECT_VIRTUAL. The info message appears only when the caller allowed
                    // inquiries, and the finally block closes a Connecting message that is still
                    // open.
                    if (theAskIfFailed)
                    {
                        this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO,
                                              0,
                                              "",
                                              InfoType.Info,
                                              6,
                                              "error_could_not_establish_securely",
                                              new object[0]));
                    }
                    return Result.CONNECT_VIRTUAL;
                }

                // From here the link is up. The uncleared-error flag is reset and the Connecting
                // message is closed as Finished before the device check starts.
                this.m_Machine.HasUnclearedError = false;
                this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this.Pritalio,
                    TemporaryMessageEventArgs.Type.Connecting,
                    TemporaryMessageEventArgs.Status.Finished);
                isConnectingMessageActive = false;

                this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this.Pritalio,
                    TemporaryMessageEventArgs.Type.CheckingDevice,
                    TemporaryMessageEventArgs.Status.Show);
                isCheckDeviceMessageActive = true;

                // checkDeviceState sets m_IsConnected and may disconnect on a wrong device type.
                // Its non-SUCCESS result is returned unchanged, and the finally block marks the
                // CheckingDevice message as Failed.
                Result aCheckDeviceStateResult = this.checkDeviceState(theIgnoreWrongDeviceTypes);
                if (aCheckDeviceStateResult != Result.SUCCESS)
                {
                    return aCheckDeviceStateResult;
                }
                this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this.Pritalio,
                    TemporaryMessageEventArgs.Type.CheckingDevice,
                    TemporaryMessageEventArgs.Status.Finished);
                isCheckDeviceMessageActive = false;

                // Start synchronizing...
                Result aMachineSettingsSynchronizationResult;
                // synchronizeSettings opens and closes its own progress message through the ref
                // flag. If it fails partway, the finally block here can still mark that message
                // Failed.
                aMachineSettingsSynchronizationResult = synchronizeSettings(ref isSyncSettingsMessageActive);
                if (aMachineSettingsSynchronizationResult != Result.SUCCESS)
                {
                    return aMachineSettingsSynchronizationResult;
                }

                // Warn if the settings in the machine have been written by a newer version
                if (this.Pritalio.SupportsWritingToMachineMemory &&
                    this.Pritalio.PritalioSettings.MachineSynchronization != null &&
                    !string.IsNullOrEmpty(this.Pritalio.PritalioSettings.MachineSynchronization.VersionRead) &&
                    !string.IsNullOrEmpty(this.Pritalio.PritalioSettings.MachineSynchronization.VersionSettingsInMachineWritten))
                {
                    // Both strings are parsed as System.Version. For example, written 2.1.0
                    // against read 2.0.5 gives CompareTo 1 and a warning; an equal or lower
                    // written version shows nothing. A string that Version cannot parse throws,
                    // and the exception leaves ConnectDevice after the finally block runs.
                    Version aWrittenVersion = new Version(this.Pritalio.PritalioSettings.MachineSynchronization.VersionSettingsInMachineWritten);
                    Version aReadVersion = new Version(this.Pritalio.PritalioSettings.MachineSynchronization.VersionRead);

                    int comp = aWrittenVersion.CompareTo(aReadVersion);
                    if (comp > 0)
                    {
                        CProMessageBox.ShowWarning(TranslationController.tr("FW_Version_on_machine", this),
                                                   TranslationController.tr("FW_Version_overwriting_with_correct_version_warning", this));
                    }
                }

                // These flags detect settings that do not match the machine hardware. A 100000 rpm
                // spindle with MaxRotation_rpm 60000 sets only the second flag, and a 60000 rpm
                // spindle with 50000 sets the first. An S104 whose tool magazine reports at most
                // one position sets the third.
                bool isMaxRotation60000Missing = this.Pritalio.SpindleMotorType == SpindleType.Spindle60000rpm &&
                                                 this.Pritalio.PritalioSettings.MaxRotation_rpm < 60000L;
                bool isMaxRotation100000Missing = this.Pritalio.SpindleMotorType == SpindleType.Spindle100000rpm &&
                                                  this.Pritalio.PritalioSettings.MaxRotation_rpm < 100000L;
                bool isToolPositionsMissing = this.Pritalio.ToolController.ToolHolderMagazine != null &&
                                              this.Pritalio.ToolController.ToolHolderMagazine.MaxToolPositions <= 1 &&
                                              this.Pritalio.MachineType == PritalioTypes.S104;

                // The check is skipped for VIRTUALPROTOWELD and PW104. Only an OK dialog result
                // applies the corrections; any other answer keeps the values, and the connect
                // still succeeds.
                if (this.Pritalio.MachineType != PritalioTypes.VIRTUALPROTOWELD &&
                    this.Pritalio.MachineType != PritalioTypes.PW104 &&
                    (isMaxRotation60000Missing || isMaxRotation100000Missing || isToolPositionsMissing))
                {
                    string aHeadline = TranslationController.tr("pritalio_firmware_on_machine_are_you_sure", this);
                    string aText = TranslationController.tr("pritalio_firmware_on_machine_not_equal_with_warning", this);
                    DialogResult aResult2 = CProMessageBox.ShowDialog(
                            aHeadline,
                            aText,
                            TranslationController.tr("pritalio_firmware_on_machine_delete", this),
                            TranslationController.tr("nevermind"),
                            MessageBoxIcon.Warning);
                    if (aResult2 == DialogResult.OK)
                    {
                        if (isMaxRotation60000Missing)
                        {
                            this.Pritalio.PritalioSettings.MaxRotation_rpm = 60000L;
                        }
                        if (isMaxRotation100000Missing)
                        {
                            this.Pritalio.PritalioSettings.MaxRotation_rpm = 100000L;
                        }
                        if (isToolPositionsMissing)
                        {
                            this.Pritalio.ToolController.ToolHolderMagazine.MaxToolPositions = 15;
                        }
                    }
                }

                // A new checksum derived from the current time marks this connection.
                // TryConnectDevice and DisconnectDevice reset it to 0.
                this.Pritalio.ConnectionChecksum = PritalioUtility.GetChecksumFromDateTime();

                // The version comes from the assembly that defines the concrete derived class,
                // since GetType returns the runtime type.
                Assembly anAssembly = Assembly.GetAssembly(this.GetType());
                this.Pritalio.PritalioSettings.MachineSynchronization.Version_LastConnection = anAssembly.GetName().Version.ToString();

                return Result.SUCCESS;
            }

            finally //Execute this code always, even if the above code flow is altered by the returns above
            {
                //close the connecting message if it was opened
                if (isConnectingMessageActive)
                {
                    // The Connecting message is still open only if the run stopped before the
                    // device check. It is closed as Finished when the controller reports a
                    // connection and as Failed otherwise.
                    if (this.Pritalio.IsConnected)
                    {
                        this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                            this.Pritalio,
                            TemporaryMessageEventArgs.Type.Connecting,
                            TemporaryMessageEventArgs.Status.Finished);
                    }
                    else
                    {
                        this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                            this.Pritalio,
                            TemporaryMessageEventArgs.Type.Connecting,
                            TemporaryMessageEventArgs.Status.Failed);
                    }
                }

                // Reaching this with the flag set means checkDeviceState returned a failure or an
                // exception occurred, so the message is closed as Failed.
                if (isCheckDeviceMessageActive)
                {
                    this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                        this.Pritalio,
                        TemporaryMessageEventArgs.Type.CheckingDevice,
                        TemporaryMessageEventArgs.Status.Failed);
                }

                //close the settings synchronization message if it was opened
                if (isSyncSettingsMessageActive)
                {                    
                    // This flag is set only when synchronizeSettings returned early, or an
                    // exception occurred, after its message was opened.
                    this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                        this.Pritalio,
                        TemporaryMessageEventArgs.Type.SynchronizingSettings,
                        TemporaryMessageEventArgs.Status.Failed);
                }
            }
        }   //ConnectDevice ends here

        /// <summary>
        /// Returns OK without any dialog when not forced and either askIfComUndefined is false or a
        /// COM port id of zero or more is already set. Otherwise it lists the available COM ports,
        /// highest number first, in a drop-down dialog and stores the choice as port id minus one
        /// with connection type COM. Cancel comes back when there are no ports, the dialog is
        /// cancelled or the selection is out of range. Ignore comes back only when theShowIgnore
        /// added that button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Windows.Forms.DialogResult askForCom(bool theShowIgnore, bool theForceAsking)
        {
            if (!theForceAsking)
            {
                if (!askIfComUndefined)
                {
                    return DialogResult.OK;
                }
                if (this.Pritalio.PritalioSettings.ConnectionInfo != null &&
                    this.Pritalio.PritalioSettings.ConnectionInfo.TypeOfConnection == ConnectionType.COM &&
                    this.Pritalio.PritalioSettings.ConnectionInfo.PortId >= 0)
                {
                    return DialogResult.OK;
                }
            }

            List<int> thePortIds = this.getPortIds();

            string[] aListItems;
            // No COM port found: an error box is shown and Cancel is returned. A forced pick from
            // askIfFailed therefore ends the connect loop.
            if (thePortIds == null || thePortIds.Count < 1)
            {
                CProMessageBox.ShowDialogOn(
                    (Control)this.Pritalio.MainApplicationForm,
                    TranslationController.tr("pritalio_machine_connect_dialog_txt", this),
                    TranslationController.tr("pritalio_machine_connect_dialog_content", this),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return DialogResult.Cancel;
            }
            CProComboBoxDialog aDialog = new CProComboBoxDialog();
            aDialog.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

            //Display COM ports
            aListItems= new string[thePortIds .Count];
            // The item texts run parallel to thePortIds, so the selected index maps straight back
            // to a port number.
            for(int i= 0; i< thePortIds .Count; i++ )
            {
                aListItems[i] = TranslationController.format("com_port_equals_1", this, new object[] { thePortIds[i] });
            }

            aDialog.Text = TranslationController.tr("connect_manual", this);
            string aComportDescription = TranslationController.tr("launchpro_select_com_port", this);

            CProStdButton buttons = CProStdButton.Cancel | CProStdButton.Ok;
            // theShowIgnore adds an extra hint and an Ignore button. askIfFailed answers Ignore by
            // opening the MotionIO connect dialog.
            if (theShowIgnore)
            {
                aComportDescription += Environment.NewLine;
                aComportDescription += TranslationController.tr("pritalio_CONNECT_IGNORE_PRITALIO_CHOICE", this);
                buttons = CProStdButton.Ignore | buttons;
            }

            aDialog.InfoText = aComportDescription;
            aDialog.UpdateButtons(buttons);
            aDialog.ComboBoxTextList = aListItems;
            // The first, highest-numbered port is preselected.
            aDialog.ComboBoxSelectedIndex = 0;

            DialogResult aRes = aDialog.ShowDialog((IWin32Window)this.Pritalio.MainApplicationForm);
            // Ignore is passed through, and every other result that is not OK is reported as
            // Cancel.
            if (aRes == DialogResult.Ignore)
            {
                return aRes;
            }
            if (aRes != DialogResult.OK)
            {
                return DialogResult.Cancel;
            }
            // Guards against a selection outside the list, for example -1 when no item is
            // selected.
            if (aDialog.ComboBoxSelectedIndex < 0 || aDialog.ComboBoxSelectedIndex >= thePortIds.Count)
            {
                return DialogResult.Cancel;
            }

            int selPortId = thePortIds [aDialog.ComboBoxSelectedIndex];

            // Port ids are zero-based, so picking COM5 stores 4. EstablishConnection treats a
            // negative id together with COM as missing connection info.
            this.Pritalio.PritalioSettings.ConnectionPortID = selPortId - 1;
            this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.COM;
            return DialogResult.OK;

        }   //askForCom

        /// <summary>
        /// Runs after the device check. It reads settings from machine memory, adapts them to the
        /// firmware, writes all settings to the machine, applies calibration, checks for
        /// initialization errors and stores the serial number. Each failing step from the
        /// adaptation on raises an info message, disconnects and returns its result. The ref flag
        /// tells ConnectDevice's finally block whether the SynchronizingSettings message is still
        /// open.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result synchronizeSettings(ref bool isSyncSettingsMessageActive)
        {
            Result aReadResult = Result.SUCCESS;
            // SkipReadSettings suppresses reading for one connect only. It is cleared right after,
            // whether or not reading was skipped.
            if (!this.Pritalio.PritalioSettings.MachineSynchronization.SkipReadSettings)
            {
                aReadResult = this.Pritalio.FlashMemory.ReadSettingsFromMachineMemory();
            }
            this.Pritalio.PritalioSettings.MachineSynchronization.SkipReadSettings = false;

            // A read result of ERROR produces no message, and any other failure only a warning;
            // neither stops the synchronization. Which warning appears depends on whether an
            // external settings file is supported.
            if (aReadResult != Result.SUCCESS && aReadResult != Result.ERROR)
            {
                if (this.Pritalio != null && this.Pritalio.SupportsUsingExternalSettingsFile)
                {
                    this.Pritalio.EventsAndMessages.ShowMessage(
                        (Control)this.Pritalio.InvokableForm,
                        this.Pritalio.ApplicationMainForm,
                        TranslationWrapper.tr("MACHINE_SETTINGS_COULD_NOT_BE_READ_EXTERNAL_FILE", this),
                        TranslationWrapper.tr("MACHINE_SETTINGS_COULD_NOT_BE_READ_EXTERNAL_FILE_HEADLINE", this),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                else
                {
                    this.Pritalio.EventsAndMessages.ShowMessage(
                        (Control)this.Pritalio.InvokableForm,
                        this.Pritalio.ApplicationMainForm,
                        TranslationWrapper.tr("DEVICEINFO_SERIALNUMBER_INCONSISTENCY", this),
                        TranslationWrapper.tr("DEVICEINFO_SERIALNUMBER_INCONSISTENCY_HEADLINE", this),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }

            // The progress message is opened after the read and its flag is set at once. Every
            // return below therefore leaves ConnectDevice's finally block to close it as Failed.
            this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                this.Pritalio,
                TemporaryMessageEventArgs.Type.SynchronizingSettings,
                TemporaryMessageEventArgs.Status.Show);
            isSyncSettingsMessageActive = true;                      //Flag that settings synchronization message is open

            Result synchRes = this.adaptSettingsToFWVersion();
            if (synchRes != Result.SUCCESS)
            {
                this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO,
                                      0,
                                      "",
                                      InfoType.Info,
                                      6,
                                      "adapting_settings_to_firmware_failed",
                                      new object[0]));
                this.DisconnectDevice();
                return synchRes;
            }

            // This runs only after adaptSettingsToFWVersion succeeded. A failure disconnects and
            // hands the result back, and ConnectDevice returns it unchanged.
            synchRes = SettingSynchronization.synchronizeAllSettingsToMachine(this.Pritalio, this.Pritalio.PritalioSettings, false);
            if (synchRes != Result.SUCCESS)
            {
                this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO,
                                      0,
                                      "",
                                      InfoType.Info,
                                      6,
                                      "synchronizing_settings_failed",
                                      new object[0]));
                this.DisconnectDevice();
                return synchRes;
            }

            // S103 and S63 use Real_and_Offset extrapolation for the correction; every other
            // machine type uses Real.
            Settings_Calibration.CalibExtrapolationMode anOffsetExtrapolationMode = Settings_Calibration.CalibExtrapolationMode.Real;
            if (this.Pritalio.MachineType == PritalioTypes.S103 || this.Pritalio.MachineType == PritalioTypes.S63)
            {
                anOffsetExtrapolationMode = Settings_Calibration.CalibExtrapolationMode.Real_and_Offset;
            }
            Settings_Calibration.SynchronizeCorrection(this.Pritalio, this.Pritalio.PritalioSettings, true, anOffsetExtrapolationMode);
            // Lets pending window messages run before the initialization error flag is checked.
            Application.DoEvents();

            // EstablishConnection reset HasErrorOccuredWhileInitializing, so only errors raised
            // since this connect count. They disconnect and end the run with CONNECT_ABORTED.
            if (this.Pritalio.Startup.HasErrorOccuredWhileInitializing)
            {
                this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO,
                                      0,
                                      "",
                                      InfoType.Info,
                                      6,
                                      "error_while_initializing",
                                      new object[0]));
                this.DisconnectDevice();
                return Result.CONNECT_ABORTED;
            }

            string machineSerialNumber = string.Empty;
            // The serial number is stored whenever reading succeeds, even when it is empty.
            // checkExecutedSteps runs only for a non-empty number, and a failed read is ignored.
            Result aSerialNumberResult = this.Pritalio.DeviceInfo.GetMachineSerialNumber(ref machineSerialNumber);
            if (aSerialNumberResult == Result.SUCCESS)
            {
                this.Pritalio.PritalioSettings.SerialNumber = machineSerialNumber;
                if (!string.IsNullOrEmpty(machineSerialNumber))
                {
                    this.checkExecutedSteps();
                }
            }

            this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                this.Pritalio,
                TemporaryMessageEventArgs.Type.SynchronizingSettings,
                TemporaryMessageEventArgs.Status.Finished);
            isSyncSettingsMessageActive = false;                      //Flag that settings synchronization is finished
            return Result.SUCCESS;
        }

        /// <summary>
        /// Checks the connected device: sends the init string, checks the device type and informs the user.
        /// </summary>
        /// <returns>Result.SUCCESS if the device is the expected one or wrong device types are ignored.</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result checkDeviceState(bool theIgnoreWrongDeviceTypes)
        {
            // With connection type NONE or VIRTUAL, the actual port is read back from MotionIO
            // first, or set to VIRTUAL for a virtual machine type.
            if (this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.NONE ||
                this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.VIRTUAL)
            {
                this.readConnectionInfo();
            }

            Application.DoEvents();
            // m_IsConnected is set before the init string is sent, so DisconnectDevice(false)
            // below passes its not-connected check and really disconnects.
            this.m_IsConnected = true;

            Result aRes = this.sendInitString();
            if (aRes != Result.SUCCESS)
            {
                return aRes;
            }

            // Lifetime data is created when missing so the connection time can be stamped. A
            // regular DisconnectDevice resets that stamp to DateTime.MinValue.
            if (this.Pritalio.PritalioSettings.LifeTimeData == null)
            {
                this.Pritalio.PritalioSettings.LifeTimeData = new LifeTimeCountingData();
            }
            this.Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished = DateTime.Now;

            Result aCheckResult = this.Pritalio.CheckDeviceType();
            // With theIgnoreWrongDeviceTypes, a failed type check still counts as connected and
            // reports success.
            if (aCheckResult == Result.SUCCESS || theIgnoreWrongDeviceTypes)
            {
                this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO,
                                      0,
                                      "",
                                      InfoType.Status,
                                      5,
                                      "connected_to_machine",
                                      new object[0]));
                return Result.SUCCESS;
            }

            string aDeviceDescription;
            // If the device cannot describe itself, the message shows unknown in place of the
            // description.
            if (this.Pritalio.DeviceInfo.getDeviceDescription(out aDeviceDescription) != Result.SUCCESS)
            {
                aDeviceDescription = "unknown";
            }
            // A wrong device type disconnects without the regular steps, so settings are not saved
            // and lifetime, tool and counter data are not written.
            this.DisconnectDevice(false);

            this.Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded(
                this.Pritalio,
                (Control)this.m_Machine.MainApplicationForm,
                InfoType.Info,
                MessageWithDataType.WRONG_MACHINE_TYPE,
                new object[] { aDeviceDescription, this.Pritalio.ShortMachineName });

            // The failing check result itself is returned, and ConnectDevice passes it on to its
            // caller.
            return aCheckResult;
        }

        /// <summary>
        /// Splits the init string that is stored in the settings and sends its parts to the machine
        /// </summary>
        /// <returns>Result.SUCCESS if all parts could be sent.</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result sendInitString()
        {
            string[] initStrings;
            int initStringCount;
            String initString;

            // No init string configured means there is nothing to send, which counts as success.
            if (string.IsNullOrEmpty(this.Pritalio.PritalioSettings.InitString))
            {
                return Result.SUCCESS;
            }

            //get the initstring settings and split it
            initStrings = this.Pritalio.PritalioSettings.InitString.Split(new char[] { ';' });

            // Parts are separated by semicolons, and every part except the last gets a newline and
            // a space appended. A;B sends A plus newline, then plain B. A;B; sends both A and B
            // with the newline, because the empty last part is skipped while still counting as
            // last.
            for (initStringCount = 0; initStringCount < initStrings.Length; initStringCount++)
            {
                //get the data stored
                initString = initStrings[initStringCount];

                // Only send non empty init strings
                if (string.IsNullOrEmpty(initString))
                {
                    continue;
                }

                if (initStringCount < initStrings.Length - 1)
                {
                    initString = initString + "\n ";
                }

                // transmit the data to the machine
                Result aRes = this.Pritalio.MotionIO.PutScriptCommand(initString);
                // The first part that fails stops the sending. An info message is raised, the
                // device is disconnected and the MotionIO result is returned, so checkDeviceState
                // and ConnectDevice fail with that result.
                if (aRes != Result.SUCCESS)
                {
                    this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ModuleID.PRITALIO,
                                          0,
                                          "",
                                          InfoType.Info,
                                          6,
                                          "init_string_could_not_be_sent",
                                          new object[0]));
                    this.DisconnectDevice();
                    return aRes;
                }
            }

            return Result.SUCCESS;
        }
       

        /// <summary>
        /// Asks if failed.
        /// </summary>
        /// <param name="isConnectionEstablished">if set to <c>true</c> [is connection established].</param>
        /// <param name="aFirmwareVersion">A firmware version.</param>
        /// <param name="aConnectedType">A connected type.</param>
        /// <param name="aConnectResultFromMotionIO">A connect result from motion io.</param>
        /// <param name="isTryWithTheParametersThatAreSet">if set to <c>true</c> [is try with the parameters that are set].</param>
        /// <param name="aTryConnectResult">A try connect result.</param>
        /// <param name="isMessageActive">if set to <c>true</c> the connecting message is open and will be closed.</param>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void askIfFailed(ref bool isConnectionEstablished,
                                 ref string aFirmwareVersion,
                                 ref PritalioTypes aConnectedType,
                                 ref Result aConnectResultFromMotionIO,
                                 ref bool isTryWithTheParametersThatAreSet,
                                 ref Result aTryConnectResult,
                                 ref bool isMessageActive)
        {
            // Called after each attempt in ConnectDevice's loop; through
            // isTryWithTheParametersThatAreSet it decides whether the loop tries again. A good
            // result ends the loop. Otherwise the open Connecting message is closed as Failed and
            // the failure is handled according to its kind.
            if (aTryConnectResult == Result.SUCCESS && aConnectResultFromMotionIO >= Result.SUCCESS)
            {
                isTryWithTheParametersThatAreSet = false;
                return;
            }

            if (isMessageActive)
            {
                this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this.Pritalio,
                    TemporaryMessageEventArgs.Type.Connecting,
                    TemporaryMessageEventArgs.Status.Failed);
                isMessageActive = false;
            }

            // Missing connection info goes straight to searching or to the MotionIO dialog,
            // without asking. The loop flag stays false because ConnectDevice cleared it before
            // the attempt.
            if (aTryConnectResult == Result.NO_CONNECTION_INFO)
            {
                this.executeOperationNoConnectionInfo(ref isConnectionEstablished,
                                                      ref aFirmwareVersion,
                                                      ref aConnectedType,
                                                      ref aConnectResultFromMotionIO,
                                                      ref aTryConnectResult);
                return;
            }

            // Failures other than CONNECTION_FAILED that come with an acceptable MotionIO result
            // end the loop without asking. An example is OTHER_ERROR from an exception in
            // EstablishConnection.
            if (aTryConnectResult != Result.CONNECTION_FAILED && aConnectResultFromMotionIO >= Result.SUCCESS)
            {
                isTryWithTheParametersThatAreSet = false;
                return;
            }

            // SEARCH_DEVICES is offered only if the device can identify itself, followed by RETRY,
            // PICK and CANCEL.
            List<ConnectionFailed_ProceedingOptions> anProceedingOptions = new List<ConnectionFailed_ProceedingOptions>();
            if (this.Pritalio.DeviceInfo.CanIdentify)
            {
                anProceedingOptions.Add(ConnectionFailed_ProceedingOptions.SEARCH_DEVICES);
            }
            anProceedingOptions.Add(ConnectionFailed_ProceedingOptions.RETRY);
            anProceedingOptions.Add(ConnectionFailed_ProceedingOptions.PICK);
            anProceedingOptions.Add(ConnectionFailed_ProceedingOptions.CANCEL);

            MessageWithReturnValuesArgs anArgs = new MessageWithReturnValuesArgs(
                (System.Windows.Forms.Control)this.Pritalio.InvokableForm,
                InfoType.Info,
                MessageBoxButtons.OKCancel,
                MessageWithReturnValuesArgs.Type.ConnectionFailed_AskHowToProceed,
                new object[] { anProceedingOptions });

            // CANCEL is the default when the message returns no usable choice.
            ConnectionFailed_ProceedingOptions aChoice = ConnectionFailed_ProceedingOptions.CANCEL;

            // While the auto-search flag is set and searching is possible, the dialog is skipped
            // and SEARCH_DEVICES is taken. The flag is then cleared, so only one failure is
            // handled this way.
            if (this.m_StartAutoSearchAfterNextFailure &&
                anProceedingOptions.Contains(ConnectionFailed_ProceedingOptions.SEARCH_DEVICES))
            {
                // search automatically without asking the user
                anArgs.MessageResult = DialogResult.OK;
                aChoice = ConnectionFailed_ProceedingOptions.SEARCH_DEVICES;
                this.m_StartAutoSearchAfterNextFailure = false;
            }
            else
            {
                this.Pritalio.EventsAndMessages.ExecuteMessageWithReturnValuesNeeded(this, anArgs);

                // The choice is read from the first return value for both OK and Cancel. A Cancel
                // result still ends the loop below, whatever the choice was.
                if (anArgs.MessageResult == DialogResult.OK || anArgs.MessageResult == DialogResult.Cancel)
                {
                    object[] aReturnValues = anArgs.ReturnValues;
                    if (aReturnValues != null &&
                        aReturnValues.Length >= 1 &&
                        aReturnValues[0] is ConnectionFailed_ProceedingOptions)
                    {
                        aChoice = (ConnectionFailed_ProceedingOptions)aReturnValues[0];
                    }
                }
            }

            if (aChoice == ConnectionFailed_ProceedingOptions.CANCEL || anArgs.MessageResult == DialogResult.Cancel)
            {
                isTryWithTheParametersThatAreSet = false;
                return;
            }

            if (aChoice == ConnectionFailed_ProceedingOptions.PICK)
            {
                // PICK forces the COM dialog with an Ignore button. OK retries with the chosen
                // port and turns auto-search off, and Cancel ends the loop. Ignore also ends the
                // loop, but first lets the user connect through the MotionIO dialog.
                DialogResult aRes = this.askForCom(true, true);
                if (aRes == DialogResult.OK)
                {
                    isTryWithTheParametersThatAreSet = true;
                    this.m_StartAutoSearchAfterNextFailure = false;
                    return;
                }
                isTryWithTheParametersThatAreSet = false;
                if (aRes != DialogResult.Ignore)
                {
                    return;
                }

                // Same steps as showMotionIOConnectDialog. On success the try result becomes
                // SUCCESS and the port is read back, so ConnectDevice goes on to the device check.
                aConnectResultFromMotionIO = this.Pritalio.MotionIO.ShowDialog(DialogID.MOTIONIO_ID_CONNECT_DIALOG,
                                                                     DialogState.CONNECT_ONLY);
                if (aConnectResultFromMotionIO < Result.SUCCESS)
                {
                    return;
                }
                aTryConnectResult = Result.SUCCESS;
                this.readConnectionInfo();
                if (this.Pritalio.StatusLight == null)
                {
                    return;
                }
                if (this.prepareLightInConnection() == Result.SUCCESS)
                {
                    this.Pritalio.StatusLight.SetLight(StatusLightColor.AllesOK);
                }
                return;
            }

            if (aChoice == ConnectionFailed_ProceedingOptions.RETRY)
            {
                // RETRY repeats the attempt with unchanged settings and arms auto-search. A second
                // failure then searches for devices without asking, if the device can identify
                // itself.
                isTryWithTheParametersThatAreSet = true;
                this.m_StartAutoSearchAfterNextFailure = true;
                return;
            }

            if (aChoice == ConnectionFailed_ProceedingOptions.SEARCH_DEVICES)
            {
                // SEARCH_DEVICES runs executeOperationNoConnectionInfo, which searches because the
                // option is only offered when the device can identify itself. The loop then ends,
                // and ConnectDevice evaluates the results the search left.
                this.executeOperationNoConnectionInfo(ref isConnectionEstablished,
                                                      ref aFirmwareVersion,
                                                      ref aConnectedType,
                                                      ref aConnectResultFromMotionIO,
                                                      ref aTryConnectResult);
                isTryWithTheParametersThatAreSet = false;
            }
        }

        /// <summary>
        /// Does the actual, real try-to-connect routine to a (the) device.
        /// </summary>
        /// <param name="theAvailableDevices">Returns a list of detected, available devices with their respective connection descriptions.</param>
        /// <param name="theStopIfCurrentMachineTypeFound">Optional flag that allows to control the search behaviour during a 'seek-a-device' operation.
        /// With <code>true</code> it is set that the search is to be stopped once the tested device corresponds to the machine type currently used by the program. Any additionally found connectable devices will be ignored then.</param>
        /// <returns>Result.SUCCESS</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result TryConnectDevices(out Dictionary<ConnectionDescription.Immutable, 
                                                                PritalioTypes> theAvailableDevices,
                                                 bool theStopIfCurrentMachineTypeFound)
        {
            // The current connection info is copied first. The finally block writes back either
            // this copy or the description of the chosen device, replacing the port settings
            // changed while probing.
            ConnectionDescription aConnectionInfo = this.Pritalio.PritalioSettings.ConnectionInfo.DeepCopy();
            theAvailableDevices = new Dictionary<ConnectionDescription.Immutable, PritalioTypes>();

            try
            {
                // The SearchingDevices message is closed in the finally block on every exit,
                // including exceptions.
                this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this,
                    TemporaryMessageEventArgs.Type.SearchingDevices,
                    TemporaryMessageEventArgs.Status.Show);

                // Test COM ports
                testComPorts(ref theAvailableDevices, theStopIfCurrentMachineTypeFound);

                // Test USB connection
                if (!theStopIfCurrentMachineTypeFound ||
                    !theAvailableDevices.ContainsValue(this.Pritalio.MachineType))
                {
                    // USB is probed unless, with early stopping, a device of the configured type
                    // was already found on COM. For USB the port id is set to -1, and MotionIO is
                    // re-initialised with the changed settings before the probe.
                    this.Pritalio.PritalioSettings.ConnectionPortID = -1;
                    this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.USB;
                    this.Pritalio.reInitMotionIoSettings();

                    Result aResult;
                    bool aConnectionIsEstablished;
                    string aFirmwareVersion;
                    PritalioTypes anAvailableMachine;

                    aResult = this.TryConnectDevice(out aConnectionIsEstablished,
                                                    out aFirmwareVersion, 
                                                    out anAvailableMachine);

                    if (aResult == Result.SUCCESS)
                    {
                        if (aConnectionIsEstablished)
                        {
                            // Indexer assignment: a later device with the same immutable
                            // connection key replaces the earlier one instead of throwing.
                            theAvailableDevices[this.Pritalio.PritalioSettings.ConnectionInfo.GetImmutable()] = anAvailableMachine;
                        }
                    }
                }

                // No device found, so the finally block restores the original connection info.
                if (theAvailableDevices.Count < 1)
                {
                    return Result.SUCCESS;
                }

                // take the first device found if none of the current machine type is available
                bool isAnyDeviceAccepted = true;
                // The first entry of the configured machine type is preferred; only if none exists
                // is the first entry of any type taken. For example, COM3 with another type and
                // USB with the configured type selects USB.
                if (theAvailableDevices.ContainsValue(this.Pritalio.MachineType))
                {
                    isAnyDeviceAccepted = false;
                }

                foreach (var available in theAvailableDevices)
                {
                    if (available.Value == this.Pritalio.MachineType || isAnyDeviceAccepted)
                    {
                        aConnectionInfo = new ConnectionDescription(available.Key);
                        break;
                    }
                }
                // Both return statements give SUCCESS. Callers learn what was found only from the
                // dictionary.
                return Result.SUCCESS;
            }
            finally
            {
                //Close "SEARCHING DEVICE" message
                this.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                    this,
                    TemporaryMessageEventArgs.Type.SearchingDevices,
                    TemporaryMessageEventArgs.Status.Finished);

                // set the found connection or the previously set one
                this.Pritalio.PritalioSettings.ConnectionInfo = aConnectionInfo;
            }
        }

        /// <summary>
        /// Does the actual, real try-to-connect routine.
        /// </summary>
        /// <param name="theConnectionEstablished">This value is <code>true</code> if the connecting process has successfully been executed.
        /// Otherwise it is <code>false</code>.</param>
        /// <param name="theFirmwareVersion">Returns the firmware version of the connected device - if it was possible to identify.</param>
        /// <param name="theMachineType">Returns the type of the device - if it was possible to identify.</param>
        /// <returns>The result of the connecting operation.</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result TryConnectDevice(out bool theConnectionEstablished,
                                                out string theFirmwareVersion,
                                                out PritalioTypes theMachineType)
        {
            // Probe only: connects with the current settings and gets type and firmware from
            // EstablishConnection, then disconnects directly through MotionIO. DisconnectDevice is
            // bypassed, so no settings are saved, no counters are written and no peripherals are
            // switched off.
            Result anEstablishConnectionResult;
            Result aConnectResultFromMotionIO;
            anEstablishConnectionResult = this.EstablishConnection(out theConnectionEstablished,
                                                                   out theFirmwareVersion,
                                                                   out theMachineType,
                                                                   out aConnectResultFromMotionIO);
            // No connection was made, so there is nothing to undo and the establish result is
            // returned as is.
            if (!theConnectionEstablished)
            {
                return anEstablishConnectionResult;
            }

            // only a test: disconnect again
            if (this.Pritalio.StatusLight != null)
            {
                this.Pritalio.StatusLight.SetLight(StatusLightColor.KeinStift);
            }
            // The checksum and m_IsConnected are reset so the next probe, or the real connect,
            // starts disconnected. EstablishConnection returns early without connecting while
            // m_IsConnected is true.
            this.Pritalio.ConnectionChecksum = 0;
            this.Pritalio.MotionIO.DisconnectDevice();
            this.m_IsConnected = false;
            return anEstablishConnectionResult;
        }

        /// <summary>
        /// Disconnects from the device.
        /// </summary>
        /// <param name="theIsRegular">If reguler execution is needed set to <code>true</code> - in case of a reset <code>false</code>.</param>
        /// <returns>Returns <code>Result.SUCCESS</code> or the error of the motion io disconnection.</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result DisconnectDevice(bool theIsRegular)
        {
            // Calling this while not connected does nothing and returns SUCCESS.
            if (!this.m_IsConnected)
            {
                return Result.SUCCESS;
            }

            // theIsRegular false, as in a reset or with a wrong device type, skips saving
            // settings, writing lifetime and tool data and clearing the connection time. The
            // hardware is switched off either way.
            if (theIsRegular)
            {
                this.Pritalio.PritalioSettings.SaveSettings();
            }

            if (this.Pritalio.StatusLight != null)
            {
                this.Pritalio.StatusLight.SetLight(StatusLightColor.KeinStift);
                this.Pritalio.StatusLight.CurrentLEDStatus = LEDStatus.Off;
            }

            if (theIsRegular && this.Pritalio.SupportsWritingToMachineMemory)
            {
                this.Pritalio.LifeTimeCounter.WriteValues();

                // The connection checksum in flash is set to the all-ok value only when writing
                // the tool info succeeded. The counters are written in both cases.
                ToolInfoIO_SMCU4 aToolInfo = new ToolInfoIO_SMCU4(this.Pritalio);
                Result aWriteToolInfoResult = aToolInfo.WriteInfo();
                if (aWriteToolInfoResult == Result.SUCCESS)
                {
                    ulong aChecksum = (ulong)LifeTimeCounter_SMCU4.ChecksumAllOk;
                    this.Pritalio.FlashMemory.WriteConnectionChecksum(false, ref aChecksum);
                }
                this.Pritalio.FlashMemory.WriteCounters(true);
            }

            if (this.Pritalio.Camera != null)
            {
                this.Pritalio.Camera.CloseCamera();
            }

            // Peripherals are switched off and startup processes stopped before the MotionIO link
            // itself is closed.
            this.Pritalio.SpindleMotor.SwitchOff(false, false);

            this.Pritalio.VacuumCleaner.ForceSwitchOff();

            // The connection time is cleared only on a regular disconnect; otherwise the stamp set
            // in checkDeviceState stays.
            if (theIsRegular)
            {
                this.Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished = DateTime.MinValue;
            }

            if (!this.Pritalio.CameraLight.IsCameraLightDimmable)
            {
                this.Pritalio.CameraLight.ForceChangeCameraLight(0);                      // Switch the light off
            }

            this.Pritalio.Startup.StopProcesses();

            // m_IsConnected is cleared even when the MotionIO disconnect fails, which returns
            // DISCONNECT_FAILED and keeps the connection checksum. Only a successful disconnect
            // resets the checksum to 0.
            Result aDisconnectResult = this.Pritalio.MotionIO.DisconnectDevice();
            if (aDisconnectResult != Result.SUCCESS)
            {
                this.m_IsConnected = false;
                return Result.DISCONNECT_FAILED;
            }

            this.m_IsConnected = false;
            this.Pritalio.ConnectionChecksum = 0;

            return Result.SUCCESS;
        }

        /// <summary>
        /// Tries each COM port from getPortIds, highest number first, by writing it into the
        /// settings as number minus one and calling TryConnectDevice. Each responding device is
        /// recorded under its connection key. With theStopIfCurrentMachineTypeFound the scan ends
        /// at the first device of the configured type. The settings are left on the last port
        /// tried, and any exception ends the scan with OTHER_ERROR while keeping the devices
        /// already found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result testComPorts(ref Dictionary<ConnectionDescription.Immutable,
                                                  PritalioTypes> theAvailableDevices,
                                    bool theStopIfCurrentMachineTypeFound)
        {
            try
            {
                List<int> aComIdList = this.getPortIds();
                if (aComIdList == null)
                {
                    return Result.SUCCESS;
                }

                for (int anIndex = 0; anIndex < aComIdList.Count; anIndex++)
                {
                    this.Pritalio.PritalioSettings.ConnectionPortID = aComIdList[anIndex] - 1;
                    this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.COM;

                    bool isConnectionEstablished;
                    string aFirmwareVersion;
                    PritalioTypes anAvailableMachine;
                    Result aResult = this.TryConnectDevice(out isConnectionEstablished, out aFirmwareVersion, out anAvailableMachine);
                    // Ports that give an error or no connection are skipped without a message.
                    if (aResult != Result.SUCCESS || !isConnectionEstablished)
                    {
                        continue;
                    }

                    // The key comes from the settings TryConnectDevice just used, so it describes
                    // this port.
                    theAvailableDevices[this.Pritalio.PritalioSettings.ConnectionInfo.GetImmutable()] = anAvailableMachine;

                    if (theStopIfCurrentMachineTypeFound && anAvailableMachine == this.Pritalio.MachineType)
                    {
                        return Result.SUCCESS;
                    }
                }
            }
            catch (Exception)
            {
                return Result.OTHER_ERROR;
            }
            return Result.SUCCESS;
        }

        /// <summary>
        /// Gets the port ids of the available serial ports, sorted descending.
        /// </summary>
        /// <returns>The list of port numbers.</returns>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<int> getPortIds()
        {
            // Port names come from the system, and every non-digit character is removed, so COM12
            // gives 12. A name with no digits, or one that yields 0, is skipped.
            string[] allPortNames = SerialPort.GetPortNames();
            List<int> comIdList = new List<int>();

            foreach (string aPortName in allPortNames)
            {
                string aPortNumberInString = Regex.Replace(aPortName.ToLowerInvariant(), @"[^0-9]", "");
                int aPortNumberResult;
                bool result = int.TryParse(aPortNumberInString, out aPortNumberResult);
                if ((!result) || (aPortNumberResult <= 0))
                {
                    continue;
                }
                // Insertion keeps the list in descending order: COM3, COM10, COM1 gives [3], then
                // [10, 3], then [10, 3, 1]. Duplicate numbers are both kept, the later one placed
                // after its equal.
                bool isAlreadyInserted = false;
                for (int i = 0; i < comIdList.Count && !isAlreadyInserted; i++)
                {
                    if (aPortNumberResult > comIdList[i])
                    {
                        comIdList.Insert(i, aPortNumberResult);
                        isAlreadyInserted = true;
                    }
                }
                if (!isAlreadyInserted)
                {
                    comIdList.Add(aPortNumberResult);
                }
            }
            return comIdList;
        }


        /// <summary>
        /// The only method here that calls MotionIO's ConnectDevice. It clears device info and the
        /// init-error flag, checks that the settings describe a usable connection, connects and
        /// sets the status light. The finally block fills firmware version, machine type and the
        /// established flag from DeviceInfo and m_IsConnected, so these outputs hold even after an
        /// early return or an exception. Returns SUCCESS, NO_CONNECTION_INFO, CONNECTION_FAILED
        /// with the MotionIO result in its out value, or OTHER_ERROR for an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result EstablishConnection(out bool theConnectionEstablished,
                                             out string theFirmwareVersion,
                                             out PritalioTypes theMachineType,
                                             out Result theConnectResultFromMotionIO)
        {
            // prepare the connection result for the return
            theConnectResultFromMotionIO = Result.SUCCESS;
            theConnectionEstablished = false;
            theFirmwareVersion = String.Empty;
            try
            {
                // Already connected: nothing is reset and SUCCESS is returned, while the finally
                // block still reports the current device info.
                if (this.m_IsConnected)
                {
                    theConnectResultFromMotionIO = Result.SUCCESS;
                    return Result.SUCCESS;
                }

                // Information from an earlier device is cleared so the finally block reports only
                // what this connect learns.
                this.Pritalio.DeviceInfo.CleanDeviceInfo();
                this.Pritalio.Startup.HasErrorOccuredWhileInitializing = false;
                this.Pritalio.reInitMotionIoSettings();

                InfoEventArgs anInfo = new InfoEventArgs(ModuleID.PRITALIO,
                                                         0,
                                                         "",
                                                         InfoType.Status,
                                                         4,
                                                         "connecting_to_machine",
                                                         new object[0]);
                this.Pritalio.EventsAndMessages.firePritalioControllerInfo(this, anInfo);

                theConnectResultFromMotionIO = Result.SUCCESS;
                // && binds tighter than ||, so connection info counts as missing in three cases.
                // These are type NONE, type VIRTUAL while the machine is not the VIRTUAL type, and
                // type COM with a negative port id, as readConnectionInfo leaves when it finds no
                // port number.
                if (this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.NONE ||
                    (this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.VIRTUAL && this.Pritalio.MachineType != PritalioTypes.VIRTUAL ||
                     this.Pritalio.PritalioSettings.ConnectionPortID < 0 && this.Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.COM))
                {
                    return Result.NO_CONNECTION_INFO;
                }

                this.Pritalio.Startup.IsMachineReady = Startup2DBase.StartupState.INITIALIZING;
                // For a VIRTUAL machine type, the connection type is forced to VIRTUAL after the
                // attempt, whatever MotionIO returned.
                theConnectResultFromMotionIO = this.Pritalio.MotionIO.ConnectDevice();
                if (this.Pritalio.MachineType == PritalioTypes.VIRTUAL)
                {
                    this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.VIRTUAL;
                }
                // A MotionIO failure is reported as CONNECTION_FAILED, which askIfFailed answers
                // with the search, retry, pick or cancel choice. The MotionIO result itself stays
                // in theConnectResultFromMotionIO.
                if (theConnectResultFromMotionIO != Result.SUCCESS)
                {
                    return Result.CONNECTION_FAILED;
                }

                // A missing light, or a failed prepareLightInConnection, leaves the light
                // unchanged and does not fail the connect.
                if (this.Pritalio.StatusLight != null)
                {
                    Result aLightResult = this.prepareLightInConnection();
                    if (aLightResult == Result.SUCCESS)
                    {
                        this.Pritalio.StatusLight.SetLight(StatusLightColor.AllesOK);
                    }
                }

                theConnectionEstablished = true;
                this.m_IsConnected = true;
                return Result.SUCCESS;
            }
            catch (Exception)
            {
                // Any exception becomes OTHER_ERROR. askIfFailed then ends the loop without asking
                // when the MotionIO result is not negative.
                return Result.OTHER_ERROR;
            }
            finally
            {
                theFirmwareVersion = this.Pritalio.DeviceInfo.FirmwareVersion;
                theMachineType = this.Pritalio.DeviceInfo.ConnectedType;
                theConnectionEstablished = this.m_IsConnected;
            }
        }

        /// <summary>
        /// Reads the connection information.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void readConnectionInfo()
        {
            // Information on virtual machine
            if (this.Pritalio.MachineType == PritalioTypes.VIRTUAL)
            {
                // A VIRTUAL machine type needs no port: the connection type becomes VIRTUAL with
                // port id -1.
                this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.VIRTUAL;
                this.Pritalio.PritalioSettings.ConnectionPortID = -1;
                return;
            }

            String aConnectionPortAndType = "";
            int aConnectionPortIdAsInt;
            // Reads the information on connected machine
            this.Pritalio.MotionIO.GetConnectionPort(ref aConnectionPortAndType);

            // Any port text that does not start with "COM" is treated as USB.
            if (!aConnectionPortAndType.TrimStart(null).StartsWith(@"COM", StringComparison.OrdinalIgnoreCase))
            {
                // Anything MotionIO reports that does not start with COM, ignoring case and
                // leading whitespace, is taken as USB with port id -1. An empty string counts too.
                this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.USB;
                this.Pritalio.PritalioSettings.ConnectionPortID = -1;
                return;
            }

            // Leading C, O and M letters in any case are trimmed, so " com7 " becomes 7 and is
            // stored as port id 6. Text such as COM7 (USB) fails to parse and leaves port id -1,
            // which EstablishConnection later treats as missing connection info.
            this.Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.COM;
            aConnectionPortAndType = aConnectionPortAndType.TrimStart(null);
            aConnectionPortAndType = aConnectionPortAndType.TrimStart(new char[] { 'C', 'c', 'o', 'O', 'm', 'M' });
            aConnectionPortAndType = aConnectionPortAndType.TrimEnd(null);

            if (!Int32.TryParse(aConnectionPortAndType, out aConnectionPortIdAsInt))
            { 
                // No valid information
                this.Pritalio.PritalioSettings.ConnectionPortID = -1;
                return;
            }

            // Saves machine connecting information
            this.Pritalio.PritalioSettings.ConnectionPortID = aConnectionPortIdAsInt - 1;
        }
    }
}
