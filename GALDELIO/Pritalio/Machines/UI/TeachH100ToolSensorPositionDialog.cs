/*
 * Runs a stepwise teaching sequence on a form. Each press of the main button raises ActionCalled
 * with the next step, going from Init through Step1 to Step4 and then Close, while the close
 * button raises Close at once. The owner listens to ActionCalled to carry out each step, and
 * updates the form through ToolExchangeParameters, SetButtonDone and SetButtonEnabled, all of
 * which go through ThreadSafeAccess. The current step is kept in m_CurrentState and changes only
 * inside fireActionCalled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Pritalio.Machines.UI
{
    public class TeachH100ToolSensorPositionDialog 
        : Form
    {

        #region Attributes

        private IContainer components;
        private Button m_buttonMain;
        private Button m_buttonClose;
        private PropertyGrid m_propertyGrid;
        /// <summary>
        /// Last action raised, starting at Init; it decides which step the main button raises next.
        /// </summary>
        private Actions m_CurrentState;

        #endregion

        #region Constructors / Dispose / InitializeComponent

        public TeachH100ToolSensorPositionDialog()
        {
            InitializeComponent();
            m_CurrentState = Actions.Init;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.m_buttonMain = new System.Windows.Forms.Button();
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // m_buttonMain
            // 
            this.m_buttonMain.Location = new System.Drawing.Point(12, 12);
            this.m_buttonMain.Name = "m_buttonMain";
            this.m_buttonMain.Size = new System.Drawing.Size(75, 23);
            this.m_buttonMain.TabIndex = 0;
            this.m_buttonMain.Text = Strings.GALDELIO_STR_TEACH_H100_MAIN_BUTTON1;
            this.m_buttonMain.UseVisualStyleBackColor = true;
            this.m_buttonMain.Click += new System.EventHandler(m_buttonMain_Click);
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Location = new System.Drawing.Point(375, 12);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(75, 23);
            this.m_buttonClose.TabIndex = 1;
            this.m_buttonClose.Text = Strings.GALDELIO_STR_TEACH_H100_CLOSE_BUTTON;
            this.m_buttonClose.UseVisualStyleBackColor = true;
            this.m_buttonClose.Click += new System.EventHandler(m_buttonClose_Click);
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.Location = new System.Drawing.Point(12, 41);
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.Size = new System.Drawing.Size(438, 170);
            this.m_propertyGrid.TabIndex = 2;
            this.m_propertyGrid.ToolbarVisible = false;
            // 
            // TeachH100ToolSensorPositionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 224);
            this.Controls.Add(this.m_propertyGrid);
            this.Controls.Add(this.m_buttonClose);
            this.Controls.Add(this.m_buttonMain);
            this.Name = "TeachH100ToolSensorPositionDialog";
            this.Text = Strings.GALDELIO_STR_TEACH_H100;
            this.Load += new System.EventHandler(this.TeachH100ToolSensorPositionDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region Events

        public event EventHandler<ActionEventArgs> ActionCalled;

        /// <summary>
        /// The event is raised before the new state is stored, so handlers run while m_CurrentState
        /// still holds the previous action. With no subscribers, the state still advances.
        /// </summary>
        private void fireActionCalled(Actions theAction)
        {
            if (ActionCalled != null)
            {
                ActionCalled(this, new ActionEventArgs(theAction));
            }

            m_CurrentState = theAction;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Write-only: the settings object is handed to the property grid for display and editing,
        /// and no getter returns it.
        /// </summary>
        public PritalioSettings_ToolExchange ToolExchangeParameters
        {
                    set
                    {
                        ThreadSafeAccess.SetPropertyGridObject(this, m_propertyGrid, value);
                    }

        }

        #endregion

        #region Public methods


        /// <summary>
        /// For example, from Step2 a click raises Step3 and stores it, and from Init five clicks
        /// reach Close. Once the state is Close or Abort, no branch matches, so further clicks
        /// raise nothing.
        /// </summary>
        private void goToNextState()
        {
            // Init -> Step1 -> Step2 -> Step3 -> Step4 -> Close

            if (m_CurrentState == Actions.Init)
                fireActionCalled(Actions.Step1);
            else if (m_CurrentState == Actions.Step1)
                fireActionCalled(Actions.Step2);
            else if (m_CurrentState == Actions.Step2)
                fireActionCalled(Actions.Step3);
            else if (m_CurrentState == Actions.Step3)
                fireActionCalled(Actions.Step4);
            else if (m_CurrentState == Actions.Step4)
                fireActionCalled(Actions.Close);

            return;
        }



        public void SetButtonDone()
        {
            ThreadSafeAccess.SetControlText(m_buttonMain, Strings.GALDELIO_STR_TEACH_H100_DONE_BUTTON);
        }

        /// <summary>
        /// Both buttons change together, so passing false leaves neither advancing nor closing
        /// available from the form.
        /// </summary>
        public void SetButtonEnabled( bool isEnabled )
        {
            ThreadSafeAccess.SetControlEnabled(m_buttonClose, isEnabled);
            ThreadSafeAccess.SetControlEnabled(m_buttonMain, isEnabled);
        }
        

        #endregion

        #region Event Handlers

        private void m_buttonMain_Click( object sender, EventArgs e )
        {
            goToNextState();
        }

        private void m_buttonClose_Click( object sender, EventArgs e )
        {
            // Close is raised from any state, skipping any remaining steps.
            fireActionCalled(Actions.Close);
        }

        private void TeachH100ToolSensorPositionDialog_Load(object sender, EventArgs e)
        {

        }

        #endregion


        #region Internal Classes

        public enum Actions
        {
            Abort,
            Close,
            Init,
            Step1,
            Step2,
            Step3,
            Step4
        }

        /// <summary>
        /// Carries the raised action to handlers; changing Action in a handler does not alter the
        /// dialog's stored state, which was taken from the argument passed to fireActionCalled.
        /// </summary>
        public class ActionEventArgs
            : EventArgs
        {
            /// <summary>
            /// Get or set the action that should be executed
            /// </summary>
            public Actions Action
            {
                get { return m_Action; }
                set { m_Action = value; }
            }

            /// <summary>
            /// Constructor taking the action to execute
            /// </summary>
            /// <param name="theAction">Action to execute</param>
            public ActionEventArgs(Actions theAction)
            {
                m_Action = theAction;
            }


            private Actions m_Action;
        }

        #endregion
    }
}
