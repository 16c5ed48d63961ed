namespace GALDELIO.Pritalio.Machines.UI
{
#region NAMESPACES

using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.SettingsManagement;

#endregion

/// <summary>
/// Representation class for the TeachLaserOffset form.
/// </summary>
public class TeachLaserOffsetForm : FormBase
    {
    private string m_StatusMessage;
    private TeachingState m_TeachingState;

    private IContainer components;
    private Button buttonLaserForm;
    private PropertyGrid propertyGrid1;
    private Button buttonAbort;

    /// <summary>
    /// Initializes a new instance of the <see cref="TeachLaserOffsetForm"/> class.
    /// </summary>
    public TeachLaserOffsetForm()
        {
        InitializeComponent();
        m_StatusMessage = string.Empty;
        m_TeachingState = TeachingState.Preparing;
        }

        #region Events

    private void buttonLaserForm_Click(object sender, EventArgs e)
        {
        this.fireActionControl();
        }
        #endregion

    private void fireActionControl()
        {
        // Each click raises the action for the current state, then advances the state; the button
        // text already names the next step. Order of actions: PrepareMachine, LaserCircle,
        // MoveToFiducial, FindFiducial, then Close.
        switch (this.m_TeachingState)
            {
            case TeachingState.Preparing:
                this.buttonLaserForm.Text = Strings.LaserCircle;
                // Both buttons stay disabled while the action runs; the caller must call
                // SetCommandButtonAvailable when the step is done, or the dialog cannot go on.
                this.buttonLaserForm.Enabled = false;
                this.buttonAbort.Enabled = false;
                // The state is set before the event is raised, so a handler that calls
                // RetryFindFiducial during the event is not overwritten afterwards.
                this.m_TeachingState = TeachingState.LaserCircle;
                this.fireActionCalled(Actions.PrepareMachine);
                break;
            case TeachingState.LaserCircle:
                this.buttonLaserForm.Text = Strings.MoveToTeachPoint;
                this.buttonLaserForm.Enabled = false;
                this.buttonAbort.Enabled = false;
                // The move to the fiducial comes before finding it, although the enum lists
                // FindFiducial first; only this switch defines the order, not the enum values.
                this.m_TeachingState = TeachingState.MoveToFiducial;
                this.fireActionCalled(Actions.LaserCircle);
                break;
            case TeachingState.MoveToFiducial:
                this.buttonLaserForm.Text = Strings.FindFiducial;
                this.buttonLaserForm.Enabled = false;
                this.buttonAbort.Enabled = false;
                this.m_TeachingState = TeachingState.FindFiducial;
                this.fireActionCalled(Actions.MoveToFiducial);
                break;
            case TeachingState.FindFiducial:
                this.buttonLaserForm.Text = Strings.ContinueFinishTeaching;
                this.buttonLaserForm.Enabled = false;
                this.buttonAbort.Enabled = false;
                this.m_TeachingState = TeachingState.Finish;
                this.fireActionCalled(Actions.FindFiducial);
                break;
            // Finish only raises Close and leaves the buttons and state unchanged, so every
            // further click raises Close again.
            case TeachingState.Finish:
                this.fireActionCalled(Actions.Close);
                break;
            }
        }

    /// <summary>
    /// Switches the status of the machine back to the FindFiducial state. 
    /// This is needed if the fiducial could not be found.
    /// </summary>
    public void RetryFindFiducial()
        {
        // Sets the state back so the next click raises FindFiducial again. Only the command button
        // is enabled; the abort button keeps its current state.
        this.m_TeachingState = TeachingState.FindFiducial;
        this.buttonLaserForm.Text = Strings.FindFiducial;
        this.buttonLaserForm.Enabled = true;
        }

    /// <summary>
    /// Hides the abort button.
    /// </summary>
    public void HideAbort()
        {
        // Disabling as well as hiding keeps SetCommandButtonAvailable from making the button
        // usable, though it would still enable it again.
        this.buttonAbort.Enabled = false;
        this.buttonAbort.Visible = false;
        }

    /// <summary>
    /// Sets the command button available. This is only necessary after an intermediate step, not as mandatory step.
    /// </summary>
    public void SetCommandButtonAvailable()
        {
        this.buttonLaserForm.Enabled = true;
        this.buttonAbort.Enabled = true;
        }

    #region Events

    /// <summary>
    /// Occurs when [action called].
    /// </summary>
    public event EventHandler<ActionEventArgs> ActionCalled;

    /// <summary>
    /// Fires the action called.
    /// </summary>
    /// <param name="theAction">The action.</param>
    private void fireActionCalled(Actions theAction)
        {
        // Copying the delegate first keeps a handler that unsubscribes between the null check and
        // the call from causing a null reference.
        var handler = ActionCalled;

        // With no subscriber the action is dropped and the form only changes its own state.
        if (handler != null) handler(this, new ActionEventArgs(theAction));
        }

    private void buttonAbort_Click(object sender, EventArgs e)
        {
        // Abort jumps straight to Finish, so fireActionControl raises Close and skips all
        // remaining steps.
        this.m_TeachingState = TeachingState.Finish;
        this.fireActionControl();
        }
        #endregion

    /// <summary>
    /// Sets the laser parameters.
    /// </summary>
    public PritalioSettings_Laser LaserParameters
        {
        set
            {
            // The setter goes through ThreadSafeAccess with the form, so the caller may set the
            // parameters from a thread other than the UI thread. There is no getter; the grid
            // holds the object shown.
            ThreadSafeAccess.SetPropertyGridObject(this, this.propertyGrid1, value);
            }
        }

    /// <summary>
    /// Gets or sets the status message.
    /// </summary>
    public string StatusMessage
        {
        get { return this.m_StatusMessage; }
        // Stored only; nothing on the form shows this message.
        set { this.m_StatusMessage = value; }
        }

    /// <summary>
    /// Teaching state, describing where in the process the teaching is.
    /// </summary>
    public enum TeachingState
        {
        /// <summary>
        /// Machine preparation state.
        /// </summary>
        Preparing, 

        /// <summary>
        /// Laser circle state.
        /// </summary>
        LaserCircle, 

        /// <summary>
        /// Find fiducial state.
        /// </summary>
        FindFiducial, 

        /// <summary>
        /// Move to fiducial state.
        /// </summary>
        MoveToFiducial, 

        /// <summary>
        /// Teaching finished state.
        /// </summary>
        Finish
        }

    /// <summary>
    /// Possible Actions on the different teaching points.
    /// </summary>
    public enum Actions
        {
        /// <summary>
        /// Prepare the machine.
        /// </summary>
        PrepareMachine, 

        /// <summary>
        /// Laser a circle.
        /// </summary>
        LaserCircle, 

        /// <summary>
        /// Find the fiducial after laser circle.
        /// </summary>
        FindFiducial, 

        /// <summary>
        /// Move the machine position to the position of the found fiducial.
        /// </summary>
        MoveToFiducial, 

        /// <summary>
        /// Close the form. 
        /// </summary>
        Close
        }

    #region Inner Classes

    /// <summary>
    /// Event args for the Calling of a action. 
    /// </summary>
    public class ActionEventArgs : EventArgs
        {

        /// <summary>
        /// The action, the event is for.
        /// </summary>
        private Actions m_Action;

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        public Actions Action
            {
            get { return this.m_Action; }
            set { this.m_Action = value; }
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachLaserOffsetForm.ActionEventArgs" /> class.
        /// </summary>
        /// <param name="theAction">The action.</param>
        public ActionEventArgs(Actions theAction)
            {
            this.m_Action = theAction;
            }
        }
    #endregion
    #region Service Methods

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources;
    /// <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // components is never assigned in InitializeComponent, so it stays null and only the base
      // dispose runs.
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
        this.buttonLaserForm = new System.Windows.Forms.Button();
        this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
        this.buttonAbort = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // buttonLaserForm
        // 
        this.buttonLaserForm.Location = new System.Drawing.Point(12, 12);
        this.buttonLaserForm.Name = "m_LaserFormCommand";
        this.buttonLaserForm.Size = new System.Drawing.Size(150, 45);
        this.buttonLaserForm.TabIndex = 0;
        this.buttonLaserForm.Text = "button1";
        this.buttonLaserForm.UseVisualStyleBackColor = true;
        this.buttonLaserForm.Click += new System.EventHandler(this.buttonLaserForm_Click);
        // 
        // propertyGrid1
        // 
        this.propertyGrid1.Location = new System.Drawing.Point(168, 12);
        this.propertyGrid1.Name = "propertyGrid1";
        this.propertyGrid1.Size = new System.Drawing.Size(297, 238);
        this.propertyGrid1.TabIndex = 1;
        this.propertyGrid1.ToolbarVisible = false;
        // 
        // buttonAbort
        // 
        this.buttonAbort.Location = new System.Drawing.Point(13, 64);
        this.buttonAbort.Name = "buttonAbort";
        this.buttonAbort.Size = new System.Drawing.Size(149, 24);
        this.buttonAbort.TabIndex = 2;
        this.buttonAbort.Text = "Abort";
        this.buttonAbort.UseVisualStyleBackColor = true;
        this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
        // 
        // TeachLaserOffsetForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(477, 262);
        this.Controls.Add(this.buttonAbort);
        this.Controls.Add(this.propertyGrid1);
        this.Controls.Add(this.buttonLaserForm);
        this.Name = "TeachLaserOffsetForm";
        this.Text = "Teach Laser Offset";
        this.ResumeLayout(false);

        }

    #endregion

    }
}
