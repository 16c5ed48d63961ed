/*
 * A Windows Forms view lists operation controllers passed in through SetOperations and shows log
 * lines passed in through SetLog. Its Commit, Abort, Suspend and Resume buttons all go through one
 * string-dispatch method that acts on every selected controller. After any such action, and after
 * Update, a change to the unique toggle or Reset, the form raises UpdatePressed. Listeners can
 * then read NeedUniqueOperations and supply fresh data through the two setters. A separate
 * show-log toggle hides or shows the log box and changes the form's minimum height by the box's
 * height.
 */
namespace GALDELIO.Core.UI
{
    using System;
    using System.Windows.Forms;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.UI.Common;

    /// <summary>
    /// Shows the current operation stack of the machine and allows operations to be aborted or committed.
    /// </summary>
    public class FormOperationStackView : OperationView
    {
        #region --- Private Fields ---
        /// <summary>
        /// The panel is a grid of three columns and ten rows. The middle column takes the spare
        /// width, and rows 4 and 6 split the spare height evenly.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This is the backing delegate for UpdatePressed. The event's add and remove accessors
        /// change it, and OnUpdatePressed invokes it.
        /// </summary>
        private System.EventHandler theUpdatePressed;
        /// <summary>
        /// Items are IOperationController objects. Extended multi-selection lets one button act on
        /// several operations at once.
        /// </summary>
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox myOperationsList;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myLogTxt;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCommitBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myAbortBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton mySuspendBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myResumeBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myShowLogChk;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myUpdateBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox myUniqueChk;
        #endregion

        #region --- Construction and Destruction ---
        /// <summary>
        /// Construcor: Initialize the Class
        /// </summary>
        public FormOperationStackView()
            : base()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the LocKey values set on the controls
            // already exist when it is called.
            this.LocalizeObject();
        }
        #endregion


        /// <summary>
        /// Expands or shrinks the size of the form 
        /// </summary>
        /// <param name="theSender">Sending Object</param>
        /// <param name="theArgs">Arguments</param>
        private void myShowLogBtn_CheckedChanged(object theSender, EventArgs theArgs)
        {
            // The new minimum is derived from the current one, so each toggle must alternate with
            // the last. The log starts shown. Example: a minimum height of 400 with the 241-pixel
            // log gives 159 when it is hidden and 400 when it is shown again.
            int theWidth = this.MinimumSize.Width, theHeight = this.MinimumSize.Height;

            // CheckedChanged fires after the state has changed, so Checked being true means the
            // log has just been made visible again.
            if (myShowLogChk.Checked == true)
            {
                theHeight += this.myLogTxt.Size.Height;
            }
            else
            {
                // If the box is unchecked twice without a check in between, the log height is
                // taken off twice.
                theHeight -= this.myLogTxt.Size.Height;
            }

            // The width is carried over unchanged, so only the height floor moves.
            this.MinimumSize = new System.Drawing.Size(theWidth, theHeight);
            this.myLogTxt.Visible = myShowLogChk.Checked;
        }
        /// <summary>
        /// Set the list of operation
        /// </summary>
        /// <param name="operations"></param>
        public void SetOperations(IOperationController[] operations)
        {

            // A null array leaves the current list as it is. An empty array clears it.
            if (operations != null)
            {
                // Clearing first makes the list show exactly the new array, and any previous
                // selection is dropped with it.
                this.myOperationsList.Items.Clear();
                this.myOperationsList.Items.AddRange(operations);
            }
        }
        /// <summary>
        /// Set the current log
        /// </summary>
        /// <param name="log"></param>
        public void SetLog( string[] log)
        {
            // This replaces the whole log text with the given lines.
            this.myLogTxt.Lines = log;
        }

        /// <summary>
        /// Signals that user want unique operations
        /// </summary>
        public bool NeedUniqueOperations
        {
            get
            {
                // The box starts checked, so listeners get unique operations until the user clears
                // it.
                return this.myUniqueChk.Checked;
            }
        }

        /// <summary>
        /// Occurs when the Status should be updated
        /// </summary>
        public event EventHandler UpdatePressed
        {
            // These custom accessors store handlers in theUpdatePressed, which OnUpdatePressed
            // reads.
            add
            {
                theUpdatePressed += value;
            }
            remove
            {
                theUpdatePressed -= value;
            }
        }

        /// <summary>
        /// Handlers run synchronously, in the order they were added, before this method returns.
        /// </summary>
        private void OnUpdatePressed()
        {
            // If no handler is attached, nothing is raised.
            if (theUpdatePressed != null)
                theUpdatePressed(this, new EventArgs());
        }


        private void myUpdateBtn_Click(object theSender, System.EventArgs theArgs)
        {
            OnUpdatePressed();
        }



        /// <summary>
        /// This override is called on the base form's reset path and adds a refresh request ahead
        /// of the base behaviour.
        /// </summary>
        public override void Reset()
        {

            // Listeners are asked to refresh before the base form resets.
            OnUpdatePressed();
            base.Reset();
        }



        /// <summary>
        /// The method name comes only from the four button handlers and is compared
        /// case-sensitively. For example, with two operations selected, pressing Abort calls Abort
        /// on each in selection order and then raises UpdatePressed once.
        /// </summary>
        private void call(String method)
        {

            // With nothing selected, the loop body never runs, but UpdatePressed is still raised
            // below.
            foreach ( Object o in this.myOperationsList.SelectedItems)
            {
                // The list items are the IOperationController objects passed to SetOperations. Any
                // other item is skipped.
                IOperationController theController = o as IOperationController;

                if (theController == null)
                    continue;

                // A method name that matches none of these branches does nothing to the
                // controller. The list is still refreshed afterwards.
                if (method == "commit")
                    theController.Commit();
                else if (method == "abort")
                    theController.Abort();
                else if (method == "suspend")
                    theController.Suspend();
                else if (method == "resume")
                    theController.ResumeMe();
            }

            // Listeners are asked to refresh once, after every selected operation has been
            // handled, not once per item.
            OnUpdatePressed();
        }
        private void myCommitBtn_Click(object theSender, System.EventArgs theArgs)
        {
            call("commit");
        }

        private void myAbortBtn_Click(object theSender, System.EventArgs theArgs)
        {
            call("abort");
        }

        private void mySuspendBtn_Click(object theSender, System.EventArgs theArgs)
        {
            call("suspend");
        }

        private void myResumeBtn_Click(object theSender, System.EventArgs theArgs)
        {
            call("resume");
        }

        /// <summary>
        /// Listeners are asked to refresh so they can query again with the new NeedUniqueOperations
        /// value.
        /// </summary>
        private void myUniqueChk_CheckedChanged(object theSender, System.EventArgs theArgs)
        {
            OnUpdatePressed();
        }





        /// <summary>
        /// The base class disposes its own resources after this form's container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent never assigns components, so it may be null here.
                if (components != null)
                {
                    components.Dispose();
                }
            }
 
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list spans two columns and rows 0 to 7. The action buttons sit in column 2 at rows
        /// 0, 1, 2, 3 and 5, the unique toggle at row 7, the show-log toggle at row 8, and the log
        /// at row 9 across two columns. Both toggles look like buttons and start checked.
        /// CancelButton is set to the base form's close button, so pressing Esc clicks it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myLogTxt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.myOperationsList = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListBox();
            this.myCommitBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myAbortBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.mySuspendBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myResumeBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myShowLogChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.myUpdateBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myUniqueChk = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.myMainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(607, 580);
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(423, 554);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(423, 39);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.myLogTxt, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.myOperationsList, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myCommitBtn, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.myAbortBtn, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.mySuspendBtn, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.myResumeBtn, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.myShowLogChk, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.myUpdateBtn, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.myUniqueChk, 2, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 554);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // myLogTxt
            // 
            this.myLogTxt.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myLogTxt, 2);
            this.myLogTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myLogTxt.Font = new System.Drawing.Font("Consolas", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myLogTxt.ForeColor = System.Drawing.Color.Black;
            this.myLogTxt.Location = new System.Drawing.Point(3, 310);
            this.myLogTxt.Multiline = true;
            this.myLogTxt.Name = "myLogTxt";
            this.myLogTxt.ReadOnly = true;
            this.myLogTxt.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.myLogTxt.Size = new System.Drawing.Size(273, 241);
            this.myLogTxt.TabIndex = 7;
            this.myLogTxt.TabStop = false;
            this.myLogTxt.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myOperationsList
            // 
            this.myOperationsList.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myOperationsList, 2);
            this.myOperationsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myOperationsList.Font = new System.Drawing.Font("Consolas", 14F, ((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myOperationsList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.myOperationsList.FormattingEnabled = true;
            this.myOperationsList.HorizontalScrollbar = true;
            this.myOperationsList.ItemHeight = 17;
            this.myOperationsList.Location = new System.Drawing.Point(3, 3);
            this.myOperationsList.Name = "myOperationsList";
            this.tableLayoutPanel1.SetRowSpan(this.myOperationsList, 8);
            this.myOperationsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.myOperationsList.Size = new System.Drawing.Size(273, 259);
            this.myOperationsList.TabIndex = 0;
            this.myOperationsList.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            // 
            // myCommitBtn
            // 
            this.myCommitBtn.BackColor = System.Drawing.Color.Transparent;
            this.myCommitBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myCommitBtn.FillColor = System.Drawing.Color.White;
            this.myCommitBtn.Font = new System.Drawing.Font("Lato", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myCommitBtn.ForeColor = System.Drawing.Color.Black;
            this.myCommitBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myCommitBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myCommitBtn.Location = new System.Drawing.Point(291, 5);
            this.myCommitBtn.LocKey = "STR_COMMIT";
            this.myCommitBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myCommitBtn.Name = "myCommitBtn";
            this.myCommitBtn.PrimaryButton = false;
            this.myCommitBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Double;
            this.myCommitBtn.Size = new System.Drawing.Size(120, 29);
            this.myCommitBtn.TabIndex = 1;
            this.myCommitBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCommitBtn.UseVisualStyleBackColor = false;
            this.myCommitBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myCommitBtn.Click += new System.EventHandler(this.myCommitBtn_Click);
            // 
            // myAbortBtn
            // 
            this.myAbortBtn.BackColor = System.Drawing.Color.Transparent;
            this.myAbortBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myAbortBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAbortBtn.FillColor = System.Drawing.Color.White;
            this.myAbortBtn.Font = new System.Drawing.Font("Lato", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myAbortBtn.ForeColor = System.Drawing.Color.Black;
            this.myAbortBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myAbortBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myAbortBtn.Location = new System.Drawing.Point(291, 44);
            this.myAbortBtn.LocKey = "STR_ABORT";
            this.myAbortBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myAbortBtn.Name = "myAbortBtn";
            this.myAbortBtn.PrimaryButton = false;
            this.myAbortBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Double;
            this.myAbortBtn.Size = new System.Drawing.Size(120, 29);
            this.myAbortBtn.TabIndex = 2;
            this.myAbortBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myAbortBtn.UseVisualStyleBackColor = false;
            this.myAbortBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myAbortBtn.Click += new System.EventHandler(this.myAbortBtn_Click);
            // 
            // mySuspendBtn
            // 
            this.mySuspendBtn.BackColor = System.Drawing.Color.Transparent;
            this.mySuspendBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.mySuspendBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mySuspendBtn.FillColor = System.Drawing.Color.White;
            this.mySuspendBtn.Font = new System.Drawing.Font("Lato", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.mySuspendBtn.ForeColor = System.Drawing.Color.Black;
            this.mySuspendBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.mySuspendBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.mySuspendBtn.Location = new System.Drawing.Point(291, 83);
            this.mySuspendBtn.LocKey = "STR_SUSPEND";
            this.mySuspendBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.mySuspendBtn.Name = "mySuspendBtn";
            this.mySuspendBtn.PrimaryButton = false;
            this.mySuspendBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Double;
            this.mySuspendBtn.Size = new System.Drawing.Size(120, 29);
            this.mySuspendBtn.TabIndex = 3;
            this.mySuspendBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.mySuspendBtn.UseVisualStyleBackColor = false;
            this.mySuspendBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.mySuspendBtn.Click += new System.EventHandler(this.mySuspendBtn_Click);
            // 
            // myResumeBtn
            // 
            this.myResumeBtn.BackColor = System.Drawing.Color.Transparent;
            this.myResumeBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myResumeBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myResumeBtn.FillColor = System.Drawing.Color.White;
            this.myResumeBtn.Font = new System.Drawing.Font("Lato", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myResumeBtn.ForeColor = System.Drawing.Color.Black;
            this.myResumeBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myResumeBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myResumeBtn.Location = new System.Drawing.Point(291, 122);
            this.myResumeBtn.LocKey = "STR_RESUME";
            this.myResumeBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myResumeBtn.Name = "myResumeBtn";
            this.myResumeBtn.PrimaryButton = false;
            this.myResumeBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Double;
            this.myResumeBtn.Size = new System.Drawing.Size(120, 29);
            this.myResumeBtn.TabIndex = 4;
            this.myResumeBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myResumeBtn.UseVisualStyleBackColor = false;
            this.myResumeBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myResumeBtn.Click += new System.EventHandler(this.myResumeBtn_Click);
            // 
            // myShowLogChk
            // 
            this.myShowLogChk.Appearance = System.Windows.Forms.Appearance.Button;
            this.myShowLogChk.AutoSize = true;
            this.myShowLogChk.Checked = true;
            this.myShowLogChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myShowLogChk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myShowLogChk.Location = new System.Drawing.Point(3, 281);
            this.myShowLogChk.LocKey = "STR_SHOWLOG";
            this.myShowLogChk.Name = "myShowLogChk";
            this.myShowLogChk.Size = new System.Drawing.Size(100, 23);
            this.myShowLogChk.TabIndex = 7;
            this.myShowLogChk.UseVisualStyleBackColor = true;
            this.myShowLogChk.CheckedChanged += new System.EventHandler(this.myShowLogBtn_CheckedChanged);
            // 
            // myUpdateBtn
            // 
            this.myUpdateBtn.BackColor = System.Drawing.Color.Transparent;
            this.myUpdateBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myUpdateBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myUpdateBtn.FillColor = System.Drawing.Color.White;
            this.myUpdateBtn.Font = new System.Drawing.Font("Lato", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.myUpdateBtn.ForeColor = System.Drawing.Color.Black;
            this.myUpdateBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myUpdateBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myUpdateBtn.Location = new System.Drawing.Point(291, 188);
            this.myUpdateBtn.LocKey = "STR_UPDATE";
            this.myUpdateBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myUpdateBtn.Name = "myUpdateBtn";
            this.myUpdateBtn.PrimaryButton = false;
            this.myUpdateBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Double;
            this.myUpdateBtn.Size = new System.Drawing.Size(120, 29);
            this.myUpdateBtn.TabIndex = 5;
            this.myUpdateBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myUpdateBtn.UseVisualStyleBackColor = false;
            this.myUpdateBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Light;
            this.myUpdateBtn.Click += new System.EventHandler(this.myUpdateBtn_Click);
            // 
            // myUniqueChk
            // 
            this.myUniqueChk.Appearance = System.Windows.Forms.Appearance.Button;
            this.myUniqueChk.AutoSize = true;
            this.myUniqueChk.Checked = true;
            this.myUniqueChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myUniqueChk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myUniqueChk.Location = new System.Drawing.Point(282, 252);
            this.myUniqueChk.LocKey = "STR_ELIMINATEERROR";
            this.myUniqueChk.Name = "myUniqueChk";
            this.myUniqueChk.Size = new System.Drawing.Size(138, 23);
            this.myUniqueChk.TabIndex = 6;
            this.myUniqueChk.UseVisualStyleBackColor = true;
            this.myUniqueChk.CheckedChanged += new System.EventHandler(this.myUniqueChk_CheckedChanged);
            // 
            // FormOperationStackView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCloseBtn;
            this.ClientSize = new System.Drawing.Size(613, 590);
            this.Name = "FormOperationStackView";
            this.ShowDialogButtons = "";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.LocKey = "STR_FORMOPERATIONSTACKLOG";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.myMainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
