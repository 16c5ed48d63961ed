/*
 * Shows laser tool classes in a tree view and the tasks of the selected class in a laser tool
 * panel. Changing the tree selection refreshes the task list through UpdateTaskView, which asks
 * the laser controller for every task of that class. Adding a tool creates a class through the
 * controller, adds a first task with the first available material, rebuilds the tree and selects
 * that task. Deleting a tool or a task first asks for confirmation, then deletes through the
 * controller and refreshes the views. installToolPanel wires the panel's task events, so the
 * panel's requests reach this form only after it has run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

using GALDELIO.Core;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Core.ToolLibrary
{
  internal partial class FormLaserBase: FormMain, TestGUIFormInterface
  {
    private IContainer components;

    /// <summary>
    /// The designer container is released only on explicit disposal; with disposing false, only the
    /// base cleanup runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Text = string.Empty;
    }

    /// <summary>
    /// Chains with a null controller, and OnLoad returns early whenever Controller is null.
    /// </summary>
    public FormLaserBase()
      : this(null)
    {
    }

    protected FormLaserBase(ControllerFormLaser theController)
      : base(theController)
    {
      InitializeComponent();
    }

    /// <summary>
    /// Hides the base property and yields null when the controller is not a ControllerFormLaser, so
    /// the task handlers below rely on the form being built with a laser controller.
    /// </summary>
    protected new ControllerFormLaser LaserController 
    {
      get { return this.Controller as ControllerFormLaser; }

    }

    protected override void installToolPanel()
    {
      // The base call comes first because it installs the panel whose events are subscribed here.
      base.installToolPanel ();
      (this.ToolPanel as LaserToolPanel).NewTaskRequested += onNewTaskRequested;
      (this.ToolPanel as LaserToolPanel).RemoveTaskRequested += onRemoveTaskRequested;
      (this.ToolPanel as LaserToolPanel).TaskChanged += this.onTaskChanged;
    }

    public override void ShowTestGui()
    {
      this.ShowDialog();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Designer and controller-less instances load no data.
      if (this.DesignMode) return;
      if (null == this.Controller)
        return;

      this.UpdateTreeView();

      // When the rebuild leaves nothing selected, selecting the first node changes the tree
      // selection. The early return leaves the task refresh to the selection-change handling
      // instead of doing it twice.
      if (null == this.SelectedToolClass && 0 < this.myToolsTreeView.Nodes.Count)
      {
        this.myToolsTreeView.SelectedNode = this.myToolsTreeView.Nodes[0];
        return;
      }

      UpdateTaskView();
    }

    /// <summary>
    /// Rebuilds all top-level nodes from the controller's tool classes, then re-selects the
    /// remembered class by equality through the SelectedToolClass setter. If that class is no
    /// longer listed, no node is selected.
    /// </summary>
    public override void UpdateTreeView()
    {
      // memorize current selection for this state
      ToolClass lcTool = this.GetLastSelectedTool();
      ToolClassFilter locFiter = new ToolClassFilter();

      // update all available tool classes
      using (IEnumerator<ToolClass> lenToolClasses =
        this.Controller.ToolDataHandler.GetFilteredToolClasses(locFiter).GetEnumerator())
      {
        // clear tool list and clear variables regarding selected tool class
        // disabling visual updates by BeginUpdate and EndUpdate
        this.myToolsTreeView.BeginUpdate();
        this.myToolsTreeView.Nodes.Clear();

        // append all tools
        while (lenToolClasses.MoveNext()) 
        {
          ToolClass loClass = lenToolClasses.Current;
          ToolNode loN = new ToolNode (loClass);
          this.myToolsTreeView.Nodes.Add(loN);
        }
      }
      // re-select last tool class
      this.SelectedToolClass = lcTool;

      // EndUpdate follows the re-selection, so the rebuild and the new selection are repainted
      // together.
      this.myToolsTreeView.EndUpdate();
    }


    public void UpdateTaskView()
    {
      ToolClass loClass = SelectedToolClass;
      // A missing or invalid class clears the panel with null. Otherwise the panel gets a
      // materialized list of the laser tasks.
      if (!ToolClass.IsValid(loClass))
      {
        this.ToolPanel.SetSelectedTasks(null);
        return;
      }
      else
      {
        this.ToolPanel.SetSelectedTasks(LaserController.GetAllLaserTasks(loClass).ToList<ToolTask>());
      }
    }



    protected override void onTreeSelectedChanged(object theSender, TreeViewEventArgs theEvent)
    {
      ToolClass toolClass = this.SelectedToolClass;
      // Deleting is allowed only for a valid class, and the task list is refreshed before the base
      // handler runs.
      myBtnDeleteTool.Enabled = ToolClass.IsValid(toolClass);
      UpdateTaskView();
      base.onTreeSelectedChanged (theSender, theEvent);
    }


    ///<summary>
    ///  Called when a new tool is requested. Creates a new tool with an available material.
    ///</summary>
    public override void OnAddToolRequested()
    {
      ToolTask loNewTaskX;
      createDefaultTool (out loNewTaskX);
    }


    /// <summary>
    /// Creates a new default tool, the new tool is added to the tool library.
    /// </summary>
    /// <param name="theNewToolTask">New default tool</param>
    /// <returns>True = successfully created</returns>
    protected bool createDefaultTool (out ToolTask theNewToolTask)
    {
      ControllerAddTool loAddTool = new ControllerAddTool(null, null);
      ToolClass         locClass  = null;
      theNewToolTask = null;
      string lcName = string.Empty;
      // Asks for names until the controller accepts one, passing the previous attempt back in. For
      // example, if AddTool rejects the first name, an error is shown and GetNewToolName is called
      // again with that name. A null or empty name ends with false and creates nothing.
      while (null == locClass)
      {
        lcName = loAddTool.GetNewToolName(lcName);
        if (string.IsNullOrEmpty(lcName))
          return false;
        locClass = Controller.AddTool(lcName);
        if (null == locClass)
        {
          CProMessageBox.ShowErrorOn(this, TranslationController.tr("Message02InternalToolDarken", this), TranslationController.tr("MessageBoxTitleNMB", this));
        }
      }

      ToolTask loTool = new ToolTask();
      loTool.ToolClass = locClass;

      // select material
      IEnumerator<Material> locEnumMaterials = Controller.ToolDataHandler.GetAvailableMaterials().GetEnumerator();
      // Only the first material offered is used. With no materials, false is returned after the
      // class has already been added.
      if (locEnumMaterials.MoveNext())
      {
        // set mode properties
        loTool.Material = locEnumMaterials.Current;
        loTool.SpindleType = SpindleType.kINVALID;
      }
      else
      {
        CProMessageBox.ShowErrorOn(this, TranslationController.tr("MessageBoxNoMaterial", this), TranslationController.tr("MessageBoxTitleNMB", this));
        return false;
      }
      loTool.Name = lcName;

      // add the default tool to the tool library
      Controller.ToolDataHandler.AddToolByTask(loTool);
      // The tree is rebuilt before selecting the task, because the SelectedToolTask setter looks
      // for the task's class among the tree nodes.
      this.UpdateTreeView();
      this.SelectedToolTask = loTool;

      // With both options NotDefined, the count covers every task of the class. A count of one
      // means this new task is the only one, so its current parameters become the class defaults
      // and are saved.
      ToolTaskFilter loTaskFilter = new ToolTaskFilter(locClass);
      // clear task filters:
      loTaskFilter.IsAvailable = FilterOption.NotDefined;
      loTaskFilter.IsEnabled = FilterOption.NotDefined;
      if (1 == Controller.ToolDataHandler.GetFilteredToolTasks(loTaskFilter).Count()) // first task of a brand new class
      {
        locClass.DefaultParameterSet = new DefaultParameterSet(loTool.CurrentParameterSet);
        Controller.ToolDataHandler.UpdateToolParameters(locClass);
      }
      theNewToolTask = loTool;

      return true;
    }
    #region Removing tools

    ///<summary>
    ///  Called when a remove-tool button was pressed
    ///</summary>
    public override void OnDeleteToolRequested()
    {
      ToolClass lcTool = SelectedToolClass;
      if (!ToolClass.IsValid(lcTool))
        return;
      
      DialogResult locDialogResult = CProMessageBox.ShowDialogOn (
        this, 
        TranslationController.tr ("MessageTitleDeleteToolClass", this),
        GetDeleteWarningMessage (lcTool),
        MessageBoxButtons.YesNo, 
        MessageBoxIcon.Exclamation
        );
      
      if (locDialogResult != DialogResult.Yes)
        return;
      
      // Runs only after an explicit Yes.
      Controller.DeleteTool(lcTool);
      
      // Selection is cleared, then the tree and the task list are rebuilt without the deleted
      // class.
      this.SelectedToolClass = null;
      UpdateTreeView();
      UpdateTaskView();
    }

    ///<summary>
    /// Called before a tool is deleted. Returns question text for delete warning message
    ///</summary>
    protected virtual string GetDeleteWarningMessage(ToolClass theTool)
    {
      // Virtual so derived forms can word the confirmation differently; the class name is inserted
      // into the translated text.
      return TranslationController.format("MessageBoxConfirmDeleteClass", this, theTool.Name);
    }


    #endregion


    /// <summary>
    /// The getter reads the panel's current task. The setter selects the tree node of the task's
    /// class, or no node when none matches, and then refreshes the task list. Only when the class
    /// was found does it set the panel task, so the task is chosen from a list that belongs to its
    /// class.
    /// </summary>
    public override ToolTask SelectedToolTask
    {
      get
      {
        return (this.ToolPanel as LaserToolPanel).CurrentTask;
      }
      set
      {
        ToolClass loClassToSelect = null;
        foreach (TreeNode loTreeNode in this.myToolsTreeView.Nodes)
        {
          ToolNode loToolNode = loTreeNode as ToolNode;
          if (null == loToolNode) continue;
          if (loToolNode.ToolClass.IsEqual(value.ToolClass))
          {
            loClassToSelect = loToolNode.ToolClass;
            break;
          }
        }
        this.SelectedToolClass = loClassToSelect;
        this.UpdateTaskView();
        if (null == loClassToSelect)
          return;
        (this.ToolPanel as LaserToolPanel).CurrentTask = value;
      }
    }

    public override ToolClass SelectedToolClass
    {
      get
      {
        if (null == this.myToolsTreeView.SelectedNode)
          return null;
        ToolNode loToolNode = this.myToolsTreeView.SelectedNode as ToolNode;
        if (null == loToolNode)
          return null;
        return loToolNode.ToolClass;
      }
      set 
      {
        // An invalid value clears the selection. Only top-level nodes are searched, and with no
        // match the previous selection stays.
        if (!ToolClass.IsValid(value))
        {
          this.myToolsTreeView.SelectedNode = null;
          return;
        }
        foreach (TreeNode loTreeNode in this.myToolsTreeView.Nodes)
        {
          ToolNode loToolNode = loTreeNode as ToolNode;
          //
          if (null == loToolNode) continue;
		 
          if (loToolNode.ToolClass.IsEqual(value))
          {
            this.myToolsTreeView.SelectedNode = loTreeNode;
            break;
          }
        }
      }
    }


    protected override void onTaskChanged(object sender, GALDELIO.Core.ToolLibrary.Events.EventTaskChanged theEvent)
    {
      // Only forwards to the base handler.
      base.onTaskChanged(sender, theEvent);
    }

    /// <summary>
    /// Creates a task in the same class as the panel's current task and copies the old task's
    /// parameters into it. It then saves the task and selects it. Nothing happens without a laser
    /// panel or a valid current task.
    /// </summary>
    protected virtual void onNewTaskRequested(object sender, EventArgs theEvent)
    {
      LaserToolPanel loPanel = (this.ToolPanel as LaserToolPanel);
      if (loPanel == null)
        return;
      ToolTask loOldTask = loPanel.CurrentTask;
      if (!ToolTask.IsValid(loOldTask))
        return;
      ToolTask loNewTask = this.LaserController.AddNewLaserToolTask(loOldTask.ToolClass);
      if (!ToolTask.IsValid(loNewTask))
      {
        CProMessageBox.ShowErrorOn(this, TranslationController.tr("MessageBoxNewTaskFailed", this), TranslationController.tr("MessageBoxTitleNMB", this));
        return;
      }
    
      // clone parameters  
      ToolTask.PasteParameters(loOldTask, loNewTask);

      this.LaserController.UpdateToolTask(loNewTask);
      // The list is refreshed before setting CurrentTask so that the new task is already in it.
      this.UpdateTaskView();

      loPanel.CurrentTask = loNewTask;
    }

    protected virtual void onRemoveTaskRequested(object sender, EventArgs theEvent)
    {
      LaserToolPanel loPanel = (this.ToolPanel as LaserToolPanel);
      if (loPanel == null)
        return;

      ToolTask loTask = loPanel.CurrentTask;
      if (!ToolTask.IsValid(loTask))
        return;

      // show warning message
      DialogResult locDialogResult = CProMessageBox.ShowDialogOn (
        this,
        TranslationController.tr ("MessageTitleDeleteToolClass", this),
        TranslationController.format ("MessageBoxConfirmDeleteTask", this, loTask.Name),
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Exclamation
        );
      
      // Any answer other than Yes leaves the task in place.
      if (locDialogResult != DialogResult.Yes)
        return;

      this.Controller.DeleteTask(loTask);

      // Only the list is refreshed here; no other task is selected in the panel.
      this.UpdateTaskView();
    }
  }
}
