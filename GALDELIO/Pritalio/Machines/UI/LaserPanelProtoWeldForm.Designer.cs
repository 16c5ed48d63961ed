namespace GALDELIO.Pritalio.Machines.UI
{
    partial class LaserPanelProtoWeldForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.RichTextBox();
            this.buttonGetLPStatus = new System.Windows.Forms.Button();
            this.buttonMoveToSensor = new System.Windows.Forms.Button();
            this.buttonStatus = new System.Windows.Forms.Button();
            this.buttonEL = new System.Windows.Forms.Button();
            this.buttonLDO0 = new System.Windows.Forms.Button();
            this.buttonLDO1 = new System.Windows.Forms.Button();
            this.buttonLP0 = new System.Windows.Forms.Button();
            this.buttonLP1 = new System.Windows.Forms.Button();
            this.buttonSetPowerW = new System.Windows.Forms.Button();
            this.buttonDL = new System.Windows.Forms.Button();
            this.buttonEL1 = new System.Windows.Forms.Button();
            this.commandBox = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxLC = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(13, 129);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(561, 184);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "";
            // 
            // buttonGetLPStatus
            // 
            this.buttonGetLPStatus.Location = new System.Drawing.Point(12, 12);
            this.buttonGetLPStatus.Name = "buttonGetLPStatus";
            this.buttonGetLPStatus.Size = new System.Drawing.Size(184, 23);
            this.buttonGetLPStatus.TabIndex = 1;
            this.buttonGetLPStatus.Text = "buttonGetLPStatus";
            this.buttonGetLPStatus.UseVisualStyleBackColor = true;
            // 
            // buttonMoveToSensor
            // 
            this.buttonMoveToSensor.Location = new System.Drawing.Point(13, 42);
            this.buttonMoveToSensor.Name = "buttonMoveToSensor";
            this.buttonMoveToSensor.Size = new System.Drawing.Size(183, 23);
            this.buttonMoveToSensor.TabIndex = 2;
            this.buttonMoveToSensor.Text = "buttonMoveToSensor";
            this.buttonMoveToSensor.UseVisualStyleBackColor = true;
            // 
            // buttonStatus
            // 
            this.buttonStatus.Location = new System.Drawing.Point(391, 71);
            this.buttonStatus.Name = "buttonStatus";
            this.buttonStatus.Size = new System.Drawing.Size(183, 23);
            this.buttonStatus.TabIndex = 3;
            this.buttonStatus.Text = "buttonStatus";
            this.buttonStatus.UseVisualStyleBackColor = true;
            // 
            // buttonEL
            // 
            this.buttonEL.Location = new System.Drawing.Point(202, 42);
            this.buttonEL.Name = "buttonEL";
            this.buttonEL.Size = new System.Drawing.Size(183, 23);
            this.buttonEL.TabIndex = 4;
            this.buttonEL.Text = "buttonEL";
            this.buttonEL.UseVisualStyleBackColor = true;
            // 
            // buttonLDO0
            // 
            this.buttonLDO0.Location = new System.Drawing.Point(202, 100);
            this.buttonLDO0.Name = "buttonLDO0";
            this.buttonLDO0.Size = new System.Drawing.Size(183, 23);
            this.buttonLDO0.TabIndex = 5;
            this.buttonLDO0.Text = "buttonLDO0";
            this.buttonLDO0.UseVisualStyleBackColor = true;
            // 
            // buttonLDO1
            // 
            this.buttonLDO1.Location = new System.Drawing.Point(391, 12);
            this.buttonLDO1.Name = "buttonLDO1";
            this.buttonLDO1.Size = new System.Drawing.Size(183, 23);
            this.buttonLDO1.TabIndex = 6;
            this.buttonLDO1.Text = "buttonLDO1";
            this.buttonLDO1.UseVisualStyleBackColor = true;
            // 
            // buttonLP0
            // 
            this.buttonLP0.Location = new System.Drawing.Point(391, 41);
            this.buttonLP0.Name = "buttonLP0";
            this.buttonLP0.Size = new System.Drawing.Size(183, 23);
            this.buttonLP0.TabIndex = 7;
            this.buttonLP0.Text = "buttonLP0";
            this.buttonLP0.UseVisualStyleBackColor = true;
            // 
            // buttonLP1
            // 
            this.buttonLP1.Location = new System.Drawing.Point(12, 100);
            this.buttonLP1.Name = "buttonLP1";
            this.buttonLP1.Size = new System.Drawing.Size(184, 23);
            this.buttonLP1.TabIndex = 8;
            this.buttonLP1.Text = "buttonLP1";
            this.buttonLP1.UseVisualStyleBackColor = true;
            // 
            // buttonSetPowerW
            // 
            this.buttonSetPowerW.Location = new System.Drawing.Point(13, 71);
            this.buttonSetPowerW.Name = "buttonSetPowerW";
            this.buttonSetPowerW.Size = new System.Drawing.Size(183, 23);
            this.buttonSetPowerW.TabIndex = 9;
            this.buttonSetPowerW.Text = "buttonSetPowerW";
            this.buttonSetPowerW.UseVisualStyleBackColor = true;
            // 
            // buttonDL
            // 
            this.buttonDL.Location = new System.Drawing.Point(202, 71);
            this.buttonDL.Name = "buttonDL";
            this.buttonDL.Size = new System.Drawing.Size(183, 23);
            this.buttonDL.TabIndex = 10;
            this.buttonDL.Text = "buttonDL";
            this.buttonDL.UseVisualStyleBackColor = true;
            // 
            // buttonEL1
            // 
            this.buttonEL1.Location = new System.Drawing.Point(202, 12);
            this.buttonEL1.Name = "buttonEL1";
            this.buttonEL1.Size = new System.Drawing.Size(183, 23);
            this.buttonEL1.TabIndex = 11;
            this.buttonEL1.TabStop = false;
            this.buttonEL1.Text = "buttonEL1";
            this.buttonEL1.UseVisualStyleBackColor = true;
            // 
            // commandBox
            // 
            this.commandBox.AcceptsReturn = true;
            this.commandBox.Location = new System.Drawing.Point(202, 338);
            this.commandBox.Name = "commandBox";
            this.commandBox.Size = new System.Drawing.Size(183, 20);
            this.commandBox.TabIndex = 12;
            this.commandBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.commandBox_KeyPress);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(391, 335);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(183, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(101, 341);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "label1";
            // 
            // checkBoxLC
            // 
            this.checkBoxLC.AutoSize = true;
            this.checkBoxLC.Location = new System.Drawing.Point(29, 319);
            this.checkBoxLC.Name = "checkBoxLC";
            this.checkBoxLC.Size = new System.Drawing.Size(92, 17);
            this.checkBoxLC.TabIndex = 15;
            this.checkBoxLC.Text = "checkBoxLC";
            this.checkBoxLC.UseVisualStyleBackColor = true;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(296, 365);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(89, 20);
            this.textBox2.TabIndex = 16;
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(174, 368);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(119, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "label2";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(391, 368);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(183, 23);
            this.button2.TabIndex = 18;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // LaserPanelProtoWeldForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 401);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.checkBoxLC);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.commandBox);
            this.Controls.Add(this.buttonEL1);
            this.Controls.Add(this.buttonDL);
            this.Controls.Add(this.buttonSetPowerW);
            this.Controls.Add(this.buttonLP1);
            this.Controls.Add(this.buttonLP0);
            this.Controls.Add(this.buttonLDO1);
            this.Controls.Add(this.buttonLDO0);
            this.Controls.Add(this.buttonEL);
            this.Controls.Add(this.buttonStatus);
            this.Controls.Add(this.buttonMoveToSensor);
            this.Controls.Add(this.buttonGetLPStatus);
            this.Controls.Add(this.textBox1);
            this.Name = "LaserPanelProtoWeldForm";
            this.Text = "Console";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox textBox1;
        private System.Windows.Forms.Button buttonGetLPStatus;
        private System.Windows.Forms.Button buttonMoveToSensor;
        private System.Windows.Forms.Button buttonStatus;
        private System.Windows.Forms.Button buttonEL;
        private System.Windows.Forms.Button buttonLDO0;
        private System.Windows.Forms.Button buttonLDO1;
        private System.Windows.Forms.Button buttonLP0;
        private System.Windows.Forms.Button buttonLP1;
        private System.Windows.Forms.Button buttonSetPowerW;
        private System.Windows.Forms.Button buttonDL;
        private System.Windows.Forms.Button buttonEL1;
        private System.Windows.Forms.TextBox commandBox;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxLC;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button2;
    }
}
