#region Using directives
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace GALDELIO.Core.Client.UI
{
   public class FormClientSerialPortMonitor : FormClientView
   {
        /// <summary>
        /// This field hides the base class's private components field; each class disposes its own
        /// container before calling base.
        /// </summary>
        private IContainer components;
        private ListView listViewSerialComm;
 

        /// <summary>
        /// Form overrides dispose to clean up the component list.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Form Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            listViewSerialComm = new ListView();
            SuspendLayout();
            // 
            // listView1
            // 
            listViewSerialComm.Dock = DockStyle.Fill;
            listViewSerialComm.GridLines = true;
            listViewSerialComm.Location = new System.Drawing.Point(0, 0);
            listViewSerialComm.Name = "listView1";
            listViewSerialComm.Size = new System.Drawing.Size(607, 357);
            listViewSerialComm.TabIndex = 0;
            listViewSerialComm.UseCompatibleStateImageBehavior = false;
            listViewSerialComm.View = View.Details;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(607, 357);
            base.Controls.Add(listViewSerialComm);
            Name = "Form1";
            Text = "Client: SerialPorts";
            base.TopMost = true;
            ResumeLayout(false);
        }

         /// <summary>
         /// Gets the list view serial comm.
         /// </summary>
         /// <value>The list view serial comm.</value>
         public ListView ListViewSerialComm
         {
             // Exposed so callers can add columns and rows; the list starts with no columns in
             // Details view.
             get { return listViewSerialComm;}
         }       
    }
}
