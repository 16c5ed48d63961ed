using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Dialogs;

namespace GALDELIO.Pritalio.UI
{
	#region FormApertureList
	/// <summary>
	/// The form changes no aperture data itself: button clicks and combo changes only raise events
	/// carrying the current list or the selected apertures. Callers then refresh the view through
	/// AddApertureLists, AddApertureList, AddApertures, UpdateCurrentList and SetLibraryFileName.
	/// </summary>
	internal sealed class FormApertureList : GALDELIO.Core.UI.Common.OperationView
	{
		#region Fields
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Button myCopyBtn;
		private Button myRemListBtn;
		/// <summary>
		/// Starts disabled in InitializeComponent; EnableButton with ButtonID.EditAperture is how
		/// the shown code switches it on.
		/// </summary>
		private CProButton myEditBtn;
		private CProButton myRemoveBtn;
		private CProButton myBrowseBtn;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel2;
		/// <summary>
		/// Holds the aperture-list objects; its selected item is the current list that the
		/// list-level events and GetCurrentApertureList report.
		/// </summary>
		private CProComboBox myListsCombo;
		/// <summary>
		/// Read-only display of the library path; OnBrowseClick also uses its text as the dialog's
		/// initial directory.
		/// </summary>
		private CProTextBox myLibFileNameEdt;
		/// <summary>
		/// MultiExtended selection lets OnRemoveClick pass several apertures in one RemoveApertures
		/// event.
		/// </summary>
		private ControlListBox myListBox;
		#endregion //Fields

		#region Events

		/// <summary>
		/// This event will be fired, if user selects another item in ComboBox "myListsCombo".
		/// </summary>
		public event EventHandler<ObjectEventArgs> ApertureListChanged;

		/// <summary>
		/// This event will be fired, if user hits "COPY" button.
		/// </summary>
		public event EventHandler<ObjectEventArgs> CopyList;

		/// <summary>
		/// This event will be fired, if user hits "REMOVELIST" button.
		/// </summary>
		public event EventHandler<ObjectEventArgs> RemoveList;

		/// <summary>
		/// This event will be fired, if user hits "REMOVE" button.
		/// The selected aperture items are passed as an argument.
		/// </summary>
		public event EventHandler<ObjectListEventArgs> RemoveApertures;

		/// <summary>
		/// This event will be fired in OnBrowseClick(), if a library is wanted to load.
		/// </summary>
		public event EventHandler<ObjectEventArgs> NewLibraryFile;
		#endregion //Events

		#region Constructor
		public FormApertureList()
		{
			this.InitializeComponent();
			this.CloseIconVisible = false;
		}
		#endregion //Constructor

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on an explicit Dispose (disposing true),
			// not on the finalizer path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.myListsCombo = new CProComboBox();
			this.myEditBtn = new CProButton();
			this.myRemoveBtn = new CProButton();
			this.myLibFileNameEdt = new CProTextBox();
			this.myBrowseBtn = new CProButton();
			this.myRemListBtn = new Button();
			this.myCopyBtn = new Button();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.myListBox = new ControlListBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.myMainPanel.SuspendLayout();
			this.myUserBtnPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// myMainPanel
			// 
			this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myMainPanel.Size = new Size(192, 226);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.Controls.Add(this.tableLayoutPanel2);
			this.myUserBtnPanel.Location = new Point(192, 39);
			this.myUserBtnPanel.Size = new Size(184, 102);
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Size = new Size(376, 252);
			// 
			// myListsCombo
			// 
			this.myListsCombo.BackColor = SystemColors.Control;
			this.tableLayoutPanel1.SetColumnSpan(this.myListsCombo, 2);
			this.myListsCombo.Dock = DockStyle.Fill;
			this.myListsCombo.DrawMode = DrawMode.OwnerDrawVariable;
			this.myListsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.myListsCombo.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.myListsCombo.ForeColor = SystemColors.ControlText;
			this.myListsCombo.FormattingEnabled = true;
			this.myListsCombo.Location = new Point(3, 39);
			this.myListsCombo.Name = "myListsCombo";
			this.myListsCombo.Size = new Size(186, 21);
			this.myListsCombo.TabIndex = 0;
			this.myListsCombo.VisualTheme = StyleTheme.Light;
			this.myListsCombo.SelectedIndexChanged += new System.EventHandler(this.OnApertureListIndexChanged);
			// 
			// myEditBtn
			// 
			this.myEditBtn.Anchor = AnchorStyles.Right;
			this.myEditBtn.BackColor = Color.Transparent;
			this.tableLayoutPanel2.SetColumnSpan(this.myEditBtn, 2);
			this.myEditBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
			this.myEditBtn.Enabled = false;
			this.myEditBtn.FillColor = Color.White;
			this.myEditBtn.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.myEditBtn.ForeColor = Color.Black;
			this.myEditBtn.GradientBottom = Color.FromArgb(165, 165, 165);
			this.myEditBtn.GradientTop = Color.FromArgb(222, 222, 222);
			this.myEditBtn.Location = new Point(12, 35);
			this.myEditBtn.Margin = new Padding(12, 5, 12, 5);
			this.myEditBtn.Name = "myEditBtn";
			this.myEditBtn.Padding = new Padding(1);
			this.myEditBtn.PrimaryButton = false;
			this.myEditBtn.Size = new Size(160, 26);
			this.myEditBtn.SizePolicy = CProButtonStdWidth.Width160;
			this.myEditBtn.TabIndex = 4;
			this.myEditBtn.Text = "BTN_EDIT";
			this.myEditBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myEditBtn.UseVisualStyleBackColor = false;
			this.myEditBtn.VisualTheme = StyleTheme.Dark;
			// 
			// myRemoveBtn
			// 
			this.myRemoveBtn.Anchor = AnchorStyles.Right;
			this.myRemoveBtn.BackColor = Color.Transparent;
			this.tableLayoutPanel2.SetColumnSpan(this.myRemoveBtn, 2);
			this.myRemoveBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
			this.myRemoveBtn.FillColor = Color.White;
			this.myRemoveBtn.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.myRemoveBtn.ForeColor = Color.Black;
			this.myRemoveBtn.GradientBottom = Color.FromArgb(165, 165, 165);
			this.myRemoveBtn.GradientTop = Color.FromArgb(222, 222, 222);
			this.myRemoveBtn.Location = new Point(12, 71);
			this.myRemoveBtn.Margin = new Padding(12, 5, 12, 5);
			this.myRemoveBtn.Name = "myRemoveBtn";
			this.myRemoveBtn.Padding = new Padding(1);
			this.myRemoveBtn.PrimaryButton = false;
			this.myRemoveBtn.Size = new Size(160, 26);
			this.myRemoveBtn.SizePolicy = CProButtonStdWidth.Width160;
			this.myRemoveBtn.TabIndex = 5;
			this.myRemoveBtn.Text = "BTN_REMOVE";
			this.myRemoveBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myRemoveBtn.UseVisualStyleBackColor = false;
			this.myRemoveBtn.VisualTheme = StyleTheme.Dark;
			this.myRemoveBtn.Click += new System.EventHandler(this.OnRemoveClick);
			// 
			// myLibFileNameEdt
			// 
			this.myLibFileNameEdt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this.myLibFileNameEdt.BackColor = Color.White;
			this.myLibFileNameEdt.Font = new Font("Calibri", 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.myLibFileNameEdt.ForeColor = Color.Black;
			this.myLibFileNameEdt.Location = new Point(3, 4);
			this.myLibFileNameEdt.Name = "myLibFileNameEdt";
			this.myLibFileNameEdt.ReadOnly = true;
			this.myLibFileNameEdt.Size = new Size(133, 27);
			this.myLibFileNameEdt.TabIndex = 7;
			this.myLibFileNameEdt.TabStop = false;
			// 
			// myBrowseBtn
			// 
			this.myBrowseBtn.AutoSize = true;
			this.myBrowseBtn.BackColor = Color.Transparent;
			this.myBrowseBtn.DisableForeColor = Color.FromArgb(204, 204, 204);
			this.myBrowseBtn.FillColor = Color.White;
			this.myBrowseBtn.Font = new Font("CorpoS", 15F, FontStyle.Regular, GraphicsUnit.Pixel);
			this.myBrowseBtn.ForeColor = Color.Black;
			this.myBrowseBtn.GradientBottom = Color.FromArgb(165, 165, 165);
			this.myBrowseBtn.GradientTop = Color.FromArgb(222, 222, 222);
			this.myBrowseBtn.Location = new Point(142, 5);
			this.myBrowseBtn.Margin = new Padding(3, 5, 0, 3);
			this.myBrowseBtn.Name = "myBrowseBtn";
			this.myBrowseBtn.Padding = new Padding(1);
			this.myBrowseBtn.PrimaryButton = false;
			this.myBrowseBtn.Size = new Size(50, 28);
			this.myBrowseBtn.SizePolicy = CProButtonStdWidth.Width80;
			this.myBrowseBtn.TabIndex = 7;
			this.myBrowseBtn.Text = "...";
			this.myBrowseBtn.IsLocalizable = false;
			this.myBrowseBtn.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myBrowseBtn.UseVisualStyleBackColor = false;
			this.myBrowseBtn.VisualTheme = StyleTheme.Dark;
			this.myBrowseBtn.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// myRemListBtn
			// 
			this.myRemListBtn.BackColor = Color.White;
			this.myRemListBtn.Image = GALDELIO.Pritalio.UI.Properties.Resources.del;
			this.myRemListBtn.Location = new Point(48, 3);
			this.myRemListBtn.Name = "myRemListBtn";
			this.myRemListBtn.Size = new Size(39, 24);
			this.myRemListBtn.TabIndex = 2;
			this.myRemListBtn.UseVisualStyleBackColor = false;
			this.myRemListBtn.Click += new System.EventHandler(this.OnRemoveListClick);
			// 
			// myCopyBtn
			// 
			this.myCopyBtn.Anchor = AnchorStyles.Right;
			this.myCopyBtn.BackColor = Color.White;
			this.myCopyBtn.Image = GALDELIO.Pritalio.UI.Properties.Resources.edit_copy;
			this.myCopyBtn.Location = new Point(3, 3);
			this.myCopyBtn.Name = "myCopyBtn";
			this.myCopyBtn.Size = new Size(39, 24);
			this.myCopyBtn.TabIndex = 1;
			this.myCopyBtn.UseVisualStyleBackColor = false;
			this.myCopyBtn.Click += new System.EventHandler(this.OnCopyClick);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.myListBox, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.myLibFileNameEdt, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.myListsCombo, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.myBrowseBtn, 1, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(192, 226);
			this.tableLayoutPanel1.TabIndex = 9;
			// 
			// myListBox
			// 
			this.myListBox.BackColor = Color.White;
			this.tableLayoutPanel1.SetColumnSpan(this.myListBox, 2);
			this.myListBox.Dock = DockStyle.Fill;
			this.myListBox.Font = new Font("Calibri", 14F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
			this.myListBox.ForeColor = SystemColors.ControlText;
			this.myListBox.FormattingEnabled = true;
			this.myListBox.ItemHeight = 17;
			this.myListBox.Location = new Point(3, 66);
			this.myListBox.Name = "myListBox";
			this.myListBox.SelectionMode = SelectionMode.MultiExtended;
			this.myListBox.Size = new Size(186, 157);
			this.myListBox.TabIndex = 3;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.myRemoveBtn, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.myEditBtn, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.myRemListBtn, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.myCopyBtn, 0, 0);
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			this.tableLayoutPanel2.Location = new Point(0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel2.Size = new Size(184, 102);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// FormApertureList
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.myCloseBtn;
			this.ClientSize = new Size(450, 262);
			this.Name = "FormApertureList";
			this.ShowDialogButtons = "OK;";
			this.SizeGripStyle = SizeGripStyle.Show;
			this.Text = "FRM_APERTURE_LISTS";
			this.myMainPanel.ResumeLayout(false);
			this.myUserBtnPanel.ResumeLayout(false);
			this.myUserBtnPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion //Windows Form Designer generated code

		#region SelectionChanged
		/// <summary>
		/// SelectedItem is null when the index is -1, so listeners receive null when no list is
		/// selected.
		/// </summary>
		private void OnApertureListIndexChanged(object sender, System.EventArgs e)
		{
			// fire event "ApertureListChanged"
			if (ApertureListChanged != null)
				ApertureListChanged(this, new ObjectEventArgs((object)myListsCombo.SelectedItem));
		}
		#endregion //SelectionChanged

		#region AddApertureList
		/// <summary>
		/// This function will add the aperture lists to the combo box
		/// and select the first one.
		/// </summary>
		/// <param name="lst">aperture lists</param>
		public void AddApertureLists(object[] lst)
		{
			// Clearing first leaves the combo holding exactly the passed lists, in the same order.
			myListsCombo.Items.Clear();
			myListsCombo.Items.AddRange(lst);
			// After Clear the index is -1, so selecting 0 counts as a change and raises
			// ApertureListChanged for the first list. With an empty array no event comes, so the
			// stale apertures are cleared here directly.
			if (lst.Length > 0)
				myListsCombo.SelectedIndex = 0;
			else
				myListBox.Items.Clear();
		}
		#endregion //AddAperturesList

		#region AddApertureList
		/// <summary>
		/// This function will add a aperture list in the list, that contain all
		/// lists and select this one.
		/// This function is used to add an new list (for example the new one created
		/// by copy button).
		/// </summary>
		/// <param name="newObj">aperture list</param>
		public void AddApertureList(object newObj)
		{
			myListsCombo.Items.Add(newObj);
			// Selecting the new object raises ApertureListChanged so listeners can load its
			// apertures. If an equal object is already present, the first match is the one
			// selected.
			myListsCombo.SelectedItem = newObj;
		}
		#endregion //AddAperturesList

		#region AddApertures
		/// <summary>
		/// This function will add apetrures in list box
		/// by passing an array of apertures.
		/// </summary>
		/// <param name="lst">array of apertures</param>
		public void AddApertures(object[] lst)
		{
			// Replaces rather than appends, so any previous list-box selection is lost.
			myListBox.Items.Clear();
			myListBox.Items.AddRange(lst);
		}
		#endregion //AddAperturesList

		#region EnableButtons
		///<summary>
		/// This Enumeration represents the ids of the buttons for the
		/// EnableButton function.
		///</summary>
		public enum ButtonID
		{
			/// <summary>
			/// Copy button
			/// </summary>
			Copy,
			/// <summary>
			/// Remove aperture list button
			/// </summary>
			RemoveList,
			/// <summary>
			/// Edit aperture button
			/// </summary>
			EditAperture,
			/// <summary>
			/// Remove aperture button
			/// </summary>
			RemoveAperture,
			/// <summary>
			/// Close button for whole dialog
			/// </summary>
			Close
		};

		/// <summary>
		/// return the corresponding button for an id
		/// </summary>
		/// <param name="id"> the button id</param>
		/// <returns>the button</returns>
		Button getButton(ButtonID id)
		{
			// Close maps to the inherited myCloseBtn. An id outside the enum yields null, which
			// EnableButton ignores.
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
				default:
					return null; // should not occur
			}
		}

		///<summary>
		/// This will enable or disable the id specified button
		///</summary>
		public void EnableButton(ButtonID id, bool enable)
		{
			Button button = getButton(id);
			if (button != null) button.Enabled = enable;
		}
		#endregion

		#region OnCopyClick
		/// <summary>
		/// Sends the combo's current list, which is null when nothing is selected.
		/// </summary>
		private void OnCopyClick(object sender, System.EventArgs e)
		{
			// fire event "CopyList"
			if (CopyList != null)
				CopyList(this, new ObjectEventArgs((object)myListsCombo.SelectedItem));
		}
		#endregion //OnCopyClick

		#region OnRemoveClick
		/// <summary>
		/// Nothing is raised when no aperture is selected, so listeners always get at least one
		/// item.
		/// </summary>
		private void OnRemoveClick(object sender, System.EventArgs e)
		{
			// fire event "RemoveApertures"
			if (RemoveApertures != null && myListBox.SelectedItems.Count > 0)
				RemoveApertures(this, new ObjectListEventArgs(myListBox.SelectedItems));
		}
		#endregion //OnRemoveClick

		#region OnRemoveListClick
		/// <summary>
		/// Like OnCopyClick, this passes the selected list even when it is null.
		/// </summary>
		private void OnRemoveListClick(object sender, System.EventArgs e)
		{
			// fire event "RemoveList"
			if (RemoveList != null)
				RemoveList(this, new ObjectEventArgs((object)myListsCombo.SelectedItem));
		}
		#endregion //OnRemoveListClick

		/// <summary>
		/// Only sets the displayed text; OnBrowseClick later reads it as the dialog's start
		/// directory.
		/// </summary>
		public void SetLibraryFileName(string fileName)
		{
			myLibFileNameEdt.Text = fileName;
		}

		#region OnBrowseClick
		/// <summary>
		/// The text box is not updated here. Only a confirmed dialog raises NewLibraryFile, and
		/// callers show the new path through SetLibraryFileName.
		/// </summary>
		private void OnBrowseClick(object sender, System.EventArgs e)
		{
			GALDELIO.Core.OCC.Common.FileDialogEx fileDlg = new GALDELIO.Core.OCC.Common.FileDialogEx();
			fileDlg.IsOpenFileDialog = true;
			fileDlg.InitialDirectory =  myLibFileNameEdt.Text;
			fileDlg.Filter = "Aperture library files (*.cbf)|*.cbf|All files (*.*)|*.*";
			fileDlg.FilterIndex = 0;
			fileDlg.RestoreDirectory = true;
			bool result = fileDlg.ShowDialog(GALDELIO.Core.UI.UILogicController.MainFrame);
			if (result)
			{

				// fire event "NewLibraryFile"
				if (NewLibraryFile != null)
					NewLibraryFile(this, new ObjectEventArgs((object)fileDlg.FileName));
			}
		}
		#endregion //OnBrowseClick

		#region GetCurrentApertureList
		/// <summary>
		/// Simply call UpdateCurrentList after aperture(s) were changed. It may just 
		/// remove and insert the changed aperture list and select this one again.
		/// </summary>
		public void UpdateCurrentList()
		{
			// Removing and reinserting the same object at its old index makes the combo rebuild
			// that entry's display after the apertures change. For example, with index 2 of 4
			// selected, the entry is removed, inserted back at 2, and index 2 is reselected, which
			// raises ApertureListChanged. With no selection (-1) nothing happens.
			object list = this.GetCurrentApertureList();
			int selectIndex = myListsCombo.SelectedIndex;
			if (selectIndex >= 0)
			{
				myListsCombo.Items.RemoveAt(selectIndex);
				myListsCombo.Items.Insert(selectIndex, list);
				myListsCombo.SelectedIndex = selectIndex;
			}
		}

		/// <summary>
		/// This function will return the current selected ApertureList object,
		/// that is selected in myListsCombo (this means, the last selection).
		/// </summary>
		/// <returns>current selected ApertureList object</returns>
		public object GetCurrentApertureList()
		{
			// Returns null when no list is selected, for example after AddApertureLists received
			// an empty array.
			return (object)myListsCombo.SelectedItem;
		}
		#endregion
	}
	#endregion //FormApertureList
}
