/*
 * A settings panel's event handlers that let the user pick, create or copy an import assignment
 * file, pick an aperture template file, and edit the assignment table. Browse, new and copy all go
 * through selectFileName, and each success stores the path in ImportAssignmentFile or
 * ApertureTemplatesFile and raises AssignmentFileChanged or ApertureTemplateChanged for listeners.
 * Cell edits feed new layer and aperture names back into the lists the table offers. Cells that
 * fail to parse turn red and turn white again once validated. InitializeComponent builds the
 * controls and wires the buttons and text boxes to these handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase;


namespace GALDELIO.CPro2DBase.UI
{
  public partial class ControlImportAssignmentPanel : CProUserControlPanel
  {
    //---------------------------------------------------------------------------
    string selectFileName( string theInitialDirectory, bool theOpen )
    {
      // Shows an XML file dialog and returns the chosen path, or an empty string when the user
      // cancels; callers test that with IsNullOrEmpty.
      bool doSelect;
      string result;

      result = string.Empty;

      FileDialogEx aSelectDlg = new FileDialogEx();

      aSelectDlg.IsOpenDialog = theOpen;
      aSelectDlg.InitialDirectory = theInitialDirectory;

      aSelectDlg.Filter = LocStrings.FileDialogFilterXml;

      // The folder must exist in both modes, but the file itself must exist only when opening, so
      // saving can name a new file.
      aSelectDlg.CheckPathExists = true;
      aSelectDlg.CheckFileExists = theOpen;

      doSelect = aSelectDlg.ShowDialog( this );
      if ( doSelect )
        result = aSelectDlg.FileName;

      return result;
    }
    //---------------------------------------------------------------------------
    void onSelectFile( object sender, EventArgs e )
    {
      bool isImportAssignmentFile;
      string initialDirectory, initialFile, selectedFile;

      // Both browse buttons share this handler, and the sender tells which file is being chosen;
      // any other sender leaves without opening a dialog.
      isImportAssignmentFile = false;

      if ( sender == myBrowseAssignmentBtn )
      {
        initialFile = myAssignmentFileEdt.Text;
        isImportAssignmentFile = true;
        initialDirectory = ImportAssignmentsController.UserAssignmentDirectory;
      }
      else if ( sender == myBrowseApertureBtn )
      {
        initialFile = myApertureFileEdt.Text;
        initialDirectory = ImportAssignmentsController.UserDirectory;
      }
      else
        return;

      // Start in the folder of the file already shown, and fall back to the controller's default
      // folder when the box is empty.
      if ( ! string.IsNullOrEmpty( initialFile ) )
        initialDirectory = Path.GetDirectoryName( initialFile );

      selectedFile = selectFileName( initialDirectory, true );
      // The property is set and the event raised on every confirmed choice, even if the same file
      // is picked again.
      if ( ! string.IsNullOrEmpty( selectedFile ) )
      {
        if ( isImportAssignmentFile )
        {
          ImportAssignmentFile = selectedFile;
          if ( AssignmentFileChanged != null )
            AssignmentFileChanged( this, new EventArgs() );
        }
        else
        {
          ApertureTemplatesFile = selectedFile;
          if ( ApertureTemplateChanged != null )
            ApertureTemplateChanged( this, new EventArgs() );
        }
      }
    }
    //---------------------------------------------------------------------------
    void onAddAssignment( object sender, EventArgs e )
    {
      addAssignment( null );
    }
    //---------------------------------------------------------------------------
    void onRemoveAssignment( object sender, EventArgs e )
    {
      // Removal needs at least one selected row; otherwise nothing happens.
      if ( myTable.SelectedRows == null )
        return;

      if ( myTable.SelectedRows.Count <= 0 )
        return;
          
      foreach ( DataGridViewRow aRow in myTable.SelectedRows )
      {
        // The uncommitted new-row placeholder cannot be removed from a DataGridView, so it is
        // skipped.
        if ( ! aRow.IsNewRow )
          myTable.Rows.Remove( aRow );
      }
    }
    //---------------------------------------------------------------------------
    void onSelectionChanged( object sender, EventArgs e )
    {
      // Remove is enabled only while some row is selected.
      myRemoveBtn.Enabled = myTable.SelectedRows != null && myTable.SelectedRows.Count > 0;
    }
    //---------------------------------------------------------------------------
    void onCellValueChanged( object theSender, DataGridViewCellEventArgs theEvent )
    {
      int rowIndex, columnIndex;
      DataGridViewRow aRow;
      string aColumnName, aNewValue;
      object aCellValue;
      string aLayerCellValueAsString;

      rowIndex = theEvent.RowIndex;
      columnIndex = theEvent.ColumnIndex;

      // A negative row index means the header row, and indexes past the end or on the placeholder
      // row have no data to act on.
      if ( rowIndex < 0 )
        return;

      if ( rowIndex >= myTable.Rows.Count )
        return;

      aRow = myTable.Rows[rowIndex];
      if ( aRow == null )
        return;

      if ( aRow.IsNewRow == true )
        return;

      aColumnName = myTable.Columns[columnIndex].Name;

      // The edited column, found by its name, decides the follow-up: a table change rebuilds that
      // row's layer choices.
      if ( aColumnName == "Table" )
      {
        updateLayerColumn( rowIndex );
      }

      else if ( aColumnName == "Layer" )
      {
        // Rows whose XmitStream cell holds ApertureListValue keep their layer value out of the
        // shared layer list.
        aCellValue = aRow.Cells["XmitStream"].Value;

        if ( aCellValue != null )
          if ( aCellValue.ToString() == ApertureListValue )
            return;

        aLayerCellValueAsString = aRow.Cells[columnIndex].Value as string;
        if ( string.IsNullOrEmpty( aLayerCellValueAsString ) )
          return;

        // A layer name not yet known is put at the front of myLayers, and updateLayerList
        // refreshes the choices; an empty value is ignored.
        if ( myLayers.Contains( aLayerCellValueAsString ) == false )
        {
          myLayers.Insert( 0, aLayerCellValueAsString );
          updateLayerList();
        }
      }

      else if ( aColumnName == "ApertureTemplate" )
      {
        aNewValue = aRow.Cells[columnIndex].Value as string;
        if ( string.IsNullOrEmpty( aNewValue ) )
          return;

        // A new aperture template name is added at the front of the column's items so the combo
        // box offers it from then on.
        if ( myApertureColumn.Items.Contains( aNewValue ) == false )
          myApertureColumn.Items.Insert( 0, aNewValue );
      }
    }
    //---------------------------------------------------------------------------
    void onDataError( object sender, DataGridViewDataErrorEventArgs e )
    {
      // Marks a cell whose value the grid could not accept; onCellValidated clears the mark.
      myTable.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Red;
    }
    //---------------------------------------------------------------------------
    void onCellValidated( object sender, DataGridViewCellEventArgs e )
    {
      // Resets the colour onCellValidated's partner sets, once the cell has passed validation.
      myTable.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
    }
    //---------------------------------------------------------------------------
    void ensureVisible( object sender, EventArgs e )
    {
      TextBox aTextBox;
      Size aTextSize;

      aTextBox = sender as TextBox;

      if ( aTextBox == null )
        return;

      // When the path is wider than the box, right alignment and a caret at the end keep the file
      // name visible. Otherwise the text is left-aligned again.
      aTextSize = TextRenderer.MeasureText( aTextBox.Text, aTextBox.Font );
      if ( aTextSize.Width > aTextBox.Width )
      {
        aTextBox.TextAlign = HorizontalAlignment.Right;
        aTextBox.Select( aTextBox.Text.Length, 0 );
      }
      else
        aTextBox.TextAlign = HorizontalAlignment.Left;
    }
    //---------------------------------------------------------------------------
    void onCopyAssignments( object sender, EventArgs e )
    {
      string aDefaultFile;
      string aSelectedFile;
      bool somethingChanged;

      // Saves the table's current assignments under a new name, starting in the current file's
      // folder or the default one.
      aDefaultFile = ImportAssignmentsController.UserAssignmentDirectory;

      if ( ! string.IsNullOrEmpty( myAssignmentFileEdt.Text ) )
        aDefaultFile = Path.GetDirectoryName( myAssignmentFileEdt.Text );

      aSelectedFile = selectFileName( aDefaultFile, false );

      if ( string.IsNullOrEmpty( aSelectedFile ) )
        return;

      // The new file is adopted and announced only when the write reports a change; otherwise the
      // panel keeps its old file.
      somethingChanged = ImportAssignmentsController.WriteImportAssignments( aSelectedFile, ImportAssignmentsController.DefaultCADSystem(), ImportAssignments );

      if ( ! somethingChanged )
        return;

      ImportAssignmentFile = aSelectedFile;

      if ( AssignmentFileChanged != null )
        AssignmentFileChanged( this, new EventArgs() );
    }
    //---------------------------------------------------------------------------
    void onCreateAssignments( object sender, EventArgs e )
    {
      string aDefaultFile;
      string aSelectedFile;
      bool somethingChanged;

      // Works like onCopyAssignments, but passes null instead of the table's assignments when
      // writing the file.
      aDefaultFile = ImportAssignmentsController.UserAssignmentDirectory;

      if ( ! string.IsNullOrEmpty( myAssignmentFileEdt.Text ) )
        aDefaultFile = Path.GetDirectoryName( myAssignmentFileEdt.Text );

      aSelectedFile = selectFileName( aDefaultFile, false );

      if ( string.IsNullOrEmpty( aSelectedFile ) )
        return;

      somethingChanged = ImportAssignmentsController.WriteImportAssignments( aSelectedFile, ImportAssignmentsController.DefaultCADSystem(), null );

      if ( ! somethingChanged )
        return;

      ImportAssignmentFile = aSelectedFile;

      if ( AssignmentFileChanged != null )
      {
        AssignmentFileChanged( this, new EventArgs() );
      }

    }
    //---------------------------------------------------------------------------
    protected override void Dispose( bool disposing )
    {
      // The designer's component container is released only on an explicit dispose, not from a
      // finalizer.
      if ( disposing && components != null )
        components.Dispose();

      base.Dispose( disposing );
    }
    //--------------------------------------------------------------------------
    // The panel's controls in their plainest layout: the assignment file with its browse, new
    // and copy buttons, the aperture template file, and the assignment table with add, remove
    // and the adjust option. A control's text is its name, the key it is translated by.
    void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
      cProGroupBox1 = new CProGroupBox { Name = "cProGroupBox1", Dock = DockStyle.Fill, AutoSize = true };
      cProGroupBox2 = new CProGroupBox { Name = "cProGroupBox2", Dock = DockStyle.Fill, AutoSize = true };
      cProGroupBox3 = new CProGroupBox { Name = "cProGroupBox3", Dock = DockStyle.Fill };
      tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, AutoSize = true };
      tableLayoutPanel3 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoSize = true };
      tableLayoutPanel4 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
      flowLayoutPanel1 = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
      label1 = new CProLabel { Name = "label1", AutoSize = true };
      label2 = new CProLabel { Name = "label2", AutoSize = true };
      myAssignmentFileEdt = new CProTextBox { Name = "myAssignmentFileEdt", Dock = DockStyle.Fill, ReadOnly = true };
      myApertureFileEdt = new CProTextBox { Name = "myApertureFileEdt", Dock = DockStyle.Fill, ReadOnly = true };
      myBrowseAssignmentBtn = new CProButton { Name = "myBrowseAssignmentBtn" };
      myBrowseApertureBtn = new CProButton { Name = "myBrowseApertureBtn" };
      myNewBtn = new CProButton { Name = "myNewBtn" };
      myCopyBtn = new CProButton { Name = "myCopyBtn" };
      myAddBtn = new CProButton { Name = "myAddBtn" };
      myRemoveBtn = new CProButton { Name = "myRemoveBtn" };
      myAdjustExcellon = new CProCheckBox { Name = "myAdjustExcellon", AutoSize = true };
      myTable = new CProDataGridView { Name = "myTable", Dock = DockStyle.Fill, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
      myFileColumn = new CProDataGridViewTextBoxColumn { Name = "myFileColumn" };
      myFormatColumn = new CProDataGridViewComboBoxColumn { Name = "myFormatColumn" };
      myLayerColumn = new CProDataGridViewComboBoxColumn { Name = "myLayerColumn" };
      myApertureColumn = new CProDataGridViewComboBoxColumn { Name = "myApertureColumn" };
      foreach ( Control aControl in new Control[] { cProGroupBox1, cProGroupBox2, cProGroupBox3, label1, label2, myBrowseAssignmentBtn, myBrowseApertureBtn, myNewBtn, myCopyBtn, myAddBtn, myRemoveBtn, myAdjustExcellon } )
        aControl.Text = aControl.Name;
      // The columns' order is the one CProBaseConstants.IMP_CONFIG_* index.
      myTable.Columns.AddRange( new DataGridViewColumn[] { myFileColumn, myFormatColumn, myLayerColumn, myApertureColumn } );
      foreach ( DataGridViewColumn aColumn in myTable.Columns )
        aColumn.HeaderText = aColumn.Name;

      tableLayoutPanel2.Controls.AddRange( new Control[] { label1, myAssignmentFileEdt, myBrowseAssignmentBtn, myNewBtn, myCopyBtn } );
      cProGroupBox1.Controls.Add( tableLayoutPanel2 );
      tableLayoutPanel3.Controls.AddRange( new Control[] { label2, myApertureFileEdt, myBrowseApertureBtn } );
      cProGroupBox2.Controls.Add( tableLayoutPanel3 );
      flowLayoutPanel1.Controls.AddRange( new Control[] { myAddBtn, myRemoveBtn, myAdjustExcellon } );
      tableLayoutPanel4.Controls.Add( myTable, 0, 0 );
      tableLayoutPanel4.Controls.Add( flowLayoutPanel1, 0, 1 );
      cProGroupBox3.Controls.Add( tableLayoutPanel4 );
      tableLayoutPanel1.Controls.Add( cProGroupBox1, 0, 0 );
      tableLayoutPanel1.Controls.Add( cProGroupBox2, 0, 1 );
      tableLayoutPanel1.Controls.Add( cProGroupBox3, 0, 2 );
      Controls.Add( tableLayoutPanel1 );

      myBrowseAssignmentBtn.Click += new EventHandler( onSelectFile );
      myBrowseApertureBtn.Click += new EventHandler( onSelectFile );
      myNewBtn.Click += new EventHandler( onCreateAssignments );
      myCopyBtn.Click += new EventHandler( onCopyAssignments );
      myAddBtn.Click += new EventHandler( onAddAssignment );
      myRemoveBtn.Click += new EventHandler( onRemoveAssignment );
      myAssignmentFileEdt.TextChanged += new EventHandler( ensureVisible );
      myApertureFileEdt.TextChanged += new EventHandler( ensureVisible );
      Name = "ControlImportAssignmentPanel";
    }
  }
}
