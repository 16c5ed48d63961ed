/*
 * Connects to a machine of the configured type when no connection info is stored, and afterwards
 * checks that every necessary set-up step is recorded as done in flash.
 * executeOperationNoConnectionInfo scans the reachable devices, stores the description of a device
 * matching MachineType as the connection info and then calls EstablishConnection. If no device
 * matches or connecting fails, it posts a NoMachineOfTypeFound message carrying the scan result.
 * checkExecutedSteps reads counters and step flags from flash memory and turns any missing step
 * into a warning and a result other than NoError.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Communication.Interfaces;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.UI;
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.StateControlling.Connecting
{
  [ComVisible(false)]
  public class Connection_SMCU4 : Connection_Common
  {
    public Connection_SMCU4(PritalioController thePritalio)
      : base(thePritalio)
    {
    }

    /// <summary>
    /// Does nothing before connecting and always succeeds.
    /// </summary>
    protected override Result prepareLightInConnection()
    {
      return Result.NoError;
    }

    protected override void executeOperationNoConnectionInfo(ref bool isConnectionEstablished, ref string aFirmwareVersion, ref PritalioTypes aConnectedType, ref int aConnectResultFromMotionIO, ref Result aTryConnectResult)
    {
      Dictionary<GALDELIO.Machines.Pritalio.Common.ConnectionDescription.Immutable, PritalioTypes> dictionary;
      this.TryConnectDevices(out dictionary, true);
      // The dictionary is keyed by device description, so the type is searched by value. When
      // several devices match, the first in enumeration order becomes ConnectionInfo before
      // EstablishConnection runs.
      if (dictionary.ContainsValue(this.m_Pritalio.MachineType))
      {
        foreach (KeyValuePair<GALDELIO.Machines.Pritalio.Common.ConnectionDescription.Immutable, PritalioTypes> keyValuePair in dictionary)
        {
          if (keyValuePair.Value == this.m_Pritalio.MachineType)
          {
            this.m_Pritalio.PritalioSettings.ConnectionInfo = new GALDELIO.Machines.Pritalio.Common.ConnectionDescription(keyValuePair.Key);
            break;
          }
        }
        aTryConnectResult = this.EstablishConnection(out isConnectionEstablished, out aFirmwareVersion, out aConnectedType, out aConnectResultFromMotionIO);
      }
      else
        isConnectionEstablished = false;
      // When no matching device was found, aTryConnectResult still holds the caller's incoming
      // value; if that is NoError it is replaced below, so the caller never gets success without a
      // connection.
      if (aTryConnectResult != Result.NoError || !isConnectionEstablished)
      {
        this.m_Pritalio.EventsAndMessages.ExecuteMessageWithDataNeeded((object) this, InfoType.FileError, MessageWithDataArgs.Type.NoMachineOfTypeFound, (object) dictionary);
        if (aTryConnectResult == Result.NoError)
          aTryConnectResult = Result.NoMachineOfTypeFound;
      }
      else
      {
        short theState = (short) 0;
        this.m_Pritalio.MotionIO.GetConnectionState(ref theState);
      }
    }

    protected override Result checkExecutedSteps()
    {
      Result result = this.m_Pritalio.FlashMemory.ReadCounters();
      if (result != Result.NoError)
        return result;
      // A null dictionary from flash makes every necessary step count as not executed.
      Dictionary<SetUpSteps, bool> dictionary;
      Result readResult = this.m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out dictionary);
      if (readResult != Result.NoError)
        return readResult;
      List<SetUpSteps> setUpStepsList = new List<SetUpSteps>();
      foreach (SetUpSteps setUpSteps in Enum.GetValues(typeof (SetUpSteps)))
      {
        // A step is listed when it is necessary for this machine and its flag is missing or false.
        if (this.m_Pritalio.IsSetUpStepNecessary(setUpSteps) && (dictionary == null || !dictionary.ContainsKey(setUpSteps) || !dictionary[setUpSteps]))
          setUpStepsList.Add(setUpSteps);
      }
      if (setUpStepsList.Count <= 0)
        return Result.NoError;
      StringBuilder stringBuilder = new StringBuilder("The following necessary Set Up Steps were not executed: ");
      stringBuilder = stringBuilder.Append(Environment.NewLine);
      using (List<SetUpSteps>.Enumerator enumerator = setUpStepsList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          SetUpSteps current = enumerator.Current;
          stringBuilder = stringBuilder.AppendLine(current.ToString());
        }
      }
      stringBuilder = stringBuilder.AppendLine();
      stringBuilder = stringBuilder.AppendLine("The machine might not be configured correctly or the values are not stored in the machine.");
      // The warning box appears only when the host is the set-up tool; other hosts get just the
      // result code.
      if (this.m_Pritalio.Host == HostApplication.SetUpTool)
      {
        UIHelper.ShowServiceMessageBox((Control) this.m_Pritalio.InvokableForm, this.m_Pritalio.ApplicationMainForm, stringBuilder.ToString(), "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        // Brings the main form back to the front after the modal box closes.
        if (this.m_Pritalio.ApplicationMainForm != null && this.m_Pritalio.ApplicationMainForm is Form)
          (this.m_Pritalio.ApplicationMainForm as Form).Activate();
      }
      // Returned whenever a step is missing, whether or not the warning was shown.
      return Result.FileEndWithoutStop;
    }
  }
}
