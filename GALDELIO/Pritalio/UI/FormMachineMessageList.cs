using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.UI.Wizard;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Summary description for FormMachineMessageList.
  /// </summary>
  public class FormMachineMessageList : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
  {
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
     
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
     
      base.Dispose(disposing);
     
    }

    private delegate void addControlDelegate(Control theControl);

    #region Windows Form Designer generated code

    #region Variables
    
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    #endregion VAribles
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      myLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      myBaseMainPanel.SuspendLayout();
      SuspendLayout();
      // 
      // myBaseMainPanel
      // 
      myBaseMainPanel.AutoScroll = true;
      myBaseMainPanel.Controls.Add(myLayoutPanel);
      myBaseMainPanel.Size = new Size(526, 308);
      // 
      // myLayoutPanel
      // 
      myLayoutPanel.AutoScroll = true;
      myLayoutPanel.Dock = DockStyle.Fill;
      myLayoutPanel.FlowDirection = FlowDirection.LeftToRight;
      myLayoutPanel.Location = new Point(0, 26);
      myLayoutPanel.Name = "myLayoutPanel";
      myLayoutPanel.Size = new Size(526, 282);
      myLayoutPanel.TabIndex = 0;
      // 
      // FormMachineMessageList
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScroll = true;
      BackColor = Color.White;
      ClientSize = new Size(532, 318);
      Resizable = false;
      CloseIconVisible = false;
      Name = "MachineMessageList";
      myBaseMainPanel.ResumeLayout(false);
      ResumeLayout(false);
    }
    #endregion Windows Form Designer generated code

    /// <summary>
    /// The constructor for the FormMachineMessageList class
    /// </summary>
    public FormMachineMessageList()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Placeholder panel that is never shown; it keeps AddControl, ClearControls and GetControl
      // from hitting null before Show has run. Controls added here are not moved when Show
      // switches panels.
      myPanelToUse = new FlowLayoutPanel();
      myPanelToUse.AutoScroll = true;
    }

    #region Methods

    /// <summary>
    /// Show method
    /// </summary>
    public void Show()
    {
      // Select, where the controls should be shown. If the current wizard was
      // constructed with the E/C wizard we take the connecting steps panel. 
      Core.IContracts.IOperationController operationController = null;
      
      operationController = GALDELIO.Core.UI.UILogicController.OperationStack.CurrentOperation;
      
      if (operationController is OperationECWizard)
      {
        // Inside the E/C wizard the messages go into the wizard's connecting steps panel and this
        // form stays hidden, so base.Show is skipped.
        myPanelToUse = ((OperationECWizard)operationController).ConnectingStepsPanel;
        return;
      }
      else
      {
        myPanelToUse = myLayoutPanel;
      }

      base.Show();
    }

    /// <summary>
    /// AddControl method
    /// </summary>
    /// <param name="theControl"> theControl </param>
    public void AddControl(Control theControl)
    {
      // Messages may come from a non-UI thread; the call is marshalled onto the form's thread,
      // which blocks the caller until the control has been added.
      if (InvokeRequired)
      {
        Invoke(new addControlDelegate(AddControl), new object[]{theControl});
        return;
      }

      // Add the control
      theControl.Width = myPanelToUse.Width - theControl.Margin.Left - theControl.Margin.Right;
      // Adding can bring up the vertical scrollbar, which makes ClientSize narrower than Width, so
      // the fit check has to come after the Add.
      myPanelToUse.Controls.Add(theControl);
      myPanelToUse.Refresh();

      // Determine the width
      int width = myPanelToUse.ClientSize.Width -  theControl.Margin.Left - theControl.Margin.Right;

      // Check if the controls still fit into the panel
      if (theControl.Width > width)
      {
        // Every control shrinks to the same width, using the new control's margins. For example,
        // with a client width of 509 and margins of 3 and 3, each control becomes 503 wide.
        foreach (Control control in myPanelToUse.Controls)
        {
          control.Width = width;
        }

        myPanelToUse.Refresh();
      }

      // Keeps the newest message visible at the bottom of the list.
      myPanelToUse.ScrollControlIntoView(theControl);
    }

    /// <summary>
    /// ClearControls method
    /// </summary>
    public void ClearControls()
    {
      myPanelToUse.Controls.Clear();
    }

    /// <summary>
    /// GetControl method
    /// </summary>
    /// <param name="theIndex"> theIndex </param>
    public Control GetControl(int theIndex)
    {
      // An out-of-range index returns null rather than throwing.
      if (theIndex >= 0 && theIndex < myPanelToUse.Controls.Count)
      {
        return myPanelToUse.Controls[theIndex];
      }
      else
      {
        return null;
      }
    }

    #endregion Methods

    #region Membervariablen

    /// <summary>
    /// The myLayoutPanel field
    /// </summary>
    private FlowLayoutPanel myLayoutPanel;

    /// <summary>
    /// The myPanelToUse field
    /// </summary>
    private FlowLayoutPanel myPanelToUse;

    #endregion Membervariablen
  }
}
