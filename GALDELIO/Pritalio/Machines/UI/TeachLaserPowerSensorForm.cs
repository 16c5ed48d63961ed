namespace GALDELIO.Pritalio.Machines.UI {
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// Dialog for teaching sensor and start of first adjustment.
  /// In the first version, a single action at once is supported. The GUI gets unavailable after
  /// every single action (button disabled). When SetButtonAvailable() is called, the GUI part is available
  /// again for the next action.
  /// </summary>
  public partial class TeachLaserPowerSensorForm : Form {

    /// <summary>
    /// Actions to be done for the teaching
    /// </summary>
    public enum Actions {
      PrepareMechanical,
      PrepareLaser,
      PrepareOven,
      /// <summary>
      /// Only PrepareOven, ActivateLaserRef, DeactivateLaserRef, PrepareLaserInt, MeasureLaserInt
      /// and Close are raised by this form.
      /// </summary>
      ActivateLaserRef, // Reference laser = under the table, with sensor
      DeactivateLaserRef,
      GetLaserStatus,
      PrepareLaserInt,
      ActivateLaserInt, // Mainlaser = on the table
      DeactivateLaserInf,
      MeasureLaserInt,
      Close,
    }

    /// <summary>
    /// Event arguments for passing the action to be done
    /// </summary>
    public class ActionEventArgs : EventArgs {
      public ActionEventArgs(Actions theAction) {
        Action = theAction;
      }

      private Actions m_Action;

      public Actions Action {
        get {
          return m_Action;
        }
        set {
          m_Action = value;
        }
      }

    }


    // Meine Events
    public event EventHandler<ActionEventArgs> ActionCalled;

    private void fireActionCalled( Actions theAction) {
      // Nothing is raised while no handler is attached; the click still advances the state.
      if (ActionCalled != null) {
        ActionCalled(this, new ActionEventArgs(theAction));
      }
    }


    // Ende meine Events



    public enum TeachingState {
      Preparing,
      ReferenceLaser,        // Contact Linse mit Sensor und Button 
      ReferenceLaserEmitting,// Button= "Messung laeuft..." (und lass Sensor-Hoizontal laufen)
      PrepareMachineLaser,   // Table mit Sensorhalter und Message: Bitte Sensor jetzt im Tisch montieren
      MachineLaser,          
      MachineLaserEmitting,
      Finish,
    };

    /// <summary>
    /// Starts as Preparing, the default enum value.
    /// </summary>
    TeachingState myTeachingState;

    public TeachLaserPowerSensorForm() {
      InitializeComponent();
      // The first step stays locked until the controlling code calls SetButtonAvailable.
      buttonPrepareTeaching.Enabled = false;
    }


    private void buttonPrepareTeaching_Click(object sender, EventArgs e) {
      fireActionControl();
    }

    /// <summary>
    /// Fires the action for the next step
    /// </summary>
    private void fireActionControl() {
      // Each click advances one state and raises one action. Every branch but
      // ReferenceLaserEmitting's predecessor disables the button, so the next click waits for
      // SetButtonAvailable; in ReferenceLaser the button stays enabled, so the same click later
      // ends the measurement.
      if (myTeachingState == TeachingState.Preparing) {
        buttonPrepareTeaching.Enabled = false;
        buttonPrepareTeaching.Text = "Activate Laser Teaching";
        myTeachingState = TeachingState.ReferenceLaser;
        // The state is set before the event is raised, so a handler that calls back into this form
        // already sees the next step.
        fireActionCalled(TeachLaserPowerSensorForm.Actions.PrepareOven);
      } else if (myTeachingState == TeachingState.ReferenceLaser) {
        // Here the event is raised before the state changes, so a handler sees ReferenceLaser
        // still.
        fireActionCalled(TeachLaserPowerSensorForm.Actions.ActivateLaserRef);
        buttonPrepareTeaching.Text = "Measuring...";
        myTeachingState = TeachingState.ReferenceLaserEmitting;
      } else if (myTeachingState == TeachingState.ReferenceLaserEmitting) {
        buttonPrepareTeaching.Enabled = false;
        fireActionCalled(TeachLaserPowerSensorForm.Actions.DeactivateLaserRef);
        buttonPrepareTeaching.Text = "Message: Please mount your sensor now";
        // The state goes straight to MachineLaser; PrepareMachineLaser is never entered here.
        myTeachingState = TeachingState.MachineLaser;
      } else if (myTeachingState == TeachingState.MachineLaser) {
        buttonPrepareTeaching.Enabled = false;
        fireActionCalled(TeachLaserPowerSensorForm.Actions.PrepareLaserInt);
        buttonPrepareTeaching.Text = "Measure machine laser";
        myTeachingState = TeachingState.MachineLaserEmitting;
      } else if (myTeachingState == TeachingState.MachineLaserEmitting) {
        buttonPrepareTeaching.Enabled = false;
        fireActionCalled(TeachLaserPowerSensorForm.Actions.MeasureLaserInt);
        buttonPrepareTeaching.Text = "Close";
        myTeachingState = TeachingState.Finish;
      } else if (myTeachingState == TeachingState.Finish) {
        // Finish is terminal: every further click raises Close again without changing state.
        fireActionCalled(TeachLaserPowerSensorForm.Actions.Close);
      }
    }

    /// <summary>
    /// Adds a string to the logger
    /// </summary>
    /// <param name="theText"></param>
    public void ListBoxAdd(string theText) {
      // Newest entries go on top, so the log reads latest first.
      myLoggingListBox.Items.Insert(0,  theText);
    }


    /// <summary>
    /// Available again, e.g. the control unit has finished its preparation
    /// </summary>
    public void SetButtonAvailable() {
      buttonPrepareTeaching.Enabled = true;
    }

    /// <summary>
    /// Sets a text under the buttons
    /// </summary>
    /// <param name="theText"></param>
    public void SetInfoText(string theText) {
      label1.Text = theText;
    }
  }
}
