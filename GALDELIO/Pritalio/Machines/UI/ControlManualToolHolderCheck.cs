/*
 * Shows a WinForms panel with a numeric holder box and three buttons. Each button click becomes
 * one ManualToolHolderCheckOperationCalled event, with the operation's enum value cast to int as
 * its id. Subscribers read the chosen number through SelectedHolderId, which can also set the box.
 * SetVisible sends the Visible change through ThreadSafeAccess.InvokeIfRequired.
 */
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// Each button only raises an event. The panel never moves the head or stores positions itself.
    /// </summary>
    public class ControlManualToolHolderCheck : UserControl
    {
        #region Designer fields
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Four columns and four rows, with 5-pixel absolute borders; the two middle columns and
        /// rows split the rest 50/50.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelControlMain;
        private CProButton buttonSetCurrentPosAsHolder;
        private CProButton buttonInterpolate;
        /// <summary>
        /// Holds the holder number read and written by SelectedHolderId; its Maximum is set to 30
        /// in InitializeComponent.
        /// </summary>
        private CProNumericUpDown numericUpDownPosition;
        private CProButton buttonMoveToPos;
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Initializes a new instance of the ControlManualToolHolderCheck class.
        /// </summary>
        public ControlManualToolHolderCheck()
        {
            // Must run before SelectedHolderId is used, because numericUpDownPosition is created
            // here.
            this.InitializeComponent();
        }

        public void SetVisible(bool theValue) { GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(this, () => Visible = theValue); }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only when disposing is true; base.Dispose runs
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Controls are placed by (column, row): MoveToPos at (1,1), the numeric box at (2,1),
        /// SetCurrentPosAsHolder at (1,2) and Interpolate at (2,2). SuspendLayout and BeginInit
        /// pair with ResumeLayout and EndInit at the end, so the properties are applied without
        /// layouts in between.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelControlMain = new System.Windows.Forms.TableLayoutPanel();
            this.numericUpDownPosition = new CProNumericUpDown();
            this.buttonMoveToPos = new CProButton();
            this.buttonSetCurrentPosAsHolder = new CProButton();
            this.buttonInterpolate = new CProButton();
            this.tableLayoutPanelControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelControlMain
            // 
            this.tableLayoutPanelControlMain.ColumnCount = 4;
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.Controls.Add(this.buttonInterpolate, 2, 2);
            this.tableLayoutPanelControlMain.Controls.Add(this.buttonMoveToPos, 1, 1);
            this.tableLayoutPanelControlMain.Controls.Add(this.buttonSetCurrentPosAsHolder, 1, 2);
            this.tableLayoutPanelControlMain.Controls.Add(this.numericUpDownPosition, 2, 1);
            this.tableLayoutPanelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelControlMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelControlMain.Name = "tableLayoutPanelControlMain";
            this.tableLayoutPanelControlMain.RowCount = 4;
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelControlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelControlMain.Size = new System.Drawing.Size(384, 301);
            this.tableLayoutPanelControlMain.TabIndex = 0;
            // 
            // numericUpDownPosition
            // 
            this.numericUpDownPosition.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.numericUpDownPosition.Location = new System.Drawing.Point(195, 67);
            this.numericUpDownPosition.Maximum = 30D;
            this.numericUpDownPosition.Name = "numericUpDownPosition";
            this.numericUpDownPosition.Size = new System.Drawing.Size(181, 20);
            this.numericUpDownPosition.TabIndex = 0;
            // 
            // buttonMoveToPos
            // 
            this.buttonMoveToPos.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.buttonMoveToPos.Location = new System.Drawing.Point(8, 54);
            this.buttonMoveToPos.Name = "buttonMoveToPos";
            this.buttonMoveToPos.Size = new System.Drawing.Size(181, 47);
            this.buttonMoveToPos.TabIndex = 1;
            this.buttonMoveToPos.IsLocalizable = false;
            this.buttonMoveToPos.IsLocalizable = false;
            this.buttonMoveToPos.Text = TranslationController.tr("ControlManualToolHolderCheck_MoveToPos", "Move to position");
            this.buttonMoveToPos.UseVisualStyleBackColor = true;
            this.buttonMoveToPos.Click += new System.EventHandler(this.buttonMoveToPos_Click);
            // 
            // buttonSetCurrentPosAsHolder
            // 
            this.buttonSetCurrentPosAsHolder.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.buttonSetCurrentPosAsHolder.Location = new System.Drawing.Point(8, 195);
            this.buttonSetCurrentPosAsHolder.Name = "buttonSetCurrentPosAsHolder";
            this.buttonSetCurrentPosAsHolder.Size = new System.Drawing.Size(181, 55);
            this.buttonSetCurrentPosAsHolder.TabIndex = 2;
            this.buttonSetCurrentPosAsHolder.IsLocalizable = false;
            this.buttonSetCurrentPosAsHolder.Text = TranslationController.tr("ControlManualToolHolderCheck_SetCurrentPosAsHolder", "Set current position as holder");
            this.buttonSetCurrentPosAsHolder.UseVisualStyleBackColor = true;
            this.buttonSetCurrentPosAsHolder.Click += new System.EventHandler(this.buttonSetCurrentPosAsHolder_Click);
            this.buttonSetCurrentPosAsHolder.IsLocalizable = false;
            // 
            // buttonInterpolate
            // 
            this.buttonInterpolate.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.buttonInterpolate.Location = new System.Drawing.Point(195, 202);
            this.buttonInterpolate.Name = "buttonInterpolate";
            this.buttonInterpolate.Size = new System.Drawing.Size(181, 40);
            this.buttonInterpolate.TabIndex = 3;
            this.buttonInterpolate.IsLocalizable = false;
            this.buttonInterpolate.Text = TranslationController.tr("ControlManualToolHolderCheck_Interpolate", "Interpolate");
            this.buttonInterpolate.UseVisualStyleBackColor = true;
            this.buttonInterpolate.Click += new System.EventHandler(this.buttonInterpolate_Click);
            this.buttonInterpolate.IsLocalizable = false;
            // 
            // ControlManualToolHolderCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelControlMain);
            this.Name = "ControlManualToolHolderCheck";
            this.Size = new System.Drawing.Size(384, 301);
            this.tableLayoutPanelControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosition)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region IManualToolPositionCheck Members
        /// <summary>
        /// The IdEventArgs id carries the operation as its integer enum value, not a holder number.
        /// Handlers must read SelectedHolderId themselves.
        /// </summary>
        public event System.EventHandler<IdEventArgs> ManualToolHolderCheckOperationCalled;

        /// <summary>
        /// The sender passed is this control, so a handler can read SelectedHolderId from it; the
        /// numeric value is not sent in the event.
        /// </summary>
        private void fireManualToolHolderCheckOperationCalled(ControlManualToolHolderCheckOperations theOperation)
        {
            // Copying the delegate to a local first would keep it from going null between the
            // check and the call. As written, an unsubscribe on another thread could null it in
            // between.
            if (ManualToolHolderCheckOperationCalled != null)
                ManualToolHolderCheckOperationCalled(this, new IdEventArgs((int)theOperation));
        }

        public int SelectedHolderId
        {
            get
            {
                // Casting the decimal to int drops any fraction. The designer leaves the default
                // zero decimal places, so the value is always a whole holder number from 0 to 30.
                return (int)(this.numericUpDownPosition.Value);
            }
            set
            {				
                // A value above Maximum (30) or below Minimum throws ArgumentOutOfRangeException.
                // Callers must stay within the control's range.
                numericUpDownPosition.Value = value; 
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Each click handler maps one button to exactly one operation value.
        /// </summary>
        private void buttonMoveToPos_Click(object sender, System.EventArgs e)
        {
            this.fireManualToolHolderCheckOperationCalled(ControlManualToolHolderCheckOperations.MoveToPos);
        }

        private void buttonSetCurrentPosAsHolder_Click(object sender, System.EventArgs e)
        {
            this.fireManualToolHolderCheckOperationCalled(ControlManualToolHolderCheckOperations.SetCurrentPosAsHolder);
        }

        private void buttonInterpolate_Click(object sender, System.EventArgs e)
        {
            this.fireManualToolHolderCheckOperationCalled(ControlManualToolHolderCheckOperations.Interpolate);
        }
        #endregion
    }
}
