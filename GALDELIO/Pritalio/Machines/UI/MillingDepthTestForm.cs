/*
 * Provides a Windows Forms set-up dialog for milling depth calibration. The left property grid
 * shows the test configuration of an assigned test controller, and the right grid edits
 * regular-pattern parameters. The caller must set TestController before using the buttons, because
 * every button handler except Close calls into the controller. Create pattern passes the pattern
 * parameters to that configuration. Load, Save, Execute and Stop forward to the controller, and
 * Load re-points the left grid afterwards.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Set-up form for milling depth calibration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MillingDepthTestForm : GALDELIO.Core.UI.Common.CoreResources.Forms.FormBase
    {
        #region members

        /// <summary>
        /// Set only through TestController; it stays null until a caller assigns it.
        /// </summary>
        private Auxiliaries.MillingDepthAdjusting.MillingDepthTestController m_TestController = null;
        /// <summary>
        /// Owned by the form and created once in the constructor, so the right grid and Create
        /// pattern always work on the same instance.
        /// </summary>
        private Auxiliaries.MillingDepthAdjusting.RegularPatternParameters m_PatternParameters = null;

        private System.ComponentModel.IContainer components = null;
        private PropertyGrid propertyGrid1;
        private Button buttonExecute;
        private Button buttonCreate;
        private Button buttonClose;
        private PropertyGrid propertyGridPattern;
        private Button buttonLoad;
        private Button buttonSave;
        private Button buttonStop;
        private GroupBox groupBoxCreation;
        private Label labelConfiguration;

        #endregion member

        public MillingDepthTestForm()
        {
            InitializeComponent();

            m_PatternParameters = new Auxiliaries.MillingDepthAdjusting.RegularPatternParameters();
            // m_TestController is always null at this point, so the left grid starts empty until
            // TestController is assigned.
            propertyGrid1.SelectedObject = (m_TestController is null) ? null : m_TestController.TestConfig;
            propertyGridPattern.SelectedObject = m_PatternParameters;
        }

        #region properties

        public Auxiliaries.MillingDepthAdjusting.MillingDepthTestController TestController
        {
            get
            {
                return m_TestController;
            }
            set
            {
                m_TestController = value;
                // Keeps the left grid in step with the controller, and clears it when null is
                // assigned.
                propertyGrid1.SelectedObject = (m_TestController is null) ? null : m_TestController.TestConfig;
            }
        }
        #endregion properties

        #region event handlers
        private void buttonClose_Click(object theSender, EventArgs theEventArgs)
        {
            this.Close();
        }
        private void buttonCreate_Click(object theSender, EventArgs theEventArgs)
        {
            // The left grid is not refreshed here, so changes to the configuration appear there
            // only after the grid is re-pointed.
            m_TestController.TestConfig.CreateRegularPattern(m_PatternParameters);
        }

        private void propertyGridPattern_PropertyValueChanged(object s, PropertyValueChangedEventArgs theEventArgs)
        {
            // Re-assigning the same object makes the grid re-read every property, so values that
            // depend on the edited one are shown current.
            propertyGridPattern.SelectedObject = propertyGridPattern.SelectedObject;    // force update
        }

        private void buttonExecute_Click(object theSender, EventArgs theEventArgs)
        {
            m_TestController.ExecuteTests();
        }

        private void buttonLoad_Click(object theSender, EventArgs theEventArgs)
        {
            m_TestController.LoadConfig();
            if (m_TestController != null)
            {
                // Re-pointing the grid shows whatever TestConfig the controller holds after
                // loading.
                propertyGrid1.SelectedObject = m_TestController.TestConfig;
            }
        }

        private void buttonSave_Click(object theSender, EventArgs theEventArgs)
        {
            m_TestController.SaveConfig();
        }

        private void buttonStop_Click(object theSender, EventArgs theEventArgs)
        {
            // Only raises the controller's flag; the form itself stops nothing.
            m_TestController.TestAborted = true;
        }


        #endregion event handlers

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonExecute = new System.Windows.Forms.Button();
            this.propertyGridPattern = new System.Windows.Forms.PropertyGrid();
            this.buttonCreate = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.groupBoxCreation = new System.Windows.Forms.GroupBox();
            this.labelConfiguration = new System.Windows.Forms.Label();
            this.groupBoxCreation.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Location = new System.Drawing.Point(22, 24);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(178, 326);
            this.propertyGrid1.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(543, 420);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(103, 30);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(210, 169);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(99, 28);
            this.buttonLoad.TabIndex = 7;
            this.buttonLoad.Text = "Load config...";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(210, 215);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(99, 28);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "Save config...";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonExecute
            // 
            this.buttonExecute.Location = new System.Drawing.Point(22, 356);
            this.buttonExecute.Name = "buttonExecute";
            this.buttonExecute.Size = new System.Drawing.Size(178, 37);
            this.buttonExecute.TabIndex = 2;
            this.buttonExecute.Text = "Execute tests...";
            this.buttonExecute.UseVisualStyleBackColor = true;
            this.buttonExecute.Click += new System.EventHandler(this.buttonExecute_Click);
            // 
            // propertyGridPattern
            // 
            this.propertyGridPattern.HelpVisible = false;
            this.propertyGridPattern.Location = new System.Drawing.Point(21, 43);
            this.propertyGridPattern.Name = "propertyGridPattern";
            this.propertyGridPattern.Size = new System.Drawing.Size(280, 199);
            this.propertyGridPattern.TabIndex = 6;
            this.propertyGridPattern.ToolbarVisible = false;
            this.propertyGridPattern.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridPattern_PropertyValueChanged);
            // 
            // buttonCreate
            // 
            this.buttonCreate.Location = new System.Drawing.Point(110, 263);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(102, 38);
            this.buttonCreate.TabIndex = 4;
            this.buttonCreate.Text = "Create pattern";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(22, 411);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(178, 29);
            this.buttonStop.TabIndex = 9;
            this.buttonStop.Text = "Stop execution";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // groupBoxCreation
            // 
            this.groupBoxCreation.Controls.Add(this.propertyGridPattern);
            this.groupBoxCreation.Controls.Add(this.buttonCreate);
            this.groupBoxCreation.Location = new System.Drawing.Point(333, 24);
            this.groupBoxCreation.Name = "groupBoxCreation";
            this.groupBoxCreation.Size = new System.Drawing.Size(324, 338);
            this.groupBoxCreation.TabIndex = 10;
            this.groupBoxCreation.TabStop = false;
            this.groupBoxCreation.Text = "";
            // 
            // labelConfiguration
            // 
            this.labelConfiguration.AutoSize = true;
            this.labelConfiguration.Location = new System.Drawing.Point(22, 8);
            this.labelConfiguration.Name = "labelConfiguration";
            this.labelConfiguration.Size = new System.Drawing.Size(130, 13);
            this.labelConfiguration.TabIndex = 11;
            this.labelConfiguration.Text = "Test configuration (YAML):";
            // 
            // MillingDepthTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 468);
            this.Controls.Add(this.labelConfiguration);
            this.Controls.Add(this.groupBoxCreation);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonExecute);
            this.Controls.Add(this.propertyGrid1);
            this.Name = "MillingDepthTestForm";
            this.Text = "";
            this.groupBoxCreation.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
