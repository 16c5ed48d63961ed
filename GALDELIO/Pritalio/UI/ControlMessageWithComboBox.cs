/*
 * Shows one combo box inside an OperationView dialog whose only button is Cancel. Callers fill the
 * choices through Items and read or set the choice through SelectedIndex. Every FormClosing
 * attempt is cancelled and handed to onClosePressed, so the base view decides how the dialog is
 * dismissed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.UI
{
  public class ControlMessageWithComboBox : OperationView
  {
    public ControlMessageWithComboBox()
    {
      InitializeComponent();

      FormClosing += onFormClosing;
    }

    private void onFormClosing(object theSender, FormClosingEventArgs theArgs)
    {
      // Cancelling stops this close outright. Whether the form then closes depends only on
      // onClosePressed.
      theArgs.Cancel = true;
      onClosePressed(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
    }

    public ComboBox.ObjectCollection Items
    {
      get
      {
        // Returns the combo box's own collection, so any additions or removals show in the list at
        // once.
        return myComboBox.Items;
      }
    }

    public int SelectedIndex
    {
      get
      {
        return myComboBox.SelectedIndex;
      }
      set
      {
        myComboBox.SelectedIndex = value;
      }
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      myComboBox = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
      this.myMainPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // myComboBox
      // 
      myComboBox.BackColor = System.Drawing.Color.White;
      myComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      myComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      myComboBox.ForeColor = System.Drawing.Color.Black;
      myComboBox.FormattingEnabled = true;
      myComboBox.Location = new System.Drawing.Point(84, 39);
      myComboBox.Name = "myComboBox";
      myComboBox.Size = new System.Drawing.Size(246, 24);
      myComboBox.TabIndex = 0;
      myComboBox.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SteelBlue;
      // 
      // myMainPanel
      // 
      myMainPanel.Controls.Add(myComboBox);
      myMainPanel.Size = new System.Drawing.Size(424, 103);
      // 
      // myUserBtnPanel
      // 
      myUserBtnPanel.Location = new System.Drawing.Point(0, 103);
      myUserBtnPanel.Size = new System.Drawing.Size(74, 39);
      // 
      // myBaseMainPanel
      // 
      myBaseMainPanel.Size = new System.Drawing.Size(424, 168);
      // 
      // ControlMessageWithComboBox
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(430, 178);
      ControlBox = false;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ControlMessageWithComboBox";
      Resizable = false;
      ShowDialogButtons = "Cancel";
      Text = "ControlMessageWithComboBox";
      VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.SteelBlue;
      myMainPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion Windows Form Designer generated code

    #region Private Members

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(System.Boolean disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      // The base Dispose runs whether or not disposing is true.
      base.Dispose(disposing);
    }

    #endregion  Private Members
#pragma warning restore 0168

    private System.ComponentModel.IContainer components;
    private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox myComboBox;
  }
}
