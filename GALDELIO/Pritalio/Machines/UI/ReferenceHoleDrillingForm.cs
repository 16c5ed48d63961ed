/*
 * A Windows Forms dialog that shows a reference-hole drilling parameter object in a property grid
 * and turns each button press into an operation event. Each of the seven buttons has a click
 * handler that passes one enum value to fireOperationCalled, which raises OperationCalled for
 * whoever subscribes. Parameters come in only through the Parameters setter, and the grid edits
 * that same object. The form carries out no operation itself; the subscriber decides what each
 * value means.
 */
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Operations;
using static GALDELIO.Pritalio.Machines.Operations.ReferenceHoleDrillingController;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{

  /// <summary>
  /// Form to set the drilling parameters for the reference holes.
  /// </summary>
  public class ReferenceHoleDrillingForm : FormBase
  {
    private IContainer components;

    private TableLayoutPanel tableLayoutPanelMain;
    private PropertyGrid propertyGridParameters;
    private Button buttonDrillBoth;
    private Button buttonDrillFirst;
    private Button buttonDrillSecond;
    private Button buttonMoveFirst;
    private Button buttonMoveSecond;
    private Button buttonClose;
    private Button buttonStop;

    /// <summary>
    /// Raised on the UI thread from a click handler, with the chosen operation as the only payload.
    /// </summary>
    public event EventHandler<ReferenceHoleDrillingOperationsEventArgs> OperationCalled;

    /// <summary>
    /// With no subscriber, a button press is silently ignored; every button handler funnels through
    /// here, so the controller alone decides what each operation does.
    /// </summary>
    private void fireOperationCalled(ReferenceHoleDrillingOperations theOperation)
    {
      // Copying the delegate to a local before the null check would close the gap where the last
      // handler unsubscribes between the check and the call; as written, that race can raise
      // NullReferenceException.
      if (OperationCalled != null)
      {
        OperationCalled(this, new ReferenceHoleDrillingOperationsEventArgs(theOperation));
      }
    }

    public ReferenceHoleDrillingForm()
    {
      // The property grid is created here, so the Parameters setter must not be used before
      // construction finishes.
      InitializeComponent();
    }

    /// <summary>
    /// Write-only: the form never hands parameters back, so edits reach the controller through the
    /// shared object.
    /// </summary>
    public ReferenceHoleDrillingParameters Parameters
    {
      set
      {
        // Routed through ThreadSafeAccess so a controller running off the UI thread can push new
        // parameters; the grid edits the object in place.
        ThreadSafeAccess.SetPropertyGridObject(this, propertyGridParameters, value);
      }
    }

    private void buttonDrillBoth_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.DrillBoth);
    }

    private void buttonDrillFirst_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.DrillFirst);
    }

    private void buttonDrillSecond_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.DrillSecond);
    }

    private void buttonMoveFirst_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.MoveFirst);
    }

    private void buttonMoveSecond_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.MoveSecond);
    }

    /// <summary>
    /// The form does not close itself; it only reports Close, and the subscriber must act on it.
    /// </summary>
    private void buttonClose_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.Close);
    }

    private void buttonStop_Click(object sender, EventArgs e)
    {
      fireOperationCalled(ReferenceHoleDrillingOperations.Stop);
    }

    /// <summary>
    /// Only the designer container is released here; event subscribers are not detached.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null) components.Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// The 487-pixel width minus two 5-pixel edge columns leaves four columns of about 119 pixels,
    /// so a single-column button is 113 wide and a two-column button is 232. The rows are three
    /// 70-pixel button rows, a filler row that takes the spare height, and a 70-pixel row for Stop
    /// and Close. The grid spans columns 3–4 and rows 1–4.
    /// </summary>
    private void InitializeComponent()
    {
      tableLayoutPanelMain = new TableLayoutPanel();
      buttonDrillBoth = new Button();
      buttonMoveFirst = new Button();
      buttonDrillFirst = new Button();
      buttonDrillSecond = new Button();
      buttonMoveSecond = new Button();
      buttonClose = new Button();
      buttonStop = new Button();
      propertyGridParameters = new PropertyGrid();
      tableLayoutPanelMain.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanelMain
      // 
      tableLayoutPanelMain.ColumnCount = 6;
      tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
      tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
      tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
      tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
      tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
      tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
      tableLayoutPanelMain.Controls.Add(buttonDrillBoth, 1, 1);
      tableLayoutPanelMain.Controls.Add(buttonMoveFirst, 2, 2);
      tableLayoutPanelMain.Controls.Add(propertyGridParameters, 3, 1);
      tableLayoutPanelMain.Controls.Add(buttonDrillFirst, 1, 2);
      tableLayoutPanelMain.Controls.Add(buttonDrillSecond, 1, 3);
      tableLayoutPanelMain.Controls.Add(buttonMoveSecond, 2, 3);
      tableLayoutPanelMain.Controls.Add(buttonClose, 4, 5);
      tableLayoutPanelMain.Controls.Add(buttonStop, 1, 5);
      tableLayoutPanelMain.Dock = DockStyle.Fill;
      tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      tableLayoutPanelMain.RowCount = 7;
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
      tableLayoutPanelMain.Size = new System.Drawing.Size(487, 356);
      tableLayoutPanelMain.TabIndex = 0;
      // 
      // buttonDrillBoth
      // 
      buttonDrillBoth.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      tableLayoutPanelMain.SetColumnSpan(buttonDrillBoth, 2);
      buttonDrillBoth.Location = new System.Drawing.Point(8, 15);
      buttonDrillBoth.Name = "buttonDrillBoth";
      buttonDrillBoth.Size = new System.Drawing.Size(232, 50);
      buttonDrillBoth.TabIndex = 1;
      buttonDrillBoth.Text = "Drill both";
      buttonDrillBoth.UseVisualStyleBackColor = true;
      buttonDrillBoth.Click += buttonDrillBoth_Click;
      // 
      // buttonMoveFirst
      // 
      buttonMoveFirst.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      buttonMoveFirst.Location = new System.Drawing.Point(127, 85);
      buttonMoveFirst.Name = "buttonMoveFirst";
      buttonMoveFirst.Size = new System.Drawing.Size(113, 50);
      buttonMoveFirst.TabIndex = 4;
      buttonMoveFirst.Text = "Move 1.";
      buttonMoveFirst.UseVisualStyleBackColor = true;
      buttonMoveFirst.Click += buttonMoveFirst_Click;
      // 
      // buttonDrillFirst
      // 
      buttonDrillFirst.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      buttonDrillFirst.Location = new System.Drawing.Point(8, 85);
      buttonDrillFirst.Name = "buttonDrillFirst";
      buttonDrillFirst.Size = new System.Drawing.Size(113, 50);
      buttonDrillFirst.TabIndex = 2;
      buttonDrillFirst.Text = "Drill 1.";
      buttonDrillFirst.UseVisualStyleBackColor = true;
      buttonDrillFirst.Click += buttonDrillFirst_Click;
      // 
      // buttonDrillSecond
      // 
      buttonDrillSecond.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      buttonDrillSecond.Location = new System.Drawing.Point(8, 155);
      buttonDrillSecond.Name = "buttonDrillSecond";
      buttonDrillSecond.Size = new System.Drawing.Size(113, 50);
      buttonDrillSecond.TabIndex = 3;
      buttonDrillSecond.Text = "Drill 2.";
      buttonDrillSecond.UseVisualStyleBackColor = true;
      buttonDrillSecond.Click += buttonDrillSecond_Click;
      // 
      // buttonMoveSecond
      // 
      buttonMoveSecond.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      buttonMoveSecond.Location = new System.Drawing.Point(127, 155);
      buttonMoveSecond.Name = "buttonMoveSecond";
      buttonMoveSecond.Size = new System.Drawing.Size(113, 50);
      buttonMoveSecond.TabIndex = 5;
      buttonMoveSecond.Text = "Move 2.";
      buttonMoveSecond.UseVisualStyleBackColor = true;
      buttonMoveSecond.Click += buttonMoveSecond_Click;
      // 
      // buttonClose
      // 
      buttonClose.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      buttonClose.Location = new System.Drawing.Point(365, 291);
      buttonClose.Name = "buttonClose";
      buttonClose.Size = new System.Drawing.Size(113, 50);
      buttonClose.TabIndex = 6;
      buttonClose.Text = "Close";
      buttonClose.UseVisualStyleBackColor = true;
      buttonClose.Click += buttonClose_Click;
      // 
      // buttonStop
      // 
      buttonStop.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      buttonStop.Location = new System.Drawing.Point(8, 291);
      buttonStop.Name = "buttonStop";
      buttonStop.Size = new System.Drawing.Size(113, 50);
      buttonStop.TabIndex = 7;
      buttonStop.Text = "Stop";
      buttonStop.UseVisualStyleBackColor = true;
      buttonStop.Click += buttonStop_Click;
      // 
      // propertyGridParameters
      // 
      tableLayoutPanelMain.SetColumnSpan(propertyGridParameters, 2);
      tableLayoutPanelMain.SetRowSpan(propertyGridParameters, 4);
      propertyGridParameters.Dock = DockStyle.Fill;
      propertyGridParameters.HelpVisible = false;
      propertyGridParameters.Location = new System.Drawing.Point(246, 8);
      propertyGridParameters.Name = "propertyGridParameters";
      propertyGridParameters.Size = new System.Drawing.Size(232, 270);
      propertyGridParameters.TabIndex = 0;
      // 
      // ReferenceHoleDrillingForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(487, 356);
      Controls.Add(tableLayoutPanelMain);
      Name = "ReferenceHoleDrillingForm";
      Text = "Reference hole drilling";
      tableLayoutPanelMain.ResumeLayout(false);
      ResumeLayout(false);

    }
  }
}
