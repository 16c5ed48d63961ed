namespace GALDELIO.Core.UI {
    partial class FormUICustomization {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.groupBoxPresentationMode = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.chkbUseScreenEntireWhenStartingPresentationMode = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.chkbStartPresentationModeAfterStart = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.groupBoxWarningMessages = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.listViewWarningMessages = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView();
            this.columnId = new System.Windows.Forms.ColumnHeader();
            this.columnDescription = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblWarningDescription = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.tbxWarningDescription = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.chkbShowMessage = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.lblPresentationMode = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.cbxPresentationMode = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.groupBoxColors = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox();
            this.chkbColoredPlayPositions = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.pictureBoxColors = new System.Windows.Forms.PictureBox();
            this.chkbSecureEditorSettingForNextStart = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox();
            this.lblUndoLength = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.lblUndoLengthTxt = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel();
            this.groupBoxPresentationMode.SuspendLayout();
            this.groupBoxWarningMessages.SuspendLayout();
            this.groupBoxColors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColors)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPresentationMode
            // 
            this.groupBoxPresentationMode.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.groupBoxPresentationMode.Controls.Add(this.lblUndoLengthTxt);
            this.groupBoxPresentationMode.Controls.Add(this.lblUndoLength);
            this.groupBoxPresentationMode.Controls.Add(this.chkbSecureEditorSettingForNextStart);
            this.groupBoxPresentationMode.Controls.Add(this.chkbUseScreenEntireWhenStartingPresentationMode);
            this.groupBoxPresentationMode.Controls.Add(this.chkbStartPresentationModeAfterStart);
            this.groupBoxPresentationMode.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(182)))), ((int)(((byte)(195)))));
            this.groupBoxPresentationMode.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.groupBoxPresentationMode.Location = new System.Drawing.Point(14, 14);
            this.groupBoxPresentationMode.LocKey = "FormLogic_UICustomization_groupBoxPresentationMode";
            this.groupBoxPresentationMode.Name = "groupBoxPresentationMode";
            this.groupBoxPresentationMode.Size = new System.Drawing.Size(436, 147);
            this.groupBoxPresentationMode.TabIndex = 70;
            this.groupBoxPresentationMode.TabStop = false;
            this.groupBoxPresentationMode.Text = "Presentation Mode";
            this.groupBoxPresentationMode.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // chkbUseScreenEntireWhenStartingPresentationMode
            // 
            this.chkbUseScreenEntireWhenStartingPresentationMode.BackColor = System.Drawing.Color.Transparent;
            this.chkbUseScreenEntireWhenStartingPresentationMode.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.chkbUseScreenEntireWhenStartingPresentationMode.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.chkbUseScreenEntireWhenStartingPresentationMode.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.chkbUseScreenEntireWhenStartingPresentationMode.LocKey = "FormLogic_UICustomization_chkbUseScreenEntireWhenStartingPresentationMode";
            this.chkbUseScreenEntireWhenStartingPresentationMode.Location = new System.Drawing.Point(14, 58);
            this.chkbUseScreenEntireWhenStartingPresentationMode.Margin = new System.Windows.Forms.Padding(0);
            this.chkbUseScreenEntireWhenStartingPresentationMode.Name = "chkbUseScreenEntireWhenStartingPresentationMode";
            this.chkbUseScreenEntireWhenStartingPresentationMode.Size = new System.Drawing.Size(414, 26);
            this.chkbUseScreenEntireWhenStartingPresentationMode.TabIndex = 72;
            this.chkbUseScreenEntireWhenStartingPresentationMode.Text = "Use screen entire when starting the presentation mode";
            this.chkbUseScreenEntireWhenStartingPresentationMode.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            this.chkbUseScreenEntireWhenStartingPresentationMode.CheckedChanged += new System.EventHandler(this.ChkbUseScreenEntireWhenStartingPresentationModeCheckedChanged);
            // 
            // chkbStartPresentationModeAfterStart
            // 
            this.chkbStartPresentationModeAfterStart.BackColor = System.Drawing.Color.Transparent;
            this.chkbStartPresentationModeAfterStart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.chkbStartPresentationModeAfterStart.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.chkbStartPresentationModeAfterStart.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.chkbStartPresentationModeAfterStart.LocKey = "FormLogic_UICustomization_chkbStartPresentationModeAfterStart";
            this.chkbStartPresentationModeAfterStart.Location = new System.Drawing.Point(14, 29);
            this.chkbStartPresentationModeAfterStart.Margin = new System.Windows.Forms.Padding(0);
            this.chkbStartPresentationModeAfterStart.Name = "chkbStartPresentationModeAfterStart";
            this.chkbStartPresentationModeAfterStart.Size = new System.Drawing.Size(414, 26);
            this.chkbStartPresentationModeAfterStart.TabIndex = 71;
            this.chkbStartPresentationModeAfterStart.Text = "Start presentation mode after start";
            this.chkbStartPresentationModeAfterStart.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // groupBoxWarningMessages
            // 
            this.groupBoxWarningMessages.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.groupBoxWarningMessages.Controls.Add(this.listViewWarningMessages);
            this.groupBoxWarningMessages.Controls.Add(this.lblWarningDescription);
            this.groupBoxWarningMessages.Controls.Add(this.tbxWarningDescription);
            this.groupBoxWarningMessages.Controls.Add(this.chkbShowMessage);
            this.groupBoxWarningMessages.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(182)))), ((int)(((byte)(195)))));
            this.groupBoxWarningMessages.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(146)))), ((int)(((byte)(146)))));
            this.groupBoxWarningMessages.Location = new System.Drawing.Point(14, 168);
            this.groupBoxWarningMessages.LocKey = "FormLogic_UICustomization_groupBoxWarningMessages";
            this.groupBoxWarningMessages.Name = "groupBoxWarningMessages";
            this.groupBoxWarningMessages.Size = new System.Drawing.Size(670, 194);
            this.groupBoxWarningMessages.TabIndex = 69;
            this.groupBoxWarningMessages.TabStop = false;
            this.groupBoxWarningMessages.Text = "Warning messages";
            this.groupBoxWarningMessages.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // listViewWarningMessages
            // 
            this.listViewWarningMessages.BackColor = System.Drawing.Color.White;
            this.listViewWarningMessages.CheckBoxes = true;
            this.listViewWarningMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnId,
            this.columnDescription});
            this.listViewWarningMessages.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listViewWarningMessages.FullRowSelect = true;
            this.listViewWarningMessages.GridLines = true;
            this.listViewWarningMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewWarningMessages.HideSelection = false;
            this.listViewWarningMessages.LocKey = "FormLogic_UICustomization_listViewWarningMessages";
            this.listViewWarningMessages.LongLine = -1;
            this.listViewWarningMessages.Location = new System.Drawing.Point(12, 18);
            this.listViewWarningMessages.MultiSelect = false;
            this.listViewWarningMessages.Name = "listViewWarningMessages";
            this.listViewWarningMessages.Size = new System.Drawing.Size(271, 168);
            this.listViewWarningMessages.SmallImageList = this.imageList;
            this.listViewWarningMessages.TabIndex = 61;
            this.listViewWarningMessages.UseCompatibleStateImageBehavior = false;
            this.listViewWarningMessages.View = System.Windows.Forms.View.Details;
            this.listViewWarningMessages.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            this.listViewWarningMessages.SelectedIndexChanged += new System.EventHandler(this.ListViewWarningMessagesRefreshSelection);
            // 
            // columnId
            // 
            this.columnId.Text = "Id";
            this.columnId.Width = 55;
            // 
            // columnDescription
            // 
            this.columnDescription.Text = "Description";
            this.columnDescription.Width = 202;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblWarningDescription
            // 
            this.lblWarningDescription.LocKey = "FormLogic_UICustomization_lblWarningDescription";
            this.lblWarningDescription.Location = new System.Drawing.Point(293, 18);
            this.lblWarningDescription.Name = "lblWarningDescription";
            this.lblWarningDescription.Size = new System.Drawing.Size(365, 15);
            this.lblWarningDescription.TabIndex = 84;
            this.lblWarningDescription.Text = "Warning description";
            // 
            // tbxWarningDescription
            // 
            this.tbxWarningDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.tbxWarningDescription.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tbxWarningDescription.Location = new System.Drawing.Point(293, 35);
            this.tbxWarningDescription.Multiline = true;
            this.tbxWarningDescription.Name = "tbxWarningDescription";
            this.tbxWarningDescription.ReadOnly = true;
            this.tbxWarningDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxWarningDescription.Size = new System.Drawing.Size(365, 53);
            this.tbxWarningDescription.TabIndex = 83;
            this.tbxWarningDescription.TabStop = false;
            this.tbxWarningDescription.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // chkbShowMessage
            // 
            this.chkbShowMessage.BackColor = System.Drawing.Color.Transparent;
            this.chkbShowMessage.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.chkbShowMessage.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.chkbShowMessage.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.chkbShowMessage.LocKey = "FormLogic_UICustomization_chkbShowMessage";
            this.chkbShowMessage.Location = new System.Drawing.Point(293, 92);
            this.chkbShowMessage.Margin = new System.Windows.Forms.Padding(0);
            this.chkbShowMessage.Name = "chkbShowMessage";
            this.chkbShowMessage.Size = new System.Drawing.Size(365, 26);
            this.chkbShowMessage.TabIndex = 62;
            this.chkbShowMessage.Text = "Use shown";
            this.chkbShowMessage.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // lblPresentationMode
            // 
            this.lblPresentationMode.LocKey = "FormLogic_UICustomization_lblPresentationMode";
            this.lblPresentationMode.Location = new System.Drawing.Point(8, 23);
            this.lblPresentationMode.Name = "lblPresentationMode";
            this.lblPresentationMode.Size = new System.Drawing.Size(296, 15);
            this.lblPresentationMode.TabIndex = 0;
            this.lblPresentationMode.Text = "Presentation mode";
            // 
            // cbxPresentationMode
            // 
            this.cbxPresentationMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPresentationMode.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.cbxPresentationMode.DatasourceHasDescription = false;
            this.cbxPresentationMode.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(182)))), ((int)(((byte)(195)))));
            this.cbxPresentationMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxPresentationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPresentationMode.LocKey = "FormLogic_UICustomization_cbxSecureEditor";
            this.cbxPresentationMode.Location = new System.Drawing.Point(306, 20);
            this.cbxPresentationMode.Name = "cbxPresentationMode";
            this.cbxPresentationMode.Size = new System.Drawing.Size(365, 21);
            this.cbxPresentationMode.TabIndex = 66;
            this.cbxPresentationMode.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // groupBoxColors
            // 
            this.groupBoxColors.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.groupBoxColors.Controls.Add(this.chkbColoredPlayPositions);
            this.groupBoxColors.Controls.Add(this.pictureBoxColors);
            this.groupBoxColors.DisableColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(182)))), ((int)(((byte)(195)))));
            this.groupBoxColors.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.groupBoxColors.Location = new System.Drawing.Point(14, 368);
            this.groupBoxColors.LocKey = "FormLogic_UICustomization_groupBoxPresentationMode";
            this.groupBoxColors.Name = "groupBoxColors";
            this.groupBoxColors.Size = new System.Drawing.Size(672, 75);
            this.groupBoxColors.TabIndex = 71;
            this.groupBoxColors.TabStop = false;
            this.groupBoxColors.Text = "Colors";
            this.groupBoxColors.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // chkbColoredPlayPositions
            // 
            this.chkbColoredPlayPositions.BackColor = System.Drawing.Color.Transparent;
            this.chkbColoredPlayPositions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.chkbColoredPlayPositions.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.chkbColoredPlayPositions.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.chkbColoredPlayPositions.LocKey = "FormLogic_UICustomization_chkbColoredPlayPositions";
            this.chkbColoredPlayPositions.Location = new System.Drawing.Point(11, 17);
            this.chkbColoredPlayPositions.Margin = new System.Windows.Forms.Padding(0);
            this.chkbColoredPlayPositions.Name = "chkbColoredPlayPositions";
            this.chkbColoredPlayPositions.Size = new System.Drawing.Size(359, 19);
            this.chkbColoredPlayPositions.TabIndex = 63;
            this.chkbColoredPlayPositions.Text = "Colored play positions";
            this.chkbColoredPlayPositions.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            // 
            // pictureBoxColors
            // 
            this.pictureBoxColors.Location = new System.Drawing.Point(10, 38);
            this.pictureBoxColors.Name = "pictureBoxColors";
            this.pictureBoxColors.Size = new System.Drawing.Size(648, 28);
            this.pictureBoxColors.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxColors.TabIndex = 65;
            this.pictureBoxColors.TabStop = false;
            this.pictureBoxColors.DoubleClick += new System.EventHandler(this.SetMaillingColorSegment);
            this.pictureBoxColors.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawColorSegments);
            this.pictureBoxColors.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DragMaillingColorSegment);
            this.pictureBoxColors.Click += new System.EventHandler(this.SelectMaillingColorSegment);
            // 
            // chkbSecureEditorSettingForNextStart
            // 
            this.chkbSecureEditorSettingForNextStart.BackColor = System.Drawing.Color.Transparent;
            this.chkbSecureEditorSettingForNextStart.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(93)))), ((int)(((byte)(109)))));
            this.chkbSecureEditorSettingForNextStart.GradientBottom = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(215)))), ((int)(((byte)(255)))));
            this.chkbSecureEditorSettingForNextStart.GradientTop = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(246)))), ((int)(((byte)(255)))));
            this.chkbSecureEditorSettingForNextStart.LocKey = "FormLogic_UICustomization_chkbSecureEditorSettingForNextStart";
            this.chkbSecureEditorSettingForNextStart.Location = new System.Drawing.Point(14, 87);
            this.chkbSecureEditorSettingForNextStart.Margin = new System.Windows.Forms.Padding(0);
            this.chkbSecureEditorSettingForNextStart.Name = "chkbSecureEditorSettingForNextStart";
            this.chkbSecureEditorSettingForNextStart.Size = new System.Drawing.Size(414, 26);
            this.chkbSecureEditorSettingForNextStart.TabIndex = 73;
            this.chkbSecureEditorSettingForNextStart.Text = "Secure editor setting for next start";
            this.chkbSecureEditorSettingForNextStart.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Normal;
            this.chkbSecureEditorSettingForNextStart.CheckedChanged += new System.EventHandler(this.chkbSecureEditorSettingForNextStart_CheckedChanged);
            // 
            // lblUndoLength
            // 
            this.lblUndoLength.LocKey = "FormLogic_UICustomization_lblUndoLength";
            this.lblUndoLength.Location = new System.Drawing.Point(14, 119);
            this.lblUndoLength.Name = "lblUndoLength";
            this.lblUndoLength.Size = new System.Drawing.Size(296, 15);
            this.lblUndoLength.TabIndex = 74;
            this.lblUndoLength.Text = "Undo length";
            // 
            // lblUndoLengthTxt
            // 
            this.lblUndoLengthTxt.LocKey = "FormLogic_UICustomization_lblUndoLengthTxt";
            this.lblUndoLengthTxt.Location = new System.Drawing.Point(272, 119);
            this.lblUndoLengthTxt.Name = "lblUndoLengthTxt";
            this.lblUndoLengthTxt.Size = new System.Drawing.Size(88, 15);
            this.lblUndoLengthTxt.TabIndex = 75;
            this.lblUndoLengthTxt.Text = "-1 = unlimited";
            // 
            // FormUICustomization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.ClientSize = new System.Drawing.Size(699, 488);
            this.Controls.Add(this.groupBoxColors);
            this.Controls.Add(this.groupBoxPresentationMode);
            this.Controls.Add(this.groupBoxWarningMessages);
            this.LocKey = "FormLogic_UICustomization";
            this.ShowDialogButtons = "Ok Cancel";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(285, 47);
            this.Name = "FormUICustomization";
            this.Text = "User interface";
            this.Controls.SetChildIndex(this.groupBoxPresentationMode, 0);
            this.Controls.SetChildIndex(this.groupBoxWarningMessages, 0);
            this.Controls.SetChildIndex(this.groupBoxColors, 0);
            this.groupBoxPresentationMode.ResumeLayout(false);
            this.groupBoxWarningMessages.ResumeLayout(false);
            this.groupBoxWarningMessages.PerformLayout();
            this.groupBoxColors.ResumeLayout(false);
            this.groupBoxColors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxColors)).EndInit();
            this.ResumeLayout(false);

        }

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxPresentationMode;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox chkbUseScreenEntireWhenStartingPresentationMode;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox chkbStartPresentationModeAfterStart;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox chkbShowMessage;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxWarningMessages;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel lblPresentationMode;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox cbxPresentationMode;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBoxColors;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox chkbColoredPlayPositions;
        private System.Windows.Forms.PictureBox pictureBoxColors;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProListView listViewWarningMessages;
        private System.Windows.Forms.ColumnHeader columnId;
        private System.Windows.Forms.ColumnHeader columnDescription;
        private System.Windows.Forms.ImageList imageList;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel lblWarningDescription;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProTextBox tbxWarningDescription;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox chkbSecureEditorSettingForNextStart;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel lblUndoLengthTxt;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel lblUndoLength;
        #endregion
    }
}
