/*
 * Shows a tool-library window that lists the data handler's tool classes as a flat tree and hands
 * the tasks of the selected class to a FusionToolPanel. The tree's selected node is the shared
 * state: SelectedToolClass reads and writes it, and a selection change enables the delete button
 * and reloads the task panel through UpdateTaskView. SelectedToolTask goes through the same path,
 * selecting the task's class first and only then making the task current in the panel. Adding a
 * tool prompts for names until one is accepted or the prompt is cancelled, then creates a first
 * task with the first available material. InitializeComponent must run before installToolPanel,
 * because the panel it creates is what ToolPanel returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.ToolLibrary.Events;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using System.Linq;

namespace GALDELIO.Core.ToolLibrary
{
    internal class FormLaser : FormMain, TestGUIFormInterface
    {
        #region constructor

        /// <summary>
        /// Chains to the controller constructor with null; OnLoad then finds no controller, shows
        /// an error and leaves the tree empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FormLaser()
            : this(null)
        {
        }

        /// <summary>
        /// Returns the FusionToolPanel built in InitializeComponent; the field is null until that
        /// call, so the constructor has to create it before anything reads this property.
        /// </summary>
        protected override ToolPanel ToolPanel
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.myToolPanel;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal FormLaser(ControllerFormLaser theControllerFormLaser)
            : base(theControllerFormLaser)
        {
            // Order matters: installToolPanel casts ToolPanel and subscribes to its TaskChanged
            // event, which needs the panel that InitializeComponent assigns.
            InitializeComponent();
            this.installToolPanel();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void installToolPanel()
        {
            // The cast succeeds because ToolPanel returns the field typed as FusionToolPanel.
            base.installToolPanel();
            ((FusionToolPanel)this.ToolPanel).TaskChanged += new System.EventHandler<EventTaskChanged>(onTaskChanged);
        }

        #endregion

        #region TestGUIFormInterface

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ShowTestGui()
        {
            // Opens the window modally, so the call returns only after the user closes it.
            this.ShowDialog();
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a controller or a data handler there is nothing to list, so a translated
            // error is shown and no tree is built.
            if ((this.Controller == null) || (this.Controller.ToolDataHandler == null))
            {
                CProMessageBox.ShowError(TranslationController.tr("MSG_LOAD_EXCEPTION", this), TranslationController.tr("MSG_NO_DATA_LOADED", this));
                return;
            }
            this.UpdateTreeView();
            // Falls back to the first class only when UpdateTreeView could not restore an earlier
            // selection and at least one class exists.
            if (SelectedToolClass == null && this.myToolsTreeView.Nodes.Count > 0)
            {
                this.myToolsTreeView.SelectedNode = this.myToolsTreeView.Nodes[0];
            }
        }

        #region tree & task view

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void UpdateTreeView()
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the tree is not repainted once per
            // added node.
            this.myToolsTreeView.BeginUpdate();

            // The selection is read before Clear removes the nodes, then restored below by
            // matching ToolClass.IsEqual against the new nodes.
            ToolClass preSelectedTool = GetLastSelectedTool();

            ToolTaskFilter filter = new ToolTaskFilter();
            filter.IsAvailable = FilterOption.NotDefined;

            this.myToolsTreeView.Nodes.Clear();

            ToolClassFilter toolClassFilter = new ToolClassFilter();
            foreach (ToolClass toolClass in this.Controller.ToolDataHandler.GetFilteredToolClasses(toolClassFilter))
            {
                // Each class becomes one top-level node; SelectedToolClass searches only this top
                // level.
                ToolNode node = new ToolNode(toolClass);
                this.myToolsTreeView.Nodes.Add(node);

                filter.ToolClassList.Clear();
                filter.ToolClassList.Add(toolClass);
            }

            SelectedToolClass = preSelectedTool;

            this.myToolsTreeView.EndUpdate();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateTaskView()
        {
            ToolClass Toolclass = this.SelectedToolClass;

            // For a null or invalid class the panel receives null instead of a list.
            if (ToolClass.IsValid(Toolclass))
            {
                ToolTaskFilter filter = new ToolTaskFilter();
                filter.IsAvailable = FilterOption.NotDefined;
                filter.ToolClassList.Add(Toolclass);


                List<ToolTask> foundTasks = new List<ToolTask>();
                foundTasks.AddRange(this.Controller.ToolDataHandler.GetFilteredToolTasks(filter));

                this.updateTasksControl(foundTasks);
            }
            else
            {
                this.updateTasksControl(null);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void onTreeSelectedChanged(object theSender, TreeViewEventArgs theEvent)
        {
            ToolClass selectedTool = this.SelectedToolClass;
            // Delete is enabled only while a valid class is selected, and the task view is
            // refreshed before the base handler runs.
            this.myBtnDeleteTool.Enabled = ToolClass.IsValid(selectedTool);
            this.UpdateTaskView();
            base.onTreeSelectedChanged(theSender, theEvent);
        }
        #endregion

        #region view support methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateTasksControl(List<ToolTask> theTasks)
        {
            // Every task-list update of the panel goes through this method.
            this.ToolPanel.SetSelectedTasks(theTasks);
        }
        #endregion

        #region Request methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void OnAddToolRequested()
        {
            ControllerAddTool controllerAddTool = new ControllerAddTool(null, null);

            ToolClass addedTool = null;
            string toolName = string.Empty;
            // Each pass passes the previous name back into the prompt; an empty or null answer
            // cancels with nothing changed, and a null result from AddTool is reported as an
            // existing name and the user is asked again.
            while (addedTool == null)
            {
                toolName = controllerAddTool.GetNewToolName(toolName);
                if (string.IsNullOrEmpty(toolName))
                {
                    return;
                }

                addedTool = this.Controller.AddTool(toolName);
                if (addedTool == null)
                {
                    CProMessageBox.ShowErrorOn(this, TranslationController.tr("FRM_CANT_ADD_TOOL", this),
                                               TranslationController.tr("MSG_TOOL_ALREADY_EXISTS", this));
                }
            }

            if (addedTool != null)
            {
                ToolTask task = new ToolTask();
                task.ToolClass = addedTool;

                // Only the first material returned is used; with no materials the error below is
                // shown and the class added by AddTool gets no task here.
                IEnumerator<Material> enumerator = this.Controller.ToolDataHandler.GetAvailableMaterials().GetEnumerator();
                if (enumerator.MoveNext())
                {
                    task.Material = enumerator.Current;
                    task.SpindleType = SpindleType.Normal;
                    task.Name = toolName;

                    this.Controller.ToolDataHandler.AddToolByTask(task);
                    // The tree is rebuilt before SelectedToolTask is set so the setter can find
                    // the new class's node.
                    this.UpdateTreeView();
                    this.SelectedToolTask = task;

                    ToolTaskFilter filter = new ToolTaskFilter(addedTool);
                    filter.IsAvailable = FilterOption.NotDefined;
                    filter.IsEnabled = FilterOption.NotDefined;

                    // With both availability and enabled filters left NotDefined, a count of 1
                    // means the new task is the class's only task, so its current parameter set is
                    // copied as the class default and saved.
                    if (this.Controller.ToolDataHandler.GetFilteredToolTasks(filter).Count() == 1)
                    {
                        addedTool.DefaultParameterSet = new DefaultParameterSet(task.CurrentParameterSet);
                        this.Controller.ToolDataHandler.UpdateToolParameters(addedTool);
                    }
                }
                else
                {
                    CProMessageBox.ShowErrorOn(this, TranslationController.tr("FRM_CANT_ADD_TOOL", this), TranslationController.tr("MSG_NO_ANY_MATERIALS_FOUND", this));
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void OnDeleteToolRequested()
        {
            // Does nothing without a selected class; the deletion happens only if the user answers
            // Yes.
            if (this.SelectedToolClass != null)
            {
                DialogResult dr = CProMessageBox.ShowDialogOn(this, TranslationController.tr("MSG_CONFIRM_DELETE_TOOL_TITLE", this),
                                                              TranslationController.tr("MSG_CONFIRM_DELETE_TOOL_INFO", this),
                                                              MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    this.Controller.DeleteTool(this.SelectedToolClass);
                    // After deletion the selection is cleared and the tree rebuilt, so
                    // UpdateTaskView sees no valid class and passes null to the panel.
                    this.SelectedToolClass = null;
                    this.UpdateTreeView();
                    this.UpdateTaskView();
                }
            }
        }

        #endregion

        #region Property-implementation

        public override ToolTask SelectedToolTask
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ((FusionToolPanel)this.ToolPanel).CurrentTask;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Finds the top-level node whose class equals the task's class; with no match the
                // class stays null and SelectedToolClass clears the tree selection.
                ToolClass toolClass = null;
                foreach (TreeNode node in this.myToolsTreeView.Nodes)
                {
                    ToolNode toolNode = node as ToolNode;
                    if ((toolNode != null) && (toolNode.ToolClass.IsEqual(value.ToolClass)))
                    {
                        toolClass = toolNode.ToolClass;
                        break;
                    }
                }
                this.SelectedToolClass = toolClass;
                // The task list is reloaded for the selected class before the task is made
                // current, and the panel's current task is set only when a matching node was
                // found.
                this.UpdateTaskView();
                if(toolClass != null)
                {
                ((FusionToolPanel)this.ToolPanel).CurrentTask = value;
                }
            }
        }

        public override ToolClass SelectedToolClass
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns null when nothing is selected or the selected node is not a ToolNode.
                if (this.myToolsTreeView.SelectedNode != null)
                {
                    ToolNode node = this.myToolsTreeView.SelectedNode as ToolNode;
                    if (node != null)
                    {
                        return node.ToolClass;
                    }
                }
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // An invalid value clears the selection, while a valid class that matches no node
                // leaves the current selection unchanged.
                if (ToolClass.IsValid(value))
                {
                    foreach (TreeNode node in myToolsTreeView.Nodes)
                    {
                        ToolNode toolNode = node as ToolNode;
                        if (toolNode != null && toolNode.ToolClass.IsEqual(value))
                        {
                            myToolsTreeView.SelectedNode = node;
                            break;
                        }
                    }
                }
                else
                {
                    myToolsTreeView.SelectedNode = null;
                }
            }
        }
        #endregion

        #region event handling

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void onTaskChanged(object sender, EventTaskChanged theEvent)
        {
            // Only forwards to the base handler; installToolPanel subscribes this method to the
            // panel's TaskChanged event.
            base.onTaskChanged(sender, theEvent);
        }

        #endregion

        #region Dispose

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region additional component-Codes

        private System.ComponentModel.IContainer components;
        private FusionToolPanel myToolPanel;

        /// <summary>
        /// Layout setup: creates myToolPanel, docks it to fill myToolInfoBasePanel and sizes the
        /// inherited panels while layout is suspended.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.myToolPanel = new GALDELIO.Core.ToolLibrary.FusionToolPanel();
            this.myToolInfoBasePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MyToolsTreeView
            // 
            this.myToolsTreeView.LineColor = System.Drawing.Color.Black;
            // 
            // MyAdditionalBtnPanel
            // 
            this.myAdditionalBtnPanel.Size = new System.Drawing.Size(527, 41);
            // 
            // MyToolInfoBasePanel
            // 
            this.myToolInfoBasePanel.Controls.Add(this.myToolPanel);
            this.myToolInfoBasePanel.Size = new System.Drawing.Size(409, 474);
            // 
            // MyAdditionalBtnPanel2
            // 
            this.myAdditionalBtnPanel2.Size = new System.Drawing.Size(534, 43);
            // 
            // MyBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(794, 590);
            // 
            // MyToolPanel
            // 
            this.myToolPanel.BackColor = System.Drawing.Color.White;
            this.myToolPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myToolPanel.Location = new System.Drawing.Point(0, 0);
            this.myToolPanel.Name = "myToolPanel";
            this.myToolPanel.Size = new System.Drawing.Size(409, 474);
            this.myToolPanel.TabIndex = 0;
            // 
            // FormLaser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "FormLaser";
            this.ShowIcon = false;
            this.myToolInfoBasePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
