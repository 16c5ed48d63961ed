namespace GALDELIO.Pritalio.Machines.UI {
  using System;
  using System.Windows.Forms;

  partial class TeachLaserPowerSensorForm {

/// <summary>
/// Erforderliche Designervariable.
/// </summary>
private System.ComponentModel.IContainer components = null;

/// <summary>
/// Verwendete Ressourcen bereinigen.
/// </summary>
/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
protected override void Dispose(bool disposing) {
if (disposing && (components != null)) {
components.Dispose();
}
base.Dispose(disposing);
}

#region Vom Komponenten-Designer generierter Code

/// <summary>
/// Erforderliche Methode für die Designerunterstützung.
/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
/// </summary>
private void InitializeComponent() {
this.buttonPrepareTeaching = new System.Windows.Forms.Button();
this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
this.label1 = new System.Windows.Forms.Label();
this.myLoggingListBox = new System.Windows.Forms.ListBox();
this.SuspendLayout();
// 
// buttonPrepareTeaching
// 
this.buttonPrepareTeaching.Location = new System.Drawing.Point(13, 12);
this.buttonPrepareTeaching.Name = "buttonPrepareTeaching";
this.buttonPrepareTeaching.Size = new System.Drawing.Size(159, 39);
this.buttonPrepareTeaching.TabIndex = 0;
this.buttonPrepareTeaching.Text = "buttonPrepareTeaching";
this.buttonPrepareTeaching.UseVisualStyleBackColor = true;
this.buttonPrepareTeaching.Click += new System.EventHandler(this.buttonPrepareTeaching_Click);
// 
// propertyGrid1
// 
this.propertyGrid1.Location = new System.Drawing.Point(178, 12);
this.propertyGrid1.Name = "propertyGrid1";
this.propertyGrid1.Size = new System.Drawing.Size(282, 237);
this.propertyGrid1.TabIndex = 2;
this.propertyGrid1.ToolbarVisible = false;
// 
// label1
// 
this.label1.AutoSize = true;
this.label1.Location = new System.Drawing.Point(22, 54);
this.label1.MaximumSize = new System.Drawing.Size(150, 0);
this.label1.MinimumSize = new System.Drawing.Size(150, 100);
this.label1.Name = "label1";
this.label1.Size = new System.Drawing.Size(150, 100);
this.label1.TabIndex = 3;
// 
// myLoggingListBox
// 
this.myLoggingListBox.FormattingEnabled = true;
this.myLoggingListBox.Location = new System.Drawing.Point(466, 12);
this.myLoggingListBox.Name = "myLoggingListBox";
this.myLoggingListBox.Size = new System.Drawing.Size(223, 238);
this.myLoggingListBox.TabIndex = 1;
// 
// TeachLaserPowerSensorForm
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(701, 307);
this.Controls.Add(this.label1);
this.Controls.Add(this.propertyGrid1);
this.Controls.Add(this.myLoggingListBox);
this.Controls.Add(this.buttonPrepareTeaching);
this.Name = "TeachLaserPowerSensorForm";
this.Text = "Teach Laser Power Sensor";
this.ResumeLayout(false);
this.PerformLayout();

}

#endregion

private Button buttonPrepareTeaching;
private ListBox myLoggingListBox;
private PropertyGrid propertyGrid1;
private Label label1;
  }
}
