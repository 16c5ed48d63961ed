/*
 * Runs a modal dialog for editing a tool library, with a tool tree on the left, a tool panel on
 * the right and OK, Cancel, add and delete buttons. The form wraps an edit session on the
 * controller's ToolDataHandler: OnLoad starts it, and OnClosing commits it when DialogResult is OK
 * and aborts it otherwise. OK and Cancel both go through Save, and on a failed write they set
 * DialogResult to None so the dialog stays open. Edits from the tool panel arrive in
 * onTaskChanged, which copies the diameter into the tool classes and passes the task to the
 * controller. The latest tree selection is kept in myLastSelectedNode for GetLastSelectedTool.
 * ToolPanel returns null here, so all panel-related paths do nothing unless a subclass overrides
 * it.
 */
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.ToolLibrary.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using GALDELIO.Core.Utility;
namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>Main window of the tool library.</summary>
    internal partial class FormMain : CProBaseForm, TestGUIFormInterface
    {
        
        /// <summary>The associated controller</summary>
        private ControllerFormMain m_ControllerFormMain;
        /// <summary>Contains the last selected tree node in the tool tree view</summary>
        protected TreeNode myLastSelectedNode;
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Panel1 holds the tree group box and Panel2 holds myToolInfoBasePanel, which is the
        /// right-hand side.
        /// </summary>
        private System.Windows.Forms.SplitContainer myToolSplitPanel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myAvailableToolsGB;
        /// <summary>
        /// Its AfterSelect, PreviewKeyDown and MouseDown events are wired to the handlers below,
        /// and OnClosing clears it.
        /// </summary>
        protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView myToolsTreeView;
        /// <summary>
        /// Sits in the top layout row, spans all five columns and starts one pixel high.
        /// </summary>
        protected System.Windows.Forms.Panel myTopPanel;
        private System.Windows.Forms.TableLayoutPanel myMainLayout;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myBtnOK;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myBtnCancel;
        protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myBtnDeleteTool;
        /// <summary>
        /// Fills the row-2 cells to the right of the add and delete buttons. It starts empty.
        /// </summary>
        protected System.Windows.Forms.Panel myAdditionalBtnPanel;
        protected GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myBtnAddTool;
        protected System.Windows.Forms.Panel myToolInfoBasePanel;
        /// <summary>
        /// Sits inside panel3 in the bottom row, left of OK and Cancel. It starts empty.
        /// </summary>
        protected System.Windows.Forms.Panel myAdditionalBtnPanel2;
        private System.Windows.Forms.Panel panel3;
        /// <summary>Stores the selected tool in the tool tree</summary>
        private ToolTask m_SelectedToolTask;
        /// <summary>The class of the selected tool</summary>
        private ToolClass m_SelectedToolClass;
        /// <summary>The tools tree view context menu is requested</summary>
        public event EventHandler ToolsTreeViewContextMenuRequested;

        /// <summary>Raised when the OK button is pressed. Setting Cancel of the
        /// CancelEventArgs keeps the form open.</summary>
        public event CancelEventHandler OkBtnRequested;

        /// <summary>Shows the form as a modal dialog.</summary>
        public virtual void ShowTestGui()
        {
            // Blocks until the form closes. The DialogResult set by btnOK_Click or btnCancel_Click
            // decides whether OnClosing commits or aborts the edit.
            ShowDialog();
        }

        /// <summary>Gets the tool panel shown beside the tool tree.</summary>
        ///
        /// <value> The tool panel.</value>
        protected virtual ToolPanel ToolPanel
        {
            // While this stays null, installToolPanel, OnLoad and Ctrl+Tab from the tree skip all
            // panel work.
            get { return null; }
        }

        /// <summary>Default constructor.</summary>
        public FormMain() : this((ControllerFormMain)null)
        {
        }

        /// <summary>Constructor.</summary>
        ///
        /// <param name="theControllerFormMain">The associated controller.</param>
        protected FormMain(ControllerFormMain theControllerFormMain)
        {
            InitializeComponent();
            // This is null when the form is built with the parameterless constructor. OnLoad
            // checks for that, but Save, OnClosing and btnCancel_Click need a non-null controller.
            m_ControllerFormMain = theControllerFormMain;
            // The base form's close button takes the same path as Cancel, so the user is still
            // asked about unsaved changes.
            CloserPressed += new EventHandler<EventArgs>(btnCancel_Click);
        }

        /// <summary>Installs the defined tool panel with the interfaces.</summary>
        protected virtual void installToolPanel() {
            // Each call adds one more subscription. Calling this twice makes onTaskChanged run
            // twice for every change.
            if (ToolPanel != null) {
                ToolPanel.TaskChanged += onTaskChanged;
            }

            if (ToolPanel != null)
            {
                // Ctrl+Tab inside the panel moves focus back to the tree. onTreeViewPreviewKeyDown
                // does the reverse.
                ToolPanel.PreviewKeyDown += onTaskControlPreviewKeyDown;
            }
        }

        /// <summary>Saves the settings; false when they could not be written</summary>
        public bool Save()
        {
            try
            {
                // A failed write is only reported in a message box and not rethrown. Callers such
                // as btnOK_Click then keep the form open.
                Controller.Save();
                return true;
            }
            catch (Exception ex)
            {
                // The message shows the full exception text from ToString. These strings are not
                // passed through TranslationController, unlike the ones in btnCancel_Click.
                CProMessageBox.ShowDialog("Fehler", "Fehler beim Schreiben der Config-Datei." + ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>The on load event</summary>
        ///
        /// <param name="e">Arguments for event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load for subscribers before the edit session starts.
            base.OnLoad(e);
            if (ToolPanel != null)
            {
                if (Controller != null)
                {
                    // The session starts only when a panel, a controller and a data handler all
                    // exist. OnClosing ends it.
                    if (Controller.ToolDataHandler != null) Controller.ToolDataHandler.StartEditToolLibrary();
                }
            }
        }

        /// <summary>Executes the task save action.</summary>
        ///
        /// <param name="theSender">Source for the.</param>
        /// <param name="theArgs">  The arguments.</param>
        private void onTaskSave(Object theSender, EventArgs theArgs)
        {
            // The result is ignored, so a failure only shows up as Save's message box.
            Save();
        }

        /// <summary>The delete button has been pressed.</summary>
        ///
        /// <remarks></remarks>
        ///
        /// <param name="sender">The sender of the signal</param>
        /// <param name="e">The parameters for the event</param>
        private void btnDelete_Click(Object sender, EventArgs e)
        {
            // Calls the virtual hook, which is empty in this class.
            OnDeleteToolRequested();
        }

        /// <summary>Child FormMain's button delegate.</summary>
        ///
        /// <remarks></remarks>
        ///
        /// <param name="sender">The sender of the signal</param>
        /// <param name="e">The parameters for the event</param>
        private void btnAddTool_Click(Object sender, EventArgs e)
        {
            // Calls the virtual hook, which is empty in this class.
            OnAddToolRequested();
        }

        /// <summary>The ok button</summary>
        ///
        /// <remarks></remarks>
        ///
        /// <param name="sender">The sender of the signal</param>
        /// <param name="e">The parameters for the event</param>
        protected void btnOK_Click(Object sender, EventArgs e)
        {
            // Any subscriber can veto OK by setting Cancel. In that case nothing is saved.
            if (OkBtnRequested != null)
            {
                CancelEventArgs cancelArgs = new CancelEventArgs();
                OkBtnRequested(sender, cancelArgs);
                if (cancelArgs.Cancel == true)
                {
                    // With DialogResult at None, the modal dialog stays open.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            // Saving runs only when no subscriber vetoed. A failed write keeps the dialog open, so
            // the edit session stays uncommitted.
            if (!Save())
            {
                DialogResult = DialogResult.None;
                return;
            }
            // OK makes OnClosing commit the edit session.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The on closing event</summary>
        ///
        /// <param name="e">Arguments for event.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The outcome depends only on DialogResult at closing time. For example, Cancel
            // followed by No gives Cancel, so the session is aborted.
            if (DialogResult == DialogResult.OK)
            {
                Controller.ToolDataHandler.CommitEditToolLibrary();
            }
            else
            {
                Controller.ToolDataHandler.AbortEditToolLibrary();
            }

            // Simply unset the treeview controller. Necessary to make sure that
            // the "dispose" function is called in every Control.
            myToolsTreeView.Clear();

            // Called last, so Closing subscribers run after the session has already been committed
            // or aborted.
            base.OnClosing(e);
        }



        /// <summary>The cancel button has been clicked.</summary>
        ///
        /// <remarks></remarks>
        ///
        /// <param name="sender">The sender of the signal</param>
        /// <param name="e">The parameters for the event</param>
        protected void btnCancel_Click(Object sender, EventArgs e)
        {
            // .. if data is changed
            if (Controller.ToolDataHandler.IsDataModelChanged())
            {
                // ask user if data should be saved
                DialogResult dr = CProMessageBox.ShowDialogOn(this, TranslationController.tr("Soll die Werkzeugmanagement-Datenbank gespeichert werden?",  this), TranslationController.tr("Frage", this), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button3);
                // Cancel in the prompt sets None and returns before Close, so nothing changes.
                if (dr == DialogResult.Cancel)
                {
                    DialogResult = DialogResult.None;
                    return;
                }

                // .. data will saved
                if (dr == DialogResult.Yes)
                {
                    // Yes saves first. A failed save sets None and keeps the dialog open. A
                    // successful save sets OK, so OnClosing commits even though Cancel was
                    // pressed.
                    if (!Save())
                    {
                        DialogResult = DialogResult.None;
                        return;
                    }
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // No discards the changes: Cancel makes OnClosing abort the session.
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                // With unchanged data no prompt is shown, and the session is aborted on close.
                DialogResult = DialogResult.Cancel;
            }
            // Close triggers OnClosing, which ends the edit session according to the DialogResult
            // chosen above.
            Close();
        }

        /// <summary>Updates the tree view.</summary>
        ///
        /// <remarks></remarks>
        public virtual void UpdateTreeView() { }

        /// <summary>
        /// Empty here. btnAddTool_Click does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void OnAddToolRequested() { }

        /// <summary>
        /// Empty here. btnDelete_Click does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void OnDeleteToolRequested() { }

        /// <summary>
        /// Always returns false in this class.
        /// </summary>
        public virtual bool SaveAsNewTool(ToolTask theToolTask) { return false; }

        /// <summary>Gets or sets the tool task which is selected at the moment.</summary>
        ///
        /// <value> The selected tool task.</value>
        [Browsable(false)]
        public virtual ToolTask SelectedToolTask
        {
            get
            {
                return m_SelectedToolTask;
            }
            set
            {
                m_SelectedToolTask = value;
            }
        }

        /// <summary>Gets or sets the tool class which is selected at the moment.</summary>
        ///
        /// <value> The selected tool class.</value>
        [Browsable(false)]
        public virtual ToolClass SelectedToolClass
        {
            get
            {
                return m_SelectedToolClass;
            }
            set
            {
                // A plain store: no event is raised and the tree is not updated. onTaskChanged
                // reads this to decide whether a class receives the edited diameter.
                m_SelectedToolClass = value;
            }
        }

        /// <summary>Gets the controller.</summary>
        ///
        /// <value> The controller.</value>
        protected ControllerFormMain Controller
        {
            get { return m_ControllerFormMain; }
        }

        /// <summary>Event handler. Called by TreeView for task changed events.</summary>
        ///
        /// <remarks></remarks>
        ///
        /// <param name="sender">Source of the event.</param>
        /// <param name="theEvent">Event information to send to registered event handlers.</param>
        protected virtual void onTaskChanged(object sender, EventTaskChanged theEvent)
        {
            // Update the controller, so that the tool properties are saved.
            if ((theEvent != null) && (theEvent.ChangedTask != null))
            {
                // Both the selected class and the task's own class take the task's current
                // diameter. For example, a current diameter of 6 sets both default diameters to 6.
                // The class is then stored through UpdateToolParameters and the task through
                // UpdateToolTask.
                if (SelectedToolClass != null)
                {
                    this.SelectedToolClass.DefaultParameterSet.Diameter = theEvent.ChangedTask.CurrentParameterSet.Diameter;
                    Controller.ToolDataHandler.UpdateToolParameters(this.SelectedToolClass);
                }
                // Needs non-null CurrentParameterSet and ToolClass on the changed task. Only the
                // task itself is checked for null.
                theEvent.ChangedTask.ToolClass.DefaultParameterSet.Diameter = theEvent.ChangedTask.CurrentParameterSet.Diameter;
                Controller.UpdateToolTask(theEvent.ChangedTask);
            }
        }

        /// <summary>Event handler. Called by TreeView for tree selected changed events.</summary>
        ///
        /// <param name="theSender">Source of the event.</param>
        /// <param name="theEvent"> Event information to send to registered event handlers.</param>
        protected virtual void onTreeSelectedChanged(object theSender, TreeViewEventArgs theEvent)
        {
            // Overwritten on every AfterSelect. GetLastSelectedTool reads it.
            myLastSelectedNode = theEvent.Node;
        }

        /// <summary>Executes the tools tree view mouse down action.</summary>
        ///
        /// <param name="sender"> Source for the.</param>
        /// <param name="e">      The Event information.</param>
        private void onToolsTreeViewMouseDown(Object sender, MouseEventArgs e)
        {
            // Any mouse button moves the selection to the node under the pointer before a context
            // menu is requested, so menu handlers see the clicked node. Clicking empty space
            // yields a null Node, and that null is assigned as the selection.
            TreeViewHitTestInfo info = myToolsTreeView.HitTest(e.Location);
            if (info != null)
            {
                myToolsTreeView.SelectedNode = info.Node;
            }
            if (e.Button == MouseButtons.Right)
            {
                if (ToolsTreeViewContextMenuRequested != null)
                {
                    // Only a right click raises this. The sender passed on is the tree view.
                    ToolsTreeViewContextMenuRequested(sender, new EventArgs());
                }
            }
        }

        /// <summary>Event handler. Called by myToolsTreeView for preview key down events.</summary>
        ///
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information to send to registered event handlers.</param>
        private void onTreeViewPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                // Modifiers must equal Control exactly, so Ctrl+Shift+Tab does not move focus.
                if (e.Modifiers == Keys.Control)
                {
                    if (ToolPanel != null)
                    {
                        ToolPanel.Focus();
                    }
                }
            }
        }

        /// <summary>Executes the preview key down action on a task control.</summary>
        ///
        /// <param name="sender"> Source for the.</param>
        /// <param name="e">      Event information to send to registered event handlers.</param>
        private void onTaskControlPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Same exact Control check as onTreeViewPreviewKeyDown.
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.Tab)
                {
                    myToolsTreeView.Focus();
                }
            }
        }

        /// <summary>Gets the last selected tool (if available)</summary>
        ///
        /// <returns> The last selected tool.</returns>
        protected ToolClass GetLastSelectedTool()
        {
            ToolClass toolclass = null;

            // A ToolNode gives its class directly. A TaskNode gives its task's class only when
            // ToolTask.IsValid accepts the task. A null node or any other node type returns null.
            ToolNode toolnode = myLastSelectedNode as ToolNode;
            if (toolnode != null)
            {
                toolclass = toolnode.ToolClass;
            }
            else
            {
                TaskNode tasknode = myLastSelectedNode as TaskNode;
                if (tasknode != null)
                {
                    if (ToolTask.IsValid(tasknode.Task))
                    {
                        toolclass = tasknode.Task.ToolClass;
                    }
                }
            }

            return toolclass;
        }

        /// <summary>Clean up any resources being used.</summary>
        ///
        /// <param name="disposing">true if resources should be disposed, false if not.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not during finalization. The
            // base form releases the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Panel topBasePanel;
            System.Windows.Forms.Panel additionalBtnBasePanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.myTopPanel = new System.Windows.Forms.Panel();
            this.myAdditionalBtnPanel = new System.Windows.Forms.Panel();
            this.myBtnAddTool = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myBtnDeleteTool = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myBtnOK = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myBtnCancel = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myToolSplitPanel = new System.Windows.Forms.SplitContainer();
            this.myAvailableToolsGB = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.myToolsTreeView = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTreeView();
            this.myToolInfoBasePanel = new System.Windows.Forms.Panel();
            this.myMainLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.myAdditionalBtnPanel2 = new System.Windows.Forms.Panel();
            topBasePanel = new System.Windows.Forms.Panel();
            additionalBtnBasePanel = new System.Windows.Forms.Panel();
            this.myBaseMainPanel.SuspendLayout();
            topBasePanel.SuspendLayout();
            additionalBtnBasePanel.SuspendLayout();
            this.myToolSplitPanel.Panel1.SuspendLayout();
            this.myToolSplitPanel.Panel2.SuspendLayout();
            this.myToolSplitPanel.SuspendLayout();
            this.myAvailableToolsGB.SuspendLayout();
            this.myMainLayout.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Controls.Add(this.myMainLayout);
            this.myBaseMainPanel.Size = new System.Drawing.Size(794, 590);
            this.myBaseMainPanel.AutoSize = true;
            // 
            // topBasePanel
            // 
            this.myMainLayout.SetColumnSpan(topBasePanel, 5);
            topBasePanel.Controls.Add(this.myTopPanel);
            topBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            topBasePanel.Location = new System.Drawing.Point(0, 0);
            topBasePanel.Margin = new System.Windows.Forms.Padding(0);
            topBasePanel.Name = "topBasePanel";
            topBasePanel.Size = new System.Drawing.Size(794, 1);
            topBasePanel.TabIndex = 35;
            topBasePanel.AutoSize = true;
            // 
            // myTopPanel
            // 
            this.myTopPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTopPanel.Location = new System.Drawing.Point(0, 0);
            this.myTopPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myTopPanel.Name = "myTopPanel";
            this.myTopPanel.Size = new System.Drawing.Size(794, 1);
            this.myTopPanel.TabIndex = 33;
            // 
            // additionalBtnBasePanel
            // 
            this.myMainLayout.SetColumnSpan(additionalBtnBasePanel, 3);
            additionalBtnBasePanel.Controls.Add(this.myAdditionalBtnPanel);
            additionalBtnBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            additionalBtnBasePanel.Location = new System.Drawing.Point(267, 480);
            additionalBtnBasePanel.Margin = new System.Windows.Forms.Padding(0);
            additionalBtnBasePanel.Name = "additionalBtnBasePanel";
            additionalBtnBasePanel.Size = new System.Drawing.Size(527, 41);
            additionalBtnBasePanel.TabIndex = 37;
            additionalBtnBasePanel.AutoSize = true;
            // 
            // myAdditionalBtnPanel
            // 
            this.myAdditionalBtnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAdditionalBtnPanel.Location = new System.Drawing.Point(0, 0);
            this.myAdditionalBtnPanel.Margin = new System.Windows.Forms.Padding(0);
            this.myAdditionalBtnPanel.Name = "myAdditionalBtnPanel";
            this.myAdditionalBtnPanel.Size = new System.Drawing.Size(527, 41);
            this.myAdditionalBtnPanel.TabIndex = 36;
            // 
            // myBtnAddTool
            // 
            this.myBtnAddTool.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myBtnAddTool.AutoSize = true;
            this.myBtnAddTool.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myBtnAddTool.BackColor = System.Drawing.Color.Transparent;
            this.myBtnAddTool.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myBtnAddTool.FillColor = System.Drawing.Color.White;
            this.myBtnAddTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myBtnAddTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myBtnAddTool.ForeColor = System.Drawing.Color.Black;
            this.myBtnAddTool.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myBtnAddTool.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myBtnAddTool.Location = new System.Drawing.Point(5, 486);
            this.myBtnAddTool.Margin = new System.Windows.Forms.Padding(5);
            this.myBtnAddTool.Name = "myBtnAddTool";
            this.myBtnAddTool.Padding = new System.Windows.Forms.Padding(1);
            this.myBtnAddTool.PrimaryButton = false;
            this.myBtnAddTool.Size = new System.Drawing.Size(114, 28);
            this.myBtnAddTool.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myBtnAddTool.TabIndex = 1;
            this.myBtnAddTool.LocKey = "Add / Edit";
            this.myBtnAddTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myBtnAddTool.UseVisualStyleBackColor = false;
            this.myBtnAddTool.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Obtania;
            this.myBtnAddTool.Click += new System.EventHandler(this.btnAddTool_Click);
            // 
            // myBtnDeleteTool
            // 
            this.myBtnDeleteTool.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myBtnDeleteTool.AutoSize = true;
            this.myBtnDeleteTool.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myBtnDeleteTool.BackColor = System.Drawing.Color.Transparent;
            this.myBtnDeleteTool.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myBtnDeleteTool.Enabled = false;
            this.myBtnDeleteTool.FillColor = System.Drawing.Color.White;
            this.myBtnDeleteTool.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myBtnDeleteTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myBtnDeleteTool.ForeColor = System.Drawing.Color.Black;
            this.myBtnDeleteTool.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myBtnDeleteTool.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myBtnDeleteTool.Location = new System.Drawing.Point(129, 486);
            this.myBtnDeleteTool.Margin = new System.Windows.Forms.Padding(5);
            this.myBtnDeleteTool.Name = "myBtnDeleteTool";
            this.myBtnDeleteTool.Padding = new System.Windows.Forms.Padding(1);
            this.myBtnDeleteTool.PrimaryButton = false;
            this.myBtnDeleteTool.Size = new System.Drawing.Size(133, 28);
            this.myBtnDeleteTool.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width160;
            this.myBtnDeleteTool.TabIndex = 2;
            this.myBtnDeleteTool.LocKey = "Type-based delete";
            this.myBtnDeleteTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myBtnDeleteTool.UseVisualStyleBackColor = false;
            this.myBtnDeleteTool.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Obtania;
            this.myBtnDeleteTool.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // myBtnOK
            // 
            this.myBtnOK.AutoSize = true;
            this.myBtnOK.BackColor = System.Drawing.Color.Transparent;
            this.myBtnOK.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myBtnOK.FillColor = System.Drawing.Color.White;
            this.myBtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myBtnOK.ForeColor = System.Drawing.Color.White;
            this.myBtnOK.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myBtnOK.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myBtnOK.Location = new System.Drawing.Point(539, 528);
            this.myBtnOK.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myBtnOK.Name = "myBtnOK";
            this.myBtnOK.Padding = new System.Windows.Forms.Padding(1);
            this.myBtnOK.PrimaryButton = true;
            this.myBtnOK.Size = new System.Drawing.Size(120, 29);
            this.myBtnOK.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myBtnOK.TabIndex = 3;
            this.myBtnOK.LocKey = "OK";
            this.myBtnOK.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myBtnOK.UseVisualStyleBackColor = false;
            this.myBtnOK.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Obtania;
            this.myBtnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // myBtnCancel
            // 
            this.myBtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myBtnCancel.AutoSize = true;
            this.myBtnCancel.BackColor = System.Drawing.Color.Transparent;
            this.myBtnCancel.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myBtnCancel.FillColor = System.Drawing.Color.White;
            this.myBtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myBtnCancel.ForeColor = System.Drawing.Color.Black;
            this.myBtnCancel.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myBtnCancel.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myBtnCancel.Location = new System.Drawing.Point(669, 528);
            this.myBtnCancel.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.myBtnCancel.Name = "myBtnCancel";
            this.myBtnCancel.Padding = new System.Windows.Forms.Padding(1);
            this.myBtnCancel.PrimaryButton = false;
            this.myBtnCancel.Size = new System.Drawing.Size(120, 29);
            this.myBtnCancel.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width120;
            this.myBtnCancel.TabIndex = 4;
            this.myBtnCancel.LocKey = "Cancel";
            this.myBtnCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myBtnCancel.UseVisualStyleBackColor = false;
            this.myBtnCancel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Obtania;
            this.myBtnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // myToolSplitPanel
            // 
            this.myMainLayout.SetColumnSpan(this.myToolSplitPanel, 5);
            this.myToolSplitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolSplitPanel.Location = new System.Drawing.Point(10, 3);
            this.myToolSplitPanel.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.myToolSplitPanel.Name = "myToolSplitPanel";
            // 
            // myToolSplitPanel.Panel1
            // 
            this.myToolSplitPanel.Panel1.Controls.Add(this.myAvailableToolsGB);
            // 
            // myToolSplitPanel.Panel2
            // 
            this.myToolSplitPanel.Panel2.Controls.Add(this.myToolInfoBasePanel);
            this.myToolSplitPanel.Size = new System.Drawing.Size(774, 474);
            this.myToolSplitPanel.SplitterDistance = 361;
            this.myToolSplitPanel.TabIndex = 32;
            // 
            // myAvailableToolsGB
            // 
            this.myAvailableToolsGB.BackColor = System.Drawing.Color.Transparent;
            this.myAvailableToolsGB.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myAvailableToolsGB.Controls.Add(this.myToolsTreeView);
            this.myAvailableToolsGB.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myAvailableToolsGB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAvailableToolsGB.Font = new System.Drawing.Font("Microsoft Sans Serif",9F);
            this.myAvailableToolsGB.ForeColor = System.Drawing.Color.Black;
            this.myAvailableToolsGB.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
            this.myAvailableToolsGB.Location = new System.Drawing.Point(0, 0);
            this.myAvailableToolsGB.Name = "myAvailableToolsGB";
            this.myAvailableToolsGB.Padding = new System.Windows.Forms.Padding(5);
            this.myAvailableToolsGB.Size = new System.Drawing.Size(361, 474);
            this.myAvailableToolsGB.TabIndex = 28;
            this.myAvailableToolsGB.TabStop = false;
            this.myAvailableToolsGB.LocKey = "Available tools";
            this.myAvailableToolsGB.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Obtania;
            this.myAvailableToolsGB.AutoSize = true;
            // 
            // myToolsTreeView
            // 
            this.myToolsTreeView.BackColor = System.Drawing.Color.White;
            this.myToolsTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myToolsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.myToolsTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myToolsTreeView.ForeColor = System.Drawing.Color.Black;
            this.myToolsTreeView.HideSelection = false;
            this.myToolsTreeView.HotTracking = true;
            this.myToolsTreeView.Indent = 19;
            this.myToolsTreeView.Location = new System.Drawing.Point(5, 20);
            this.myToolsTreeView.Name = "myToolsTreeView";
            this.myToolsTreeView.NodesEqualityComparer = null;
            this.myToolsTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("myToolsTreeView.SelectedNodes")));
            this.myToolsTreeView.Size = new System.Drawing.Size(351, 449);
            this.myToolsTreeView.SupportedSelectionMode = System.Windows.Forms.SelectionMode.One;
            this.myToolsTreeView.TabIndex = 0;
            this.myToolsTreeView.TreeViewClosedNodeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myToolsTreeView.TreeViewNodeColorMouseOver = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myToolsTreeView.TreeViewOpenedNodeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myToolsTreeView.TreeViewSelectedNodeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(235)))), ((int)(((byte)(249)))));
            this.myToolsTreeView.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Obtania;
            this.myToolsTreeView.AfterSelect += new TreeViewEventHandler(this.onTreeSelectedChanged);
            this.myToolsTreeView.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.onTreeViewPreviewKeyDown);
            this.myToolsTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.onToolsTreeViewMouseDown);
            // 
            // myToolInfoBasePanel
            // 
            this.myToolInfoBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolInfoBasePanel.Location = new System.Drawing.Point(0, 0);
            this.myToolInfoBasePanel.Name = "myToolInfoBasePanel";
            this.myToolInfoBasePanel.Size = new System.Drawing.Size(409, 474);
            this.myToolInfoBasePanel.TabIndex = 0;
            this.myToolInfoBasePanel.AutoSize = true;
            // 
            // myMainLayout
            //
            this.myMainLayout.BackColor = System.Drawing.Color.Transparent;
            this.myMainLayout.ColumnCount = 5;
            this.myMainLayout.ColumnStyles.Add(new ColumnStyle());
            this.myMainLayout.ColumnStyles.Add(new ColumnStyle());
            this.myMainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.myMainLayout.ColumnStyles.Add(new ColumnStyle());
            this.myMainLayout.ColumnStyles.Add(new ColumnStyle());
            this.myMainLayout.Controls.Add(this.myBtnDeleteTool, 1, 2);
            this.myMainLayout.Controls.Add(this.myBtnCancel, 4, 3);
            this.myMainLayout.Controls.Add(this.myBtnOK, 3, 3);
            this.myMainLayout.Controls.Add(this.myBtnAddTool, 0, 2);
            this.myMainLayout.Controls.Add(this.myToolSplitPanel, 0, 1);
            this.myMainLayout.Controls.Add(topBasePanel, 0, 0);
            this.myMainLayout.Controls.Add(additionalBtnBasePanel, 2, 2);
            this.myMainLayout.Controls.Add(this.panel3, 0, 3);
            this.myMainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMainLayout.Location = new System.Drawing.Point(0, 26);
            this.myMainLayout.Name = "myMainLayout";
            this.myMainLayout.RowCount = 4;
            this.myMainLayout.RowStyles.Add(new RowStyle());
            this.myMainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.myMainLayout.RowStyles.Add(new RowStyle());
            this.myMainLayout.RowStyles.Add(new RowStyle());
            this.myMainLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.myMainLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.myMainLayout.Size = new System.Drawing.Size(794, 564);
            this.myMainLayout.TabIndex = 33;
            this.myMainLayout.AutoSize = true;
            // 
            // panel3
            // 
            this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myMainLayout.SetColumnSpan(this.panel3, 3);
            this.panel3.Controls.Add(this.myAdditionalBtnPanel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 521);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(534, 43);
            this.panel3.TabIndex = 38;
            this.panel3.AutoSize = true;
            // 
            // myAdditionalBtnPanel2
            // 
            this.myAdditionalBtnPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAdditionalBtnPanel2.Location = new System.Drawing.Point(0, 0);
            this.myAdditionalBtnPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.myAdditionalBtnPanel2.Name = "myAdditionalBtnPanel2";
            this.myAdditionalBtnPanel2.Size = new System.Drawing.Size(534, 43);
            this.myAdditionalBtnPanel2.TabIndex = 37;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.MaximizeIconVisible = true;
            this.Name = "FormMain";
            this.Text = "FormMain";
            this.myBaseMainPanel.ResumeLayout(false);
            topBasePanel.ResumeLayout(false);
            additionalBtnBasePanel.ResumeLayout(false);
            this.myToolSplitPanel.Panel1.ResumeLayout(false);
            this.myToolSplitPanel.Panel2.ResumeLayout(false);
            this.myToolSplitPanel.ResumeLayout(false);
            this.myAvailableToolsGB.ResumeLayout(false);
            this.myMainLayout.ResumeLayout(false);
            this.myMainLayout.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Vom Designer generierter Code

    }
}
