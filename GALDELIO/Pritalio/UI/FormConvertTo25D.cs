/*
 * A dialog built on OperationView that collects the settings for one operation: a destination
 * layer chosen in a drop-down list, a Z value in a length-typed numeric control, and a create-copy
 * check box. The host fills the list through DestinationLayers or AddLayer. It can preselect a
 * layer by ID through CurrentDestinationLayer and lower the Z limit through MaxZValue. After the
 * user applies, the host reads ZValue, IsCreateCopy and CurrentDestinationLayer. Layers are
 * matched only by the ID of BaseDescriptorObject items, through getObjectID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    public class FormConvertTo25D : OperationView
    {
        /// <summary>
        /// Stays null unless something assigns it, so Dispose checks it before disposing.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel myTableLayoutPanel;
        private CProCheckBox myIsCreateCopy;
        private CProLabel label1;
        private CProLabel label2;
        private CProComboBox myDestLayers;
        private CProNumericUpDown myZValue;

        /// <summary>
        /// The designer makes Apply the AcceptButton; clearing Close's primary flag and focusing
        /// Apply leaves Apply as the default action when the dialog opens.
        /// </summary>
        public FormConvertTo25D() { InitializeComponent(); myCloseBtn.PrimaryButton = false; myApplyBtn.Select(); }

        public IList<BaseDescriptorObject> DestinationLayers
        {
            set
            {
                // A null list is ignored and keeps the previous items; an empty list clears them
                // and leaves nothing selected.
                if (value != null)
                {
                    myDestLayers.Items.Clear();
                    myDestLayers.Items.AddRange(value.ToArray());

                    // Selecting the first item means CurrentDestinationLayer returns that layer's
                    // ID right after loading, without the user touching the list.
                    if (myDestLayers.Items.Count > 0)
                        myDestLayers.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Maps null and any item that is not a BaseDescriptorObject to -1, which both accessors of
        /// CurrentDestinationLayer use as the no-layer value.
        /// </summary>
        private static int getObjectID(object theObject)
        {
            if (theObject != null && theObject is BaseDescriptorObject)
                return (theObject as BaseDescriptorObject).ID;

            return -1;
        }

        public int CurrentDestinationLayer
        {
            get
            {
                // Returns -1 when nothing is selected or the selected item is not a
                // BaseDescriptorObject, so callers must treat -1 as no destination.
                return getObjectID( myDestLayers.SelectedItem );
            }
            set
            {
                // An ID not present in the list leaves the current selection unchanged rather than
                // clearing it.
                foreach (object anItem in myDestLayers.Items)
                {
                    // Scans in list order, so when two layers share an ID the first one is
                    // selected.
                    if (getObjectID(anItem) == value )
                    {
                        myDestLayers.SelectedItem = anItem;
                        return;
                    }
                }
            }
        }

        public void AddLayer( BaseDescriptorObject theNewLayer )
        {
            if( theNewLayer != null )
            {
                // Appends to the end and does not check for an existing layer with the same ID.
                myDestLayers.Items.Add(theNewLayer);

                // Selecting the added layer makes it the destination the host reads back through
                // CurrentDestinationLayer.
                myDestLayers.SelectedItem = theNewLayer;
            }
        }

        public double ZValue
        {
            get
            {
                return myZValue.Value;
            }
        }

        public double MaxZValue
        {
            set
            {
                // The designer sets a range of 0.001 to 100, so a new maximum below 0.001
                // conflicts with the minimum; how the control resolves that is up to
                // CProNumericUpDown.
                myZValue.Maximum = value;
            }
        }

        public bool IsCreateCopy
        {
            // Starts checked because of the designer setting, and stays so until the user or
            // EnableControls changes it.
            get { return myIsCreateCopy.Checked; }
        }

        /// <summary>
        /// Passing false also unchecks the copy option, so a disabled dialog always reports
        /// IsCreateCopy as false; passing true re-checks it, overriding an earlier user choice.
        /// </summary>
        public void EnableControls(bool theState)
        {
            myDestLayers.Enabled = theState;
            myIsCreateCopy.Enabled = theState;
            myIsCreateCopy.Checked = theState;
        }

        /// <summary>
        /// <see cref="OperationView.LocalizeObject"/>
        /// </summary>
        public override bool LocalizeObject()
        {
            bool aRetVal = base.LocalizeObject();

            // Runs after the base localization so the Apply button shows the operation name
            // instead of the text the base set.
            myApplyBtn.Text = TranslationController.tr("IDS_CNV_25D_OPERATION", this);

            return aRetVal;
        }

        /// <summary>
        /// <see cref="OperationView.Dispose"/>
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not change
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.myIsCreateCopy = new CProCheckBox();
            this.label1 = new CProLabel();
            this.label2 = new CProLabel();
            this.myDestLayers = new CProComboBox();
            this.myZValue = new CProNumericUpDown();
            this.myMainPanel.SuspendLayout();
            this.myTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myZValue)).BeginInit();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.myTableLayoutPanel);
            this.myMainPanel.Size = new System.Drawing.Size(583, 95);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 95);
            this.myUserBtnPanel.Size = new System.Drawing.Size(215, 39);
            // 
            // myBaseMainPanel
            // 
            this.myBaseMainPanel.Size = new System.Drawing.Size(579, 160);
            // 
            // myTableLayoutPanel
            // 
            this.myTableLayoutPanel.AutoSize = true;
            this.myTableLayoutPanel.ColumnCount = 2;
            this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.myTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myTableLayoutPanel.Controls.Add(this.myIsCreateCopy, 0, 2);
            this.myTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.myTableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.myTableLayoutPanel.Controls.Add(this.myDestLayers, 1, 0);
            this.myTableLayoutPanel.Controls.Add(this.myZValue, 1, 1);
            this.myTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.myTableLayoutPanel.MinimumSize = new System.Drawing.Size(400, 89);
            this.myTableLayoutPanel.Name = "myTableLayoutPanel";
            this.myTableLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 4, 10, 0);
            this.myTableLayoutPanel.RowCount = 4;
            this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.myTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.myTableLayoutPanel.Size = new System.Drawing.Size(583, 95);
            this.myTableLayoutPanel.TabIndex = 0;
            // 
            // myIsCreateCopy
            // 
            this.myIsCreateCopy.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myIsCreateCopy.AutoSize = true;
            this.myIsCreateCopy.BackColor = System.Drawing.Color.Transparent;
            this.myIsCreateCopy.ButtonCheckedColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.myIsCreateCopy.ButtonContourColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(165)))), ((int)(((byte)(165)))));
            this.myIsCreateCopy.Checked = true;
            this.myIsCreateCopy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.myTableLayoutPanel.SetColumnSpan(this.myIsCreateCopy, 2);
            this.myIsCreateCopy.DisableForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.myIsCreateCopy.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myIsCreateCopy.ForeColor = System.Drawing.Color.Black;
            this.myIsCreateCopy.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(79)))), ((int)(((byte)(142)))));
            this.myIsCreateCopy.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(157)))), ((int)(((byte)(224)))));
            this.myIsCreateCopy.Location = new System.Drawing.Point(3, 65);
            this.myIsCreateCopy.LocKey = "IDS_CNV_25D_IS_CREATE_COPY";
            this.myIsCreateCopy.Name = "myIsCreateCopy";
            this.myIsCreateCopy.Size = new System.Drawing.Size(129, 25);
            this.myIsCreateCopy.TabIndex = 4;
            this.myIsCreateCopy.Text = "Create a working copy";
            this.myIsCreateCopy.TextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myIsCreateCopy.UseVisualStyleBackColor = false;
            this.myIsCreateCopy.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Windows8;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.IsLocalizable = true;
            this.label1.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.GenericLabel;
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.LocKey = "IDS_CNV_25D_DEST_LAYERS";
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Move to :";
            this.label1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label1.UseScrollBar = false;
            this.label1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Windows8;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.IsLocalizable = true;
            this.label2.LabelType = GALDELIO.Core.UI.Common.CoreResources.Controls.LabelType.GenericLabel;
            this.label2.Location = new System.Drawing.Point(3, 40);
            this.label2.LocKey = "IDS_CNV_25D_Z_VALUE";
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(145, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "Z Value:";
            this.label2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.label2.UseScrollBar = false;
            this.label2.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Windows8;
            // 
            // myDestLayers
            // 
            this.myDestLayers.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myDestLayers.BackColor = System.Drawing.Color.White;
            this.myDestLayers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myDestLayers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myDestLayers.DropDownWidth = 121;
            this.myDestLayers.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myDestLayers.ForeColor = System.Drawing.Color.Black;
            this.myDestLayers.FormattingEnabled = true;
            this.myDestLayers.Location = new System.Drawing.Point(154, 7);
            this.myDestLayers.Name = "myDestLayers";
            this.myDestLayers.Size = new System.Drawing.Size(416, 24);
            this.myDestLayers.TabIndex = 1;
            this.myDestLayers.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Windows8;
            // 
            // myZValue
            // 
            this.myZValue.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.myZValue.BackColor = System.Drawing.Color.White;
            this.myZValue.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.myZValue.ForeColor = System.Drawing.Color.Black;
            this.myZValue.Increment = 0D;
            this.myZValue.Location = new System.Drawing.Point(154, 37);
            this.myZValue.Maximum = 100D;
            this.myZValue.MeasureType = GALDELIO.Core.Utility.MeasureType.Length;
            this.myZValue.Minimum = 0.001D;
            this.myZValue.Name = "myZValue";
            this.myZValue.Size = new System.Drawing.Size(416, 22);
            this.myZValue.TabIndex = 3;
            this.myZValue.UserValue = 0.01D;
            this.myZValue.ValueType = GALDELIO.Core.Utility.ValueRangeType.Limited;
            // 
            // FormConvertTo25D
            // 
            this.AcceptButton = this.myApplyBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 170);
            this.LocKey = "IDS_CNV_25D_OPERATION";
            this.Name = "FormConvertTo25D";
            this.ShowDialogButtons = "ApplyCancel";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.myMainPanel.ResumeLayout(false);
            this.myMainPanel.PerformLayout();
            this.myTableLayoutPanel.ResumeLayout(false);
            this.myTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myZValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
