/*
 * Shows aperture lists in a drop-down, the apertures of the selected list in a multi-select list
 * box, and the current library file name, and turns clicks and selection changes into events. It
 * does no list work itself: the owner subscribes to the events, makes the change, and pushes
 * results back with AddApertureLists, AddApertureList, AddApertures, SetLibraryFileName and
 * UpdateCurrentList. Selecting a list in the combo, whether by the user or by those methods,
 * raises ApertureListChanged, which is the owner's cue to call AddApertures for that list.
 * EnableButton lets the owner switch buttons on or off by ButtonID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    internal sealed class FormApertureList : Core.UI.Common.OperationView
    {
        private System.ComponentModel.IContainer components = null;
        private Core.UI.Common.CoreResources.Controls.CProButton myEditBtn;
        private Core.UI.Common.CoreResources.Controls.CProButton myRemoveBtn;
        private Core.UI.Common.CoreResources.Controls.CProButton myBrowseBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Holds the aperture list objects; its selected item is what the list events carry.
        /// </summary>
        private Core.UI.Common.CoreResources.Controls.CProComboBox myListsCombo;
        /// <summary>
        /// Read-only display of the library file name, whose text also becomes the browse dialog's
        /// starting location.
        /// </summary>
        private Core.UI.Common.CoreResources.Controls.CProTextBox myLibFileNameEdt;
        private Core.UI.Common.CoreResources.Controls.ControlListBox myListBox;
        private Core.UI.Common.CoreResources.Controls.CProButton myCopyBtn;
        private Core.UI.Common.CoreResources.Controls.CProButton myRemListBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

        /// <summary>
        /// Disposes the component container only on an explicit dispose, when disposing is true,
        /// then hands on to the base view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds two grids. tableLayoutPanel1 in the main panel stacks the file-name box and
        /// browse button in a 45-pixel row, then the list combo, then the aperture list box, which
        /// takes the remaining height. tableLayoutPanel3 in the button panel puts copy and
        /// remove-list side by side in a 39-pixel row above the edit and remove buttons, which span
        /// both columns. Layout is suspended on every container first, so the many property sets
        /// lead to one layout pass at the end. The edit button starts disabled and has no click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.myEditBtn = new Core.UI.Common.CoreResources.Controls.CProButton();
            this.myRemoveBtn = new Core.UI.Common.CoreResources.Controls.CProButton();
            this.myBrowseBtn = new Core.UI.Common.CoreResources.Controls.CProButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myListsCombo = new Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myLibFileNameEdt = new Core.UI.Common.CoreResources.Controls.CProTextBox();
            this.myListBox = new Core.UI.Common.CoreResources.Controls.ControlListBox();
            this.myCopyBtn = new Core.UI.Common.CoreResources.Controls.CProButton();
            this.myRemListBtn = new Core.UI.Common.CoreResources.Controls.CProButton();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.myMainPanel.SuspendLayout();
            this.myUserBtnPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            //
            // myMainPanel
            //
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.MaximumSize = new System.Drawing.Size(355, 558);
            this.myMainPanel.Size = new System.Drawing.Size(355, 250);
            //
            // myUserBtnPanel
            //
            this.myUserBtnPanel.Controls.Add(this.tableLayoutPanel3);
            this.myUserBtnPanel.Location = new System.Drawing.Point(0, 250);
            this.myUserBtnPanel.Size = new System.Drawing.Size(171, 109);
            //
            // myBaseMainPanel
            //
            this.myBaseMainPanel.Size = new System.Drawing.Size(357, 385);
            //
            // myEditBtn
            //
            this.myEditBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myEditBtn.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.myEditBtn, 2);
            this.myEditBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myEditBtn.Enabled = false;
            this.myEditBtn.FillColor = System.Drawing.Color.White;
            this.myEditBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myEditBtn.ForeColor = System.Drawing.Color.Black;
            this.myEditBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myEditBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myEditBtn.IsLocalizable = true;
            this.myEditBtn.Location = new System.Drawing.Point(12, 44);
            this.myEditBtn.LocKey = "REMOVE";
            this.myEditBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myEditBtn.Name = "myEditBtn";
            this.myEditBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myEditBtn.PrimaryButton = false;
            this.myEditBtn.Size = new System.Drawing.Size(147, 26);
            this.myEditBtn.SizePolicy = Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width_160;
            this.myEditBtn.TabIndex = 4;
            this.myEditBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myEditBtn.UseVisualStyleBackColor = false;
            this.myEditBtn.VisualTheme = Core.UI.Common.CoreResources.StyleTheme.Dark;
            //
            // myRemoveBtn
            //
            this.myRemoveBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.myRemoveBtn.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.myRemoveBtn, 2);
            this.myRemoveBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myRemoveBtn.FillColor = System.Drawing.Color.White;
            this.myRemoveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myRemoveBtn.ForeColor = System.Drawing.Color.Black;
            this.myRemoveBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myRemoveBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myRemoveBtn.IsLocalizable = true;
            this.myRemoveBtn.Location = new System.Drawing.Point(12, 80);
            this.myRemoveBtn.LocKey = "REMOVE";
            this.myRemoveBtn.Margin = new System.Windows.Forms.Padding(12, 5, 12, 5);
            this.myRemoveBtn.Name = "myRemoveBtn";
            this.myRemoveBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myRemoveBtn.PrimaryButton = false;
            this.myRemoveBtn.Size = new System.Drawing.Size(147, 26);
            this.myRemoveBtn.SizePolicy = Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width_160;
            this.myRemoveBtn.TabIndex = 5;
            this.myRemoveBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRemoveBtn.UseVisualStyleBackColor = false;
            this.myRemoveBtn.VisualTheme = Core.UI.Common.CoreResources.StyleTheme.Dark;
            this.myRemoveBtn.Click += new System.EventHandler(this.OnRemoveClick);
            //
            // myBrowseBtn
            //
            this.myBrowseBtn.AutoSize = true;
            this.myBrowseBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.myBrowseBtn.BackColor = System.Drawing.Color.Transparent;
            this.myBrowseBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myBrowseBtn.FillColor = System.Drawing.Color.White;
            this.myBrowseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myBrowseBtn.ForeColor = System.Drawing.Color.Black;
            this.myBrowseBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myBrowseBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myBrowseBtn.IsLocalizable = false;
            this.myBrowseBtn.Location = new System.Drawing.Point(324, 5);
            this.myBrowseBtn.LocKey = "";
            this.myBrowseBtn.Margin = new System.Windows.Forms.Padding(3, 5, 0, 3);
            this.myBrowseBtn.Name = "myBrowseBtn";
            this.myBrowseBtn.Padding = new System.Windows.Forms.Padding(1);
            this.myBrowseBtn.PrimaryButton = false;
            this.myBrowseBtn.Size = new System.Drawing.Size(31, 26);
            this.myBrowseBtn.SizePolicy = Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width_50;
            this.myBrowseBtn.TabIndex = 7;
            this.myBrowseBtn.Text = "...";
            this.myBrowseBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myBrowseBtn.UseVisualStyleBackColor = false;
            this.myBrowseBtn.VisualTheme = Core.UI.Common.CoreResources.StyleTheme.Dark;
            this.myBrowseBtn.Click += new System.EventHandler(this.OnBrowseClick);
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.myListBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.myLibFileNameEdt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myListsCombo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myBrowseBtn, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(355, 250);
            this.tableLayoutPanel1.TabIndex = 9;
            //
            // myListsCombo
            //
            this.myListsCombo.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myListsCombo, 2);
            this.myListsCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListsCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myListsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myListsCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myListsCombo.ForeColor = System.Drawing.Color.Black;
            this.myListsCombo.FormattingEnabled = true;
            this.myListsCombo.Location = new System.Drawing.Point(3, 51);
            this.myListsCombo.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.myListsCombo.Name = "myListsCombo";
            this.myListsCombo.Size = new System.Drawing.Size(349, 23);
            this.myListsCombo.TabIndex = 0;
            this.myListsCombo.VisualTheme = Core.UI.Common.CoreResources.StyleTheme.Dark;
            this.myListsCombo.SelectedIndexChanged += new System.EventHandler(this.OnApertureListIndexChanged);
            //
            // myLibFileNameEdt
            //
            this.myLibFileNameEdt.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myLibFileNameEdt.BackColor = System.Drawing.Color.White;
            this.myLibFileNameEdt.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myLibFileNameEdt.ForeColor = System.Drawing.Color.Black;
            this.myLibFileNameEdt.Location = new System.Drawing.Point(3, 9);
            this.myLibFileNameEdt.LocKey = "";
            this.myLibFileNameEdt.Name = "myLibFileNameEdt";
            this.myLibFileNameEdt.ReadOnly = true;
            this.myLibFileNameEdt.Size = new System.Drawing.Size(315, 26);
            this.myLibFileNameEdt.TabIndex = 7;
            this.myLibFileNameEdt.TabStop = false;
            //
            // myListBox
            //
            this.myListBox.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myListBox, 2);
            this.myListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.myListBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.myListBox.FormattingEnabled = true;
            this.myListBox.ItemHeight = 17;
            this.myListBox.Location = new System.Drawing.Point(3, 83);
            this.myListBox.Name = "myListBox";
            this.myListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.myListBox.Size = new System.Drawing.Size(349, 157);
            this.myListBox.TabIndex = 3;
            //
            // myCopyBtn
            //
            this.myCopyBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myCopyBtn.BackColor = System.Drawing.Color.Transparent;
            this.myCopyBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myCopyBtn.FillColor = System.Drawing.Color.White;
            this.myCopyBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myCopyBtn.ForeColor = System.Drawing.Color.Black;
            this.myCopyBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myCopyBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myCopyBtn.IsLocalizable = true;
            this.myCopyBtn.Location = new System.Drawing.Point(12, 0);
            this.myCopyBtn.LocKey = "";
            this.myCopyBtn.Margin = new System.Windows.Forms.Padding(12, 0, 3, 0);
            this.myCopyBtn.Name = "myCopyBtn";
            this.myCopyBtn.PrimaryButton = false;
            this.myCopyBtn.Size = new System.Drawing.Size(70, 39);
            this.myCopyBtn.SizePolicy = Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width_50;
            this.myCopyBtn.TabIndex = 6;
            this.myCopyBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myCopyBtn.UseVisualStyleBackColor = false;
            this.myCopyBtn.VisualTheme = Core.UI.Common.CoreResources.StyleTheme.Dark;
            this.myCopyBtn.Click += new System.EventHandler(this.OnCopyClick);
            //
            // myRemListBtn
            //
            this.myRemListBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myRemListBtn.BackColor = System.Drawing.Color.Transparent;
            this.myRemListBtn.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.myRemListBtn.FillColor = System.Drawing.Color.White;
            this.myRemListBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.myRemListBtn.ForeColor = System.Drawing.Color.Black;
            this.myRemListBtn.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.myRemListBtn.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.myRemListBtn.IsLocalizable = true;
            this.myRemListBtn.Location = new System.Drawing.Point(88, 0);
            this.myRemListBtn.LocKey = "";
            this.myRemListBtn.Margin = new System.Windows.Forms.Padding(3, 0, 12, 0);
            this.myRemListBtn.Name = "myRemListBtn";
            this.myRemListBtn.PrimaryButton = false;
            this.myRemListBtn.Size = new System.Drawing.Size(71, 39);
            this.myRemListBtn.SizePolicy = Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.Width_50;
            this.myRemListBtn.TabIndex = 7;
            this.myRemListBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.myRemListBtn.UseVisualStyleBackColor = false;
            this.myRemListBtn.VisualTheme = Core.UI.Common.CoreResources.StyleTheme.Dark;
            this.myRemListBtn.Click += new System.EventHandler(this.OnRemoveListClick);
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.myRemoveBtn, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.myEditBtn, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.myCopyBtn, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.myRemListBtn, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(171, 109);
            this.tableLayoutPanel3.TabIndex = 1;
            //
            // FormApertureList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCloseBtn;
            this.ClientSize = new System.Drawing.Size(363, 395);
            this.LocKey = "FRM_APERTURE_LIST";
            this.Name = "FormApertureList";
            this.ShowDialogButtons = "Close";
            this.myMainPanel.ResumeLayout(false);
            this.myUserBtnPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Each event carries only the current combo or list box item; the owner does the actual
        /// work and pushes results back through the public Add and Update methods.
        /// </summary>
        public event System.EventHandler<Core.Utility.EventArgs.ObjectEventArgs> ApertureListChanged;
        public event System.EventHandler<Core.Utility.EventArgs.ObjectEventArgs> CopyList;
        public event System.EventHandler<Core.Utility.EventArgs.ObjectEventArgs> RemoveList;
        public event System.EventHandler<Core.Utility.EventArgs.ObjectListEventArgs> RemoveApertures;
        public event System.EventHandler<Core.Utility.EventArgs.ObjectEventArgs> NewLibraryFile;
        public FormApertureList()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the buttons that receive the images
            // below.
            System.Drawing.Size iconSize = new System.Drawing.Size(16, 16);
            // The stock icons are scaled to 16x16 before being turned into button bitmaps.
            System.Drawing.Icon removeIcon = new System.Drawing.Icon(Core.UI.Common.CoreResources.Icons.Edit_Delete, iconSize);
            myRemListBtn.Image = removeIcon.ToBitmap();
            System.Drawing.Icon copyIcon = new System.Drawing.Icon(Core.UI.Common.CoreResources.Icons.Edit_Copy, iconSize);
            myCopyBtn.Image = copyIcon.ToBitmap();

            // Turns off the base view's close icon. Closing stays available through the Close
            // dialog button, which is also the CancelButton.
            CloseIconVisible = false;
        }

        /// <summary>
        /// Forwards the newly selected list object, or null if nothing is selected, to the owner.
        /// </summary>
        private void OnApertureListIndexChanged(object sender, EventArgs e)
        {
            if (ApertureListChanged != null)
            {
                ApertureListChanged(this, new Core.Utility.EventArgs.ObjectEventArgs(myListsCombo.SelectedItem));
            }
        }

        /// <summary>
        /// Replaces every list in the combo. A null array throws in AddRange before Length is read.
        /// </summary>
        public void AddApertureLists(object[] lst)
        {
            // Clear resets SelectedIndex to -1, so setting it to 0 below always raises
            // ApertureListChanged and lets the owner load the first list's apertures.
            myListsCombo.Items.Clear();
            myListsCombo.Items.AddRange(lst);
            if (lst.Length > 0)
            {
                myListsCombo.SelectedIndex = 0;
            }
            else
            {
                // With no lists no selection event fires, so the apertures of the previous list
                // are cleared here instead.
                myListBox.Items.Clear();
            }
        }

        /// <summary>
        /// Appends one list and leaves the others in place. Adding the same object twice gives two
        /// entries, and SelectedItem then picks the first match.
        /// </summary>
        public void AddApertureList(object newObj)
        {
            myListsCombo.Items.Add(newObj);
            // Selecting the new item raises ApertureListChanged so the owner can show its
            // apertures.
            myListsCombo.SelectedItem = newObj;
        }

        /// <summary>
        /// Replaces the aperture list box contents; an empty array just leaves it empty.
        /// </summary>
        public void AddApertures(object[] lst)
        {
            myListBox.Items.Clear();
            myListBox.Items.AddRange(lst);
        }

        /// <summary>
        /// Ids without a mapped button return null, and EnableButton then does nothing.
        /// </summary>
        private Button getButton(ButtonID id)
        {
            switch (id)
            {
                case ButtonID.Close:
                  return myCloseBtn;
                case ButtonID.EditAperture:
                  return myEditBtn;
                case ButtonID.RemoveAperture:
                  return myRemoveBtn;
                case ButtonID.RemoveList:
                  return myRemListBtn;
                case ButtonID.Copy:
                  return myCopyBtn;
            }
            return null;
        }

        /// <summary>
        /// For example, EnableButton(ButtonID.Copy, false) finds myCopyBtn through getButton and
        /// disables it.
        /// </summary>
        public void EnableButton(ButtonID id, bool enable)
        {
            Button btn;
            if ((btn = getButton(id)) != null)
                btn.Enabled = enable;
        }

        private void OnCopyClick(object sender, EventArgs e)
        {
            if (CopyList != null)
            {
                // SelectedItem is null when the combo is empty, so handlers must accept a null
                // list.
                CopyList(this, new Core.Utility.EventArgs.ObjectEventArgs(myListsCombo.SelectedItem));
            }
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            if (RemoveApertures != null)
            {
                // Nothing is raised when no aperture is selected. Several may be selected because
                // the list box uses MultiExtended selection.
                if (myListBox.SelectedItems.Count > 0)
                {
                    RemoveApertures(this, new Core.Utility.EventArgs.ObjectListEventArgs(myListBox.SelectedItems));
                }
            }
        }

        private void OnRemoveListClick(object sender, EventArgs e)
        {
            if (RemoveList != null)
            {
                // pass current library list to remove
                RemoveList(this, new Core.Utility.EventArgs.ObjectEventArgs(myListsCombo.SelectedItem));
            }
        }

        /// <summary>
        /// Only updates the display; OnBrowseClick later reads this text as its starting location.
        /// </summary>
        public void SetLibraryFileName(string fileName)
        {
            myLibFileNameEdt.Text = fileName;
        }

        //* When user clicks on Browse button, select desired library file to use

        private void OnBrowseClick(object sender, EventArgs e)
        {
            //* Allow user to select a tool library file
            Core.OCC.Common.FileDialogEx fd = new Core.OCC.Common.FileDialogEx();
            fd.IsOpenFileDialog = true;
            // The box holds the current library file name, and this becomes the dialog's starting
            // location.
            fd.InitialDirectory = myLibFileNameEdt.Text;

            // Only files ending in .lib are listed, under the single filter.
            fd.Filter = "Lib Files (*.lib)|*.lib";
            fd.FilterIndex = 0;
            fd.RestoreDirectory = true;

            // ShowDialog returns a nullable bool; only an explicit true counts as a confirmed
            // pick, and cancel raises nothing.
            if (fd.ShowDialog(GALDELIO.Core.UI.UILogicController.MainFrame) == true)
            {
                // The chosen path goes to the owner. The text box is not changed here, so it shows
                // the new name only once the owner calls SetLibraryFileName.
                if (NewLibraryFile != null)
                {
                    NewLibraryFile(this, new Core.Utility.EventArgs.ObjectEventArgs(fd.FileName));
                }
            }
        }

        //* Make sure that the current list index is what you expect it to be

        public void UpdateCurrentList()
        {
            // Removing and reinserting the item at the same index makes the combo show the item's
            // current text. The index is read before the removal because RemoveAt clears the
            // selection.
            object tmpItem = GetCurrentApertureList();
            int selIndex = myListsCombo.SelectedIndex;
            // With nothing selected (including an empty combo) there is nothing to refresh, so it
            // returns without raising any event.
            if (selIndex < 0)
                return;
            myListsCombo.Items.RemoveAt(selIndex);
            myListsCombo.Items.Insert(selIndex, tmpItem);
            // Restoring the selection raises SelectedIndexChanged, so the owner gets
            // ApertureListChanged again for the same list.
            myListsCombo.SelectedIndex = selIndex;
        }

        /// <summary>
        /// Returns null when the combo is empty or nothing is selected.
        /// </summary>
        public object GetCurrentApertureList()
        {
            return myListsCombo.SelectedItem;
        }

        /// <summary>
        /// Names the buttons EnableButton can address; getButton maps each of the five values to a
        /// button.
        /// </summary>
        public enum ButtonID
        {
            Copy = 0,
            RemoveList = 1,
            EditAperture = 2,
            RemoveAperture = 3,
            Close = 4
        }
    }
}
