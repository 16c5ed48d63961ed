/*
 * Runs the set-up step that builds a machine serial number from series, type, year, week and
 * count, shows it in a MachineNameGenerator dialog and writes it to the machine on accept. The
 * constructor sets the default values. startStep creates or reuses the modeless dialog and fills
 * it from the fields, and ValuesChanged copies the count back and refreshes the preview. Accept
 * sends the number through DeviceInfo and closes the dialog only on success. Closing in any way
 * saves the settings, turns an undefined result into Aborted and reports the step as done.
 */
using System;
using System.Globalization;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.Calibration
{
  public class SetMachineNameController : SetUpStepController
  {
    /// <summary>
    /// Stays null until the first startStep creates it through initDialog, and is replaced once a
    /// closed dialog has been disposed.
    /// </summary>
    private MachineNameGenerator m_Dialog;
    private int m_Series;
    private int m_Type;
    private int m_Year;
    private int m_Week;
    private int m_Count;

    protected override Form StepDialog
    {
      get
      {
        return (Form) this.m_Dialog;
      }
    }

    protected override void startStep(Form theParentForm)
    {
      // A form shown with Show is disposed when it closes, so restarting the step needs a fresh
      // dialog with its handlers attached again.
      if (this.m_Dialog == null || ((Control) this.m_Dialog).IsDisposed)
        this.initDialog();
      this.updateView();
      this.m_Dialog.Show((IWin32Window) theParentForm);
    }

    private void initDialog()
    {
      this.m_Dialog = new MachineNameGenerator();
      this.m_Dialog.FormClosed += new FormClosedEventHandler(this.Dialog_FormClosed);
      this.m_Dialog.AcceptClicked += new EventHandler<EventArgs>(this.Dialog_AcceptClicked);
      this.m_Dialog.ValuesChanged += new EventHandler<EventArgs>(this.Dialog_ValuesChanged);
    }

    private void Dialog_ValuesChanged(object theSender, EventArgs theE)
    {
      // Only Count is read back from the dialog; updateView then rewrites every field and the
      // preview from the stored values.
      this.m_Count = this.m_Dialog.Count;
      this.updateView();
    }

    private void Dialog_AcceptClicked(object theSender, EventArgs theE)
    {
      UIHelper.ShowServiceInfo((IWin32Window) this.m_Dialog, "Need to send the following serial number to the machine: " + this.getCurrentSerialNumberString());
      Result result = this.m_Pritalio.DeviceInfo.SetMachineSerialNumber(this.getCurrentSerialNumberString());
      // On failure the dialog stays open, so the user can accept again or close it, and closing
      // keeps Failed because FormClosed only replaces Undefined.
      if (result != Result.NoError)
      {
        this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Failed;
        UIHelper.ShowServiceMessageBox((IWin32Window) this.m_Dialog, "Setting serial number failed! Function returned " + result.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      else
      {
        this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
        this.m_Dialog.Close();
      }
    }

    private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      if (this.m_Pritalio.PritalioSettings != null)
        this.m_Pritalio.PritalioSettings.SaveSettings();
      // Closing without any accepted result, for example with the window's close button, counts as
      // Aborted.
      if (this.m_LastExecutionResult == SetUpStepController.ExecutionResult.Undefined)
        this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
      this.fireStepDone();
    }

    protected override void executePreShowSteps()
    {
      this.updateView();
    }

    private void updateView()
    {
      this.m_Dialog.Year = this.m_Year.ToString("D2");
      this.m_Dialog.Week = this.m_Week.ToString("D2");
      this.m_Dialog.Count = this.m_Count;
      this.m_Dialog.Type = this.m_Type.ToString("D1");
      this.m_Dialog.Series = this.m_Series.ToString("D1");
      if (this.m_Pritalio.PritalioSettings != null && !string.IsNullOrEmpty(this.m_Pritalio.PritalioSettings.SerialNumber))
        this.m_Dialog.CurrentSerialNumber = string.Format("{0} (Previous: {1})", (object) this.getCurrentSerialNumberString(), (object) this.m_Pritalio.PritalioSettings.SerialNumber);
      else
        this.m_Dialog.CurrentSerialNumber = string.Format("{0} (Previous: {1})", (object) this.getCurrentSerialNumberString(), (object) "Invalid value");
    }

    /// <summary>
    /// Concatenates the fields with minimum widths of 1, 1, 2, 2 and 4 digits: series 2, type 3,
    /// year 34, week 0 and count 1 give 2334000001. The widths are minimums only, so a year of 100
    /// or more adds a digit.
    /// </summary>
    private string getCurrentSerialNumberString()
    {
      return string.Format("{0}{1}{2}{3}{4}", (object) this.m_Series.ToString("D1"), (object) this.m_Type.ToString("D1"), (object) this.m_Year.ToString("D2"), (object) this.m_Week.ToString("D2"), (object) this.m_Count.ToString("D4"));
    }

    public override SetUpSteps StepOfController
    {
      get
      {
        return SetUpSteps.SetMachineName;
      }
    }

    public SetMachineNameController(PritalioController thePritalio)
      : base(thePritalio)
    {
      this.initValues();
      this.m_Dialog = (MachineNameGenerator) null;
    }

    private void initValues()
    {
      if (this.m_Pritalio != null && this.m_Pritalio.TypeNumberForSN >= 0)
      {
        this.m_Count = 1;
        this.m_Series = 2;
        this.m_Type = this.m_Pritalio.TypeNumberForSN;
        this.m_Week = 0;
        // The last two digits of the current year plus 10, so values range from 10 to 109.
        this.m_Year = CultureInfo.InvariantCulture.Calendar.GetYear(DateTime.Now) % 100 + 10;
      }
      else
      {
        // With no controller or a negative type number, every field is zero and the serial number
        // formats as ten zeros.
        this.m_Count = 0;
        this.m_Series = 0;
        this.m_Type = 0;
        this.m_Week = 0;
        this.m_Year = 0;
      }
    }

    internal override Result StopStep()
    {
      return Result.NoError;
    }
  }
}
