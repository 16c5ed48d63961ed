/*
 * Shows the tool instances of one tool class in a three-column editable list (GUID, description,
 * machine) and lets the user create and remove instances, edit descriptions, clear the machine ID
 * and copy rows to the clipboard. Every handler goes through the controller's ToolDataHandler, and
 * each handler's guard requires the controller and its ToolDataHandler to be set. Install and
 * uninstall change the data, then call updateListView to rebuild the whole list. Description edits
 * and machine clearing change the ToolInstance in place and push one field. The ToolInstance is
 * kept in the Tag of each row's description cell, which is how the handlers find the instance
 * behind a selected or edited row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary.GUIs
{
  /// <summary>
  /// Form handling tools for a PritalioC/S
  /// </summary>
  internal class FormInstallPritalioTool : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
  {
    /// <summary>
    /// Both references may be null; updateListView and the handlers that need them check them and
    /// do nothing rather than throw.
    /// </summary>
    private ControllerFormMain myController;
    private ToolClass myToolClass;
    private System.ComponentModel.IContainer components;
    private CProLabel myToolTypeLabel;
    private CProGroupBox formGroupBox1;
    private CProButton myBtnInstallTool;
    private CProButton myBtnUninstallTool;
    private CProButton myBtnOK;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private CProButton myBtnCancel;
    private CProLabel myTxtToolType;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private CProEditableListView myToolListView;
    private System.Windows.Forms.ColumnHeader DescriptionHeader;
    private System.Windows.Forms.ColumnHeader GuidHeader;
    private System.Windows.Forms.ColumnHeader MachineInfo;
    private CProButton myBtnClearMachine;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem copyAllToolStripMenuItem;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="theController"></param>
    /// <param name="theToolClass"></param>
    public FormInstallPritalioTool(ControllerFormMain theController, ToolClass theToolClass)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      myController = theController;
      myToolClass = theToolClass;

      // Wired up here rather than in the designer; the handlers rely on myController and
      // myToolClass, which are set just above.
      myToolListView.SubItemChanged += new EventHandler<SubItemChangedEventArgs>(onToolDescriptionChanged);
      myToolListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myToolListView_MouseDown);
      myToolListView.SelectedIndexChanged += new System.EventHandler(this.onSelectionChanged);
      this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);

      // Filled once at construction; install and uninstall call this again to rebuild the whole
      // list.
      updateListView();
    }
    #region Event Handlers
    /// <summary>
    /// The menu is not attached to the list in the designer, so this right-click handler is the
    /// only place it is shown; e.Location is in the list's own coordinates, which is why the list
    /// is passed as the owner.
    /// </summary>
    private void myToolListView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        this.contextMenuStrip1.Show(myToolListView, e.Location);           
      }
    }
    /// <summary>
    /// Joins all cells of a row with " : ", e.g. GUID "a1", description "Drill", machine "M2" gives
    /// "a1 : Drill : M2".
    /// </summary>
    private string CopyItem(ListViewItem theItem)
    {
      string _Copy;
      _Copy = string.Empty;

      foreach (ListViewItem.ListViewSubItem _Col in theItem.SubItems)
      {
        // A separator is added only once the text is non-empty, so a row with an empty first cell
        // gets no leading separator.
        if (_Copy != string.Empty)
        {
          _Copy += " : ";
        }
        _Copy += (_Col.Text);
      }
      return _Copy;
    }

    /// <summary>
    /// Dispatches by comparing the clicked item's reference to the two menu items, so a menu item
    /// added later does nothing until it gets its own branch here. Example for Copy all: rows (a1,
    /// Drill, M2) and (b2, Saw, empty machine) give "a1 : Drill : M2\nb2 : Saw : ", because
    /// CopyItem still adds the separator before an empty last cell.
    /// </summary>
    private void contextMenuStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
    {
      if(e.ClickedItem == copyToolStripMenuItem)
      {
        // MultiSelect is off, so at most one item is selected and index 0 is the only candidate.
        if (myToolListView.SelectedItems.Count == 0)
          return;

        Clipboard.SetText(CopyItem(myToolListView.SelectedItems[0]));
        return;
      }
      if (e.ClickedItem == copyAllToolStripMenuItem)
      {
        string _Copy;
        _Copy = string.Empty;

        foreach(ListViewItem _Item in myToolListView.Items)
        {
          if(_Copy != string.Empty)
          {
            // Rows are separated by a bare "\n", not Environment.NewLine.
            _Copy += "\n";
          }
          _Copy += CopyItem(_Item);
        }

        // Clipboard.SetText throws on an empty string, so an empty list copies nothing.
        if (_Copy == string.Empty)
          return;

        Clipboard.SetText(_Copy);
        return;
      }
    }

    /// <summary>
    /// BeginUpdate/EndUpdate hold off redrawing while rows are added. Rows follow the order of the
    /// list returned by FindToolInstancesByClass. When the guard fails, myTxtToolType keeps its
    /// previous text, which is "-" as set by the designer.
    /// </summary>
    private void updateListView()
    {
      myToolListView.BeginUpdate();
      // The list is cleared even when the controller or tool class is missing, so it shows empty
      // rather than stale rows.
      myToolListView.Items.Clear();

      if (myController != null && myController.ToolDataHandler != null && myToolClass != null)
      {
        this.myTxtToolType.Text = myToolClass.Name;

        List<ToolInstance>.Enumerator _Enum;
        _Enum = myController.ToolDataHandler.FindToolInstancesByClass(myToolClass).GetEnumerator();

        while (_Enum.MoveNext())
        {
          ToolInstance _Tool = _Enum.Current;
          // The GUID becomes the item text and so the first column, matching GuidHeader in the
          // designer column order.
          ListViewItem _Instance = myToolListView.Items.Add(_Tool.GUID);
          CProListViewEditableTextSubItem _Desc = new CProListViewEditableTextSubItem(_Tool.Description, GALDELIO.Core.Utility.TranslationController.tr("m_Text_Role_Skipped_06729", this));
          // The description cell carries the ToolInstance in its Tag; the uninstall and
          // description-edit handlers read the instance back from here.
          _Desc.Tag = _Tool;
          this.myToolListView.AddSubItem(_Instance, _Desc);
          CProListViewEditableTextSubItem _Machine = new CProListViewEditableTextSubItem(_Tool.MachineID, GALDELIO.Core.Utility.TranslationController.tr("m_Text_Role_Skipped_06768", this));
          this.myToolListView.AddSubItem(_Instance, _Machine);
        }
      }

      myToolListView.EndUpdate();
      // Clearing the items drops the selection, so Uninstall is disabled until onSelectionChanged
      // sees a new one.
      myBtnUninstallTool.Enabled = false;
    }

    /// <summary>
    /// The new row is not selected after the rebuild, so Uninstall stays disabled until the user
    /// picks a row.
    /// </summary>
    private void onToolInstallClicked(object sender, EventArgs e)
    {
      if (myController == null || myController.ToolDataHandler == null || myToolClass == null)
        return;

      ToolInstance _Inst;
      // The created instance is not used here; the list is rebuilt from the data handler instead.
      myController.ToolDataHandler.CreateToolInstance(myToolClass, out _Inst);
      updateListView();
    }

    /// <summary>
    /// Only the first selected item is used; with MultiSelect off that is the single selection.
    /// </summary>
    private void onToolUninstallClicked(object sender, EventArgs e)
    {
      if (myController == null || myController.ToolDataHandler == null)
        return;

      ListViewItem _Selected = null;
      if (myToolListView.SelectedItems.Count > 0)
        _Selected = myToolListView.SelectedItems[0];

      if (_Selected == null)
        return;

      // SubItems[0] is the GUID text; index 1 is the description sub-item, the only one whose Tag
      // carries the ToolInstance, so this index must follow the column order built in
      // updateListView.
      ToolInstance _Inst = _Selected.SubItems[1].Tag as ToolInstance;
      if (_Inst == null)
        return;

      myController.ToolDataHandler.RemoveToolInstance(_Inst);
      updateListView();
    }

    /// <summary>
    /// An edit on a cell whose Tag holds no ToolInstance is ignored by the cast below. The machine
    /// cell is one such cell, because updateListView only tags the description cell.
    /// </summary>
    private void onToolDescriptionChanged(object sender, SubItemChangedEventArgs theEvent)
    {
      if (myController == null || myController.ToolDataHandler == null || theEvent == null || theEvent.Entity == null)
        return;

      ToolInstance _Inst = theEvent.Entity.Tag as ToolInstance;
      if (_Inst == null)
        return;

      // The edit is written to the instance first, then only the Description field is pushed to
      // the data handler.
      _Inst.Description = theEvent.Entity.Text;
      myController.ToolDataHandler.UpdateToolInstance(_Inst, ToolInstanceParams.Description);
    }

    private void onSelectionChanged(object sender, EventArgs e)
    {
      // Reflects the current selection; updateListView resets this to disabled after every
      // rebuild.
      this.myBtnUninstallTool.Enabled = (myToolListView.SelectedItems.Count > 0);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    private void onClearMachineInfoClicked(object theSender, EventArgs theEvent)
    {
      if (myController == null || myController.ToolDataHandler == null)
        return;
      // Acts only with exactly one row selected.
      if (myToolListView.SelectedItems.Count != 1)
        return;

      // Uses the same description-cell index as onToolUninstallClicked; the Count check above
      // guarantees that index 0 exists.
      ToolInstance _Tool = myToolListView.SelectedItems[0].SubItems[1].Tag as ToolInstance;
      if (_Tool == null)
        return;

      _Tool.MachineID = string.Empty;
      myController.ToolDataHandler.UpdateToolInstance(_Tool, ToolInstanceParams.MachineID);
    }
    /// <summary>
    /// contextMenuStrip1 was created with the components container, so disposing the container here
    /// also disposes the menu.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Event Handlers

    #region Windows Form Designer generated code
    /// <summary>
    /// Builds the outer table with the tool-type caption and value in row 0, the group box holding
    /// the list and the Install, Uninstall and Clear Machine buttons in row 1, and OK and Cancel in
    /// row 2. OK and Cancel carry DialogResult values, so when the form is shown modally they close
    /// it without handlers. The column order GUID, Description, Machine must match the sub-item
    /// order in updateListView and the index 1 used to read the ToolInstance. MultiSelect is off,
    /// which the copy and uninstall handlers rely on when they read only SelectedItems[0].
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.myToolTypeLabel = new CProLabel();
      this.formGroupBox1 = new CProGroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.myBtnInstallTool = new CProButton();
      this.myBtnUninstallTool = new CProButton();
      this.myToolListView = new CProEditableListView();
      this.GuidHeader = new System.Windows.Forms.ColumnHeader();
      this.DescriptionHeader = new System.Windows.Forms.ColumnHeader();
      this.MachineInfo = new System.Windows.Forms.ColumnHeader();
      this.myBtnClearMachine = new CProButton();
      this.myBtnOK = new CProButton();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.myBtnCancel = new CProButton();
      this.myTxtToolType = new CProLabel();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.myBaseMainPanel.SuspendLayout();
      this.formGroupBox1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // myBaseMainPanel
      // 
      this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
      this.myBaseMainPanel.Size = new System.Drawing.Size(706, 543);
      // 
      // myToolTypeLabel
      // 
      this.myToolTypeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.myToolTypeLabel.AutoSize = true;
      this.myToolTypeLabel.BackColor = System.Drawing.Color.Transparent;
      this.myToolTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myToolTypeLabel.ForeColor = System.Drawing.Color.Black;
      this.myToolTypeLabel.LabelType = LabelType.Standard;
      this.myToolTypeLabel.Location = new System.Drawing.Point(3, 10);
      this.myToolTypeLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.myToolTypeLabel.Name = "myToolTypeLabel";
      this.myToolTypeLabel.Size = new System.Drawing.Size(111, 17);
      this.myToolTypeLabel.TabIndex = 0;
      this.myToolTypeLabel.LocKey = "m_Label_ToolType";
      this.myToolTypeLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myToolTypeLabel.UseScrollBar = false;
      this.myToolTypeLabel.VisualTheme = StyleTheme.Light;
      // 
      // formGroupBox1
      // 
      this.formGroupBox1.AutoSize = true;
      this.formGroupBox1.BackColor = System.Drawing.Color.Transparent;
      this.formGroupBox1.BorderColor = System.Drawing.Color.FromArgb(165, 165, 165);
      this.tableLayoutPanel1.SetColumnSpan(this.formGroupBox1, 4);
      this.formGroupBox1.Controls.Add(this.tableLayoutPanel2);
      this.formGroupBox1.DisableColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.formGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.formGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.formGroupBox1.ForeColor = System.Drawing.Color.Black;
      this.formGroupBox1.FrameColor = System.Drawing.Color.FromArgb(127, 157, 185);
      this.formGroupBox1.Location = new System.Drawing.Point(3, 33);
      this.formGroupBox1.Name = "formGroupBox1";
      this.formGroupBox1.Size = new System.Drawing.Size(700, 438);
      this.formGroupBox1.TabIndex = 2;
      this.formGroupBox1.TabStop = false;
      this.formGroupBox1.LocKey = "m_GroupBox_ToolInstances";
      this.formGroupBox1.VisualTheme = StyleTheme.Light;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.ColumnCount = 4;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.Controls.Add(this.myBtnInstallTool, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.myBtnUninstallTool, 1, 1);
      this.tableLayoutPanel2.Controls.Add(this.myToolListView, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.myBtnClearMachine, 3, 1);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 20);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 2;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.Size = new System.Drawing.Size(694, 415);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // myBtnInstallTool
      // 
      this.myBtnInstallTool.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.myBtnInstallTool.AutoSize = true;
      this.myBtnInstallTool.BackColor = System.Drawing.Color.Transparent;
      this.myBtnInstallTool.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myBtnInstallTool.FillColor = System.Drawing.Color.White;
      this.myBtnInstallTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myBtnInstallTool.ForeColor = System.Drawing.Color.Black;
      this.myBtnInstallTool.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myBtnInstallTool.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myBtnInstallTool.Location = new System.Drawing.Point(5, 379);
      this.myBtnInstallTool.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this.myBtnInstallTool.Name = "myBtnInstallTool";
      this.myBtnInstallTool.Padding = new System.Windows.Forms.Padding(1);
      this.myBtnInstallTool.PrimaryButton = false;
      this.myBtnInstallTool.Size = new System.Drawing.Size(160, 29);
      this.myBtnInstallTool.SizePolicy = CProButtonStdWidth.Width160;
      this.myBtnInstallTool.TabIndex = 2;
      this.myBtnInstallTool.LocKey = "m_Button_InstallTool";
      this.myBtnInstallTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myBtnInstallTool.UseVisualStyleBackColor = false;
      this.myBtnInstallTool.VisualTheme = StyleTheme.Light;
      this.myBtnInstallTool.Click += new System.EventHandler(this.onToolInstallClicked);
      // 
      // myBtnUninstallTool
      // 
      this.myBtnUninstallTool.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.myBtnUninstallTool.AutoSize = true;
      this.myBtnUninstallTool.BackColor = System.Drawing.Color.Transparent;
      this.myBtnUninstallTool.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myBtnUninstallTool.FillColor = System.Drawing.Color.White;
      this.myBtnUninstallTool.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myBtnUninstallTool.ForeColor = System.Drawing.Color.Black;
      this.myBtnUninstallTool.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myBtnUninstallTool.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myBtnUninstallTool.Location = new System.Drawing.Point(175, 379);
      this.myBtnUninstallTool.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this.myBtnUninstallTool.Name = "myBtnUninstallTool";
      this.myBtnUninstallTool.Padding = new System.Windows.Forms.Padding(1);
      this.myBtnUninstallTool.PrimaryButton = false;
      this.myBtnUninstallTool.Size = new System.Drawing.Size(200, 29);
      this.myBtnUninstallTool.SizePolicy = CProButtonStdWidth.Width200;
      this.myBtnUninstallTool.TabIndex = 1;
      this.myBtnUninstallTool.LocKey = "m_Button_UninstallTool";
      this.myBtnUninstallTool.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myBtnUninstallTool.UseVisualStyleBackColor = false;
      this.myBtnUninstallTool.VisualTheme = StyleTheme.Light;
      this.myBtnUninstallTool.Click += new System.EventHandler(this.onToolUninstallClicked);
      // 
      // myToolListView
      // 
      this.myToolListView.BackColor = System.Drawing.Color.White;
      this.myToolListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.GuidHeader,
            this.DescriptionHeader,
            this.MachineInfo});
      this.tableLayoutPanel2.SetColumnSpan(this.myToolListView, 4);
      this.myToolListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.myToolListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
      this.myToolListView.ForeColor = System.Drawing.Color.Black;
      this.myToolListView.FullRowSelect = true;
      this.myToolListView.HeaderBackColor = System.Drawing.Color.FromArgb(19, 90, 153);
      this.myToolListView.HeaderBorderColor = System.Drawing.Color.FromArgb(36, 73, 105);
      this.myToolListView.HeaderForeColor = System.Drawing.Color.White;
      this.myToolListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.myToolListView.LabelWrap = false;
      this.myToolListView.Location = new System.Drawing.Point(3, 3);
      this.myToolListView.MultiSelect = false;
      this.myToolListView.Name = "myToolListView";
      this.myToolListView.OwnerDraw = true;
      this.myToolListView.SelectionBackColor = System.Drawing.Color.FromArgb(23, 111, 189);
      this.myToolListView.ShowGroups = false;
      this.myToolListView.Size = new System.Drawing.Size(688, 366);
      this.myToolListView.TabIndex = 3;
      this.myToolListView.UseCompatibleStateImageBehavior = false;
      this.myToolListView.View = System.Windows.Forms.View.Details;
      this.myToolListView.VisualTheme = StyleTheme.Light;
      // 
      // GuidHeader
      // 
      this.GuidHeader.Text = "GUID";
      this.GuidHeader.Width = 220;
      // 
      // DescriptionHeader
      // 
      this.DescriptionHeader.Text = "Description";
      this.DescriptionHeader.Width = 220;
      // 
      // MachineInfo
      // 
      this.MachineInfo.Text = "Machine";
      this.MachineInfo.Width = 244;
      // 
      // myBtnClearMachine
      // 
      this.myBtnClearMachine.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.myBtnClearMachine.AutoSize = true;
      this.myBtnClearMachine.BackColor = System.Drawing.Color.Transparent;
      this.myBtnClearMachine.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myBtnClearMachine.FillColor = System.Drawing.Color.White;
      this.myBtnClearMachine.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myBtnClearMachine.ForeColor = System.Drawing.Color.Black;
      this.myBtnClearMachine.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myBtnClearMachine.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myBtnClearMachine.Location = new System.Drawing.Point(491, 379);
      this.myBtnClearMachine.Name = "myBtnClearMachine";
      this.myBtnClearMachine.PrimaryButton = false;
      this.myBtnClearMachine.Size = new System.Drawing.Size(200, 29);
      this.myBtnClearMachine.SizePolicy = CProButtonStdWidth.Width200;
      this.myBtnClearMachine.TabIndex = 4;
      this.myBtnClearMachine.LocKey = "m_Button_ClearMachine";
      this.myBtnClearMachine.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myBtnClearMachine.UseVisualStyleBackColor = false;
      this.myBtnClearMachine.VisualTheme = StyleTheme.Light;
      this.myBtnClearMachine.Click += new System.EventHandler(this.onClearMachineInfoClicked);
      // 
      // myBtnOK
      // 
      this.myBtnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.myBtnOK.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.myBtnOK.BackColor = System.Drawing.Color.Transparent;
      this.myBtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.myBtnOK.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myBtnOK.FillColor = System.Drawing.Color.White;
      this.myBtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myBtnOK.ForeColor = System.Drawing.Color.White;
      this.myBtnOK.GradientBottom = System.Drawing.Color.FromArgb(22, 79, 142);
      this.myBtnOK.GradientTop = System.Drawing.Color.FromArgb(0, 157, 224);
      this.myBtnOK.Location = new System.Drawing.Point(451, 481);
      this.myBtnOK.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this.myBtnOK.Name = "myBtnOK";
      this.myBtnOK.Padding = new System.Windows.Forms.Padding(1);
      this.myBtnOK.PrimaryButton = true;
      this.myBtnOK.Size = new System.Drawing.Size(120, 29);
      this.myBtnOK.SizePolicy = CProButtonStdWidth.Width120;
      this.myBtnOK.TabIndex = 3;
      this.myBtnOK.LocKey = "m_Button_OK";
      this.myBtnOK.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myBtnOK.UseVisualStyleBackColor = false;
      this.myBtnOK.VisualTheme = StyleTheme.Light;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.myBtnOK, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this.myBtnCancel, 3, 2);
      this.tableLayoutPanel1.Controls.Add(this.myTxtToolType, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.myToolTypeLabel, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.formGroupBox1, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 26);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 517);
      this.tableLayoutPanel1.TabIndex = 4;
      // 
      // myBtnCancel
      // 
      this.myBtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
      this.myBtnCancel.AutoSize = true;
      this.myBtnCancel.BackColor = System.Drawing.Color.Transparent;
      this.myBtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.myBtnCancel.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
      this.myBtnCancel.FillColor = System.Drawing.Color.White;
      this.myBtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myBtnCancel.ForeColor = System.Drawing.Color.Black;
      this.myBtnCancel.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
      this.myBtnCancel.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
      this.myBtnCancel.Location = new System.Drawing.Point(581, 481);
      this.myBtnCancel.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this.myBtnCancel.Name = "myBtnCancel";
      this.myBtnCancel.Padding = new System.Windows.Forms.Padding(1);
      this.myBtnCancel.PrimaryButton = false;
      this.myBtnCancel.Size = new System.Drawing.Size(120, 29);
      this.myBtnCancel.SizePolicy = CProButtonStdWidth.Width120;
      this.myBtnCancel.TabIndex = 0;
      this.myBtnCancel.LocKey = "m_Button_Cancel";
      this.myBtnCancel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myBtnCancel.UseVisualStyleBackColor = false;
      this.myBtnCancel.VisualTheme = StyleTheme.Light;
      // 
      // myTxtToolType
      // 
      this.myTxtToolType.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.myTxtToolType.AutoSize = true;
      this.myTxtToolType.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.SetColumnSpan(this.myTxtToolType, 3);
      this.myTxtToolType.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.myTxtToolType.ForeColor = System.Drawing.Color.Black;
      this.myTxtToolType.LabelType = LabelType.Standard;
      this.myTxtToolType.Location = new System.Drawing.Point(120, 10);
      this.myTxtToolType.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.myTxtToolType.Name = "myTxtToolType";
      this.myTxtToolType.Size = new System.Drawing.Size(105, 17);
      this.myTxtToolType.TabIndex = 0;
      this.myTxtToolType.Text = "-";
      this.myTxtToolType.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.myTxtToolType.UseScrollBar = false;
      this.myTxtToolType.VisualTheme = StyleTheme.Light;
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.copyAllToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(124, 48);
      // 
      // copyToolStripMenuItem
      // 
      this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
      this.copyToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
      this.copyToolStripMenuItem.Text = "Copy";
      // 
      // copyAllToolStripMenuItem
      // 
      this.copyAllToolStripMenuItem.Name = "copyAllToolStripMenuItem";
      this.copyAllToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
      this.copyAllToolStripMenuItem.Text = "Copy all";
      // 
      // FormInstallPritalioTool
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(712, 553);
      this.Name = "FormInstallPritalioTool";
      this.LocKey = "m_Form_InstallPritalioTool";
      this.myBaseMainPanel.ResumeLayout(false);
      this.formGroupBox1.ResumeLayout(false);
      this.formGroupBox1.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
