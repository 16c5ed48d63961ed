/*
 * Runs a calibration setup step that shows a dialog for teaching the tool exchange positions.
 * startStep, which startStepCpro also calls, builds or reuses the dialog, wires its action and
 * close events, passes it the tool exchange settings, parks the tool box if there is one and shows
 * the dialog. Each button press comes back through m_Dialog_ActionCalled, where Step3 and Step4
 * store the machine's current position as the auxiliary and main clamp exchange positions. Closing
 * the dialog saves the settings, so taught positions persist.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Windows.Forms;


using GALDELIO.Core;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
  /// <summary>
  /// Controller class for the Pritalio to teach the tool slot.
  /// </summary>
  public class TeachH100ToolSensorPositionController : SetUpStepController
  {
      /// <summary>
      /// The machine controller is kept so the handlers can reach its settings, tool box and
      /// movement.
      /// </summary>
      public TeachH100ToolSensorPositionController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
          : base(thePritalio)
      {
          m_Pritalio = thePritalio;
      }

    private TeachH100ToolSensorPositionDialog m_Dialog;
    private PritalioController m_Pritalio;

    public override SetUpSteps StepOfController
    {
      get
      {
        return SetUpSteps.TeachH100ToolSensor;
      }
    }

    protected override void startStepCpro(Form theParentForm)
    {
      startStep(theParentForm);
    }

    protected override void startStep(Form theParentForm)
    {
      // A disposed dialog cannot be shown again, so a new one is built, and its handlers are
      // attached only to that new instance so they never fire twice.
      if (m_Dialog == null || m_Dialog.IsDisposed)
      {
        m_Dialog = new TeachH100ToolSensorPositionDialog();

        m_Dialog.ActionCalled += new EventHandler<TeachH100ToolSensorPositionDialog.ActionEventArgs>(m_Dialog_ActionCalled);
        m_Dialog.FormClosed += new FormClosedEventHandler(m_Dialog_FormClosed);
      }

      // Taught positions are written through the same ToolExchangeSettings property that
      // FormClosed saves.
      m_Dialog.ToolExchangeParameters = m_Pritalio.PritalioSettings.ToolExchangeSettings;

      // Null check guards the setup; the Close action guards the tool box the same way, so a
      // machine without a tool box can still complete the step.
      if (m_Pritalio.ToolBox != null)
      {
        // keep ToolBox at down position
        m_Pritalio.ToolBox.SetPneumaticState(State.SwitchState.Up);
        // The pneumatic is switched up before the move and back down after it; Close repeats only
        // the first two steps, which leaves it up.
        m_Pritalio.ToolBox.MoveDown();
        m_Pritalio.ToolBox.SetPneumaticState(State.SwitchState.Down);
      }
      m_Dialog.SetButtonEnabled(true);

      updateView();
      Show(theParentForm);
    }


    private void updateView()
    {
    }

    private void m_Dialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Runs on every close, whether from the Close action or the window itself, so Step3 and
      // Step4 values are saved either way.
      m_Pritalio.PritalioSettings.SaveSettings();
    }

    private void m_Dialog_ActionCalled(object sender, TeachH100ToolSensorPositionDialog.ActionEventArgs e)
    {
      TeachH100ToolSensorPositionDialog.Actions action = e.Action;

      switch (action)
      {
        case TeachH100ToolSensorPositionDialog.Actions.Close:
          if (m_Pritalio.ToolBox != null)
          {
            m_Pritalio.ToolBox.SetPneumaticState(State.SwitchState.Up);
            m_Pritalio.ToolBox.MoveDown();
          }
          // Close raises FormClosed at once, so the settings are saved before fireStepDone signals
          // completion.
          m_Dialog.Close();

          fireStepDone();

          m_LastExecutionResult = ExecutionResult.Succeeded;
          break;

        case TeachH100ToolSensorPositionDialog.Actions.Step1:
          if (m_Pritalio.ToolBox != null)
          {
            // The buttons stay disabled while the modal message box is open; the next line
            // re-enables them in both cases.
            m_Dialog.SetButtonEnabled(false);
            MessageBox.Show(string.Empty);
          }
          m_Dialog.SetButtonEnabled(true);
          break;

        case TeachH100ToolSensorPositionDialog.Actions.Step2:
          MessageBox.Show(string.Empty);
          break;

        case TeachH100ToolSensorPositionDialog.Actions.Step3:
          // The current axis position, reduced to 2D, is held only in memory until the dialog
          // closes and saves it.
          m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm = m_Pritalio.Movement.CurrentPosition_mm.ToPoint2D();
          MessageBox.Show(string.Empty);
          break;

        case TeachH100ToolSensorPositionDialog.Actions.Step4:
          m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForMainClamp_mm = m_Pritalio.Movement.CurrentPosition_mm.ToPoint2D();
          // Step4 is the last teach step, so the dialog is told the sequence is done.
          m_Dialog.SetButtonDone();
          MessageBox.Show(string.Empty);

          break;
      }
    }

    /// <summary>
    /// Builds the dialog like startStep, but also resets the result to Unknown, and only when a new
    /// dialog is created.
    /// </summary>
    protected override void executePreShowSteps()
    {
      if (m_Dialog == null || m_Dialog.IsDisposed)
      {
        m_Dialog = new TeachH100ToolSensorPositionDialog();
        m_Dialog.ActionCalled += new EventHandler<TeachH100ToolSensorPositionDialog.ActionEventArgs>(m_Dialog_ActionCalled);
        m_Dialog.FormClosed += new FormClosedEventHandler(m_Dialog_FormClosed);
        m_LastExecutionResult = ExecutionResult.Unknown;
      }
      updateView();
    }

    protected override Form StepDialog
    {
      // Null until startStep or executePreShowSteps has created the dialog.
      get { return m_Dialog; }
    }

    #region SetUpStepController
    /// <summary>
    /// Nothing needs undoing here, so this always reports Ok.
    /// </summary>
    internal override Result StopStep()
    {
      return Result.Ok;
    }
    #endregion
  }
}
