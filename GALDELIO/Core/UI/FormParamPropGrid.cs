/*
 * Shows a fixed dialog in which a property grid edits a value of type T, above an Execute button
 * and a Close button. The caller sets ParamSet to fill the grid and subscribes to EvExecute. Each
 * Execute click then invokes whatever handlers are subscribed, and Close closes the form.
 */
using System;
using System.Windows.Forms;

using System.Diagnostics;
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Form for editing a parameter set in a property grid.
    /// </summary>
    public class FormParamPropGrid<T> : CProBaseForm
    {
        #region Data Members
        private System.ComponentModel.IContainer components;
        private PropertyGrid propertyGridParams;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CProButton buttonExecute;
        private CProButton buttonClose;
        /// <summary>
        /// Backing multicast delegate for EvExecute. It stays null until a handler is added, and
        /// the int result of an invocation is discarded by the click handler.
        /// </summary>
        private Func<int> executeHandlers;
        #endregion // Data Members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FormParamPropGrid()
            : base(true, System.Windows.Forms.FormBorderStyle.FixedDialog, FormStyle.WINDOW, null)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-row, two-column table: the grid sits in row 0, Execute in row 1 and Close
        /// in row 2. Rows 0 and 1 split the height left after the absolute rows of 40 and 10
        /// pixels, in a ratio of about 87 to 13.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeComponent()
        {
            propertyGridParams = new PropertyGrid();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            buttonExecute = new CProButton();
            buttonClose = new CProButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            this.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53656);
            this.LocKey = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53694);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 448);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 29);
            this.tableLayoutPanel1.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53482);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(368, 398);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 97.82609f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 2.173913f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 87.00565f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.99435f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.Controls.Add(this.propertyGridParams, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonExecute, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonClose, 0, 2);
            this.propertyGridParams.Location = new System.Drawing.Point(3, 3);
            this.propertyGridParams.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53442);
            this.propertyGridParams.Size = new System.Drawing.Size(354, 296);
            this.propertyGridParams.TabIndex = 0;
            this.propertyGridParams.ToolbarVisible = false;
            this.propertyGridParams.HelpVisible = false;
            this.buttonExecute.Location = new System.Drawing.Point(3, 305);
            this.buttonExecute.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53536);
            this.buttonExecute.Size = new System.Drawing.Size(160, 23);
            this.buttonExecute.TabIndex = 1;
            buttonExecute.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            buttonExecute.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            buttonExecute.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            buttonExecute.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonExecute.BackColor = System.Drawing.Color.Transparent;
            this.buttonExecute.Font = new System.Drawing.Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53520), 9f);
            this.buttonExecute.ForeColor = System.Drawing.Color.Black;
            buttonExecute.FillColor = System.Drawing.Color.White;
            this.buttonExecute.UseVisualStyleBackColor = false;
            this.buttonExecute.Click += new System.EventHandler(buttonExecute_Click);
            buttonExecute.LocKey = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53566);
            buttonExecute.SizePolicy = CProButtonStdWidth.WIDTH160;
            buttonExecute.PrimaryButton = false;
            buttonExecute.VisualTheme = StyleTheme.DarkTheme;
            this.buttonClose.Location = new System.Drawing.Point(3, 350);
            this.buttonClose.Name = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53608);
            this.buttonClose.Size = new System.Drawing.Size(160, 23);
            this.buttonClose.TabIndex = 2;
            buttonClose.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            buttonClose.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            buttonClose.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            buttonClose.LocKey = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53634);
            buttonClose.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.Font = new System.Drawing.Font(eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(53592), 9f);
            this.buttonClose.ForeColor = System.Drawing.Color.Black;
            buttonClose.FillColor = System.Drawing.Color.White;
            this.buttonClose.UseVisualStyleBackColor = false;
            buttonClose.SizePolicy = CProButtonStdWidth.WIDTH160;
            buttonClose.PrimaryButton = false;
            buttonClose.VisualTheme = StyleTheme.DarkTheme;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.buttonClose.Click += new System.EventHandler(buttonClose_Click);
            this.myBaseMainPanel.Size = new System.Drawing.Size(372, 438);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion // Constructor
        #region Public Properties

        /// <summary>
        /// Event to execute on clicking the execution button.
        /// </summary>
        public event Func<int> EvExecute
        {
            // Synchronized locks on the form instance, so concurrent add and remove calls cannot
            // lose a handler while the delegate is recombined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { this.executeHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { this.executeHandlers -= value; }
        }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public T ParamSet
        {
            // Setter only: callers must keep their own reference to the object to read back the
            // values edited in the grid.
            set
            {
                ThreadSafeAccess.SetPropertyGridObject(this, this.propertyGridParams, value);
            }
        }
        #endregion // Public Properties
        #region Event handlers
        /// <summary>
        /// Handles the Click event of the buttonExecute control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonExecute_Click(object sender, EventArgs e)
        {
            // Without subscribers the field is null, and invoking it would throw a
            // NullReferenceException.
            if (this.executeHandlers != null)
            {
                this.executeHandlers();
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion // Event handlers
    }
}
