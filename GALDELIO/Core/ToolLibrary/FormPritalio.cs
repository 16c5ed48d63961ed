/*
 * Shows the Pritalio tool library as a tree of tool nodes, each with task nodes under it, next to
 * a panel that describes the selected tool or task. The tree holds only what the controller's
 * filter controller lets through for the current machine type, materials and tool types. The
 * filter control's events change the static machine type or open the material and filter editors,
 * then rebuild the tree, the filter summary and the panel. OnLoad runs the same sequence, first
 * pruning stale filter materials, then rebuilding the tree, then refreshing the panel. The nested
 * ToolsViewSorter orders sibling nodes each time the tree is sorted.
 */
using System;
using System.Collections;
using GALDELIO.Core;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary.GUIs;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.Linq;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Class that provides a dialog for the Pritalio machine
    /// </summary>
    internal partial class FormPritalio : FormMain, TestGUIFormInterface
    {
        private System.ComponentModel.IContainer components;
        private CProButton myBtnInstalledTools;
        private System.Windows.Forms.TableLayoutPanel myFilterLayout;
        private ControlPritalioFilter myFilterControl;
        private Panel panel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private CProButton myMaterialsEditBtn;
        /// <summary>
        /// Returned by the ToolPanel override and given the Pritalio controller in OnLoad; it shows
        /// whichever tool or task UpdateToolInfo picks.
        /// </summary>
        private PritalioToolPanel myToolPanel;
        /// <summary>
        /// Attached to the tree as its node sorter in the constructor; the SortingOrder and
        /// SortingType properties change this instance and then re-sort the tree.
        /// </summary>
        private ToolsViewSorter myTreeViewSorter;
        /// <summary>
        /// Reset to null on every selection change and set only when a task node is selected, to
        /// that task's material.
        /// </summary>
        private Material m_selectedMaterial;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from the finalizer; the
            // base form is disposed in both cases.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form-Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myBtnInstalledTools = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.myFilterLayout = new System.Windows.Forms.TableLayoutPanel();
            this.myFilterControl = new GALDELIO.Core.ToolLibrary.GUIs.ControlPritalioFilter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.myMaterialsEditBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.myToolPanel = new PritalioToolPanel();
            System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.myTopPanel.SuspendLayout();
            this.myAdditionalBtnPanel.SuspendLayout();
            this.myToolInfoBasePanel.SuspendLayout();
            this.myAdditionalBtnPanel2.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // myToolsTreeView
            // 
            this.myToolsTreeView.LineColor = System.Drawing.Color.Black;
            this.myToolsTreeView.Size = new System.Drawing.Size(351, 464);
            // 
            // myTopPanel
            // 
            this.myTopPanel.AutoSize = true;
            this.myTopPanel.Controls.Add(this.panel1);
            this.myTopPanel.Size = new System.Drawing.Size(794, 95);
            // 
            // myAdditionalBtnPanel
            // 
            this.myAdditionalBtnPanel.AutoSize = true;
            this.myAdditionalBtnPanel.Controls.Add(flowLayoutPanel1);
            this.myAdditionalBtnPanel.Size = new System.Drawing.Size(527, 41);
            // 
            // myToolInfoBasePanel
            // 
            this.myToolInfoBasePanel.AutoSize = true;
            this.myToolInfoBasePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myToolInfoBasePanel.Controls.Add(this.myToolPanel);
            this.myToolInfoBasePanel.Size = new System.Drawing.Size(409, 489);
            // 
            // myAdditionalBtnPanel2
            // 
            this.myAdditionalBtnPanel2.AutoSize = true;
            this.myAdditionalBtnPanel2.Controls.Add(this.flowLayoutPanel2);
            this.myAdditionalBtnPanel2.Size = new System.Drawing.Size(534, 43);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(794, 700);
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(this.myBtnInstalledTools);
            flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new System.Drawing.Size(527, 41);
            flowLayoutPanel1.TabIndex = 30;
            // 
            // myBtnInstalledTools
            // 
            this.myBtnInstalledTools.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.myBtnInstalledTools.AutoSize = true;
            this.myBtnInstalledTools.BackColor = System.Drawing.Color.Transparent;
            this.myBtnInstalledTools.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myBtnInstalledTools.FillColor = System.Drawing.Color.White;
            this.myBtnInstalledTools.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myBtnInstalledTools.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myBtnInstalledTools.ForeColor = System.Drawing.Color.Black;
            this.myBtnInstalledTools.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myBtnInstalledTools.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myBtnInstalledTools.Location = new System.Drawing.Point(5, 5);
            this.myBtnInstalledTools.Margin = new System.Windows.Forms.Padding(5);
            this.myBtnInstalledTools.Name = "myBtnInstalledTools";
            this.myBtnInstalledTools.Padding = new System.Windows.Forms.Padding(1);
            this.myBtnInstalledTools.PrimaryButton = false;
            this.myBtnInstalledTools.Size = new System.Drawing.Size(160, 31);
            this.myBtnInstalledTools.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Std160;
            this.myBtnInstalledTools.TabIndex = 29;
            this.myBtnInstalledTools.LocKey = "tl$gui_FormPritalio_btnInstalledTools";
            this.myBtnInstalledTools.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myBtnInstalledTools.UseVisualStyleBackColor = false;
            this.myBtnInstalledTools.Visible = false;
            this.myBtnInstalledTools.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue2;
            this.myBtnInstalledTools.Click += new System.EventHandler(this.InstalledTools_Click);
            // 
            // myFilterLayout
            // 
            this.myFilterLayout.AutoSize = true;
            this.myFilterLayout.Location = new System.Drawing.Point(0, 0);
            this.myFilterLayout.Name = "myFilterLayout";
            this.myFilterLayout.Size = new System.Drawing.Size(200, 100);
            this.myFilterLayout.TabIndex = 0;
            // 
            // myFilterControl
            // 
            this.myFilterControl.AutoSize = true;
            this.myFilterControl.BackColor = System.Drawing.Color.Transparent;
            this.myFilterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myFilterControl.Location = new System.Drawing.Point(0, 0);
            this.myFilterControl.MachineType = PritalioMachineType.PritalioMachineType_Undefined;
            this.myFilterControl.Name = "myFilterControl";
            this.myFilterControl.Size = new System.Drawing.Size(794, 95);
            this.myFilterControl.TabIndex = 0;
            this.myFilterControl.UserType = UserType.Service;
            this.myFilterControl.MaterialEditorRequested += new System.EventHandler(this.onMaterialEditorRequested);
            this.myFilterControl.MachineTypeChanged += new System.EventHandler(this.onMachineTypeChanged);
            this.myFilterControl.FilterRequested += new System.EventHandler(this.onFilterRequested);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.myFilterControl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(794, 95);
            this.panel1.TabIndex = 1;
            // 
            // myMaterialsEditBtn
            // 
            this.myMaterialsEditBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myMaterialsEditBtn.AutoSize = true;
            this.myMaterialsEditBtn.BackColor = System.Drawing.Color.Transparent;
            this.myMaterialsEditBtn.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myMaterialsEditBtn.FillColor = System.Drawing.Color.White;
            this.myMaterialsEditBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myMaterialsEditBtn.ForeColor = System.Drawing.Color.Black;
            this.myMaterialsEditBtn.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myMaterialsEditBtn.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myMaterialsEditBtn.Location = new System.Drawing.Point(3, 3);
            this.myMaterialsEditBtn.Name = "myMaterialsEditBtn";
            this.myMaterialsEditBtn.PrimaryButton = false;
            this.myMaterialsEditBtn.Size = new System.Drawing.Size(160, 29);
            this.myMaterialsEditBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Std160;
            this.myMaterialsEditBtn.TabIndex = 0;
            this.myMaterialsEditBtn.LocKey = "tl$gui_FormPritalio_btnMaterialsEdit";
            this.myMaterialsEditBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myMaterialsEditBtn.UseVisualStyleBackColor = false;
            this.myMaterialsEditBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue2;
            this.myMaterialsEditBtn.Click += new System.EventHandler(this.onMaterialEditorRequested);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.myMaterialsEditBtn);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(534, 43);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // myToolPanel
            // 
            this.myToolPanel.AutoSize = true;
            this.myToolPanel.BackColor = System.Drawing.Color.White;
            this.myToolPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolPanel.Location = new System.Drawing.Point(0, 0);
            this.myToolPanel.Name = "myFormPritalioToolPanel";
            this.myToolPanel.Size = new System.Drawing.Size(409, 489);
            this.myToolPanel.TabIndex = 0;
            // 
            // FormPritalio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(800, 710);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "GALDELIO.Core.ToolLibrary.FormPritalio";
            this.LocKey = "tl$gui_FormPritalio_title";
            this.myTopPanel.ResumeLayout(false);
            this.myTopPanel.PerformLayout();
            this.myAdditionalBtnPanel.ResumeLayout(false);
            this.myToolInfoBasePanel.ResumeLayout(false);
            this.myAdditionalBtnPanel2.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// If multiple machine types are available the derived form must override this
        /// getter to return the appropriate tool panel.
        /// </summary>
        protected override ToolPanel ToolPanel
        {
            // The designer places this Pritalio-specific panel inside myToolInfoBasePanel, and the
            // base form reaches it through this property.
            get { return myToolPanel; }
        }

        private ControllerFormPritalio PritalioController
        {
            // The `as` cast yields null when Controller is of another type, and most callers here
            // dereference the result without a check.
            get { return Controller as ControllerFormPritalio; }
        }

        #endregion

        #region Public Methods
        public override void ShowTestGui()
        {
            // Shown modally, so this call blocks until the dialog is closed.
            ShowDialog();
        }

        #endregion

        #region Dialog control routines
        /// <summary>
        /// Ctor
        /// </summary>
        public FormPritalio()
            : this((ControllerFormPritalio)null)
        { }

        /// <summary>
        /// Ctor; the tool tree is sorted by the form's sorter.
        /// </summary>
        public FormPritalio(ControllerFormPritalio theController)
            : base(theController)
        {
            InitializeComponent();
            myTreeViewSorter = new ToolsViewSorter();
            // From here on every Sort call on the tree goes through this comparer, including the
            // one at the end of UpdateTreeView.
            myToolsTreeView.TreeViewNodeSorter = myTreeViewSorter;
            installToolPanel();
        }

        /// <summary>
        /// Sorting order for the tools view.
        /// </summary>
        public SortOrder SortingOrder
        {
            get { return myTreeViewSorter.SortingOrder; }
            set
            {
                // The tree is re-sorted only when the order really changes, so setting the same
                // value again costs nothing.
                if (myTreeViewSorter.SortingOrder != value)
                {
                    myTreeViewSorter.SortingOrder = value;
                    myToolsTreeView.Sort();
                }
            }
        }

        /// <summary>
        /// Sorting type for the tools view.
        /// </summary>
        public ToolSortType SortingType
        {
            get { return myTreeViewSorter.ToolSorting; }
            set
            {
                // Same rule as SortingOrder: a new sort key triggers one re-sort, an unchanged one
                // does nothing.
                if (myTreeViewSorter.ToolSorting != value)
                {
                    myTreeViewSorter.ToolSorting = value;
                    myToolsTreeView.Sort();
                }
            }
        }

        /// <summary>
        /// OnLoad evemt
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The panel gets its controller before the controller check below, so it can receive
            // null here.
            myToolPanel.Controller = this.PritalioController;
            // Start with an empty panel; the real selection is applied after the tree is built.
            myToolPanel.SetSelectedTask(null);

            myBtnInstalledTools.Enabled = false;

            // Without a controller or data handler the dialog shows an error and stays empty;
            // nothing below runs.
            if ((Controller == null) || (null == Controller.ToolDataHandler))
            {
                CProMessageBox.ShowError(TranslationController.tr("System error", this), TranslationController.tr("Unable to get controller for GALDELIO.Core.ToolLibrary.FormPritalio", this));
                return;
            }

            // Filter info comes first because it removes materials the machine no longer offers
            // from the filter controller, and the tree is then built from that pruned filter.
            this.UpdateFilterInfo();
            this.UpdateTreeView();
            this.UpdateToolInfo();
            // Tools can be added only once a machine type is chosen; onMachineTypeChanged applies
            // the same rule.
            myBtnAddTool.Enabled = !(ControllerFormPritalio.MachineType == PritalioMachineType.PritalioMachineType_Undefined);
        }

        /// <summary>
        /// This method must be called externally if the data model has been changed.
        /// </summary>
        public void UpdateToolInfo()
        {
            // A selected task wins over everything else and is shown directly.
            ToolTask aToolTask = SelectedToolTask;
            if (ToolTask.IsValid(aToolTask))
            {
                myToolPanel.SetSelectedTask(aToolTask);
                return;
            }

            ToolClass aToolClass = SelectedToolClass;

            // A valid class here means a tool node is selected, because the task-node case already
            // returned above.
            if (ToolClass.IsValid(aToolClass))
            {
                // A tool node with children shows its first task node (first in the current sort
                // order). A tool with no tasks shows the tool itself.
                if (myToolsTreeView.SelectedNode.FirstNode != null)
                {
                    myToolPanel.SetSelectedTask((myToolsTreeView.SelectedNode.FirstNode as TaskNode).Task);
                }
                else
                {
                    myToolPanel.SetSelectedTool((myToolsTreeView.SelectedNode as ToolNode).ToolClass);
                }
            }
            else
            {
                // No tool or task selected, so the panel is cleared.
                myToolPanel.SetSelectedTool(null);
            }
        }

        protected override void onTreeSelectedChanged(object theSender, TreeViewEventArgs theEvent)
        {
            // The previous tool and task come from the node selected before this change, so the
            // panel is refreshed only when the selection really moves.
            ToolClass aOldToolClass = GetLastSelectedTool();
            ToolTask aOldToolTask = this.getLastSelectedTask();

            m_selectedMaterial = null;
            // The delete button is enabled only for tool nodes; task and other nodes leave it
            // disabled.
            myBtnDeleteTool.Enabled = false;

            if (theEvent.Node is ToolNode)
            {
                myBtnDeleteTool.Enabled = true;
            }
            else
            {
                TaskNode theTaskNode = theEvent.Node as TaskNode;
                if (null != theTaskNode)
                {
                    m_selectedMaterial = theTaskNode.Task.Material;
                }
            }

            // Casting to object compares references, so an equal but different instance after a
            // tree rebuild still counts as a change.
            if (((object)aOldToolClass != SelectedToolClass) || ((object)aOldToolTask != SelectedToolTask))
            {
                UpdateToolInfo();
            }

            // The base handler runs after the panel update.
            base.onTreeSelectedChanged(theSender, theEvent);
        }
        #endregion

        #region Methods associated with data update
        /// <summary>
        /// See calls in base class.
        /// </summary>
        public override void OnAddToolRequested()
        {
            // The tree is rebuilt only when the add dialog is confirmed with OK; cancelling leaves
            // it untouched.
            if (PritalioController.ShowAddToolDialog() == DialogResult.OK)
            {
                this.UpdateTreeView();
            }
        }

        /// <summary>
        /// See calls in base class.
        /// </summary>
        public override void OnDeleteToolRequested()
        {
            // A selected task is deleted on its own; otherwise the selected tool class is deleted.
            ToolTask aToolTask = SelectedToolTask;

            if (ToolTask.IsValid(aToolTask))
            {
                // Only OK proceeds; any other dialog result leaves the model and the tree
                // unchanged.
                DialogResult aResult = CProMessageBox.ShowDialogOn(this, TranslationController.tr("Are you sure you want to delete", this), TranslationController.tr("Delete", this), TranslationController.tr("Cancel"), TranslationController.tr("Show again"), System.Windows.Forms.MessageBoxIcon.Exclamation);

                if (aResult == DialogResult.OK)
                {
                    // The model is changed first, then just this node is removed from the tree
                    // instead of rebuilding it, and the panel falls back to whatever is selected
                    // next.
                    Controller.DeleteTask(aToolTask);
                    removeNode(myToolsTreeView.SelectedNode as TaskNode);
                    UpdateToolInfo();
                }
            }
            else
            {
                // SelectedToolClass is null when no tool or task node is selected, and that value
                // goes to DeleteTool as is.
                ToolClass aToolClass = SelectedToolClass;

                DialogResult aResult = CProMessageBox.ShowDialogOn(this, TranslationController.tr("Are you sure you want to delete", this), TranslationController.tr("Delete", this), TranslationController.tr("Cancel"), TranslationController.tr("Show again"), System.Windows.Forms.MessageBoxIcon.Exclamation);

                if (aResult == DialogResult.OK)
                {
                    Controller.DeleteTool(aToolClass);
                    // Only top-level nodes are removed this way, which fits because tool nodes sit
                    // at the tree's root.
                    removeNode(myToolsTreeView.SelectedNode as ToolNode);
                    UpdateToolInfo();
                }
            }
        }

        public override ToolTask SelectedToolTask
        {
            set
            {
                // The tool node for the task's class is found first, then the task under it. If
                // the task node is missing the tool node is selected instead; if the tool node is
                // missing the selection stays as it was.
                if (ToolTask.IsValid(value))
                {
                    ToolNode foundToolNode = searchNode(value.ToolClass, false);
                    if (foundToolNode != null)
                    {
                        TaskNode foundTaskNode = searchNode(foundToolNode, value, false);
                        if (foundTaskNode != null)
                            myToolsTreeView.SelectedNode = foundTaskNode;
                        else
                            myToolsTreeView.SelectedNode = foundToolNode;
                    }
                }
                else
                {
                    // Setting null or an invalid task clears the selection entirely.
                    myToolsTreeView.SelectedNode = null;
                }
            }

            get
            {
                ToolTask toolTask = null;

                // Only a task node yields a task; a selected tool node gives null.
                if ((myToolsTreeView.SelectedNode != null) && (myToolsTreeView.SelectedNode is TaskNode))
                    toolTask = (myToolsTreeView.SelectedNode as TaskNode).Task;
                return toolTask;
            }
        }

        public override ToolClass SelectedToolClass
        {
            get
            {
                ToolClass aToolClass = null;
                // A task node reports its task's tool class, so both node kinds yield a class and
                // callers must check SelectedToolTask first to tell them apart.
                if (myToolsTreeView.SelectedNode is TaskNode)
                    aToolClass = (myToolsTreeView.SelectedNode as TaskNode).Task.ToolClass;
                else if (myToolsTreeView.SelectedNode is ToolNode)
                    aToolClass = (myToolsTreeView.SelectedNode as ToolNode).ToolClass;
                return aToolClass;
            }
            set
            {
                // The found node is selected and expanded. Unlike the task setter, an invalid
                // value or a missing node leaves the current selection unchanged.
                if (ToolClass.IsValid(value))
                {
                    ToolNode aToolTreeNode = searchNode(value, false);
                    if (aToolTreeNode != null)
                    {
                        myToolsTreeView.SelectedNode = aToolTreeNode;
                        aToolTreeNode.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// See calls in base class.
        /// </summary>
        public void UpdateFilterInfo()
        {
            // MachineType is read from the controller type itself, so it is shared by every form,
            // while the user type comes from this form's controller.
            myFilterControl.MachineType = ControllerFormPritalio.MachineType;
            myFilterControl.UserType = this.PritalioController.UserType;

            StringBuilder aMaterialBuilder = new StringBuilder("");
            // These are the materials the machine offers now; the filter's own list may still hold
            // ones that have since gone.
            IEnumerable<Material> materials = this.Controller.GetAvailableMaterials();

            List<Material> theMaterialsToDelete = new List<Material>();

            // Erstmal die Materialien sammeln, die im Moment nicht mehr
            // in der Maschine zur Verfügung stehen

            MaterialIDComparer aComparer = new MaterialIDComparer();

            // Filter materials are matched with the available ones through MaterialIDComparer.
            // Matches are joined with ", " into the summary, and the rest are marked for removal.
            foreach (Material theMaterial in this.PritalioController.FilterController.Materials)
            {
                if (materials.Contains(theMaterial, aComparer))
                {
                    if (aMaterialBuilder.Length != 0)
                    {
                        aMaterialBuilder.Append(", ");
                    }
                    aMaterialBuilder.Append(theMaterial.Name);
                }
                else
                {
                    // Removal is deferred until after the loop because changing Materials while
                    // foreach walks it would throw InvalidOperationException.
                    theMaterialsToDelete.Add(theMaterial);
                }
            }

            // Jetzt alle rauss werfen
            theMaterialsToDelete.ForEach(removeFilterMaterial);

            // The counts are compared after pruning. With three materials available and all three
            // in the filter it shows "No filter active"; with two of three it shows e.g. "A, B".
            if (this.PritalioController.FilterController.Materials.Count == materials.Count())
            {
                myFilterControl.MaterialFilterInfo = TranslationController.tr("No filter active", this);
            }
            else
            {
                if (aMaterialBuilder.Length == 0)
                {
                    // The filter kept none of the available materials.
                    aMaterialBuilder.Append(TranslationController.tr("No Materials selected;", this));
                }
                myFilterControl.MaterialFilterInfo = aMaterialBuilder.ToString();
            }

            StringBuilder aBuilder = new StringBuilder("");

            // The type summary follows the same pattern. If every Pritalio tool type is in the
            // filter it reads "All Types;", otherwise translated upper-case names joined by " / ",
            // e.g. Drill and Blade give the translations of "DRILL / BLADE".
            if (this.PritalioController.FilterController.Types.Count == Utilities.PritalioToolTypes().Count())
            {
                aBuilder.Append(TranslationController.tr("All Types;", this));
            }
            else
            {
                foreach (var type in this.PritalioController.FilterController.Types)
                {
                    if (aBuilder.Length != 0)
                    {
                        aBuilder.Append(" / ");
                    }
                    aBuilder.Append(TranslationController.tr(type.ToString().ToUpper()));
                }
            }

            // An empty type filter ends up here and gets its own message.
            if (aBuilder.Length == 0)
            {
                aBuilder.Append(TranslationController.tr("No Types selected;", this));
            }

            myFilterControl.ToolFilterInfo = aBuilder.ToString();
        }

        private void removeFilterMaterial(Material aMaterial)
        {
            // Used as the ForEach callback that drops materials no longer available from the
            // filter controller.
            this.PritalioController.FilterController.Materials.Remove(aMaterial);
        }

        private ToolNode searchNode(ToolClass theToolClass, bool isForceCreate)
        {
            bool isCreated = false;
            // Convenience overload for callers that don't need to know whether a node was created.
            return searchNode(theToolClass, isForceCreate, ref isCreated);
        }

        /// <summary>
        /// Only the tree's top-level nodes are searched, with ToolClass.IsEqual; the loop does not
        /// stop, so the last match wins.
        /// </summary>
        private ToolNode searchNode(ToolClass theToolClass, bool isForceCreate, ref bool isCreated)
        {
            ToolNode findToolNode = null;
            isCreated = false;

            if (ToolClass.IsValid(theToolClass))
            {
                IEnumerator aTreeNodes = myToolsTreeView.Nodes.GetEnumerator();

                while (aTreeNodes.MoveNext())
                {
                    ToolNode aToolNode = (TreeNode)aTreeNodes.Current as ToolNode;
                    if ((aToolNode != null) && aToolNode.ToolClass.IsEqual(theToolClass))
                    {
                        findToolNode = aToolNode;
                    }
                }

                // With isForceCreate a missing node is built with its image keys but not added to
                // the tree; the caller must add it. In UpdateTreeView the tree has just been
                // cleared and nodes are added only after the loop, so there a new node is always
                // created.
                if ((null == findToolNode) && isForceCreate)
                {
                    findToolNode = new ToolNode(theToolClass);
                    findToolNode.ImageKey = ImageListHandler.ToolNodeImageKey(findToolNode);
                    findToolNode.SelectedImageKey = findToolNode.ImageKey;
                    isCreated = true;
                }
            }
            return findToolNode;
        }

        private TaskNode searchNode(ToolNode theToolNode, ToolTask theToolTask, bool isForceCreate)
        {
            bool isCreated = false;
            return searchNode(theToolNode, theToolTask, isForceCreate, ref isCreated);
        }

        /// <summary>
        /// Searches the given tool node's TaskNodes with ToolTask.IsEqual. A null tool node or an
        /// invalid task returns null, even when isForceCreate is set.
        /// </summary>
        private TaskNode searchNode(ToolNode theToolNode, ToolTask theToolTask, bool isForceCreate, ref bool isCreated)
        {
            TaskNode findTaskNode = null;
            isCreated = false;

            if ((null != theToolNode) && ToolTask.IsValid(theToolTask))
            {
                foreach (TaskNode aTask in theToolNode.TaskNodes)
                {
                    if ((null != aTask) && (aTask.Task.IsEqual(theToolTask)))
                    {
                        findTaskNode = aTask;
                    }
                }

                if ((null == findTaskNode) && isForceCreate)
                {
                    // Like the tool overload, the new task node is not attached here;
                    // UpdateTreeView adds it through AddTaskNode.
                    findTaskNode = new TaskNode(theToolTask);
                    findTaskNode.ImageKey = ImageListHandler.TaskNodeImageKey(findTaskNode);
                    findTaskNode.SelectedImageKey = findTaskNode.ImageKey;
                    isCreated = true;
                }
            }
            return findTaskNode;
        }
        #endregion

        #region Methods associated with tree view handling
        public void UpdateTreeView(ToolClass theSelectedToolClass)
        {
            // The rebuild must come first, because the selection setter looks for nodes that only
            // exist after it.
            UpdateTreeView();
            SelectedToolClass = theSelectedToolClass;
        }

        public void UpdateTreeView(ToolTask theSelectedToolTask)
        {
            // Same order as the tool overload: rebuild, then find and select the task node.
            UpdateTreeView();
            SelectedToolTask = theSelectedToolTask;
        }

        public override void UpdateTreeView()
        {
            // backup the selected node that we are able to select the previous selected node after the update
            ToolTask aPreviousSelectedToolTask = SelectedToolTask;
            // Selections are kept as model objects, not nodes, because every node is replaced
            // below and is found again through IsEqual.
            ToolClass aPreviousSelectedToolClass = SelectedToolClass;

            // Redrawing is suspended while the tree is rebuilt; every path out of this block must
            // reach EndUpdate.
            myToolsTreeView.BeginUpdate();

            // clear nodes because each tool list of a machine could contain different tools
            myToolsTreeView.Clear();

            // With no machine type the tree stays empty; the early return still ends the update so
            // the tree repaints.
            if (ControllerFormPritalio.MachineType == PritalioMachineType.PritalioMachineType_Undefined)
            {
                myToolsTreeView.EndUpdate();
                return;
            }

            // Nodes are sorted into three groups: standard tools keyed by their StandardTools
            // entry, dispensers, and other custom tools.
            Dictionary<StandardTools, ToolNode> stdToolNodes = new Dictionary<StandardTools, ToolNode>();
            List<ToolNode> customToolNodes = new List<ToolNode>();
            List<ToolNode> miscToolNodes = new List<ToolNode>();

            // create stdToolNodes dictionary mapping each std. tool with its standard tool node
            foreach (ToolClass toolClass in this.PritalioController.FilterController.FilteredTools())
            {
                if (ToolClass.IsValid(toolClass))
                {
                    // Force creation always yields a node here, with every filtered task attached
                    // before the node is grouped.
                    ToolNode toolNode = searchNode(toolClass, true);
                    if (null != toolNode)
                    {
                        foreach (ToolTask task in this.PritalioController.FilterController.FilteredTasks(toolClass))
                        {
                            TaskNode taskNode = searchNode(toolNode, task, true);
                            if (null != taskNode)
                            {
                                toolNode.AddTaskNode(taskNode);
                            }
                        }

                        // A class ID that maps to a known standard tool puts the node in the
                        // dictionary; Dictionary.Add throws if two filtered classes map to the
                        // same entry.
                        StandardTools tool = StandardToolIDs.ClassIDToTool(toolClass.ClassID);
                        if (tool != StandardTools.UNKNOWN)
                        {
                            stdToolNodes.Add(tool, toolNode);
                        }
                        else if (ControllerFormPritalio.SupportDispenser && (toolClass.Type == Core.Client.IContracts.Enumerations.Type.ToolType.Dispenser))
                        {
                            customToolNodes.Add(toolNode);
                        }
                        else if (toolClass.Custom)
                        {
                            miscToolNodes.Add(toolNode);
                        }
                        else
                        {
                            // Any tool that is neither standard, an allowed dispenser nor custom
                            // is dropped: it is never colored or added to the tree.
                            continue;
                        }

                        // Greys out tool nodes that ended up with no task nodes after filtering.
                        updateToolNodeColor(toolNode);
                    }
                }
            }

            // first add all standard tools to the tree view ordering them by the enumeration entries
            foreach (StandardTools tool in Enum.GetValues(typeof(StandardTools)))
            {
                // Standard tools are added in the enumeration's declaration order, and only those
                // that passed the filter.
                if (stdToolNodes.ContainsKey(tool))
                {
                    myToolsTreeView.Nodes.Add(stdToolNodes[tool]);
                }
            }

            // now add dispensers and other custom tools
            myToolsTreeView.Nodes.AddRange(customToolNodes.ToArray());
            // Custom tools go after dispensers.
            myToolsTreeView.Nodes.AddRange(miscToolNodes.ToArray());

            // Sort then reorders the siblings with ToolsViewSorter.
            myToolsTreeView.Sort();
            myToolsTreeView.EndUpdate();

            // A previous task is restored first, which also selects its tool. Only when no task
            // was selected is the tool class restored.
            if (ToolTask.IsValid(aPreviousSelectedToolTask))
            {
                SelectedToolTask = aPreviousSelectedToolTask;
            }
            else if (ToolClass.IsValid(aPreviousSelectedToolClass))
            {
                SelectedToolClass = aPreviousSelectedToolClass;
            }

            // If the tree is empty or the restore found nothing, the panel is cleared so it
            // doesn't keep showing a tool that is no longer listed.
            if (!((myToolsTreeView.Nodes.Count > 0) && ((myToolsTreeView.SelectedNode is ToolNode) || (myToolsTreeView.SelectedNode is TaskNode))))
            {
                myToolPanel.SetSelectedTask(null);
            }
        }

        private void removeNode(ToolNode theToolNode)
        {
            // A null node (for example from a failed `as` cast) is ignored.
            if (null != theToolNode)
            {
                myToolsTreeView.Nodes.Remove(theToolNode);
            }
        }

        private void removeNode(TaskNode theTaskNode)
        {
            if (null != theTaskNode)
            {
                // Only task nodes whose parent is a ToolNode are removed; after removal the parent
                // is greyed if it has no tasks left.
                ToolNode aToolNode = theTaskNode.Parent as ToolNode;
                if (null != aToolNode)
                {
                    aToolNode.Nodes.Remove(theTaskNode);
                    updateToolNodeColor(aToolNode);
                }
            }
        }

        private void removeNode(ToolNode theToolNode, ToolTask theTaskObject)
        {
            if ((null != theToolNode) && (null != theTaskObject))
            {
                // When the task is found under the node it is removed through the node's own API.
                // Otherwise only the node's color is refreshed.
                TaskNode foundNode = theToolNode.SearchTaskNode(theTaskObject);
                if (null != foundNode)
                {
                    theToolNode.RemoveTaskNode(foundNode);
                }
                else
                {
                    updateToolNodeColor(theToolNode);
                }
            }
        }
        #endregion

        #region Functions for events of the main form elements
        private void InstalledTools_Click(object sender, EventArgs e)
        {
            // An edit session on the tool library is opened before the install dialog is shown.
            // This handler aborts it only on Cancel. The button is created invisible and OnLoad
            // disables it.
            Controller.ToolDataHandler.StartEditToolLibrary();

            GALDELIO.Core.ToolLibrary.GUIs.FormInstallPritalioTool aFormInstallPritalioTool;
            aFormInstallPritalioTool = new GALDELIO.Core.ToolLibrary.GUIs.FormInstallPritalioTool(Controller, SelectedToolClass);

            if (aFormInstallPritalioTool.ShowDialog() == DialogResult.Cancel)
            {
                Controller.ToolDataHandler.AbortEditToolLibrary();
            }
        }

        private void onFilterRequested(object sender, EventArgs e)
        {
            // Only opens the filter editor; nothing is refreshed here afterwards.
            this.PritalioController.ShowFilterEditor();
        }

        private void onMaterialEditorRequested(object sender, EventArgs e)
        {
            // Reached both from the materials button and from the filter control's request. After
            // the editor closes, the filter summary, tree and panel are refreshed in the same
            // order as in OnLoad.
            this.PritalioController.ShowMaterialEditor();
            UpdateFilterInfo();
            this.UpdateTreeView();
            UpdateToolInfo();
        }

        private void onMachineTypeChanged(object sender, EventArgs e)
        {
            // The choice is written to the controller type's static MachineType, which the rebuild
            // then reads.
            ControllerFormPritalio.MachineType = myFilterControl.MachineType;
            UpdateTreeView();
            UpdateToolInfo();
            // Same rule as in OnLoad: adding tools needs a defined machine type.
            myBtnAddTool.Enabled = !(ControllerFormPritalio.MachineType == PritalioMachineType.PritalioMachineType_Undefined);
        }
        #endregion

        #region Handling of Keys
        protected override bool ProcessCmdKey(ref Message theMsg, Keys theKeyData)
        {
            // Keys go to the controller only while the tree has focus. Returning true marks the
            // key as handled so the base form doesn't also act on it.
            if ((myToolsTreeView.Focused) && (PritalioController.ProcessKeyPress(theKeyData)))
            {
                return true;
            }
            return base.ProcessCmdKey(ref theMsg, theKeyData);
        }
        #endregion

        #region Helper Methods
        private ToolTask getLastSelectedTask()
        {
            ToolTask aToolTask = null;
            // Reads the base form's last selected node; anything other than a task node gives
            // null.
            TaskNode aOldToolTask = this.myLastSelectedNode as TaskNode;

            if (aOldToolTask != null)
                aToolTask = aOldToolTask.Task;

            return aToolTask;

        }

        private void updateToolNodeColor(ToolNode theToolNode)
        {
            if (theToolNode != null)
            {
                // A tool node with tasks uses the tree's normal text color; one with none uses
                // light grey, the same grey the buttons use for disabled text.
                if ((theToolNode.Nodes != null) && (theToolNode.Nodes.Count != 0))
                {
                    theToolNode.ForeColor = myToolsTreeView.ForeColor;
                }
                else
                {
                    theToolNode.ForeColor = Color.FromArgb(204, 204, 204);
                }
            }
        }
        #endregion

        /// <summary>
        /// Comparer that TreeView.Sort applies to sibling nodes. Tool nodes are ordered by up to
        /// three keys chosen by ToolSorting, task nodes by material and name, and any other pair by
        /// node text.
        /// </summary>
        class ToolsViewSorter : IComparer
        {
            private ToolSortType myToolSorting;
            private SortOrder mySortingOrder;

            [System.ComponentModel.DefaultValue(ToolSortType.ByName)]
            public ToolSortType ToolSorting
            {
                get { return myToolSorting; }
                set { myToolSorting = value; }
            }

            [System.ComponentModel.DefaultValue(SortOrder.Ascending)]
            public SortOrder SortingOrder
            {
                get { return mySortingOrder; }
                set { mySortingOrder = value; }
            }

            public int Compare(object x, object y)
            {
                int theResult = 0;
                ToolNode p = x as ToolNode;
                ToolNode y1 = y as ToolNode;

                // Two tool nodes compare by tool class, two task nodes by task; a mixed pair or
                // any other node falls back to comparing node text, reversed when descending.
                if ((p != null) && (y1 != null))
                {
                    theResult = CompareTools(p.ToolClass, y1.ToolClass);
                }
                else
                {
                    TaskNode x1 = x as TaskNode;
                    TaskNode y2 = y as TaskNode;
                    if ((x1 != null) && (y2 != null))
                    {
                        theResult = CompareTasks(x1.Task, y2.Task);
                    }
                    else
                    {
                        theResult = string.Compare((x as System.Windows.Forms.TreeNode).Text, (y as System.Windows.Forms.TreeNode).Text) * sortCoeff();
                    }
                }
                return theResult;
            }

            public int CompareTasks(ToolTask theFirstTask, ToolTask theSecondTask)
            {
                int theResult = 0;
                if (ToolTask.IsValid(theFirstTask) && ToolTask.IsValid(theSecondTask))
                {
                    // Tasks whose materials are both custom or both non-custom compare by name,
                    // always ascending because sortCoeff is not applied. Otherwise the non-custom
                    // material's task comes first.
                    if (theFirstTask.Material.Custom == theSecondTask.Material.Custom)
                        return string.Compare((theFirstTask.Name), (theSecondTask.Name));

                    if (theFirstTask.Material.Custom)
                        return 1;

                    return -1;
                }
                return theResult;
            }

            public int CompareTools(ToolClass theFirstTool, ToolClass theSecondTool)
            {
                int theResult;

                if (ToolClass.IsValid(theFirstTool) && ToolClass.IsValid(theSecondTool))
                {
                    // Each mode is a chain of three keys, and a later key is consulted only on a
                    // tie. For example, with ByName two tools both named "A" are ordered by type
                    // rank, then by diameter.
                    switch (ToolSorting)
                    {
                        case ToolSortType.ByType:
                            theResult = compareByTypes(theFirstTool, theSecondTool);
                            if (theResult != 0)
                                break;

                            theResult = compareByNames(theFirstTool, theSecondTool);
                            if (theResult != 0)
                                break;

                            theResult = compareByDiameters(theFirstTool, theSecondTool);
                            break;

                        case ToolSortType.ByName:
                            theResult = compareByNames(theFirstTool, theSecondTool);
                            if (theResult != 0)
                                break;

                            theResult = compareByTypes(theFirstTool, theSecondTool);
                            if (theResult != 0)
                                break;

                            theResult = compareByDiameters(theFirstTool, theSecondTool);
                            break;


                        case ToolSortType.ByDiameter:
                            theResult = compareByDiameters(theFirstTool, theSecondTool);
                            if (theResult != 0)
                                break;

                            theResult = compareByNames(theFirstTool, theSecondTool);
                            if (theResult != 0)
                                break;

                            theResult = compareByTypes(theFirstTool, theSecondTool);
                            break;

                        default:
                            // An unknown mode ranks all tools equal.
                            theResult = 0;
                            break;
                    }
                }
                else
                    theResult = 0;
                return theResult;
            }

            private int compareByTypes(ToolClass theFirstClass, ToolClass theSecondClass)
            {
                // Subtracts the type ranks and applies the direction. For example, Drill (4)
                // against Blade (3) gives 1 ascending, so Blade comes first; descending gives -1.
                int theResult = (sortNumberForType(theFirstClass) - sortNumberForType(theSecondClass)) * sortCoeff();
                return theResult;
            }

            private int compareByNames(ToolClass theFirstClass, ToolClass theSecondClass)
            {
                // Culture-sensitive name comparison, reversed when descending.
                int theResult = string.Compare((theFirstClass.Name), (theSecondClass.Name)) * sortCoeff();
                return theResult;
            }

            private int compareByDiameters(ToolClass theFirstClass, ToolClass theSecondClass)
            {
                // The diameter difference is scaled by 10000 and truncated to int, so diameters
                // closer than 1/10000 count as equal. For example, 1.00005 against 1.0 gives 0.5,
                // which truncates to 0 and passes the tie on to the next key.
                int theResult = (int)((((theFirstClass.DefaultParameterSet.Diameter) - (theSecondClass.DefaultParameterSet.Diameter))) * 10000) * sortCoeff();
                return theResult;
            }

            private static int sortNumberForType(ToolClass theToolClass)
            {
                int theResult;

                // Lower ranks sort first: 3-component dispensers (1), 1-component dispensers (2),
                // blades (3), drills (4), route-trace types (5 to 9), cooling (10), engraver (11),
                // plain dispenser (12). Drag tools and any unlisted type share rank 100.
                switch (theToolClass.Type)
                {
                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drill:
                        theResult = 4;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Dispenser:
                        theResult = 12;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drag_Unspecified:
                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drag_DiamondHard:
                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drag_DiamondSoft:
                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drag_Felt:
                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drag_Carbon:
                    case Core.Client.IContracts.Enumerations.Type.ToolType.Drag_Acrylic:
                        theResult = 100;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.RouteTrace_V:
                        theResult = 5;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Dispenser_1_Component:
                        theResult = 2;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.RouteTrace_U:
                        theResult = 6;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Dispenser_3_Component:
                        theResult = 1;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.RouteTrace_V_PU:
                        theResult = 7;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.RouteTrace_VU_PU:
                        theResult = 9;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.RouteTrace_U_PU:
                        theResult = 8;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Blade:
                        theResult = 3;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Cooling:
                        theResult = 10;
                        break;

                    case Core.Client.IContracts.Enumerations.Type.ToolType.Engraver:
                        theResult = 11;
                        break;

                    default:
                        theResult = 100;
                        break;
                }
                // Custom tools get 100 more, so every custom tool ranks after every non-custom
                // one; for example, a custom drill has rank 104, after a standard drag tool at
                // 100.
                if (theToolClass.Custom)
                    theResult += 100;
                return theResult;
            }

            private int sortCoeff()
            {
                // Only Descending flips the results; Ascending and None both keep the natural
                // order.
                if (SortingOrder == System.Windows.Forms.SortOrder.Descending)
                    return -1;
                return 1;
            }

            public ToolsViewSorter()
            {
                // These defaults match the DefaultValue attributes on the two properties.
                ToolSorting = ToolSortType.ByName;
                SortingOrder = System.Windows.Forms.SortOrder.Ascending;
            }
        }

        /// <summary>
        /// Selected through the form's SortingType property, which picks the key chain in
        /// CompareTools.
        /// </summary>
        public enum ToolSortType
        {
            ByType,
            ByName,
            ByDiameter
        }
    }
}
