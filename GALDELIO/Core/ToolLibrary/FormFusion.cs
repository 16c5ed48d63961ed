/*
 * Builds a Windows Forms tool-library window for fusion tools on top of FormLaserBase. The
 * constructor lays out the inherited panels, adds a FusionToolPanel, and then subscribes
 * onTaskChanged to that panel's TaskChanged event. When there are assigned toolpaths, deleting a
 * tool shows a warning that includes their count. Saving as a new tool creates a default tool and
 * copies the given task's parameters into it.
 */
#region Using directives

using System;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary.Events;
using System.Drawing;

#endregion

namespace GALDELIO.Core.ToolLibrary {
  internal partial class FormFusion : FormLaserBase {
    /*---------------------------------------------------------------------------------------------------*/
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Created in InitializeComponent and docked to fill myToolInfoBasePanel; the ToolPanel
    /// override returns it.
    /// </summary>
    private FusionToolPanel myToolPanel;
    /*---------------------------------------------------------------------------------------------------*/
    public FormFusion()
      : this(null) {

    }

    public FormFusion(ControllerFormFusion theController)
      : base(theController) {
      // This must run before installToolPanel, because ToolPanel stays null until myToolPanel is
      // created here.
      InitializeComponent();
      installToolPanel();
    }
    /*---------------------------------------------------------------------------------------------------*/
    protected override ToolPanel ToolPanel {
      get { return myToolPanel; }
    }
    /*---------------------------------------------------------------------------------------------------*/
    protected override void installToolPanel() {
      base.installToolPanel();

      // The cast with as gives null if ToolPanel is not a FusionToolPanel, and the next line would
      // then throw NullReferenceException.
      var laserPanel = ToolPanel as FusionToolPanel;
      laserPanel.TaskChanged += new EventHandler<EventTaskChanged>(onTaskChanged);
    }
    /*---------------------------------------------------------------------------------------------------*/
    protected override string GetDeleteWarningMessage(ToolClass theTool) {
      // The number of toolpaths using this tool picks the message: 0 falls back to the base
      // warning, while 3 passes the tool name and 3 to the translated format.
      var cnt = Controller.AssignedToolpaths(theTool);
      if (cnt == 0) {
        return base.GetDeleteWarningMessage(theTool);
      } else {
        return TranslationController.format("LKR0x41eb45cfbdadd4ed1358bbbb852d76_02", this, theTool.Name, cnt);
      }
    }
    /*---------------------------------------------------------------------------------------------------*/
    public override bool SaveAsNewTool(ToolTask theToolTask) {
      // Parameters are copied only when createDefaultTool succeeds; otherwise false is returned
      // and newTool is not touched.
      var result = createDefaultTool(out ToolTask newTool);
      if (result)
        Controller.ToolDataHandler.CopyToolTaskParameters(theToolTask, newTool);
      return result;
    }
    /*---------------------------------------------------------------------------------------------------*/
    #region DISPOSE
    /*---------------------------------------------------------------------------------------------------*/
    protected override void Dispose(bool disposing) {
      // Owned components are released only on an explicit Dispose, not from a finalizer, and the
      // base class disposes afterwards either way.
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    /*---------------------------------------------------------------------------------------------------*/
    #endregion DISPOSE
    /*---------------------------------------------------------------------------------------------------*/
    #region LAYOUT
    /*---------------------------------------------------------------------------------------------------*/
    private void InitializeComponent() {
      myToolPanel = new FusionToolPanel();

      myToolInfoBasePanel.SuspendLayout();
      SuspendLayout();

      myToolsTreeView.LineColor = Color.Black;
      myToolsTreeView.Size = new System.Drawing.Size(351, 694);

      myAdditionalBtnPanel.Size = new System.Drawing.Size(527, 41);

      myToolInfoBasePanel.Controls.Add(myToolPanel);

      myToolInfoBasePanel.Size = new System.Drawing.Size(409, 719);
      myToolInfoBasePanel.AutoSize = true;

      myAdditionalBtnPanel2.Size = new System.Drawing.Size(534, 43);
      myBaseMainPanel.Size = new System.Drawing.Size(794, 835);
      myBaseMainPanel.AutoSize = true;

      myToolPanel.AvailableOperations = LaserToolPanel.AvailableTaskOperations.CopyPaste;
      myToolPanel.BackColor = Color.White;
      myToolPanel.CurrentTask = null;
      myToolPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      myToolPanel.Location = new System.Drawing.Point(0, 0);
      myToolPanel.Name = "myToolPanel";
      myToolPanel.Size = new System.Drawing.Size(409, 719);
      myToolPanel.TabIndex = 0;
      myToolPanel.AutoSize = true;

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(800, 845);
      this.Name = "FormFusion";
      this.ShowIcon = false;
      this.LocKey = "LKR0x14a601a42470c8ff";

      myToolInfoBasePanel.ResumeLayout(false);

      ResumeLayout(false);
    }
    /*---------------------------------------------------------------------------------------------------*/
    #endregion LAYOUT
    /*---------------------------------------------------------------------------------------------------*/
  }
}
