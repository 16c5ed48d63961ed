/*
 * Shows status messages in a docked list box, each prefixed with a time text from a TimeDate
 * formatter. AddStatusText can be called from any thread. Off the UI thread it re-invokes itself
 * through a delegate; on the UI thread it appends the line and scrolls to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core;

namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// Shows a scrolling list of time-stamped status messages.
    /// </summary>
  public class ControlStatusLog : ControlClient
  {
    #region Member Delegates

    private delegate void AddStatusTextCallback (string theStatusText);
    #endregion

    #region Member Fields

    private GALDELIO.Core.Utility.Text.TimeDate m_TimeDataFormatting;
    private System.ComponentModel.IContainer components;
    #endregion

    public ControlStatusLog()
    {
      InitializeComponent();
      m_TimeDataFormatting = new GALDELIO.Core.Utility.Text.TimeDate();
    }

    public void ClearStatusView()
    {
      // Unlike AddStatusText, this does not marshal to the UI thread, so it must be called on that
      // thread.
      listBoxStatus.Items.Clear();    
    }

    public void AddStatusText(String theStatusText)
    {
      if (InvokeRequired)
      {
        AddStatusTextCallback DelegateAddStatusTextCallback = new AddStatusTextCallback(AddStatusText);

        // Invoke waits until the UI thread has added the line, and the return keeps the calling
        // thread from touching the list box itself.
        Invoke(DelegateAddStatusTextCallback, new object[] { theStatusText });
        return;
      }

      string timeText;
      m_TimeDataFormatting.GetFormatted(1, out timeText);

      string aux = String.Format("{0} {1}", timeText, theStatusText);

      listBoxStatus.Items.Add(aux);

      // Selecting the last item scrolls it into view, and clearing the selection right after
      // leaves no row highlighted.
      listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
      listBoxStatus.SelectedIndex = -1;
    }
    
    protected override void Dispose( bool disposing )
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.listBoxStatus = new System.Windows.Forms.ListBox();
      this.SuspendLayout();
      // 
      // listBoxStatus
      // 
      this.listBoxStatus.BackColor = System.Drawing.Color.Black;
      this.listBoxStatus.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listBoxStatus.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.listBoxStatus.ForeColor = System.Drawing.Color.Lime;
      this.listBoxStatus.FormattingEnabled = true;
      this.listBoxStatus.HorizontalScrollbar = true;
      this.listBoxStatus.Location = new System.Drawing.Point(0, 0);
      this.listBoxStatus.Name = "listBoxStatus";
      this.listBoxStatus.Size = new System.Drawing.Size(492, 212);
      this.listBoxStatus.TabIndex = 2;
      // 
      // ControlStatusLog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.listBoxStatus);
      this.Name = "ControlStatusLog";
      this.Size = new System.Drawing.Size(492, 213);
      this.ResumeLayout(false);

    }

    #endregion Designer generated code
    #region Member Designer Fields
    private ListBox listBoxStatus;
    #endregion

  }
}
