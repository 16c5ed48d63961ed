namespace GALDELIO.Core.UI
{
    using System;


    partial class FormNewToolStrip
    {

        //Form remplaziert die Dispose-Methode, um Komponenten zu bereinigen.
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Für den Windows Form-Designer erforderlich.
        private System.ComponentModel.IContainer components;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myOkBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myCancelBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox myNameEdt;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        //Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich.
        //Das Ändern mit dem Windows Form-Designer ist möglich.  
        //Ändern Sie sie nicht mit dem Code-Editor.
        [System.Diagnostics.DebuggerStepThrough()]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        private void InitializeComponent()
        {
            myOkBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            myCancelBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton();
            myNameEdt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel theNameEditLbl = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            myBaseMainPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            //
            //myBaseMainPanel
            //
            myBaseMainPanel.Controls.Add(tableLayoutPanel1);
            myBaseMainPanel.Size = new System.Drawing.Size(449, 105);
            //
            //theNameEditLbl
            //
            theNameEditLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            theNameEditLbl.AutoSize = true;
            theNameEditLbl.Location = new System.Drawing.Point(3, 33);
            theNameEditLbl.Name = "theNameEditLbl";
            tableLayoutPanel1.SetRowSpan(theNameEditLbl, 2);
            theNameEditLbl.Size = new System.Drawing.Size(63, 13);
            theNameEditLbl.TabIndex = 2;
            theNameEditLbl.LocKey = "BaseDialogues_FormNewToolStrip.TOOLSTRIP_NAME";
            //
            //myOkBtn
            //
            myOkBtn.BackColor = System.Drawing.Color.Transparent;
            myOkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            myOkBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            myOkBtn.FillColor = System.Drawing.Color.White;
            myOkBtn.Font = new System.Drawing.Font("Tahoma", 15f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myOkBtn.ForeColor = System.Drawing.Color.White;
            myOkBtn.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
            myOkBtn.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
            myOkBtn.Location = new System.Drawing.Point(317, 5);
            myOkBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            myOkBtn.Name = "myOkBtn";
            myOkBtn.PrimaryButton = true;
            myOkBtn.Size = new System.Drawing.Size(120, 29);
            myOkBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.DefaultWidth;
            myOkBtn.TabIndex = 0;
            myOkBtn.LocKey = "Global.OK";
            myOkBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myOkBtn.UseVisualStyleBackColor = false;
            myOkBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            myOkBtn.Click += new System.EventHandler(onOkBtnClick);
            //
            //myCancelBtn
            //
            myCancelBtn.BackColor = System.Drawing.Color.Transparent;
            myCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            myCancelBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            myCancelBtn.FillColor = System.Drawing.Color.White;
            myCancelBtn.Font = new System.Drawing.Font("Tahoma", 15f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            myCancelBtn.ForeColor = System.Drawing.Color.Black;
            myCancelBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            myCancelBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            myCancelBtn.Location = new System.Drawing.Point(317, 44);
            myCancelBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            myCancelBtn.Name = "myCancelBtn";
            myCancelBtn.PrimaryButton = false;
            myCancelBtn.Size = new System.Drawing.Size(120, 29);
            myCancelBtn.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.DefaultWidth;
            myCancelBtn.TabIndex = 1;
            myCancelBtn.LocKey = "Global.Cancel";
            myCancelBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myCancelBtn.UseVisualStyleBackColor = false;
            myCancelBtn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            myCancelBtn.Click += new System.EventHandler(onCancelBtnClick);
            //
            //myNameEdt
            //
            myNameEdt.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            myNameEdt.Location = new System.Drawing.Point(72, 29);
            myNameEdt.Name = "myNameEdt";
            tableLayoutPanel1.SetRowSpan(myNameEdt, 2);
            myNameEdt.Size = new System.Drawing.Size(230, 20);
            myNameEdt.TabIndex = 3;
            //
            //tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(theNameEditLbl, 0, 0);
            tableLayoutPanel1.Controls.Add(myNameEdt, 1, 0);
            tableLayoutPanel1.Controls.Add(myOkBtn, 2, 0);
            tableLayoutPanel1.Controls.Add(myCancelBtn, 2, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 26);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(449, 79);
            tableLayoutPanel1.TabIndex = 0;
            //
            //FormNewToolStrip
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = myCancelBtn;
            ClientSize = new System.Drawing.Size(455, 115);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(455, 115);
            MinimizeBox = false;
            Name = "FormNewToolStrip";
            Resizable = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            LocKey = "BaseDialogues_FormNewToolStrip.TITLE_NEW_TOOLSTRIP";
            myBaseMainPanel.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
