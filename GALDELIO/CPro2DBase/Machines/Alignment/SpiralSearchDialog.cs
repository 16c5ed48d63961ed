/*
 * A Windows Forms dialog that shows a spiral search parameter object in a property grid and turns
 * clicks on its Start and Stop buttons into the StartCalled and StopCalled events. The dialog runs
 * no search itself: whoever subscribes to the events must react to them, and the Parameters setter
 * only passes an object on to the grid through ThreadSafeAccess. The grid fills the third column
 * and spans both middle rows, and the two buttons are stacked in the 80-pixel column beside it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility;


namespace GALDELIO.CPro2DBase.Machines.Alignment
{
  /// <summary>
  /// Dialog to view and set Spiral Search parameter.
  /// </summary>
  public class SpiralSearchDialog : FormBase
  {
    #region User Interface

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Framework method.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is released here, and only when Dispose is called explicitly
      // rather than from finalization.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Visual studio generated component initialization

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
      this.buttonStart = new System.Windows.Forms.Button();
      this.buttonStop = new System.Windows.Forms.Button();
      this.propertyGridParameters = new System.Windows.Forms.PropertyGrid();
      this.tableLayoutPanelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanelMain
      // 
      this.tableLayoutPanelMain.ColumnCount = 4;
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Controls.Add(this.buttonStart, 1, 1);
      this.tableLayoutPanelMain.Controls.Add(this.buttonStop, 1, 2);
      this.tableLayoutPanelMain.Controls.Add(this.propertyGridParameters, 2, 1);
      this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
      this.tableLayoutPanelMain.RowCount = 4;
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
      this.tableLayoutPanelMain.Size = new System.Drawing.Size(434, 347);
      this.tableLayoutPanelMain.TabIndex = 0;
      // 
      // buttonStart
      // 
      this.buttonStart.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonStart.Location = new System.Drawing.Point(8, 63);
      this.buttonStart.Name = "buttonStart";
      this.buttonStart.Size = new System.Drawing.Size(74, 51);
      this.buttonStart.TabIndex = 0;
      this.buttonStart.Text = "Start";
      this.buttonStart.UseVisualStyleBackColor = true;
      this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
      // 
      // buttonStop
      // 
      this.buttonStop.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.buttonStop.Location = new System.Drawing.Point(8, 231);
      this.buttonStop.Name = "buttonStop";
      this.buttonStop.Size = new System.Drawing.Size(74, 51);
      this.buttonStop.TabIndex = 1;
      this.buttonStop.Text = "Stop";
      this.buttonStop.UseVisualStyleBackColor = true;
      this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
      // 
      // propertyGridParameters
      // 
      this.propertyGridParameters.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGridParameters.HelpVisible = false;
      this.propertyGridParameters.Location = new System.Drawing.Point(88, 8);
      this.propertyGridParameters.Name = "propertyGridParameters";
      this.tableLayoutPanelMain.SetRowSpan(this.propertyGridParameters, 2);
      this.propertyGridParameters.Size = new System.Drawing.Size(338, 330);
      this.propertyGridParameters.TabIndex = 2;
      // 
      // SpiralSearchDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(434, 347);
      this.Controls.Add(this.tableLayoutPanelMain);
      this.Name = "SpiralSearchDialog";
      this.Text = "SpiralSearchDialog";
      this.tableLayoutPanelMain.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
    private System.Windows.Forms.Button buttonStart;
    private System.Windows.Forms.Button buttonStop;
    private System.Windows.Forms.PropertyGrid propertyGridParameters;

    #endregion User Interface

    #region Constructor

    /// <summary>
    /// Public constructor for the dialog.
    /// </summary>
    public SpiralSearchDialog()
    {
      // Creates the controls and hooks up the button Click handlers; without this call the Start
      // and Stop events could never be raised.
      this.InitializeComponent();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Parameter to show in the PropertyGrid.
    /// </summary>
    public SpiralSearchParameters Parameters
    {
      // The property has no getter, and the dialog keeps no field of its own for the object, so
      // the value cannot be read back through it.
      set
      {
        ThreadSafeAccess.SetPropertyGridObject(this, this.propertyGridParameters, value);
      }
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Public event handler for Start pressed.
    /// </summary>
    public event EventHandler<EventArgs> StartCalled;

    /// <summary>
    /// Event trigger method for Start pressed.
    /// </summary>
    private void fireStartCalled()
    {
      // With no subscriber, pressing Start has no effect.
      if (StartCalled != null)
      {
        StartCalled(this, new EventArgs());
      }
    }

    /// <summary>
    /// Public event handler for Stop pressed.
    /// </summary>
    public event EventHandler<EventArgs> StopCalled;

    /// <summary>
    /// Event trigger method for Stop pressed.
    /// </summary>
    private void fireStopCalled()
    {
      // With no subscriber, pressing Stop has no effect.
      if (StopCalled != null)
      {
        StopCalled(this, new EventArgs());
      }
    }
    #endregion

    #region UI Events

    /// <summary>
    /// Called by pressing Start button.
    /// </summary>
    private void buttonStart_Click(object sender, EventArgs e)
    {
      fireStartCalled();
    }

    /// <summary>
    /// Called by pressing Stop button.
    /// </summary>
    private void buttonStop_Click(object sender, EventArgs e)
    {
      fireStopCalled();
    }
    #endregion
  }       
}
