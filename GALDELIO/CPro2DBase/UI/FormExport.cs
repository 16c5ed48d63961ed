/*
 * Collects the settings for an operation in one dialog: a saved configuration, a name to save it
 * under, a file name, a format and a set of checked sources, next to a preview view and a status
 * line. The host fills the lists with the three Init methods, reads the choices back through the
 * properties, and listens to the three events. Editing the file name, format or source checks sets
 * Modified, which enables the save controls. InitFormats selects the first format, which sets
 * Modified, so calling it after InitConfigurations leaves the dialog already modified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.CPro2DBase.UI {
	public class FormExport : OperationView {

		#region Fields

		/// <summary>
		/// Backing value for Modified; set it through the property so the save controls follow.
		/// </summary>
		private bool myModified = false;
		/// <summary>
		/// Kept as a field so the Sources setter can detach and reattach the same delegate
		/// instance.
		/// </summary>
		private ItemCheckEventHandler mySourceEventHandler;
		/// <summary>
		/// Index of the source row seen last, or -1 for none; the click handler compares against it
		/// to spot a click that moves the selection.
		/// </summary>
		private int myLastSelected;

		#endregion //Fields

		#region Properties

		public string ConfigurationName {
			get { return mySaveName.Text; }
			set { mySaveName.Text = value; }
		}

		/// <summary>
		/// Reads the check box even while it is disabled; the constructor checks it, so this is
		/// true until the user clears it.
		/// </summary>
		public bool DoSaveCurrent {
			get { return mySaveChk.Checked; }
		}

		public bool Modified {
			get { return myModified; }
			set {
				myModified = value;

				// The save check box and name are usable only once something has changed.
				mySaveChk.Enabled = myModified;
				mySaveName.Enabled = myModified;
			}
		}

		public string FileName {
			get { return myFileNameEdt.Text; }
			set { myFileNameEdt.Text = value; }
		}

		/// <summary>
		/// The getter returns null when nothing is selected or the selected item is not a string.
		/// </summary>
		public string Format {
			get { return myFormatCombo.SelectedItem as string; }
			set {
				// A format that is not among the offered ones is still shown, but as a disabled
				// first entry, so the user cannot pick it again once they switch away.
				if(!myFormatCombo.Items.Contains(value)) {
					myFormatCombo.Items.Insert(0, value);
					myFormatCombo.DisableItem(0, true);
				}

				myFormatCombo.SelectedItem = value;
			}
		}

		public object[] Sources {
			get {
				object[] returnValue = null;

				// Returns null, not an empty array, when nothing is checked.
				if(mySourceList.CheckedItems.Count > 0) {
					returnValue = new object[mySourceList.CheckedItems.Count];
					mySourceList.CheckedItems.CopyTo(returnValue, 0);
				}

				return returnValue;
			}
			set {
				IList<object> theItems = null;

				if(value != null) {
					theItems = new List<object>(value);
				} else {
					theItems = new List<object>();
				}

				// Checking boxes here must not raise Modified or SourceListChanged, so the handler
				// is detached while the check states are set and attached again afterwards.
				mySourceList.ItemCheck -= mySourceEventHandler;

				for(int i = 0; i < mySourceList.Items.Count; i++) {
					// Items are matched with Contains, so only sources equal to existing list
					// items get checked; any others in the value are ignored.
					mySourceList.SetItemChecked(i, theItems.Contains(mySourceList.Items[i]));
				}

				mySourceList.ItemCheck += mySourceEventHandler;
			}
		}

		/// <summary>
		/// The preview view; the designer turns off its pan, rotate and zoom.
		/// </summary>
		public ViewControl ViewPort => myView;

		/// <summary>
		/// Write-only; the host pushes messages into the label below the preview.
		/// </summary>
		public string Status {
			set { myStatusLbl.Text = value; }
		}

		#endregion //Properties

		#region Events

		public event EventHandler ConfigurationChanged;
		public event EventHandler FormatChanged;
		public event EventHandler SourceListChanged;

		#endregion //Events

		#region Public methods

		public FormExport() {
			InitializeComponent();

			myApplyBtn.LocKey = "";

			myFileNameEdt.TextChanged += new EventHandler(onFileNameChanged);
			myFormatCombo.SelectedIndexChanged += new EventHandler(onFormatChanged);

			mySourceEventHandler = new ItemCheckEventHandler(onSourceItemChecked);
			mySourceList.ItemCheck += mySourceEventHandler;
			mySourceList.SelectedIndexChanged += new EventHandler(onSourceSelectedChanged);
			mySourceList.MouseClick += new MouseEventHandler(onSourceItemClick);

			// Saving is on by default, though the box stays disabled until Modified becomes true.
			mySaveChk.Checked = true;

			// With -1, the first click on any row counts as a change of selection and toggles that
			// row.
			myLastSelected = -1;
		}

		public void InitConfigurations(string[] theConfigNames, string theLastUsed) {
			myConfigCombo.Items.Clear();

			if(theConfigNames != null) {
				if(theConfigNames.Length > 0) {
					myConfigCombo.Items.AddRange(theConfigNames);
				}
			}

			// If theLastUsed is not in the list, the selection stays empty; onConfigChanged then
			// puts an empty string in the save name.
			myConfigCombo.SelectedItem = theLastUsed;

			// Set after the combo is filled, because changing the selection raises
			// ConfigurationChanged, and the dialog should start unmodified with the save controls
			// disabled.
			Modified = false;
		}

		/// <summary>
		/// Clearing the items resets the selection, so choosing index 0 raises onFormatChanged and
		/// sets Modified.
		/// </summary>
		public void InitFormats(string[] theFormats) {
			myFormatCombo.Items.Clear();

			if(theFormats != null) {
				if(theFormats.Length > 0) {
					myFormatCombo.Items.AddRange(theFormats);
					myFormatCombo.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Added items start unchecked; set their check states afterwards through Sources.
		/// </summary>
		public void InitSourceList(object[] theSourceList) {
			mySourceList.Items.Clear();

			if(theSourceList != null) {
				if(theSourceList.Length > 0) {
					mySourceList.Items.AddRange(theSourceList);
				}
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Wired in InitializeComponent. Writing the save name raises no handler, so this does not
		/// set Modified.
		/// </summary>
		private void onConfigChanged(object sender, EventArgs e) {
			String o = String.Empty;

			if(myConfigCombo.SelectedItem != null) {
				o = myConfigCombo.SelectedItem as string;
			}

			// Selecting a configuration copies its name into the save field, so saving again
			// overwrites it unless the name is edited.
			mySaveName.Text = o;

			if(ConfigurationChanged != null) {
				ConfigurationChanged(this, System.EventArgs.Empty);
			}
		}

		private void onFormatChanged(object sender, EventArgs e) {
			Modified = true;

			if(FormatChanged != null) {
				FormatChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Toggles made by onSourceItemClick through SetItemChecked also come through here.
		/// </summary>
		private void onSourceItemChecked(object sender, ItemCheckEventArgs e) {
			Modified = true;

			if(SourceListChanged != null) {
				// ItemCheck fires before the new check state is stored, so the event is posted
				// with BeginInvoke; by the time it runs, Sources already reflects the change.
				BeginInvoke(new MethodInvoker(() => SourceListChanged(this, System.EventArgs.Empty)));
			}
		}

		private void onFileNameChanged(object sender, EventArgs e) {
			Modified = true;
		}

		/// <summary>
		/// Keyboard moves are recorded here, so a later click on that same row does not toggle it.
		/// </summary>
		private void onSourceSelectedChanged(object sender, EventArgs e) {
			// A selection made with the mouse is recorded by the click handler instead.
			if(Control.MouseButtons == MouseButtons.None) {
				myLastSelected = mySourceList.SelectedIndex;
			}
		}

		/// <summary>
		/// Example: with row 2 recorded, a click on row 4 toggles row 4 and records 4; a second
		/// click on row 4 then does nothing here.
		/// </summary>
		private void onSourceItemClick(object sender, MouseEventArgs e) {
			int index = mySourceList.SelectedIndex;

			// A click on the row that was already selected is left alone. Only a click that
			// changes the selection toggles the check here, and disabled items never change.
			if((index != myLastSelected) && (index >= 0) && (index < mySourceList.Items.Count)) {
				if(mySourceList.GetItemEnabled(index)) {
					mySourceList.SetItemChecked(index, !mySourceList.GetItemChecked(index));
				}
			}

			myLastSelected = index;
		}

		/// <summary>
		/// Releases the designer container, if there is one, before the base class disposes.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer

		/// <summary>
		/// InitializeComponent never assigns this, so the Dispose check finds it null.
		/// </summary>
		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanel1;
		private CProGroupBox formGroupBox1;
		private TableLayoutPanel tableLayoutPanel2;
		private CProCheckBox mySaveChk;
		private CProComboBox myConfigCombo;
		private CProTextBox mySaveName;
		private CProGroupBox formGroupBox2;
		private TableLayoutPanel tableLayoutPanel3;
		private CProLabel CProLabel1;
		private CProLabel CProLabel2;
		private CProLabel CProLabel3;
		private CProTextBox myFileNameEdt;
		private CProComboBox myFormatCombo;
		private CProCheckedListBox mySourceList;
		private TableLayoutPanel tableLayoutPanel4;
		private CProLabel myStatusLbl;
		private ViewControl myView;

		/// <summary>
		/// Lays out the configuration combo and the save row across the top. Below, the left side
		/// holds the file name, format and source list, and the right side holds the preview and
		/// status. It also wires the configuration combo to onConfigChanged.
		/// </summary>
		private void InitializeComponent() {
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.formGroupBox1 = new CProGroupBox();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.mySaveChk = new CProCheckBox();
			this.myConfigCombo = new CProComboBox();
			this.mySaveName = new CProTextBox();
			this.formGroupBox2 = new CProGroupBox();
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.CProLabel1 = new CProLabel();
			this.CProLabel2 = new CProLabel();
			this.CProLabel3 = new CProLabel();
			this.myFileNameEdt = new CProTextBox();
			this.myFormatCombo = new CProComboBox();
			this.mySourceList = new CProCheckedListBox();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.myStatusLbl = new CProLabel();
			this.myView = new ViewControl();
			this.myMainPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.formGroupBox1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.formGroupBox2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// myMainPanel
			// 
			this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
			this.myMainPanel.Size = new Size(707, 445);
			// 
			// myUserBtnPanel
			// 
			this.myUserBtnPanel.AutoSize = false;
			this.myUserBtnPanel.Dock = DockStyle.Fill;
			this.myUserBtnPanel.Location = new Point(707, 72);
			this.myUserBtnPanel.Size = new Size(99, 41);
			// 
			// myBaseMainPanel
			// 
			this.myBaseMainPanel.Size = new Size(806, 471);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
			this.tableLayoutPanel1.Controls.Add(this.formGroupBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.formGroupBox2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(707, 445);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// formGroupBox1
			// 
			this.formGroupBox1.AutoSize = true;
			this.formGroupBox1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.SetColumnSpan(this.formGroupBox1, 2);
			this.formGroupBox1.Controls.Add(this.tableLayoutPanel2);
			this.formGroupBox1.Dock = DockStyle.Fill;
			this.formGroupBox1.Font = new Font("", 14F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
			this.formGroupBox1.ForeColor = SystemColors.ControlText;
			this.formGroupBox1.FrameColor = Color.FromArgb(127, 157, 185);
			this.formGroupBox1.Location = new Point(3, 3);
			this.formGroupBox1.Name = "formGroupBox1";
			this.formGroupBox1.Size = new Size(701, 83);
			this.formGroupBox1.TabIndex = 0;
			this.formGroupBox1.TabStop = false;
			this.formGroupBox1.LocKey = "";
			this.formGroupBox1.VisualTheme = StyleTheme.Light;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.mySaveChk, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.myConfigCombo, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.mySaveName, 1, 1);
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			this.tableLayoutPanel2.Location = new Point(3, 20);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new Size(695, 60);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// mySaveChk
			// 
			this.mySaveChk.AutoSize = true;
			this.mySaveChk.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.mySaveChk.Location = new Point(3, 33);
			this.mySaveChk.Name = "mySaveChk";
			this.mySaveChk.Size = new Size(196, 20);
			this.mySaveChk.TabIndex = 0;
			this.mySaveChk.LocKey = "";
			this.mySaveChk.UseVisualStyleBackColor = false;
			this.mySaveChk.VisualTheme = StyleTheme.Standard;
			// 
			// myConfigCombo
			// 
			this.myConfigCombo.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			this.myConfigCombo.BackColor = Color.White;
			this.tableLayoutPanel2.SetColumnSpan(this.myConfigCombo, 2);
			this.myConfigCombo.DrawMode = DrawMode.OwnerDrawVariable;
			this.myConfigCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.myConfigCombo.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.myConfigCombo.FormattingEnabled = true;
			this.myConfigCombo.Location = new Point(3, 4);
			this.myConfigCombo.Name = "myConfigCombo";
			this.myConfigCombo.Size = new Size(689, 21);
			this.myConfigCombo.TabIndex = 1;
			this.myConfigCombo.VisualTheme = StyleTheme.Light;
			this.myConfigCombo.SelectedIndexChanged += new EventHandler(this.onConfigChanged);
			// 
			// mySaveName
			// 
			this.mySaveName.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			this.mySaveName.BackColor = Color.White;
			this.mySaveName.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.mySaveName.ForeColor = Color.Black;
			this.mySaveName.Location = new Point(205, 33);
			this.mySaveName.Name = "mySaveName";
			this.mySaveName.Size = new Size(487, 26);
			this.mySaveName.TabIndex = 2;
			// 
			// formGroupBox2
			// 
			this.formGroupBox2.BackColor = Color.Transparent;
			this.formGroupBox2.Controls.Add(this.tableLayoutPanel3);
			this.formGroupBox2.Dock = DockStyle.Fill;
			this.formGroupBox2.Font = new Font("", 14F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
			this.formGroupBox2.ForeColor = SystemColors.ControlText;
			this.formGroupBox2.FrameColor = Color.FromArgb(127, 157, 185);
			this.formGroupBox2.Location = new Point(3, 92);
			this.formGroupBox2.Name = "formGroupBox2";
			this.formGroupBox2.Size = new Size(276, 350);
			this.formGroupBox2.TabIndex = 1;
			this.formGroupBox2.TabStop = false;
			this.formGroupBox2.LocKey = "";
			this.formGroupBox2.VisualTheme = StyleTheme.Light;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.CProLabel3, 0, 2);
			this.tableLayoutPanel3.Controls.Add(this.CProLabel2, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.CProLabel1, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.myFileNameEdt, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.myFormatCombo, 1, 1);
			this.tableLayoutPanel3.Controls.Add(this.mySourceList, 0, 3);
			this.tableLayoutPanel3.Dock = DockStyle.Fill;
			this.tableLayoutPanel3.Location = new Point(3, 20);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 4;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new Size(270, 327);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// CProLabel1
			// 
			this.CProLabel1.Anchor = AnchorStyles.Left;
			this.CProLabel1.AutoSize = true;
			this.CProLabel1.BackColor = Color.Transparent;
			this.CProLabel1.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.CProLabel1.ForeColor = Color.Black;
			this.CProLabel1.Location = new Point(3, 7);
			this.CProLabel1.Name = "CProLabel1";
			this.CProLabel1.Size = new Size(116, 16);
			this.CProLabel1.TabIndex = 0;
			this.CProLabel1.LocKey = "";
			this.CProLabel1.TextAlign = ContentAlignment.MiddleLeft;
			this.CProLabel1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.CProLabel1.VisualTheme = StyleTheme.Light;
			// 
			// CProLabel2
			// 
			this.CProLabel2.Anchor = AnchorStyles.Left;
			this.CProLabel2.AutoSize = true;
			this.CProLabel2.BackColor = Color.Transparent;
			this.CProLabel2.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.CProLabel2.ForeColor = Color.Black;
			this.CProLabel2.Location = new Point(3, 36);
			this.CProLabel2.Name = "CProLabel2";
			this.CProLabel2.Size = new Size(99, 17);
			this.CProLabel2.TabIndex = 1;
			this.CProLabel2.LocKey = "";
			this.CProLabel2.TextAlign = ContentAlignment.MiddleLeft;
			this.CProLabel2.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.CProLabel2.VisualTheme = StyleTheme.Light;
			// 
			// CProLabel3
			// 
			this.CProLabel3.Anchor = AnchorStyles.Left;
			this.CProLabel3.AutoSize = true;
			this.CProLabel3.BackColor = Color.Transparent;
			this.CProLabel3.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.CProLabel3.ForeColor = Color.Black;
			this.CProLabel3.Location = new Point(3, 66);
			this.CProLabel3.Name = "CProLabel3";
			this.tableLayoutPanel3.SetColumnSpan(this.CProLabel3, 2);
			this.CProLabel3.Size = new Size(108, 17);
			this.CProLabel3.TabIndex = 2;
			this.CProLabel3.LocKey = "";
			this.CProLabel3.TextAlign = ContentAlignment.MiddleLeft;
			this.CProLabel3.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.CProLabel3.VisualTheme = StyleTheme.Light;
			// 
			// myFileNameEdt
			// 
			this.myFileNameEdt.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			this.myFileNameEdt.BackColor = Color.White;
			this.myFileNameEdt.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.myFileNameEdt.ForeColor = Color.Black;
			this.myFileNameEdt.Location = new Point(125, 3);
			this.myFileNameEdt.Name = "myFileNameEdt";
			this.myFileNameEdt.Size = new Size(142, 23);
			this.myFileNameEdt.TabIndex = 3;
			// 
			// myFormatCombo
			// 
			this.myFormatCombo.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			this.myFormatCombo.BackColor = Color.White;
			this.myFormatCombo.DrawMode = DrawMode.OwnerDrawVariable;
			this.myFormatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.myFormatCombo.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.myFormatCombo.FormattingEnabled = true;
			this.myFormatCombo.Location = new Point(125, 34);
			this.myFormatCombo.Name = "myFormatCombo";
			this.myFormatCombo.Size = new Size(142, 21);
			this.myFormatCombo.TabIndex = 4;
			this.myFormatCombo.VisualTheme = StyleTheme.Light;
			// 
			// mySourceList
			// 
			this.mySourceList.DisableUnchecks = true;
			this.mySourceList.Dock = DockStyle.Fill;
			this.mySourceList.FormattingEnabled = true;
			this.mySourceList.Location = new Point(125, 63);
			this.mySourceList.Name = "mySourceList";
			this.tableLayoutPanel3.SetColumnSpan(this.mySourceList, 2);
			this.mySourceList.Size = new Size(142, 251);
			this.mySourceList.TabIndex = 5;
			this.mySourceList.VisualTheme = StyleTheme.Standard;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
			this.tableLayoutPanel4.Controls.Add(this.myStatusLbl, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.myView, 0, 0);
			this.tableLayoutPanel4.Dock = DockStyle.Fill;
			this.tableLayoutPanel4.Location = new Point(285, 92);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 2;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
			this.tableLayoutPanel4.Size = new Size(419, 350);
			this.tableLayoutPanel4.TabIndex = 2;
			// 
			// myStatusLbl
			// 
			this.myStatusLbl.Anchor = ((AnchorStyles.Left | AnchorStyles.Right));
			this.myStatusLbl.AutoSize = true;
			this.myStatusLbl.BackColor = Color.Transparent;
			this.myStatusLbl.Font = new Font("", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.myStatusLbl.ForeColor = Color.Black;
			this.myStatusLbl.Location = new Point(3, 327);
			this.myStatusLbl.Name = "myStatusLbl";
			this.myStatusLbl.Size = new Size(413, 16);
			this.myStatusLbl.TabIndex = 0;
			this.myStatusLbl.TextAlign = ContentAlignment.MiddleLeft;
			this.myStatusLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.myStatusLbl.VisualTheme = StyleTheme.Light;
			// 
			// myView
			// 
			this.myView.AllowPan = false;
			this.myView.AllowRotate = false;
			this.myView.AllowZoom = false;
			this.myView.CenterByMouse = true;
			this.myView.Dock = DockStyle.Fill;
			this.myView.HilightOnTop = false;
			this.myView.IsUnderMouseCursor = false;
			this.myView.Location = new Point(3, 3);
			this.myView.Name = "myView";
			this.myView.RestictedViewMode = false;
			this.myView.Size = new Size(413, 314);
			this.myView.TabIndex = 1;
			this.myView.ZSize = 3000D;
			// 
			// FormExport
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(700, 415);
			this.Name = "FormExport";
			this.ShowDialogButtons = "";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.LocKey = "";
			this.myMainPanel.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.formGroupBox1.ResumeLayout(false);
			this.formGroupBox1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.formGroupBox2.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
