/*
 * Lets the user pick a machine type from a given list and raises ConnectCalled when the button is
 * clicked, and the choice is read through SelectedPritalio. SetEnabled enables or disables the
 * combo box and the button together and may be called from any thread.
 */
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.UI
{
  public class PickMachineAndConnectDialog : FormBase
  {
    private IContainer components = (IContainer) null;
    /// <summary>
    /// Backing delegate for ConnectCalled; it is null while nobody is subscribed.
    /// </summary>
    private EventHandler<EventArgs> connectCalled;
    private ComboBox comboBoxMachineTypes;
    private Button buttonConnectAndStartup;

    protected override void Dispose(bool flag)
    {
      if (flag && this.components != null)
        this.components.Dispose();
      base.Dispose(flag);
    }

    private void InitializeComponent()
    {
      this.comboBoxMachineTypes = new ComboBox();
      this.buttonConnectAndStartup = new Button();
      this.SuspendLayout();
      this.comboBoxMachineTypes.FormattingEnabled = true;
      this.comboBoxMachineTypes.Location = new System.Drawing.Point(31, 88);
      this.comboBoxMachineTypes.Name = "comboBoxMachineTypes";
      this.comboBoxMachineTypes.Size = new System.Drawing.Size(216, 21);
      this.comboBoxMachineTypes.TabIndex = 0;
      this.buttonConnectAndStartup.Location = new System.Drawing.Point(76, 148);
      this.buttonConnectAndStartup.Name = "buttonConnectAndStartup";
      this.buttonConnectAndStartup.Size = new System.Drawing.Size(110, 60);
      this.buttonConnectAndStartup.TabIndex = 1;
      this.buttonConnectAndStartup.Text = "Connect And Startup";
      this.buttonConnectAndStartup.UseVisualStyleBackColor = true;
      this.buttonConnectAndStartup.Click += new System.EventHandler(this.buttonConnectAndStartup_Click);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(292, 273);
      this.Controls.Add((Control) this.buttonConnectAndStartup);
      this.Controls.Add((Control) this.comboBoxMachineTypes);
      this.Name = "PickMachineAndConnectDialog";
      this.Text = "GALDELIO.Pritalio.Production.SetUpTool";
      this.ResumeLayout(false);
    }

    private void fireConnectCalled()
    {
      // With no subscribers, a click has no effect.
      if (connectCalled == null)
        return;
      connectCalled((object) this, new EventArgs());
    }

    /// <summary>
    /// The first allowed machine becomes the initial selection; with an empty list nothing is
    /// selected and SelectedPritalio returns UNDEFINED.
    /// </summary>
    public PickMachineAndConnectDialog(List<PritalioTypes> theAllowedMachines)
    {
      this.InitializeComponent();
      this.comboBoxMachineTypes.Items.Clear();
      foreach (PritalioTypes theAllowedMachine in theAllowedMachines)
      {
        this.comboBoxMachineTypes.Items.Add((object) theAllowedMachine);
        if (this.comboBoxMachineTypes.SelectedItem == null)
          this.comboBoxMachineTypes.SelectedItem = (object) theAllowedMachine;
      }
      this.Icon = GALDELIO.Core.UI.Common.CoreResources.Icons.ModifyApplicationSettings;
    }

    public PritalioTypes SelectedPritalio
    {
      get
      {
        // An item that is not a PritalioTypes value also yields UNDEFINED rather than throwing on
        // the cast.
        if (this.comboBoxMachineTypes.SelectedItem != null && this.comboBoxMachineTypes.SelectedItem is PritalioTypes)
          return (PritalioTypes) this.comboBoxMachineTypes.SelectedItem;
        return PritalioTypes.UNDEFINED;
      }
      set
      {
        // A type that is not in the list is added first, so assigning any value leaves it
        // selected.
        if (!this.comboBoxMachineTypes.Items.Contains((object) value))
          this.comboBoxMachineTypes.Items.Add((object) value);
        this.comboBoxMachineTypes.SelectedItem = (object) value;
      }
    }

    private void buttonConnectAndStartup_Click(object theSender, EventArgs theE)
    {
      this.fireConnectCalled();
    }

    /// <summary>
    /// Matches SetEnabled's signature so that Invoke can call it.
    /// </summary>
    private delegate void SetEnabledDelegate(bool isEnabled);

    public void SetEnabled(bool isEnabled)
    {
      // When called from another thread, the method calls itself again through Invoke, which
      // blocks until the UI thread has applied the change.
      if (this.InvokeRequired)
      {
        SetEnabledDelegate setEnabledDelegate = new SetEnabledDelegate(SetEnabled);
        this.Invoke(setEnabledDelegate, (object) isEnabled);
      }
      else
      {
        this.comboBoxMachineTypes.Enabled = isEnabled;
        this.buttonConnectAndStartup.Enabled = isEnabled;
      }
    }

    /// <summary>
    /// These explicit accessors forward subscriptions to the private delegate that
    /// fireConnectCalled invokes.
    /// </summary>
    public event EventHandler<EventArgs> ConnectCalled
    {
      add
      {
        this.connectCalled += value;
      }
      remove
      {
        this.connectCalled -= value;
      }
    }
  }
}
