using System.ComponentModel;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.UI
{
    partial class CameraLightChangeDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows-Formular-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.trackBarValue = new System.Windows.Forms.TrackBar();
            this.numericUpDownValue = new System.Windows.Forms.NumericUpDown();
            this.timerLightValueChanged = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarValue
            // 
            this.trackBarValue.LargeChange = 1000;
            this.trackBarValue.Location = new System.Drawing.Point(13, 13);
            this.trackBarValue.Maximum = 10000;
            this.trackBarValue.Name = "trackBarValue";
            this.trackBarValue.Size = new System.Drawing.Size(154, 42);
            this.trackBarValue.SmallChange = 50;
            this.trackBarValue.TabIndex = 0;
            this.trackBarValue.TickFrequency = 2000;
            this.trackBarValue.ValueChanged += new System.EventHandler(this.trackBarValue_ValueChanged);
            // 
            // numericUpDownValue
            // 
            this.numericUpDownValue.DecimalPlaces = 3;
            this.numericUpDownValue.Location = new System.Drawing.Point(186, 25);
            this.numericUpDownValue.Name = "numericUpDownValue";
            this.numericUpDownValue.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownValue.TabIndex = 1;
            this.numericUpDownValue.ValueChanged += new System.EventHandler(this.numericUpDownValue_ValueChanged);
            // 
            // timerLightValueChanged
            // 
            this.timerLightValueChanged.Tick += new System.EventHandler(this.ValueChangedTimer_Tick);
            // 
            // CameraLightChangeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 67);
            this.Controls.Add(this.numericUpDownValue);
            this.Controls.Add(this.trackBarValue);
            this.Name = "CameraLightChangeDialog";
            this.ShowInTaskbar = false;
            this.Text = "FRM_LIGHT_CHANGE";
            ((System.ComponentModel.ISupportInitialize)(this.trackBarValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TrackBar trackBarValue;
        private System.Windows.Forms.NumericUpDown numericUpDownValue;
        private Timer timerLightValueChanged;
        private bool m_IsTrackBarEditing;
        private bool m_IsNumericEditing;
    }
}
