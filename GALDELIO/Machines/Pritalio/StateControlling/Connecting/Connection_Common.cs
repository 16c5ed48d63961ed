/*
 * Connects to, probes and disconnects from a Pritalio machine through its MotionIO layer, and
 * leaves machine-specific steps to abstract hooks in subclasses. ConnectDevice runs a loop around
 * EstablishConnection in which askIfFailed can turn a failure into a retry, a manual pick or a
 * device search; it then runs checkDeviceState and then synchronizeSettings, and each of these
 * disconnects again if it fails. TryConnectDevices probes each COM port through testComPorts and
 * then USB, using TryConnectDevice, which opens the link and closes it straight away, and it
 * collects every device that answered. The base-class flag m_IsConnected gates each step:
 * EstablishConnection and checkDeviceState set it, and DisconnectDevice does its cleanup only
 * while it is true. Temporary progress messages are opened with Starting and closed with Succeeded
 * or Failed, and finally blocks use local flags to close any message that an early return or
 * exception left open.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.DeviceManagement;
using GALDELIO.Machines.Pritalio.Connecting;
using GALDELIO.Machines.Pritalio.PC_Software;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling.Events;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;

using GALDELIO.Core.Client.IContracts.Enumerations;
using InfoType = GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType;
using ModuleID = GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID;

namespace GALDELIO.Machines.Pritalio.StateControlling.Connecting
{
   /// <summary>
   /// Implements common connection functionality.
   /// </summary>
   [ComVisible (false)]
   public abstract class Connection_Common : Connection
   {
      /// <summary>
      /// If any connecting action is succesful, then this value will be set to true.
      /// Then during the next call of EstablishDeviceConnection this value is turned off.
      /// This functionality enables the app to react automatically, if any error occur two times in a row during the connection process.
      /// 
      /// Only The first error is allowed to end up in a message panel (showing three buttons for help in order to establish the connection).
      /// All other errors should switch to the operation NO_CONNECTION_INFO.
      /// </summary>
      private Boolean m_StartAutoSearchAfterNextFailure;

      /// <summary>
      /// Executes the operation if any connection error occured and the option SEARCH_DEVICES was chosen.
      /// </summary>
      protected abstract void executeOperationNoConnectionInfo (ref Boolean isConnectionEstablished, ref String aFirmwareVersion, ref PritalioTypes aConnectedType, ref Int32 aConnectResultFromMotionIO, ref Result aTryConnectResult);

      /// <summary>
      /// Gets called after a successfull connection.
      /// </summary>
      /// <returns>Result</returns>
      protected abstract Result checkExecutedSteps();

      /// <summary>
      /// Is called at the beginning of EstablishConnection
      /// Can for example set on the status light.
      /// </summary>
      /// <returns>Result</returns>
      protected abstract Result prepareLightInConnection ();

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="thePritalio"></param>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      public Connection_Common (PritalioController thePritalio)
         : base(thePritalio)
      {
         // The machine-key check runs before any field is set up, so an exception here means no
         // connection object is created.
         ProtectionController.CheckMachineKey();
      
         // Each ConnectDevice call recomputes this flag, so this value only covers calls made
         // before the first ConnectDevice.
         this.m_StartAutoSearchAfterNextFailure = false;
      }

      /// <summary>
      /// Connects the device. 
      /// ConnectionDescription from PritalioSettings is used.
      /// </summary>
      /// <param name="theAskIfFailed">
      /// Specifies whether to display any messages if an error occured.
      /// </param>
      /// <returns>
      /// Result indicating success or failure for this action.
      /// </returns>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      public override Result ConnectDevice (Boolean theAskIfFailed)
      {
         // A second call while connected does nothing, so the checks and the settings
         // synchronization below run only once for each connection.
         if (this.m_IsConnected)
         {
            return Result.LIBPRITALIO_RESULT_SUCCESS;
         }

         // These three flags record which temporary message is still open. The finally block uses
         // them to close every open message as Failed when the method returns early or throws.
         Boolean isTemporaryMessageConnectActive = false;
         Boolean isTemporaryMessageDeviceStateActive = false;
         Boolean isTemporaryMessageSyncSettingsActive = false;

         try
         {
            // The machine is marked not ready until the connection, the device check and the
            // settings synchronization have all passed.
            this.m_Pritalio.Startup.IsMachineReady = Startup.StartupState.NotReady;

            Boolean isConnectionEstablished;
            String firmwareVersion;
            PritalioTypes connectedType;
            // -1 counts as a failure in the check after the loop, so the method fails unless
            // EstablishConnection or a successful PICK overwrites it with a non-negative value.
            Int32 connectResultFromMotionIO = -1;
            Boolean isTryWithTheParametersThatAreSet = true;
            Result tryConnectResult = Result.NOTSET;

            // Automatic search is armed only when the machine can be written to,
            // MachineSynchronization exists and VersionRead is null or empty. In that case the
            // first failure on a Pritalio_SMCU4 goes straight to SEARCH_DEVICES without showing
            // the dialog.
            this.m_StartAutoSearchAfterNextFailure = false;
            if (this.m_Pritalio.SupportsWritingToMachineMemory == true)
            {
               if (this.m_Pritalio.PritalioSettings.MachineSynchronization != null)
               {
                  if (String.IsNullOrEmpty(this.m_Pritalio.PritalioSettings.MachineSynchronization.VersionRead))
                  {
                     this.m_StartAutoSearchAfterNextFailure = true;
                  }
               }
            }

            // The loop runs at least once. It repeats only when askIfFailed sets the flag back to
            // true, which happens only for the RETRY choice.
            while (isTryWithTheParametersThatAreSet)
            {
               this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                  this.m_Pritalio,
                  TemporaryMessageEventArgs.Type.WaitWhileConnectingDevice,
                  TemporaryMessageEventArgs.Status.Starting);
               // The flag is set right after Starting is raised. Every later path then sees the
               // message as open until it is closed as Succeeded or Failed.
               isTemporaryMessageConnectActive = true;

               // The flag is cleared before each attempt, so a success, an error code that is not
               // handled, or a run that skips askIfFailed all end the loop.
               isTryWithTheParametersThatAreSet = false;

               tryConnectResult = this.EstablishConnection (out isConnectionEstablished, out firmwareVersion, out connectedType, out connectResultFromMotionIO);

               // askIfFailed is entered even when theAskIfFailed is false if automatic search is
               // armed. On a machine that does not offer SEARCH_DEVICES, the dialog is then still
               // shown.
               if (theAskIfFailed || this.m_StartAutoSearchAfterNextFailure)
               {
                  this.askIfFailed (ref isConnectionEstablished, ref firmwareVersion, ref connectedType, ref connectResultFromMotionIO, ref isTryWithTheParametersThatAreSet, ref tryConnectResult, ref isTemporaryMessageConnectActive);
               }
            }
            // Both values have to show success. A tryConnectResult of SUCCESS with a negative
            // MotionIO code still counts as a failure, and so does a cancelled or failed search.
            if ((tryConnectResult != Result.LIBPRITALIO_RESULT_SUCCESS) || (connectResultFromMotionIO < 0))
            {
               if (theAskIfFailed)
               {
                  this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo (this,
                     new GALDELIO.Core.Client.InfoEventArgs(
                     PritalioController.ThisModuleId,
                     0,
                     "",
                     InfoType.LIBPRITALIO_INFO_ERROR,
                     0x06,
                     "Error."));
               }
               // The connecting message may still be open here. The finally block closes it as
               // Failed unless the controller reports that it is connected.
               return Result.LIBPRITALIO_RESULT_CONNECT_TRY_CONNECT_FAILED;
            }

            // Any error left over from an earlier attempt is cleared only after the low-level link
            // is up.
            this.m_Pritalio.HasUnclearedError = false;
            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
               this.m_Pritalio,
               TemporaryMessageEventArgs.Type.WaitWhileConnectingDevice,
               TemporaryMessageEventArgs.Status.Succeeded);
            isTemporaryMessageConnectActive = false;

            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
               this.m_Pritalio,
               TemporaryMessageEventArgs.Type.CheckDeviceState,
               TemporaryMessageEventArgs.Status.Starting);
            isTemporaryMessageDeviceStateActive = true;
            // checkDeviceState disconnects by itself on failure, so the early return below needs
            // no cleanup other than the open message, which finally closes as Failed.
            Result deviceStateResult = this.checkDeviceState();
            if (deviceStateResult != Result.LIBPRITALIO_RESULT_SUCCESS)
            {
               return deviceStateResult;
            }

            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
               this.m_Pritalio,
               TemporaryMessageEventArgs.Type.CheckDeviceState,
               TemporaryMessageEventArgs.Status.Succeeded);
            isTemporaryMessageDeviceStateActive = false;

            // The ref flag lets synchronizeSettings report that its own message is open, so
            // finally can close that message as Failed if synchronization stops partway.
            Result synchSettingsResult = this.synchronizeSettings(ref isTemporaryMessageSyncSettingsActive);
            if (synchSettingsResult != Result.LIBPRITALIO_RESULT_SUCCESS)
            {
               return synchSettingsResult;
            }

            // The connection checksum is set only after every step has passed. TryConnectDevice
            // and DisconnectDevice set it back to 0.
            this.m_Pritalio.ConnectionChecksum = PritalioUtility.GetChecksumFromDateTime();

            Assembly assembly = Assembly.GetAssembly(this.GetType());
            // GetAssembly(GetType()) returns the assembly of the concrete subclass, so the version
            // stored for the last connection is the version of the assembly that holds the
            // subclass.
            this.m_Pritalio.PritalioSettings.MachineSynchronization.Version_LastConnection = assembly.GetName().Version.ToString();

            return Result.LIBPRITALIO_RESULT_SUCCESS;
         }
         finally
         {
            // The flag is checked against the controller's IsConnected rather than against the
            // return path. A message that was still open is therefore closed as Succeeded if the
            // link ended up up, and as Failed if it did not.
            if (isTemporaryMessageConnectActive)
            {
               if (this.m_Pritalio.IsConnected == true)
               {
                  this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                     this.m_Pritalio,
                     TemporaryMessageEventArgs.Type.WaitWhileConnectingDevice,
                     TemporaryMessageEventArgs.Status.Succeeded);
               }
               else
               {
                  this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                     this.m_Pritalio,
                     TemporaryMessageEventArgs.Type.WaitWhileConnectingDevice,
                     TemporaryMessageEventArgs.Status.Failed);
               }
            }

            if (isTemporaryMessageDeviceStateActive == true)
            {
               this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                  this.m_Pritalio,
                  TemporaryMessageEventArgs.Type.CheckDeviceState,
                  TemporaryMessageEventArgs.Status.Failed);
            }

            if (isTemporaryMessageSyncSettingsActive == true)
            {
               this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
                  this.m_Pritalio,
                  TemporaryMessageEventArgs.Type.SynchonizingSettings,
                  TemporaryMessageEventArgs.Status.Failed);
            }
         }
      }
      
      /// <summary>
      /// Reads the settings from the machine memory and synchronizes all settings to the machine.
      /// </summary>
      /// <returns>Result</returns>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      private Result synchronizeSettings(ref Boolean isSyncSettingsMessageActive)
         {
         // Reading the machine memory happens before the synchronization, so what was stored on
         // the machine is loaded before the settings are written back.
         Result readSettingsResult = this.m_Pritalio.FlashMemory.ReadSettingsFromMachineMemory();

         // Unknown is treated like success, so no warning is shown for it. Any other failure only
         // shows a warning, and the synchronization still goes on.
         if ((readSettingsResult != Result.LIBPRITALIO_RESULT_SUCCESS) && (readSettingsResult != Result.Unknown))
         {
            this.m_Pritalio.EventsAndMessages.ShowMessage(this.m_Pritalio.InvokableForm,
               this.m_Pritalio.ApplicationMainForm, 
               TranslationController.tr("MSG_READ_SETTINGS_FAILED", this),
               TranslationController.tr("FRM_READ_SETTINGS", this),
               System.Windows.Forms.MessageBoxButtons.OK,
               System.Windows.Forms.MessageBoxIcon.Warning);
         }

         this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
            this.m_Pritalio,
            TemporaryMessageEventArgs.Type.SynchonizingSettings,
            TemporaryMessageEventArgs.Status.Starting);
         // The caller's flag is set only after Starting is raised, so ConnectDevice's finally
         // closes this message as Failed only if it was really opened.
         isSyncSettingsMessageActive = true;

         // All settings are pushed to the machine. If this fails, the method disconnects and
         // passes the failing result up.
         Result synchSettingsResult = SettingSynchronization.synchronizeAllSettingsToMachine (this.m_Pritalio, this.m_Pritalio.PritalioSettings, false);

         if (synchSettingsResult != Result.LIBPRITALIO_RESULT_SUCCESS)
         {
            this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo (this, 
               new GALDELIO.Core.Client.InfoEventArgs(
               PritalioController.ThisModuleId,
               0,
               "",
               InfoType.LIBPRITALIO_INFO_ERROR,
               0x06,
               "Error. Synchronizing settings failed."));

            // DisconnectDevice runs its cleanup here because checkDeviceState has already set
            // m_IsConnected to true.
            this.DisconnectDevice();

            return synchSettingsResult;
         }

         // The return value of the correction synchronization is ignored, so a failure here does
         // not stop the connection.
         SettingSynchronization.SynchronizeCorrection (this.m_Pritalio, this.m_Pritalio.PritalioSettings, true);
         Application.DoEvents ();    // wegen Event_UpdateMachineStatus

         // This flag was cleared in EstablishConnection, so it can only show an error raised
         // during this connection, including while the UI events above were being pumped.
         if (this.m_Pritalio.Startup.HasErrorOccuredWhileInitializing == true)
         {

            this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo (this,
               new GALDELIO.Core.Client.InfoEventArgs(
               PritalioController.ThisModuleId,
               0,
               "",
               InfoType.LIBPRITALIO_INFO_ERROR,
               0x06,
               "Error."));

            this.DisconnectDevice();

            return Result.LIBPRITALIO_RESULT_CONNECT_DLL_INIT_NOT_READY;
         }

         String serialNumber = String.Empty;
         // The serial number is stored only if the read succeeds, and the settings keep their
         // earlier value otherwise. checkExecutedSteps runs only for a non-empty serial number,
         // and its result is ignored.
         Result getSerialNumberResult = this.m_Pritalio.DeviceInfo.GetMachineSerialNumber (ref serialNumber);
         if (getSerialNumberResult == Result.LIBPRITALIO_RESULT_SUCCESS)
         {
            this.m_Pritalio.PritalioSettings.SerialNumber = serialNumber;

            if (!String.IsNullOrEmpty(serialNumber))
            {
               this.checkExecutedSteps();
            }
         }

         this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
            this.m_Pritalio,
            TemporaryMessageEventArgs.Type.SynchonizingSettings,
            TemporaryMessageEventArgs.Status.Succeeded);
         // The flag is cleared after Succeeded, so ConnectDevice's finally does not raise a
         // second, Failed message for the same step.
         isSyncSettingsMessageActive = false;

         return Result.LIBPRITALIO_RESULT_SUCCESS;
         } // synchronizeSettings

      /// <summary>
      /// Tests if the device state is ok after the EstablishConnection call.
      /// </summary>
      /// <returns>Result</returns>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      private Result checkDeviceState ()
      {
         // With NOTSET or VIRTUAL the stored settings do not describe a real port. This happens
         // after a successful PICK or on the virtual machine, so the actual port is read back from
         // MotionIO into the settings.
         if (this.m_Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.NOTSET || this.m_Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.VIRTUAL)
         {
            this.readConnectionInfo ();
         }
         Application.DoEvents ();    // wegen Event GALDELIOMotionIO_OnResponseStatus

         // The flag must be true before any DisconnectDevice call below, because DisconnectDevice
         // does nothing while it is false.
         this.m_IsConnected = true;

         // An empty InitString skips the script step. A negative return from PutScriptCommand
         // counts as failure and ends the connection.
         if (this.m_Pritalio.PritalioSettings.InitString != String.Empty)
         {
            if (this.m_Pritalio.MotionIO.PutScriptCommand (this.m_Pritalio.PritalioSettings.InitString) < 0)
            {
               this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo (this, 
                  new GALDELIO.Core.Client.InfoEventArgs(
                  PritalioController.ThisModuleId,
                  0,
                  "",
                  InfoType.LIBPRITALIO_INFO_ERROR,
                  0x06,
                  "Error. InitString could not be sent."));

               this.DisconnectDevice();

               return Result.LIBPRITALIO_RESULT_ELEVATORSCRIPT_INIT_STRING_FAILED;
            }
         }

         // LifeTimeData is created on demand, so the connection timestamp always has a holder.
         // DisconnectDevice resets this time to DateTime.MinValue.
         if (this.m_Pritalio.PritalioSettings.LifeTimeData == null) {
            this.m_Pritalio.PritalioSettings.LifeTimeData = new LifeTimeCountingData ();
         }
         this.m_Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished = DateTime.Now;

         // The device type check runs after the link is up. On failure the method disconnects
         // first and then reports both the connected device's description and the expected
         // ShortMachineName.
         Result checkDevTypeResult = this.m_Pritalio.CheckDeviceType ();
         if (checkDevTypeResult != Result.LIBPRITALIO_RESULT_SUCCESS)
         {
            String connectedMachineName;
            if (this.m_Pritalio.DeviceInfo.getDeviceDescription (out connectedMachineName) != Result.LIBPRITALIO_RESULT_SUCCESS)
            {
               // This fallback text is used only when the device description cannot be read, so
               // the message can still name something.
               connectedMachineName = "Device Type Unknown";
            }
            this.DisconnectDevice ();
            this.m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded (this.m_Pritalio, InfoType.LIBPRITALIO_INFO_ERROR, MessageWithDataArgs.Type.WrongDeviceType, new Object[] {connectedMachineName, this.m_Pritalio.ShortMachineName});
            return checkDevTypeResult;
         }

         // The "Connected" state info is raised only after the init script and the device type
         // check have both passed.
         this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo (this,
            new GALDELIO.Core.Client.InfoEventArgs(
            PritalioController.ThisModuleId,
            0,
            "",
            InfoType.LIBPRITALIO_INFO_STATE,
            0x05,
            "Connected"));

         return Result.LIBPRITALIO_RESULT_SUCCESS;
      }

      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      private void askIfFailed (ref Boolean isConnectionEstablished, ref String aFirmwareVersion, ref PritalioTypes aConnectedType, ref Int32 aConnectResultFromMotionIO, ref Boolean isTryWithTheParametersThatAreSet, ref Result aTryConnectResult, ref Boolean isMessageActive)
      {
         // A success needs no dialog. Clearing the flag ends ConnectDevice's loop.
         if ((aTryConnectResult == Result.LIBPRITALIO_RESULT_SUCCESS) && (aConnectResultFromMotionIO >= 0))
         {
            isTryWithTheParametersThatAreSet = false;
            return;
         }

         // The connecting message is closed as Failed before any dialog or search, and the ref
         // flag is cleared so ConnectDevice's finally does not close it again.
         if (isMessageActive == true)
         {
            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
               this.m_Pritalio,
               TemporaryMessageEventArgs.Type.WaitWhileConnectingDevice,
               TemporaryMessageEventArgs.Status.Failed);
            isMessageActive = false;
         }

         // When the settings are unusable (NOTSET, VIRTUAL on a non-virtual machine, or COM with a
         // negative port), the subclass hook runs at once without the dialog. The loop flag stays
         // false, so the loop ends after this.
         if (aTryConnectResult == Result.LIBPRITALIO_RESULT_CONNECT_DEVICE_SETTINGS_ARE_INCORRECT)
         {
            this.executeOperationNoConnectionInfo(ref isConnectionEstablished, ref aFirmwareVersion, ref aConnectedType, ref aConnectResultFromMotionIO, ref aTryConnectResult);
            return;
         }

         // The dialog is offered only for a MotionIO init failure or a negative MotionIO code.
         // Other error codes fall to the else branch and end the loop.
         if ((aTryConnectResult == Result.LIBPRITALIO_RESULT_CONNECT_INIT_MOTIONIO || aConnectResultFromMotionIO < 0))
         {
            List<ConnectionFailed_ProceedingOptions> actionList = new List<ConnectionFailed_ProceedingOptions>();

            // SEARCH_DEVICES is offered only for Pritalio_SMCU4. That also means the automatic
            // search below can happen only for that machine.
            if (this.m_Pritalio is Pritalio_SMCU4)
            {
               actionList.Add(ConnectionFailed_ProceedingOptions.SEARCH_DEVICES);
            }

            // RETRY, PICK and CANCEL are always offered, in that order, after the optional
            // SEARCH_DEVICES.
            actionList.Add(ConnectionFailed_ProceedingOptions.RETRY);
            actionList.Add(ConnectionFailed_ProceedingOptions.PICK);
            actionList.Add(ConnectionFailed_ProceedingOptions.CANCEL);

            MessageWithReturnValuesArgs theArgs = new MessageWithReturnValuesArgs(
               this.m_Pritalio.InvokableForm,
               this.m_Pritalio.ApplicationMainForm,
               InfoType.LIBPRITALIO_INFO_ERROR,
               System.Windows.Forms.MessageBoxButtons.OKCancel, MessageWithReturnValuesArgs.Type.ConnectionFailed_AskHowToProceed,
               new Object[] { actionList } );

            // CANCEL is the default. A dialog that returns neither OK nor Cancel, or that returns
            // no usable value, matches none of the branches below, and the loop flag stays false,
            // so the loop ends.
            ConnectionFailed_ProceedingOptions agressedOption = ConnectionFailed_ProceedingOptions.CANCEL;

            // The automatic search is taken only when it is armed and SEARCH_DEVICES is on offer.
            // The flag is cleared, so the next failure shows the dialog again.
            if ((this.m_StartAutoSearchAfterNextFailure == true) && actionList.Contains(ConnectionFailed_ProceedingOptions.SEARCH_DEVICES))
            {
               theArgs.MessageResult = System.Windows.Forms.DialogResult.OK;
               agressedOption = ConnectionFailed_ProceedingOptions.SEARCH_DEVICES;
               this.m_StartAutoSearchAfterNextFailure = false;
            }
            else
            {
               this.m_Pritalio.EventsAndMessages.ExecuteMessageWithReturnValuesNeeded(this, theArgs);
               // The chosen option is read from ReturnValues only for OK or Cancel. Its first
               // element must be a ConnectionFailed_ProceedingOptions, or the default stays in
               // place.
               if ((theArgs.MessageResult == System.Windows.Forms.DialogResult.OK) || (theArgs.MessageResult == System.Windows.Forms.DialogResult.Cancel))
               {
                  if (theArgs.ReturnValues != null && theArgs.ReturnValues.Length >= 1)
                  {
                     if (theArgs.ReturnValues[0] is ConnectionFailed_ProceedingOptions)
                     {
                        agressedOption = (ConnectionFailed_ProceedingOptions)theArgs.ReturnValues[0];
                     }
                  }
               }
            }

            // A Cancel dialog result ends the loop whatever option came back.
            if (agressedOption == ConnectionFailed_ProceedingOptions.NOTSET || theArgs.MessageResult == System.Windows.Forms.DialogResult.Cancel)
            {
               isTryWithTheParametersThatAreSet = false;
               return;
            }
            else if (agressedOption == ConnectionFailed_ProceedingOptions.PICK)
            {
               // PICK never loops again. A non-negative result from the device dialog is turned
               // into success for the check in ConnectDevice, and the chosen port is stored
               // through readConnectionInfo.
               isTryWithTheParametersThatAreSet = false;

               //Pick device from Menu.
               aConnectResultFromMotionIO = this.m_Pritalio.MotionIO.ShowDialog (1, 1);
               if (aConnectResultFromMotionIO >= 0)
               {
                  aTryConnectResult = Result.LIBPRITALIO_RESULT_SUCCESS;
                  this.readConnectionInfo();
               }
               return;
            }
            else if (agressedOption == ConnectionFailed_ProceedingOptions.RETRY)
            {
               // RETRY loops once more with the same settings and arms automatic search. On a
               // Pritalio_SMCU4 a second failure in a row then goes to SEARCH_DEVICES without
               // asking.
               isTryWithTheParametersThatAreSet = true;
               this.m_StartAutoSearchAfterNextFailure = true;
               return;
            }
            else if (agressedOption == ConnectionFailed_ProceedingOptions.SEARCH_DEVICES)
            {
               // The subclass hook can overwrite every ref value. ConnectDevice then judges the
               // outcome from tryConnectResult and the MotionIO code.
               this.executeOperationNoConnectionInfo (ref isConnectionEstablished, ref aFirmwareVersion, ref aConnectedType, ref aConnectResultFromMotionIO, ref aTryConnectResult);
               isTryWithTheParametersThatAreSet = false;   // if two failures are in a row, then we stop now
            }
         }
         else
         {
            // Failures that are not a MotionIO init failure end the loop without a dialog.
            isTryWithTheParametersThatAreSet = false;
         }
      }

      /// <summary>
      /// Performs automatic COM port scan to check which devices are online and if the connection succeededs.
      /// </summary>
      /// <param name="theAvailableDevices">
      /// The dictionary with connected machine.
      /// Callee should assure this dictionary is not disposed
      /// as long as the method executes and this should be the only reference
      /// to prevent allocation of the dictionary's contents.
      /// </param>
      /// <param name="theStopIfCurrentMachineTypeFound">
      /// Especifies whether the scan should be interrupted if the device of the same type
      /// as set in current settings is not found.
      /// </param>
      /// <returns>
      /// Result indicating success or failure for this action.
      /// A result of 'false' does not indicate that no device was found. 
      /// L"This method returns false also, if a device was found on for example COM1 but is not wanted returned as theAvailableDevices."
      /// </returns>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      public override Result TryConnectDevices (out Dictionary<ConnectionDescription.Immutable, PritalioTypes> theAvailableDevices, Boolean theStopIfCurrentMachineTypeFound)
      {
         // The current connection description is copied first, because probing overwrites the port
         // and connection type in the settings. The finally block writes back either this copy or
         // the description of a device that was found.
         ConnectionDescription startingConnectInfo = this.m_Pritalio.PritalioSettings.ConnectionInfo.DeepCopy();

         // A new dictionary is created on each call. Keys are immutable snapshots of the
         // connection description, so a device answering twice on the same description keeps only
         // its last type.
         theAvailableDevices = new Dictionary<ConnectionDescription.Immutable, PritalioTypes>();

         try
         {
            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
               this,
               TemporaryMessageEventArgs.Type.WaitWhileLookingForConnectedMachines,
               TemporaryMessageEventArgs.Status.Starting);

            // first search if the machine is connected to COM
            this.testComPorts(ref theAvailableDevices, theStopIfCurrentMachineTypeFound);

            // then test if the device is connected to USB
            if (!theStopIfCurrentMachineTypeFound || !theAvailableDevices.ContainsValue(this.m_Pritalio.MachineType))
            {
               // Setting port -1 and USB, then re-initialising MotionIO, switches the next probe
               // from the last COM port tried to USB.
               this.m_Pritalio.PritalioSettings.ConnectionPortID = -1;
               this.m_Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.USB;
               this.m_Pritalio.reInitMotionIoSettings();

               Boolean isConnectionEstablished;
               String firmwareVersion;
               PritalioTypes connectedType;

               // TryConnectDevice closes the link again after probing, so only the description and
               // the reported type are kept.
               Result tryConnectResult = this.TryConnectDevice(out isConnectionEstablished, out firmwareVersion, out connectedType);

               if (tryConnectResult == Result.LIBPRITALIO_RESULT_SUCCESS)
               {
                  if (isConnectionEstablished)
                  {
                     theAvailableDevices[this.m_Pritalio.PritalioSettings.ConnectionInfo.GetImmutable()] = connectedType;
                  }
               }
            }
           
            // If nothing was found, the early return still goes through finally, which restores
            // the original connection description.
            if (theAvailableDevices.Count < 1)
            {
               return Result.LIBPRITALIO_RESULT_SUCCESS;
            }

            // set active connection info:
            Boolean currentTypeNotFound = true;
            // If any found device has the configured machine type, the first such device is
            // chosen. If none does, the first entry the dictionary enumeration yields is chosen
            // instead.
            if (theAvailableDevices.ContainsValue(this.m_Pritalio.MachineType) == true)
            {
               currentTypeNotFound = false;
            }

            foreach (KeyValuePair<ConnectionDescription.Immutable, PritalioTypes> keyValuePair in theAvailableDevices)
            {
               if (keyValuePair.Value == this.m_Pritalio.MachineType || currentTypeNotFound == true)
               {
                  // set the active connection description:
                  startingConnectInfo = new ConnectionDescription(keyValuePair.Key);
                  break;
               }
            }
         }
         finally
         {
            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(
               this,
               TemporaryMessageEventArgs.Type.WaitWhileLookingForConnectedMachines,
               TemporaryMessageEventArgs.Status.Succeeded);

            // This assignment in finally restores or replaces the connection settings even when
            // probing throws.
            this.m_Pritalio.PritalioSettings.ConnectionInfo = startingConnectInfo;
         }

         // SUCCESS comes back both when nothing is found and when devices are found. Callers have
         // to inspect theAvailableDevices.
         return Result.LIBPRITALIO_RESULT_SUCCESS;
      }

      /// <summary>
      /// Tests the device connection according to the ConnectionDescription from
      /// PritalioSettings. The Connection is closed afterwards.
      /// </summary>
      /// <param name="theConnectionEstablished">
      /// True of the connection was established.
      /// </param>
      /// <param name="theFirmwareVersion">
      /// Firmware Version
      /// </param>
      /// <param name="theMachineType">
      /// Machine Type
      /// </param>
      /// <returns>
      /// Result indicating success or failure for this action.
      /// </returns>
      /// <exception cref="System.NullReferenceException">
      /// </exception>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      public override Result TryConnectDevice (out Boolean theConnectionEstablished, out String theFirmwareVersion, out PritalioTypes theMachineType)
      {
         Int32 connectResultFromMotionIO;
         // If this controller is already connected, EstablishConnection reports an established
         // link, and the block below then closes that existing connection.
         Result connectResult = this.EstablishConnection (out theConnectionEstablished, out theFirmwareVersion, out theMachineType, out connectResultFromMotionIO);

         // A probe does not use DisconnectDevice. Settings are not saved, counters are not written
         // and motors are not switched off. Only the light, the checksum, the MotionIO link and
         // the flag are reset.
         if (theConnectionEstablished == true)
         {
            if (this.m_Pritalio.StatusLight != null)
            {
               this.m_Pritalio.StatusLight.SetLight (StatusLightColor.Red);
            }

            this.m_Pritalio.ConnectionChecksum = 0;
            this.m_Pritalio.MotionIO.DisconnectDevice ();
            this.m_IsConnected = false;
         }

         return connectResult;
      }

      /// <summary>
      /// Disconnect from the machine side the SMCI software.
      /// </summary>
      /// <returns>
      /// Result indicating success or failure for this action.
      /// </returns>
      /// <exception cref="System.NullReferenceException">
      /// </exception>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      public override Result DisconnectDevice ()
      {
         // Cleanup runs only while connected. Otherwise the method returns SUCCESS at once, so
         // calling it twice is harmless.
         if (this.m_IsConnected)
         {
            try
            {
               Form form = this.m_Pritalio.OcxHostingForm;
               if (form != null)
               {
                  if (!form.IsDisposed)
                  {
                  }
               }

            }
            catch (Exception) 
            {
               // eliminating all exceptions
            }

            // Settings are saved before the hardware is shut down, so they are saved even if a
            // later step fails.
            this.m_Pritalio.PritalioSettings.SaveSettings();

            if (this.m_Pritalio.StatusLight != null)
            {
               this.m_Pritalio.StatusLight.SetLight (StatusLightColor.Red);
            }

            if (this.m_Pritalio is Pritalio_SMCU4)  // funktioniert noch nich mit allen Maschinen
            {
               // The write result for the lifetime counters is not checked, and the tool info and
               // counters below are written whatever it was.
               Result writeCounterResult = this.m_Pritalio.LifeTimeCounter.WriteValues ();

               //  ToolInfo auf Maschine schreiben
               ToolInfoIO_SMCU4 toolInfo = new ToolInfoIO_SMCU4 (this.m_Pritalio);
               Result  writeToolInfoResult = toolInfo.WriteInfo();
               // The all-ok checksum value is written to flash only when the tool info was written
               // successfully. The counters are written in both cases.
               if (writeToolInfoResult == Result.LIBPRITALIO_RESULT_SUCCESS)
               {
                  UInt64 checkValue = (UInt64)GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting.LifeTimeCounter_SMCU4.ChecksumAllOk;
                  this.m_Pritalio.FlashMemory.WriteConnectionChecksum(false, ref checkValue);
               }
               this.m_Pritalio.FlashMemory.WriteCounters(true);
            }

            if (this.m_Pritalio.Camera != null)
            {
               this.m_Pritalio.Camera.CloseCamera ();
            }

            // The spindle and the vacuum cleaner are switched off on every disconnect, before the
            // MotionIO link is closed.
            this.m_Pritalio.SpindleMotor.SwitchOff (false, false);
            this.m_Pritalio.VacuumCleaner.ForceSwitchOff ();

            this.m_Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished = DateTime.MinValue;

            // The camera light is forced to 0.0 only when it is not dimmable. A dimmable light
            // keeps its level.
            if (this.m_Pritalio.CameraLight.IsCameraLightDimmable == false)
            {
               this.m_Pritalio.CameraLight.ForceChangeCameraLight (0.0d);
            }

            this.m_Pritalio.Startup.StopProcesses(); // automatischer Start von giveFeedback verhindern. (haengt sonst vor beenden der APP)

            // The MotionIO link is closed last, after every device command above has been sent.
            Int32 dissconnectResult = this.m_Pritalio.MotionIO.DisconnectDevice ();
            if (dissconnectResult >= 0)
            {
               this.m_IsConnected = false;
               this.m_Pritalio.ConnectionChecksum = 0;
               return Result.LIBPRITALIO_RESULT_SUCCESS;
            }

            // The flag is cleared even when MotionIO fails to disconnect, so a later ConnectDevice
            // tries a fresh connection. The checksum is kept in that case.
            this.m_IsConnected = false;
            return Result.LIBPRITALIO_RESULT_CONNECT_DISCONNECT_MOTIONIO_FAILED;
         }

         return Result.LIBPRITALIO_RESULT_SUCCESS;
      }

      /// <summary>
      /// Connects to the device.
      /// </summary>
      /// <param name="theConnectionEstablished">
      /// True if the connection was established.
      /// </param>
      /// <param name="theFirmwareVersion">
      /// Firmware Version
      /// </param>
      /// <param name="theMachineType">
      /// Machine Type
      /// </param>
      /// <param name="theConnectResultFromMotionIO"></param>
      /// <returns>
      /// Result indicating success or failure for this action.
      /// </returns>
      /// <exception cref="System.NullReferenceException">
      /// </exception>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      protected Result EstablishConnection (out Boolean theConnectionEstablished, out String theFirmwareVersion, out PritalioTypes theMachineType, out Int32 theConnectResultFromMotionIO)
      {
         // -99999 remains only if an exception is thrown before the first real assignment. The
         // finally block fills the other outputs on every exit path.
         theConnectResultFromMotionIO = -99999;
         theConnectionEstablished = false;
         theFirmwareVersion = String.Empty;

         try
         {
            if (this.m_IsConnected == true)
            {
               // When already connected, 0 and SUCCESS come back without touching MotionIO, and
               // finally reports an established connection.
               theConnectResultFromMotionIO = 0;
               return Result.LIBPRITALIO_RESULT_SUCCESS;
            }

            // Device info is cleared before the attempt, so the firmware version and type returned
            // by finally come from this connection only.
            this.m_Pritalio.DeviceInfo.CleanDeviceInfo ();

            this.m_Pritalio.Startup.HasErrorOccuredWhileInitializing = false; // error from previus failed connect must not execute a new connect. 

            // MotionIO is re-initialised from the current settings before connecting. testComPorts
            // and TryConnectDevices depend on this after changing the port and connection type.
            this.m_Pritalio.reInitMotionIoSettings ();

            ModuleID moduleID = PritalioController.ThisModuleId;
            GALDELIO.Core.Client.InfoEventArgs args = new GALDELIO.Core.Client.InfoEventArgs(moduleID, 
               0, 
               "",
               InfoType.LIBPRITALIO_INFO_STATE, 
               0x04, 
               "Connecting...");
            this.m_Pritalio.EventsAndMessages.firePritalioControllerInfo (this, args);

            // The value is 0 before the settings check, so the settings-incorrect result comes
            // with a non-negative MotionIO code. askIfFailed tests this result before it tests for
            // a negative code.
            theConnectResultFromMotionIO = 0;

            // wenn die Einstellung nicht passt, dann kann der Controller gleich geöffnet werden.
            if ((this.m_Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.NOTSET) ||
                (this.m_Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.VIRTUAL && !(this.m_Pritalio is S62PritalioVirtual)) ||
                ((this.m_Pritalio.PritalioSettings.ConnectionPortID < 0) && this.m_Pritalio.PritalioSettings.TypeOfConnection == ConnectionType.COM))
            {
               return Result.LIBPRITALIO_RESULT_CONNECT_DEVICE_SETTINGS_ARE_INCORRECT;
            }

            this.m_Pritalio.Startup.IsMachineReady = Startup.StartupState.NotReady;

            // A negative return from MotionIO.ConnectDevice is the failure signal that
            // ConnectDevice and askIfFailed test for.
            theConnectResultFromMotionIO = this.m_Pritalio.MotionIO.ConnectDevice ();

            if (this.m_Pritalio is S62PritalioVirtual)
            {
               // The virtual machine always records VIRTUAL, whatever connection type was set
               // before, so later checks route it through readConnectionInfo.
               this.m_Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.VIRTUAL;
            }

            if (theConnectResultFromMotionIO < 0)
            {
               return Result.LIBPRITALIO_RESULT_CONNECT_INIT_MOTIONIO;
            }

            theConnectionEstablished = true;
            this.m_IsConnected = true;

            // The light turns yellow only when a status light exists and the subclass hook
            // succeeded. Otherwise it is left as it was.
            if (this.m_Pritalio.StatusLight != null)
            {
               Result statusLightResult = this.prepareLightInConnection ();
               if (statusLightResult == Result.LIBPRITALIO_RESULT_SUCCESS)
               {
                  this.m_Pritalio.StatusLight.SetLight (StatusLightColor.Yellow);
               }
            }

            return Result.LIBPRITALIO_RESULT_SUCCESS;
         }
         catch (Exception)
         {
            // Any exception, from device info, MotionIO or the hook, becomes CONNECTION_FAILED.
            // askIfFailed does not offer its dialog for that code.
            return Result.LIBPRITALIO_RESULT_CONNECT_CONNECTION_FAILED;
         }
         finally
         {
            theFirmwareVersion = this.m_Pritalio.DeviceInfo.FirmwareVersion;
            theMachineType = this.m_Pritalio.DeviceInfo.ConnectedType;
            // The established flag is copied from m_IsConnected on every exit, so it is true after
            // an early return for an existing connection and false after any failure.
            theConnectionEstablished = this.m_IsConnected;
         }
      }

      /// <summary>
      /// Reads the connection info and sets the settings accordingly.
      /// </summary>
      /// <exception cref="System.NullReferenceException">
      /// </exception>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      protected void readConnectionInfo ()
      {
         // The virtual machine has no physical port, so it is always recorded as VIRTUAL with port
         // -1.
         if (this.m_Pritalio is S62PritalioVirtual)
         {
            // no need in loading the device's connection info
            this.m_Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.VIRTUAL;
            this.m_Pritalio.PritalioSettings.ConnectionPortID = -1;
            return;
         }

         String comPort = "";
         this.m_Pritalio.MotionIO.GetConnectionPort (ref comPort);

         // The check is case-sensitive, so a port string that does not start with upper-case "COM"
         // is treated as USB.
         if (comPort.StartsWith("COM"))
         {
            this.m_Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.COM;

            comPort = comPort.TrimStart(null);
            // With the whitespace removed, the leading C, O and M letters are stripped in any
            // case, and the number stays. For example " COM4" becomes "4".
            comPort = comPort.TrimStart (new Char[] { 'C', 'c', 'o', 'O', 'm', 'M' }); // TrimStart entfernt "COM", wenn es nicht schon entfernt wurde.
            comPort = comPort.TrimEnd(null);

            Int32 portNumber;
            if (Int32.TryParse(comPort, out portNumber))
            {
               // Port IDs are zero-based, so COM4 is stored as 3. The same offset is applied in
               // testComPorts.
               this.m_Pritalio.PritalioSettings.ConnectionPortID = portNumber - 1;
            }
            else
            {
               // A COM string with no number after it leaves port -1. EstablishConnection rejects
               // that combination as incorrect settings.
               this.m_Pritalio.PritalioSettings.ConnectionPortID = -1;
            }
         }
         else // USB
         {
            this.m_Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.USB;
            this.m_Pritalio.PritalioSettings.ConnectionPortID = -1;
         }
      }

      /// <summary>
      /// Checks for each available COM port if any device is connected to it.
      /// </summary>
      /// <param name="theAvailableDevices">theAvailableDevices</param>
      /// <param name="theStopIfCurrentMachineTypeFound">theStopIfCurrentMachineTypeFound</param>
      /// <returns>Result indicating success or failure.</returns>
      /// <exception cref="System.NullReferenceException">
      /// </exception>
      /// <exception cref="System.ArgumentNullException">
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// </exception>
      [MethodImpl (MethodImplOptions.NoInlining)]  // to keep protections
      private Result testComPorts(ref Dictionary<ConnectionDescription.Immutable, PritalioTypes> theAvailableDevices, Boolean theStopIfCurrentMachineTypeFound)
      {
         try
         {
            // Only the port names known to the system at this moment are probed. Names that do not
            // parse to a positive number after "com" is removed are skipped.
            String[] portNames = SerialPort.GetPortNames();
            
            // The list holds the port numbers in descending order
            List<Int32> listOfPortNumbers = new List<Int32>();
            foreach (String name in portNames)
            {
               // Every "com" is removed from the lower-cased name, so "COM12" becomes "12" and
               // parses to 12.
               String nameToLower = Regex.Replace(name.ToLowerInvariant(), "com", "");
               Int32 number;
               Boolean worked = Int32.TryParse(nameToLower, out number);
               if (worked == true && number > 0)
               {
                  Boolean isPositionFigured = false; // is the port number placed in the list
                  // Each number is inserted before the first smaller entry, so ["COM1", "COM10",
                  // "COM3"] produces [10, 3, 1] and higher-numbered ports are tried first.
                  for (Int32 i = 0; i < listOfPortNumbers.Count && isPositionFigured == false; i++)
                  {
                     if (number > listOfPortNumbers[i])
                     {
                        listOfPortNumbers.Insert(i, number);
                        isPositionFigured = true;
                     }
                  }

                  if (!isPositionFigured)
                  {
                     listOfPortNumbers.Add(number);
                  }
               }
            }

            for (Int32 i = 0; i < listOfPortNumbers.Count; i++)
            {
               // The probe works by changing the settings, which EstablishConnection reads when it
               // re-initialises MotionIO. COM10 becomes port ID 9.
               this.m_Pritalio.PritalioSettings.ConnectionPortID = listOfPortNumbers[i] - 1;
               this.m_Pritalio.PritalioSettings.TypeOfConnection = ConnectionType.COM;

               Boolean isConnectionEstablished;
               String firmwareVersion;
               PritalioTypes connectedType;
               Result tryConnectResult = this.TryConnectDevice (out isConnectionEstablished, out firmwareVersion, out connectedType);

               if (tryConnectResult == Result.LIBPRITALIO_RESULT_SUCCESS)
               {
                  if (isConnectionEstablished)
                  {
                     // The key is a snapshot of the current settings, so each COM port found gives
                     // its own entry.
                     theAvailableDevices[this.m_Pritalio.PritalioSettings.ConnectionInfo.GetImmutable()] = connectedType;

                     // With early stopping, the scan stops at the first port that reports the
                     // configured machine type. Ports not yet tried are not probed.
                     if (theStopIfCurrentMachineTypeFound && connectedType == this.m_Pritalio.MachineType)
                     {
                        return Result.LIBPRITALIO_RESULT_SUCCESS;
                     }
                  }
               }
            }
         }
         catch (Exception)
         {
            // An exception stops the scan, and devices already added stay in the dictionary. The
            // caller's finally still restores the connection settings.
            return Result.LIBPRITALIO_RESULT_CONNECT_CONNECTION_FAILED;
         }

         return Result.LIBPRITALIO_RESULT_SUCCESS;
      } // testComPorts
   }
}
