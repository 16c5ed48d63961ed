/*
 * A teaching dialog for tool holder positions that acts as the view half of a controller/view
 * pair. Operator clicks and the embedded manual-check control are turned into plain events that a
 * controller subscribes to. The controller pushes state back through setters: the next-step
 * caption, status text, the parameter object shown in the grid, mode visibility and which buttons
 * are enabled. The form holds no teaching state of its own beyond the selected holder in the child
 * control. Closing the dialog reports OK or Cancel to whoever showed it.
 */
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Calibration;
using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class FormTeachToolHolderPositionsDialog : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm, TeachToolHolderPositionsController.ITeachToolHolderView
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private CProNumericUpDown numericUpDownToolHolderPos;
        private CProTextBox textBoxStatus;
        private CProButton buttonCancel;
        private CProPropertyGrid propertyGridData;
        private CProButton buttonRefresh;
        private CProButton buttonRedoLastStep;
        private CProButton buttonStop;
        private CProButton buttonAdvanced;
        /// <summary>
        /// Source of the manual-check operation IDs re-raised by the form, and owner of the holder
        /// selection exposed as SelectedHolderIdForManualOperation.
        /// </summary>
        private ControlManualToolHolderCheck manualToolHolderCheck;
        /// <summary>
        /// Hosts manualToolHolderCheck, so hiding this box in SetMode also takes the child control
        /// out of view.
        /// </summary>
        private CProGroupBox groupBoxmanualChecks;
        private CProButton buttonMoveToToolHolder;
        private CProButton buttonStart;
        private CProButton buttonSave;

        /// <summary>
        /// Returns the form itself, for callers that need the view as a Control.
        /// </summary>
        public Control UnderlyingControl
        {
            get { return this; }
        }

        /// <summary>
        /// Carries the integer operation ID chosen in the child control, wrapped in IdEventArgs.
        /// </summary>
        public event EventHandler<Core.Utility.EventArgs.IdEventArgs> ManualToolHolderCheckOperationCalled;
        private void fireManualToolHolderCheckOperationCalled(int theOperation)
        {
            // The null check lets the event fire safely when no controller has subscribed.
            if (ManualToolHolderCheckOperationCalled != null)
                ManualToolHolderCheckOperationCalled(this, new Core.Utility.EventArgs.IdEventArgs(theOperation));
        }

        /// <summary>
        /// Passes straight through to the manual-check control, so the controller and the operator
        /// share one selection.
        /// </summary>
        public int SelectedHolderIdForManualOperation
        {
            get { return this.manualToolHolderCheck.SelectedHolderId; }
            set { this.manualToolHolderCheck.SelectedHolderId = value; }
        }

        public FormTeachToolHolderPositionsDialog()
        {
            // InitializeComponent creates every child control, so it must run before the
            // subscription below, which would otherwise dereference a null manualToolHolderCheck
            // field.
            InitializeComponent();
            this.CloseIconVisible = false;

            // Cancel is the default result, so closing any way other than Save (the close icon is
            // hidden) reports Cancel to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // The child control's event is re-raised from the form, so the controller subscribes
            // only to the view.
            this.manualToolHolderCheck.ManualToolHolderCheckOperationCalled += new EventHandler<Core.Utility.EventArgs.IdEventArgs>(this.manualToolHolderCheck_ManualToolHolderCheckOperationCalled);
        }

        private void manualToolHolderCheck_ManualToolHolderCheckOperationCalled(object sender, Core.Utility.EventArgs.IdEventArgs e)
        {
            // Forwards the operation ID unchanged from the child control.
            this.fireManualToolHolderCheckOperationCalled(e.ID);
        }
        /// <summary>
        /// The decimal value is cast to int, which truncates toward zero (for example 3.7 becomes
        /// 3).
        /// </summary>
        public int ToolHolderPos { get { return (int)numericUpDownToolHolderPos.Value; } }



        #region ITeachToolHolderView Members

        /// <summary>
        /// Raised by the Advanced button. The form changes no visibility itself on this click;
        /// panels appear or disappear only when SetMode is called.
        /// </summary>
        public event EventHandler<EventArgs> AdvancedClicked;

        /// <summary>
        /// Only relabels the Advanced button, so the caller decides the wording for each mode.
        /// </summary>
        public void SetModeText(string theText)
        {
            this.buttonAdvanced.SetControlText(theText);
        }

        private void fireAdvancedClicked()
        {
            if (AdvancedClicked != null)
            {
                AdvancedClicked(this, new EventArgs());
            }
        }

        #endregion

        #region ITeachToolHolderView Members

        public event EventHandler<EventArgs> MoveToToolHolderCalled;

        void fireMoveToToolHolderCalled()
        {
            if (MoveToToolHolderCalled != null)
            {
                MoveToToolHolderCalled(this, new EventArgs());
            }
        }

        #endregion

        private void buttonMoveToToolHolder_Click(object sender, EventArgs e)
        {
            fireMoveToToolHolderCalled();
        }

        #region ITeachToolHolderView Members

        public string StatusText
        {
            // Write-only, because the controller pushes status and never reads it back.
            set { this.textBoxStatus.SetControlText(value); }
        }

        #endregion

        #region ITeachToolHolderView Members

        /// <summary>
        /// The Start button drives every step of the sequence; what the click means is known only
        /// to the subscriber, and the caption shown comes from NextStep.
        /// </summary>
        public event EventHandler<EventArgs> StartCalled;

        void fireStartCalled()
        {
            if (StartCalled != null)
            {
                StartCalled(this, new EventArgs());
            }
        }

        #endregion

        private void buttonStart_Click(object sender, EventArgs e)
        {
            this.fireStartCalled();
        }

        #region ITeachToolHolderView Members

        /// <summary>
        /// Raised from buttonStop_Click further down, which is wired to the Stop button in
        /// InitializeComponent.
        /// </summary>
        public event EventHandler<EventArgs> StopCalled;

        void fireStopCalled()
        {
            if (StopCalled != null)
            {
                StopCalled(this, new EventArgs());
            }
        }

        #endregion

        #region ITeachToolHolderView Members

        /// <summary>
        /// Write-only. Setting it only relabels the Start button; the step itself lives in the
        /// controller.
        /// </summary>
        public TeachToolHolderPositionsParameter.TeachSteps NextStep
        {
            set { setStartButtonText(value); }
        }

        /// <summary>
        /// Example: setting NextStep to CheckAllHolder makes the Start button read the translation
        /// of TEACH_TOOL_HOLDER_CHECK_ALL_HOLDER, and setting Done makes it read the Done
        /// translation.
        /// </summary>
        private void setStartButtonText(TeachToolHolderPositionsParameter.TeachSteps value)
        {
            string result;
            // Maps the controller's next step to the caption of the single Start button, which
            // advances the whole sequence.
            switch (value)
            {
                case TeachToolHolderPositionsParameter.TeachSteps.Start:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_START_TEACH_BUTTON", "Start Teaching");
                    break;
                case TeachToolHolderPositionsParameter.TeachSteps.TeachFirstToolHolder:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_NEXT_TEACH_TOOL_HOLDER_POS_BUTTON", "Teach Tool Holder {0} Position");
                    break;
                case TeachToolHolderPositionsParameter.TeachSteps.TeachLastToolHolder:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_NEXT_TEACH_LAST_TOOL_HOLDER_POS_BUTTON", "Teach last Tool Holder Position");
                    break;
                case TeachToolHolderPositionsParameter.TeachSteps.Interpolate:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_INTERPOLATE_BUTTON", "Interpolate Tool Holder");
                    break;
                case TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_CHECK_ALL_HOLDER", "Check all tool holder");
                    break;
                case TeachToolHolderPositionsParameter.TeachSteps.Done:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_DONE_BUTTON", "Done");
                    break;
                // Any step value not listed falls back to the Interpolate caption.
                default:
                    result = TranslationController.tr("TEACH_TOOL_HOLDER_INTERPOLATE_BUTTON", "Interpolate Tool Holder");
                    break;
            }
            // Uses the same SetControlText helper as the status box and the Advanced button.
            this.buttonStart.SetControlText(result);
        }

        #endregion

        #region ITeachToolHolderView Members

        /// <summary>
        /// Write-only; the grid showing this object starts hidden and appears only in Advanced
        /// mode.
        /// </summary>
        public GALDELIO.Pritalio.Machines.Calibration.TeachToolHolderPositionsParameter Parameters
        {
            // Goes through ThreadSafeAccess rather than assigning the grid directly. Nothing is
            // assigned if the grid field is unset.
            set { if (this.propertyGridData != null) ThreadSafeAccess.SetPropertyGridObject(this, this.propertyGridData, value); }
        }

        #endregion
        #region ITeachToolHolderView Members

        /// <summary>
        /// Its button is hidden by the designer and shown only by SetMode in Advanced mode, so this
        /// event can fire only in that mode.
        /// </summary>
        public event EventHandler<EventArgs> RefreshCalled;

        void fireRefreshCalled()
        {
            if (RefreshCalled != null)
            {
                RefreshCalled(this, new EventArgs());
            }
        }

        #endregion

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.fireRefreshCalled();
        }

        #region ITeachToolHolderView Members

        /// <summary>
        /// Like Refresh, its button is visible only in Advanced mode.
        /// </summary>
        public event EventHandler<EventArgs> RedoCalled;

        void fireRedoCalled()
        {
            if (RedoCalled != null)
            {
                RedoCalled(this, new EventArgs());
            }
        }

        #endregion

        private void buttonRedoLastStep_Click(object sender, EventArgs e)
        {
            this.fireRedoCalled();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The result is set before Close so ShowDialog returns OK. Save is the only path that
            // produces OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Sets Cancel explicitly before closing. The designer also gives this button
        /// DialogResult.Cancel, and CancelButton lets the Esc key reach it.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            this.fireStopCalled();
        }

        #region ITeachToolHolderView Members

        public void SetMode(SetUpControllerMode theMode)
        {
            // Advanced mode shows the grid, Refresh, Redo and manual checks. Simple hides them but
            // keeps the Advanced toggle. ForcedSimple hides the toggle too, so the operator cannot
            // leave simple mode.
            bool isAdvancedMode = (theMode == SetUpControllerMode.Advanced);
            this.propertyGridData.SetVisible(isAdvancedMode);
            this.buttonRefresh.SetVisible(isAdvancedMode);
            this.buttonRedoLastStep.SetVisible(isAdvancedMode);
            this.groupBoxmanualChecks.SetVisible(isAdvancedMode);
            // The child control gets its own visibility call through ThreadSafeAccess, on top of
            // its group box being hidden above.
            ThreadSafeAccess.SetVisible(this.manualToolHolderCheck, isAdvancedMode);
            // The toggle is visible in both Simple and Advanced modes; only ForcedSimple hides it.
            this.buttonAdvanced.SetVisible(!(theMode == SetUpControllerMode.ForcedSimple));
        }

        #endregion

        #region ITeachToolHolderView Members
        /// <summary>
        /// Save is left out on purpose and has its own switch, so the controller can keep Save
        /// disabled while the other buttons are enabled.
        /// </summary>
        public void EnableButtons(bool theValue)
        {
            // Refresh, Redo, Advanced and Move to tool holder are not touched here, so they keep
            // whatever enabled state they already had.
            this.buttonCancel.SetControlEnabled(theValue);
            this.buttonStart.SetControlEnabled(theValue);
            this.buttonStop.SetControlEnabled(theValue);
        }

        public void EnableSaveButton(bool theValue)
        {
            this.buttonSave.SetControlEnabled(theValue);
        }
        #endregion

        private void buttonAdvanced_Click(object sender, EventArgs e)
        {
            this.fireAdvancedClicked();
        }

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on an explicit Dispose call and only when it
            // exists; the base form still runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a five-column table: 5-pixel margins at both ends, a stretching column, and two
        /// 120-pixel columns, with auto-sized rows. For example, Start sits at column 1 row 1 and
        /// Stop at row 2, beside the grid at column 2 row 1, which spans two columns and three
        /// rows. The status box spans three columns in row 4. Save and Cancel share row 8 in the
        /// two fixed columns. The grid, Refresh, Redo, Move to tool holder and the position box
        /// start hidden. Enter triggers Save through AcceptButton, and Esc triggers Cancel through
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxStatus = new CProTextBox();
            this.buttonSave = new CProButton();
            this.buttonCancel = new CProButton();
            this.propertyGridData = new CProPropertyGrid();
            this.buttonStart = new CProButton();
            this.groupBoxmanualChecks = new CProGroupBox();
            this.manualToolHolderCheck = new ControlManualToolHolderCheck();
            this.buttonRedoLastStep = new CProButton();
            this.buttonRefresh = new CProButton();
            this.buttonAdvanced = new CProButton();
            this.buttonMoveToToolHolder = new CProButton();
            this.numericUpDownToolHolderPos = new CProNumericUpDown();
            this.buttonStop = new CProButton();
            this.myBaseMainPanel.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.groupBoxmanualChecks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownToolHolderPos)).BeginInit();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.tableLayoutPanelMain);
            this.myBaseMainPanel.Size = new System.Drawing.Size(462, 526);
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 5;
            this.tableLayoutPanelMain.AutoSize = true;
            this.tableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelMain.Controls.Add(this.textBoxStatus, 1, 4);
            this.tableLayoutPanelMain.Controls.Add(this.buttonSave, 2, 8);
            this.tableLayoutPanelMain.Controls.Add(this.buttonCancel, 3, 8);
            this.tableLayoutPanelMain.Controls.Add(this.propertyGridData, 2, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonStart, 1, 1);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxmanualChecks, 1, 5);
            this.tableLayoutPanelMain.Controls.Add(this.buttonRedoLastStep, 3, 5);
            this.tableLayoutPanelMain.Controls.Add(this.buttonRefresh, 3, 6);
            this.tableLayoutPanelMain.Controls.Add(this.buttonAdvanced, 3, 7);
            this.tableLayoutPanelMain.Controls.Add(this.buttonMoveToToolHolder, 1, 8);
            this.tableLayoutPanelMain.Controls.Add(this.numericUpDownToolHolderPos, 1, 9);
            this.tableLayoutPanelMain.Controls.Add(this.buttonStop, 1, 2);
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(3, 29);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 10;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(458, 495);
            this.tableLayoutPanelMain.TabIndex = 2;
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelMain.SetColumnSpan(this.textBoxStatus, 3);
            this.textBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxStatus.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.textBoxStatus.ForeColor = System.Drawing.Color.Black;
            this.textBoxStatus.Location = new System.Drawing.Point(8, 215);
            this.textBoxStatus.LocKey = "";
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxStatus.Size = new System.Drawing.Size(442, 80);
            this.textBoxStatus.TabIndex = 3;
            this.textBoxStatus.VisualTheme = StyleTheme.Light;
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.buttonSave.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonSave.FillColor = System.Drawing.Color.White;
            this.buttonSave.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonSave.ForeColor = System.Drawing.Color.White;
            this.buttonSave.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            this.buttonSave.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            this.buttonSave.IsLocalizable = false;
            this.buttonSave.Location = new System.Drawing.Point(216, 433);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.PrimaryButton = true;
            this.buttonSave.Size = new System.Drawing.Size(114, 39);
            this.buttonSave.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = TranslationController.tr("TEACH_TOOL_HOLDER_SAVE_BUTTON", "Save");
            this.buttonSave.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.VisualTheme = StyleTheme.Light;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.FillColor = System.Drawing.Color.White;
            this.buttonCancel.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonCancel.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonCancel.IsLocalizable = false;
            this.buttonCancel.Location = new System.Drawing.Point(336, 433);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.PrimaryButton = false;
            this.buttonCancel.Size = new System.Drawing.Size(114, 39);
            this.buttonCancel.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = TranslationController.tr("TEACH_TOOL_HOLDER_CANCEL_BUTTON");
            this.buttonCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.VisualTheme = StyleTheme.Light;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // propertyGridData
            // 
            this.propertyGridData.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelMain.SetColumnSpan(this.propertyGridData, 2);
            this.propertyGridData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridData.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.propertyGridData.HelpBackColor = System.Drawing.Color.White;
            this.propertyGridData.HelpVisible = false;
            this.propertyGridData.LineColor = System.Drawing.Color.FromArgb(193, 215, 239);
            this.propertyGridData.Location = new System.Drawing.Point(216, 23);
            this.propertyGridData.Name = "propertyGridData";
            this.tableLayoutPanelMain.SetRowSpan(this.propertyGridData, 3);
            this.propertyGridData.Size = new System.Drawing.Size(234, 186);
            this.propertyGridData.TabIndex = 6;
            this.propertyGridData.ViewBackColor = System.Drawing.Color.White;
            this.propertyGridData.Visible = false;
            this.propertyGridData.VisualTheme = StyleTheme.Light;
            // 
            // buttonStart
            // 
            this.buttonStart.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonStart.BackColor = System.Drawing.Color.Transparent;
            this.buttonStart.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonStart.FillColor = System.Drawing.Color.White;
            this.buttonStart.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonStart.ForeColor = System.Drawing.Color.Black;
            this.buttonStart.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonStart.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonStart.IsLocalizable = false;
            this.buttonStart.Location = new System.Drawing.Point(8, 33);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.PrimaryButton = false;
            this.buttonStart.Size = new System.Drawing.Size(202, 38);
            this.buttonStart.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonStart.TabIndex = 2;
            this.buttonStart.Text = TranslationController.tr("TEACH_TOOL_HOLDER_START_TEACH_BUTTON");
            this.buttonStart.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.VisualTheme = StyleTheme.Light;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // groupBoxmanualChecks
            // 
            this.groupBoxmanualChecks.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxmanualChecks.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.tableLayoutPanelMain.SetColumnSpan(this.groupBoxmanualChecks, 2);
            this.groupBoxmanualChecks.Controls.Add(this.manualToolHolderCheck);
            this.groupBoxmanualChecks.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.groupBoxmanualChecks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxmanualChecks.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.groupBoxmanualChecks.ForeColor = System.Drawing.Color.Black;
            this.groupBoxmanualChecks.FrameColor = System.Drawing.Color.FromArgb(165, 165, 165);
            this.groupBoxmanualChecks.IsLocalizable = false;
            this.groupBoxmanualChecks.Location = new System.Drawing.Point(8, 279);
            this.groupBoxmanualChecks.Name = "groupBoxmanualChecks";
            this.tableLayoutPanelMain.SetRowSpan(this.groupBoxmanualChecks, 3);
            this.groupBoxmanualChecks.Size = new System.Drawing.Size(322, 148);
            this.groupBoxmanualChecks.TabIndex = 13;
            this.groupBoxmanualChecks.TabStop = false;
            this.groupBoxmanualChecks.Text = TranslationController.tr("TEACH_TOOL_HOLDER_MANUAL_CHECKS_GROUP", "Manual checks");
            this.groupBoxmanualChecks.VisualTheme = StyleTheme.Light;
            // 
            // manualToolHolderCheck
            // 
            this.manualToolHolderCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.manualToolHolderCheck.Location = new System.Drawing.Point(3, 19);
            this.manualToolHolderCheck.Name = "manualToolHolderCheck";
            this.manualToolHolderCheck.SelectedHolderId = 0;
            this.manualToolHolderCheck.Size = new System.Drawing.Size(316, 126);
            this.manualToolHolderCheck.TabIndex = 12;
            // 
            // buttonRedoLastStep
            // 
            this.buttonRedoLastStep.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRedoLastStep.BackColor = System.Drawing.Color.Transparent;
            this.buttonRedoLastStep.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonRedoLastStep.FillColor = System.Drawing.Color.White;
            this.buttonRedoLastStep.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonRedoLastStep.ForeColor = System.Drawing.Color.Black;
            this.buttonRedoLastStep.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonRedoLastStep.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonRedoLastStep.IsLocalizable = false;
            this.buttonRedoLastStep.Location = new System.Drawing.Point(336, 289);
            this.buttonRedoLastStep.LocKey = "";
            this.buttonRedoLastStep.Name = "buttonRedoLastStep";
            this.buttonRedoLastStep.PrimaryButton = false;
            this.buttonRedoLastStep.Size = new System.Drawing.Size(114, 38);
            this.buttonRedoLastStep.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonRedoLastStep.TabIndex = 8;
            this.buttonRedoLastStep.Text = TranslationController.tr("TEACH_TOOL_HOLDER_REDO_LAST_STEP_BUTTON", "Redo last step");
            this.buttonRedoLastStep.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonRedoLastStep.UseVisualStyleBackColor = false;
            this.buttonRedoLastStep.Visible = false;
            this.buttonRedoLastStep.VisualTheme = StyleTheme.Light;
            this.buttonRedoLastStep.Click += new System.EventHandler(this.buttonRedoLastStep_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.buttonRefresh.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonRefresh.FillColor = System.Drawing.Color.White;
            this.buttonRefresh.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonRefresh.ForeColor = System.Drawing.Color.Black;
            this.buttonRefresh.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonRefresh.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonRefresh.IsLocalizable = false;
            this.buttonRefresh.Location = new System.Drawing.Point(336, 343);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.PrimaryButton = false;
            this.buttonRefresh.Size = new System.Drawing.Size(114, 38);
            this.buttonRefresh.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonRefresh.TabIndex = 7;
            this.buttonRefresh.Text = TranslationController.tr("TEACH_TOOL_HOLDER_REFRESH_BUTTON", "Refresh");
            this.buttonRefresh.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonRefresh.UseVisualStyleBackColor = false;
            this.buttonRefresh.Visible = false;
            this.buttonRefresh.VisualTheme = StyleTheme.Light;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.buttonAdvanced.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonAdvanced.FillColor = System.Drawing.Color.White;
            this.buttonAdvanced.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonAdvanced.ForeColor = System.Drawing.Color.Black;
            this.buttonAdvanced.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonAdvanced.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonAdvanced.IsLocalizable = false;
            this.buttonAdvanced.Location = new System.Drawing.Point(370, 388);
            this.buttonAdvanced.LocKey = "";
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.PrimaryButton = false;
            this.buttonAdvanced.Size = new System.Drawing.Size(80, 37);
            this.buttonAdvanced.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonAdvanced.TabIndex = 10;
            this.buttonAdvanced.Text = TranslationController.tr("TEACH_TOOL_HOLDER_ADVANCED_BUTTON", "Advanced");
            this.buttonAdvanced.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonAdvanced.UseVisualStyleBackColor = false;
            this.buttonAdvanced.VisualTheme = StyleTheme.Light;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // buttonMoveToToolHolder
            // 
            this.buttonMoveToToolHolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonMoveToToolHolder.BackColor = System.Drawing.Color.Transparent;
            this.buttonMoveToToolHolder.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonMoveToToolHolder.FillColor = System.Drawing.Color.White;
            this.buttonMoveToToolHolder.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonMoveToToolHolder.ForeColor = System.Drawing.Color.Black;
            this.buttonMoveToToolHolder.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonMoveToToolHolder.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonMoveToToolHolder.IsLocalizable = false;
            this.buttonMoveToToolHolder.Location = new System.Drawing.Point(8, 435);
            this.buttonMoveToToolHolder.LocKey = "";
            this.buttonMoveToToolHolder.Name = "buttonMoveToToolHolder";
            this.buttonMoveToToolHolder.PrimaryButton = false;
            this.buttonMoveToToolHolder.Size = new System.Drawing.Size(80, 34);
            this.buttonMoveToToolHolder.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonMoveToToolHolder.TabIndex = 0;
            this.buttonMoveToToolHolder.Text = TranslationController.tr("TEACH_TOOL_HOLDER_MOVE_TO_TOOL_HOLDER_BUTTON", "Move to tool holder");
            this.buttonMoveToToolHolder.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonMoveToToolHolder.UseVisualStyleBackColor = false;
            this.buttonMoveToToolHolder.Visible = false;
            this.buttonMoveToToolHolder.VisualTheme = StyleTheme.Light;
            this.buttonMoveToToolHolder.Click += new System.EventHandler(this.buttonMoveToToolHolder_Click);
            // 
            // numericUpDownToolHolderPos
            // 
            this.numericUpDownToolHolderPos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericUpDownToolHolderPos.BackColor = System.Drawing.Color.White;
            this.numericUpDownToolHolderPos.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.numericUpDownToolHolderPos.ForeColor = System.Drawing.Color.Black;
            this.numericUpDownToolHolderPos.Increment = 0D;
            this.numericUpDownToolHolderPos.Location = new System.Drawing.Point(8, 478);
            this.numericUpDownToolHolderPos.Maximum = 15D;
            this.numericUpDownToolHolderPos.Minimum = double.NegativeInfinity;
            this.numericUpDownToolHolderPos.Name = "numericUpDownToolHolderPos";
            this.numericUpDownToolHolderPos.Size = new System.Drawing.Size(69, 23);
            this.numericUpDownToolHolderPos.TabIndex = 1;
            this.numericUpDownToolHolderPos.UserValue = 0D;
            this.numericUpDownToolHolderPos.Visible = false;
            this.numericUpDownToolHolderPos.VisualTheme = StyleTheme.Light;
            // 
            // buttonStop
            // 
            this.buttonStop.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonStop.BackColor = System.Drawing.Color.Transparent;
            this.buttonStop.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.buttonStop.FillColor = System.Drawing.Color.White;
            this.buttonStop.Font = new System.Drawing.Font(this.Font.FontFamily, 9F);
            this.buttonStop.ForeColor = System.Drawing.Color.Black;
            this.buttonStop.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.buttonStop.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.buttonStop.IsLocalizable = false;
            this.buttonStop.Location = new System.Drawing.Point(8, 97);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.PrimaryButton = false;
            this.buttonStop.Size = new System.Drawing.Size(202, 38);
            this.buttonStop.SizePolicy = CProButtonStdWidth.Width80;
            this.buttonStop.TabIndex = 9;
            this.buttonStop.Text = TranslationController.tr("TEACH_TOOL_HOLDER_STOP_BUTTON");
            this.buttonStop.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.buttonStop.UseVisualStyleBackColor = false;
            this.buttonStop.VisualTheme = StyleTheme.Light;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // FormTeachToolHolderPositionsDialog
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.IsLocalizable = false;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(468, 536);
            this.Resizable = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Name = "FormTeachToolHolderPositionsDialog";
            this.Text = TranslationController.tr("TEACH_TOOL_HOLDER_DIALOG_TITLE", "Teach Tool Holder Positions");
            this.myBaseMainPanel.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.groupBoxmanualChecks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownToolHolderPos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
