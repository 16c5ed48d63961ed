namespace GALDELIO.Pritalio.Machines.UI
{
    using System.ComponentModel;

    using GALDELIO.Core.UI.Common.CoreResources.Forms;

    partial class FormActiveToolSetting
    {
        private IContainer components = null;

        /// <summary>
        /// Releases the unmanaged resources used by the Form and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.RadioButton radioButtonOther;
        private System.Windows.Forms.NumericUpDown numericUpDownActiveTool;
        private System.Windows.Forms.GroupBox groupBoxActiveTool;
        private System.Windows.Forms.RadioButton radioButtonToolHolder;
        private System.Windows.Forms.RadioButton radioButtonNone;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.groupBoxActiveTool = new System.Windows.Forms.GroupBox();
            this.radioButtonOther = new System.Windows.Forms.RadioButton();
            this.radioButtonToolHolder = new System.Windows.Forms.RadioButton();
            this.radioButtonNone = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.numericUpDownActiveTool = new System.Windows.Forms.NumericUpDown();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxActiveTool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownActiveTool)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxActiveTool
            // 
            this.groupBoxActiveTool.Controls.Add(this.numericUpDownActiveTool);
            this.groupBoxActiveTool.Controls.Add(this.radioButtonOther);
            this.groupBoxActiveTool.Controls.Add(this.radioButtonToolHolder);
            this.groupBoxActiveTool.Controls.Add(this.radioButtonNone);
            this.groupBoxActiveTool.Location = new System.Drawing.Point(15, 21);
            this.groupBoxActiveTool.Name = "groupBoxActiveTool";
            this.groupBoxActiveTool.Size = new System.Drawing.Size(492, 188);
            this.groupBoxActiveTool.TabIndex = 0;
            this.groupBoxActiveTool.TabStop = false;
            this.groupBoxActiveTool.Text = "Active tool";
            // 
            // numericUpDownActiveTool
            // 
            this.numericUpDownActiveTool.Location = new System.Drawing.Point(207, 82);
            this.numericUpDownActiveTool.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownActiveTool.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownActiveTool.Name = "numericUpDownActiveTool";
            this.numericUpDownActiveTool.Size = new System.Drawing.Size(91, 20);
            this.numericUpDownActiveTool.TabIndex = 3;
            // 
            // radioButtonOther
            // 
            this.radioButtonOther.AutoSize = true;
            this.radioButtonOther.Enabled = false;
            this.radioButtonOther.Location = new System.Drawing.Point(38, 119);
            this.radioButtonOther.Name = "radioButtonOther";
            this.radioButtonOther.Size = new System.Drawing.Size(51, 17);
            this.radioButtonOther.TabIndex = 2;
            this.radioButtonOther.TabStop = true;
            this.radioButtonOther.Text = "Other";
            this.radioButtonOther.UseVisualStyleBackColor = true;
            // 
            // radioButtonToolHolder
            // 
            this.radioButtonToolHolder.AutoSize = true;
            this.radioButtonToolHolder.Location = new System.Drawing.Point(38, 84);
            this.radioButtonToolHolder.Name = "radioButtonToolHolder";
            this.radioButtonToolHolder.Size = new System.Drawing.Size(144, 17);
            this.radioButtonToolHolder.TabIndex = 1;
            this.radioButtonToolHolder.TabStop = true;
            this.radioButtonToolHolder.Text = "Tool No (Tool Exchanger)";
            this.radioButtonToolHolder.UseVisualStyleBackColor = true;
            // 
            // radioButtonNone
            // 
            this.radioButtonNone.AutoSize = true;
            this.radioButtonNone.Location = new System.Drawing.Point(38, 49);
            this.radioButtonNone.Name = "radioButtonNone";
            this.radioButtonNone.Size = new System.Drawing.Size(51, 17);
            this.radioButtonNone.TabIndex = 0;
            this.radioButtonNone.TabStop = true;
            this.radioButtonNone.Text = "None";
            this.radioButtonNone.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(234, 248);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(125, 36);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(382, 248);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(125, 36);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormActiveToolSetting
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 332);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxActiveTool);
            this.MinimumSize = new System.Drawing.Size(530, 340);
            this.Name = "FormActiveToolSetting";
            this.Text = "Active tool";
            this.groupBoxActiveTool.ResumeLayout(false);
            this.groupBoxActiveTool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownActiveTool)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
