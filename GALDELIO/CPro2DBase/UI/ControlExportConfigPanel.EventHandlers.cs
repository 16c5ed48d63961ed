/*
 * Event handlers for an export-configuration panel that has a file picker, a grid of
 * configurations and a grid of sources. When a source row of layer or phase type gets a new
 * target, the name is added to the shared myLayers or myPhases list and the matching list is
 * refreshed. Adding or removing a configuration detaches myConfigChangedHandler from
 * DataSourceChanged while rows change, then calls onConfigurationChanged once. A text-box helper
 * keeps the end of a long path visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlExportConfigPanel : CProUserControlPanel
    {
        /// <summary>
        /// Runs for real rows only. A Type change is passed to updateSourceColumn, and a Target
        /// change on a layer or phase row may add the new name to the front of the matching list.
        /// </summary>
        private void onCellValueChanged(object theSender, DataGridViewCellEventArgs theEvent)
		{
            int aRowIndex = theEvent.RowIndex;
            int aColumn = theEvent.ColumnIndex;

			// Header cells report a row index of -1.
			if (aRowIndex < 0)
				return;

			if (aRowIndex >= mySourceTable.RowCount)
				return;

            DataGridViewRow aRow = mySourceTable.Rows[aRowIndex];

            if (aRow == null)
                return;

            if (aRow.IsNewRow)
                return;

            //find out which data has changed
            string aColumnName = mySourceTable.Columns[aColumn].Name;

            //source column change?
            if (aColumnName == "Type")
            {
                updateSourceColumn(aRowIndex);
                return;
            }

            // Edits in any column other than Type or Target need no work here.
            if (aColumnName != "Target")
                return;

            object aType = aRow.Cells["Type"].Value;

            //if a layer cell's value changed...
            if (aType != null && aType.ToString() == TypeStringLayer)
            {
                string aLayer = aRow.Cells[aColumn].Value as string;

                //is it is the same as in the other control?
                if (!String.IsNullOrEmpty(aLayer) && !myLayers.Contains(aLayer))
                {
                    //add it
                    myLayers.Insert(0, aLayer);
                    // The name is put at index 0, so the newest appears first: [A, B] plus C gives
                    // [C, A, B]. The list is redrawn only when a name was actually added.
                    updateLayerList();
                }
            }

            //if a phase cell's value changed...
            if (aType != null && aType.ToString() == TypeStringPhase)
            {
                string aPhase = aRow.Cells[aColumn].Value as string;

                // An empty phase ends the handler, while an empty layer only skips the insert.
                if (String.IsNullOrEmpty(aPhase))
                    return;

                if (!myPhases.Contains(aPhase))
                {
                    myPhases.Insert(0,aPhase);
                    updatePhaseList();
                }
            }
        }

        private void onDataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
                   
        }

        private void onCellValidated(Object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Opens the browse dialog in the folder of the current file if one is set, otherwise in
        /// the user directory.
        /// </summary>
        private void onSelectFile(object sender, EventArgs e)
        {
            String aFilename = myConfigFileEdt.Text;

            FileDialogEx aDialog = new FileDialogEx();

            aDialog.AddExtension = true;
            aDialog.InitialDirectory = ExportConfigurationController.UserDirectory;

            // Path.GetFullPath resolves a relative name against the working directory before its
            // folder is taken.
            if (!String.IsNullOrEmpty(aFilename))
                aDialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(aFilename));

            String[] aFilter = new String[2];
            aFilter[0] = "Export Configurations (*.xml)";
            aFilter[1] = "*.xml";

            // The join gives "Export Configurations (*.xml)|*.xml", a single description and
            // pattern pair.
            aDialog.Filter = String.Join("|", aFilter);
            aDialog.ShowHelp = true;
            // Allows typing a name for a file that does not exist yet.
            aDialog.CheckFileExists = false;

           if (aDialog.ShowDialog(this))
            {
                // Listeners are told only when the dialog is confirmed and only if any are
                // subscribed.
                ExportConfigFile = aDialog.FileName;

                if (myConfigFileChanged != null)
                    myConfigFileChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The new row carries a default descriptor in its Tag.
        /// </summary>
        private void onAddConfiguration(object sender, EventArgs e)
        {
            int aNewIndex = 0;

            //add a new row...
            //    unbind the config table
            myConfigTable.DataSourceChanged -= myConfigChangedHandler; 

            //    add new row
            aNewIndex = myConfigTable.Rows.Add(new DataGridViewRow());
            DataGridViewRow aRow = myConfigTable.Rows[aNewIndex];

            //attach default data to the row
            ExportConfigurationDescriptor aDefaultConfig = new ExportConfigurationDescriptor();
            aRow.Tag = aDefaultConfig;
            // Making a cell current selects the new row, because the grid selects whole rows.
            myConfigTable.CurrentCell = aRow.Cells[0];

            //  re-bind the config table
            myConfigTable.DataSourceChanged += myConfigChangedHandler;

            // The handler was detached during the add, so the change is announced here in a single
            // call.
            onConfigurationChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The grid disallows multi-select, so at most one configuration is removed.
        /// </summary>
        private void onRemoveConfiguration(Object sender, EventArgs e)
        {
            if (myConfigTable.SelectedRows == null)
                return;

            if (myConfigTable.SelectedRows.Count <= 0)
                return;

            //do not show any configuration while removing.
            displayConfiguration(-1);

            //    unbind the config table
            myConfigTable.DataSourceChanged -= myConfigChangedHandler;

            //remove the rows from the table
            foreach (DataGridViewRow aRow in myConfigTable.SelectedRows)
            {
                myConfigTable.Rows.Remove(aRow);
            }

            //  rebind the config table
            myConfigTable.DataSourceChanged += myConfigChangedHandler;

            // Announces the removal once, after the handler is attached again.
            onConfigurationChanged(this, EventArgs.Empty);
        }

        private void onAddSource(object sender, EventArgs e)
        {
            //add a new row...
            addSource(default(ExportConfigurationDescriptor.Source));
        }
        
        /// <summary>
        /// Unlike the configuration grid, the source grid leaves multi-select on, so several rows
        /// can go at once.
        /// </summary>
        private void onRemoveSource(Object sender, EventArgs e)
        {
            if (mySourceTable.SelectedRows == null)
                return;

            if (mySourceTable.SelectedRows.Count <= 0)
                return;

            foreach (DataGridViewRow aRow in mySourceTable.SelectedRows)
            {
                mySourceTable.Rows.Remove(aRow);
            }
        }

        /// <summary>
        /// Compares the measured text width with the box width. For example, 300 px of text in a
        /// 200 px box is right-aligned with the caret at the end so the tail shows; shorter text
        /// stays left-aligned.
        /// </summary>
        private void ensureVisible(Object sender, EventArgs e)
        {
            TextBox aBox = sender as TextBox;

            if (aBox == null)
                return;

            Size aMetrics = TextRenderer.MeasureText(aBox.Text, aBox.Font);

            if (aMetrics.Width > aBox.Width)
            {
                aBox.TextAlign = HorizontalAlignment.Right;
                aBox.Select(aBox.Text.Length, 0);
            }
            else
                aBox.TextAlign = HorizontalAlignment.Left;
        }

        // The panel's controls in their plainest layout: the configuration file with its browse
        // button, the configuration list with add and remove, and the selected configuration's
        // file name, format and sources. A control's text is its name, the key it is translated by.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            tableLayoutPanel3 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2 };
            tableLayoutPanel4 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            tableLayoutPanel5 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            label1 = new CProLabel { Name = "label1", AutoSize = true };
            CProLabel1 = new CProLabel { Name = "CProLabel1", AutoSize = true };
            CProLabel2 = new CProLabel { Name = "CProLabel2", AutoSize = true };
            CProLabel3 = new CProLabel { Name = "CProLabel3", AutoSize = true };
            myConfigFileEdt = new CProTextBox { Name = "myConfigFileEdt", Dock = DockStyle.Fill, ReadOnly = true };
            myFileNameEdt = new CProTextBox { Name = "myFileNameEdt", Dock = DockStyle.Fill };
            myFormatCombo = new CProComboBox { Name = "myFormatCombo", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            myBrowseBtn = new CProButton { Name = "myBrowseBtn" };
            myAddBtn = new CProButton { Name = "myAddBtn" };
            myRemoveBtn = new CProButton { Name = "myRemoveBtn" };
            myAddSourceBtn = new CProButton { Name = "myAddSourceBtn" };
            myRemoveSourceBtn = new CProButton { Name = "myRemoveSourceBtn" };
            groupBox1 = new CProGroupBox { Name = "groupBox1", Dock = DockStyle.Fill };
            myParamGroup = new CProGroupBox { Name = "myParamGroup", Dock = DockStyle.Fill };
            myConfigTable = new CProDataGridView { Name = "myConfigTable", Dock = DockStyle.Fill, AllowUserToAddRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            mySourceTable = new CProDataGridView { Name = "mySourceTable", Dock = DockStyle.Fill, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            myConfigNameColumn = new CProDataGridViewTextBoxColumn { Name = "myConfigNameColumn" };
            mySourceTypeColumn = new CProDataGridViewComboBoxColumn { Name = "Type" };
            mySourceNameColumn = new CProDataGridViewComboBoxColumn { Name = "Path" };
            foreach (Control aControl in new Control[] { label1, CProLabel1, CProLabel2, CProLabel3, myBrowseBtn, myAddBtn, myRemoveBtn, myAddSourceBtn, myRemoveSourceBtn, groupBox1, myParamGroup })
                aControl.Text = aControl.Name;
            myConfigTable.Columns.Add(myConfigNameColumn);
            mySourceTable.Columns.AddRange(new DataGridViewColumn[] { mySourceTypeColumn, mySourceNameColumn });
            foreach (DataGridView aTable in new DataGridView[] { myConfigTable, mySourceTable })
                foreach (DataGridViewColumn aColumn in aTable.Columns)
                    aColumn.HeaderText = aColumn.Name;

            tableLayoutPanel2.Controls.AddRange(new Control[] { myAddBtn, myRemoveBtn });
            tableLayoutPanel3.Controls.Add(myConfigTable, 0, 0);
            tableLayoutPanel3.Controls.Add(tableLayoutPanel2, 0, 1);
            groupBox1.Controls.Add(tableLayoutPanel3);
            tableLayoutPanel5.Controls.AddRange(new Control[] { myAddSourceBtn, myRemoveSourceBtn });
            tableLayoutPanel4.Controls.Add(CProLabel1, 0, 0);
            tableLayoutPanel4.Controls.Add(myFileNameEdt, 1, 0);
            tableLayoutPanel4.Controls.Add(CProLabel2, 0, 1);
            tableLayoutPanel4.Controls.Add(myFormatCombo, 1, 1);
            tableLayoutPanel4.Controls.Add(CProLabel3, 0, 2);
            tableLayoutPanel4.Controls.Add(mySourceTable, 1, 2);
            tableLayoutPanel4.Controls.Add(tableLayoutPanel5, 1, 3);
            myParamGroup.Controls.Add(tableLayoutPanel4);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(myConfigFileEdt, 1, 0);
            tableLayoutPanel1.Controls.Add(myBrowseBtn, 2, 0);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 1);
            tableLayoutPanel1.Controls.Add(myParamGroup, 1, 1);
            tableLayoutPanel1.SetColumnSpan(myParamGroup, 2);
            Controls.Add(tableLayoutPanel1);

            myBrowseBtn.Click += new EventHandler(onSelectFile);
            myAddBtn.Click += new EventHandler(onAddConfiguration);
            myRemoveBtn.Click += new EventHandler(onRemoveConfiguration);
            myAddSourceBtn.Click += new EventHandler(onAddSource);
            myRemoveSourceBtn.Click += new EventHandler(onRemoveSource);
            myConfigFileEdt.TextChanged += new EventHandler(ensureVisible);
            Name = "ControlExportConfigPanel";
        }
    }
}
