#pragma warning disable 1591

namespace GALDELIO.Pritalio.Machines.UI
{
    partial class PickMachineAndConnectDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxMachineTypes = new System.Windows.Forms.ComboBox();
            this.buttonConnectAndStartup = new System.Windows.Forms.Button();
            this.buttonSmcu4BoardExchange = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxMachineTypes
            // 
            this.comboBoxMachineTypes.FormattingEnabled = true;
            this.comboBoxMachineTypes.Location = new System.Drawing.Point(31, 47);
            this.comboBoxMachineTypes.Name = "comboBoxMachineTypes";
            this.comboBoxMachineTypes.Size = new System.Drawing.Size(216, 21);
            this.comboBoxMachineTypes.TabIndex = 0;
            // 
            // buttonConnectAndStartup
            // 
            this.buttonConnectAndStartup.BackColor = System.Drawing.SystemColors.Control;
            this.buttonConnectAndStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConnectAndStartup.Location = new System.Drawing.Point(31, 95);
            this.buttonConnectAndStartup.Name = "buttonConnectAndStartup";
            this.buttonConnectAndStartup.Size = new System.Drawing.Size(216, 89);
            this.buttonConnectAndStartup.TabIndex = 1;
            this.buttonConnectAndStartup.Text = "Connect";
            this.buttonConnectAndStartup.UseVisualStyleBackColor = false;
            this.buttonConnectAndStartup.Click += new System.EventHandler(this.buttonConnectAndStartup_Click);
            // 
            // buttonSmcu4BoardExchange
            // 
            this.buttonSmcu4BoardExchange.Location = new System.Drawing.Point(31, 238);
            this.buttonSmcu4BoardExchange.Name = "buttonSmcu4BoardExchange";
            this.buttonSmcu4BoardExchange.Size = new System.Drawing.Size(216, 23);
            this.buttonSmcu4BoardExchange.TabIndex = 2;
            this.buttonSmcu4BoardExchange.Text = "SMCU4 Board Exchange";
            this.buttonSmcu4BoardExchange.UseVisualStyleBackColor = true;
            this.buttonSmcu4BoardExchange.Click += new System.EventHandler(this.buttonSmcu4BoardExchange_Click);
            // 
            // PickMachineAndConnectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.buttonSmcu4BoardExchange);
            this.Controls.Add(this.buttonConnectAndStartup);
            this.Controls.Add(this.comboBoxMachineTypes);
            this.Name = "PickMachineAndConnectDialog";
            this.Text = "Select machine";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The combobox machine types.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMachineTypes;

        /// <summary>
        /// button for connect and startup.
        /// </summary>
        private System.Windows.Forms.Button buttonConnectAndStartup;

        /// <summary>
        /// The <c>SMCU4Board Exchange</c> button.
        /// </summary>
        private System.Windows.Forms.Button buttonSmcu4BoardExchange;
    }
}
#pragma warning restore 1591
