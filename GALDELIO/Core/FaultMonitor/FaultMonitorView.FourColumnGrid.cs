/*
 * Shows faults from the model in a four-column read-only grid: date/time, translated message,
 * module ID and fault code. UpdateList drives a refresh: GenerateRows fills the model's current
 * fault set under its mutex, then the grid is cleared and every fault is rebuilt through AddFault,
 * which colours the row by acceptance and hands it to OnFaultAdded on the UI thread. Column
 * widths, visibility and names are written to Settings.Param slots 0, 1 and 2 through
 * SaveColumnParameter, under a lock on syncConfigFile. Initialize and AddColumns must run before
 * OnSettingsChanged, which indexes columns 0 to 3 and does nothing until
 * Settings.IsControlInitialized is set.
 */
namespace GALDELIO.Core.FaultMonitor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.Utility;

    /// <summary>
    /// view for fault monitor
    /// </summary>
    public partial class FaultMonitorView : DataGridView, ILocalizable
    {
        /// <summary>
        /// Gets or sets color of cells
        /// </summary>
        protected Color ColorAccepted { get; set; } = Color.Gray;

        /// <summary>
        /// Gets or sets color of not accepted cells
        /// </summary>
        protected Color ColorNotAccepted { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets color of errors
        /// </summary>
        protected Color ColorFailure { get; set; } = Color.Red;

        /// <summary>
        /// Gets or sets value indicating whether view has been initialized fully
        /// </summary>
        protected bool IsViewInitialized { get; set; }

        /// <summary>
        /// Initialize the windows form.
        /// </summary>
        public void Initialize()
        {
            this.BackgroundColor = Color.White;
            this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.ReadOnly = true;
            this.RowHeadersVisible = false;
            this.Dock = DockStyle.Fill;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MultiSelect = false;
            this.AllowUserToAddRows = false;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.AllowUserToResizeRows = false;
            this.ColumnHeadersHeight = 30;
            // Only the size changes: the font family is kept, and the size comes from the
            // settings, so OnSettingsChanged can apply a new size the same way.
            this.Font = new Font(this.Font.FontFamily, this.Settings.FontSize);
        }

        /// <summary>
        /// Add columns to view
        /// </summary>
        protected void AddColumns()
        {
            DataGridViewColumn column = new DataGridViewTextBoxColumn();
            DataGridViewColumn column2 = new DataGridViewTextBoxColumn();
            DataGridViewColumn column3 = new DataGridViewTextBoxColumn();
            DataGridViewColumn column4 = new DataGridViewTextBoxColumn();

            column.HeaderText = LocalString.tr("DateTime", this.Translation);
            // The two fill weights split the spare width 30:70 between date and message, and the
            // minimum widths keep either from shrinking below that size.
            column.FillWeight = 30;
            column.MinimumWidth = 160;
            column.ReadOnly = true;

            column2.HeaderText = LocalString.tr("Fault Message", this.Translation);
            column2.FillWeight = 70;
            column2.MinimumWidth = 450;
            column2.ReadOnly = true;

            column3.HeaderText = LocalString.tr("Module ID", this.Translation);
            column3.ReadOnly = true;
            // The module column is shown only when the settings' module is Archive; UpdateList
            // repeats this test together with the settings key.
            column3.Visible = this.Settings.ModuleID == ModuleID.Archive;

            column4.HeaderText = LocalString.tr("Fault Code", this.Translation);
            column4.ReadOnly = true;
            // Visibility key "4" belongs to the fourth column (index 3), not to a fifth one;
            // UpdateList uses the same key.
            column4.Visible = this.Settings.IsColumnVisible("4");

            this.Columns.Add(column);
            this.Columns.Add(column2);
            this.Columns.Add(column3);
            this.Columns.Add(column4);

            // The return value is ignored; the call only syncs, resizes and saves when the control
            // is already initialized and a column with that name exists.
            this.ColumnVisibilityChanged(LocalString.tr("Fault Code"), new DataGridViewColumnEventArgs(column4));
        }

        /// <summary>
        /// Show confirmation box if missing entries jump to the end
        /// </summary>
        protected void CheckMissignEntriesAndJumpToEnd()
        {
            // Because of short-circuit evaluation, the dialog appears only when the model holds
            // both accepted and not accepted items; on No nothing changes.
            if (this.Model.HasAcceptedItems() && this.Model.HasNotAcceptedItems() && MessageBox.Show(
                                LocalString.tr("You have selected a lot of accepted entries. If you want to jump to the end of the view, removing these entries, click Yes. Otherwise click No to continue your selection."),
                                LocalString.tr("Fault Monitor - Remove Entries"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Model.RemoveAll();
                this.RefreshList();
                this.JumpToEnd();
            }
        }

        /// <summary>
        /// Refresh list
        /// </summary>
        protected void RefreshList()
        {
            // Off the UI thread this marshals OnSettingsChanged, which also rebuilds the list but
            // applies it only after initialization; on the UI thread the list is rebuilt directly
            // and the control repainted.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.OnSettingsChanged));
            }
            else
            {
                this.UpdateList();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Update list after settings changed
        /// </summary>
        protected void OnSettingsChanged()
        {
            if (this.Settings.IsControlInitialized)
            {
                this.UpdateList();
                this.Font = new Font(this.Font.FontFamily, this.Settings.FontSize);
                this.ResizeColumns();
                this.BackgroundColor = Color.White;
                // Every column is made visible first so that ColumnVisibilityChanged below
                // compares against a visible column; the final state is the value it returns.
                this.Columns[0].Visible = true;
                this.Columns[1].Visible = true;
                this.Columns[2].Visible = true;
                this.Columns[3].Visible = true;
                this.Columns[0].HeaderText = LocalString.tr("DateTime");
                this.Columns[1].HeaderText = LocalString.tr("Fault Message");
                this.Columns[2].HeaderText = LocalString.tr("Module ID");
                this.Columns[3].HeaderText = LocalString.tr("Fault Code");
                this.Columns[0].Visible = this.ColumnVisibilityChanged(LocalString.tr("DateTime"), new DataGridViewColumnEventArgs(this.Columns[0]));
                this.Columns[1].Visible = this.ColumnVisibilityChanged(LocalString.tr("Fault Message"), new DataGridViewColumnEventArgs(this.Columns[1]));
                this.Columns[2].Visible = this.ColumnVisibilityChanged(LocalString.tr("Module ID"), new DataGridViewColumnEventArgs(this.Columns[2]));
                this.Columns[3].Visible = this.ColumnVisibilityChanged(LocalString.tr("Fault Code"), new DataGridViewColumnEventArgs(this.Columns[3]));
                this.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            }
        }

        /// <summary>
        /// Resize columns to match right to left table
        /// </summary>
        protected void ResizeColumns()
        {
            // The sum is a long so that width times control width in the scaling step cannot
            // overflow.
            long iSum = 0;
            int iIndex = 0;
            int[] aiDisplayIndex;
            int[] aiColumnWidth;
            string[] sColName;

            if (this.Columns.Count == 0)
            {
                return;
            }

            aiDisplayIndex = new int[this.Columns.Count];
            aiColumnWidth = new int[this.Columns.Count];
            sColName = new string[this.Columns.Count];

            for (iIndex = 0; iIndex < this.Columns.Count; iIndex++)
            {
                if (this.Columns[iIndex].Visible)
                {
                    aiDisplayIndex[iIndex] = this.Columns[iIndex].DisplayIndex;
                    aiColumnWidth[iIndex] = this.Columns[iIndex].Width;
                    sColName[iIndex] = this.Columns[iIndex].Name;
                    // Zero widths are left out of the sum; because such columns get width zero
                    // below, the division only happens when iSum is positive.
                    if (aiColumnWidth[iIndex] != 0)
                    {
                        iSum = iSum + aiColumnWidth[iIndex];
                    }
                }
                else
                {
                    // A display index of -1 marks a hidden column so that the second loop leaves
                    // its width and position untouched.
                    aiDisplayIndex[iIndex] = -1;
                    aiColumnWidth[iIndex] = 0;
                }

                // Auto-sizing is switched off for every column, otherwise the grid's Fill mode
                // would overwrite the widths assigned below.
                this.Columns[iIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }

            for (iIndex = 0; iIndex < this.Columns.Count; iIndex++)
            {
                if (aiDisplayIndex[iIndex] < 0)
                {
                    continue;
                }

                if (aiColumnWidth[iIndex] != 0)
                {
                    // Each visible width is scaled to the control width in proportion to its share
                    // of the sum, e.g. widths 160 and 450 (sum 610) in a 1220-pixel control become
                    // 320 and 900.
                    this.Columns[iIndex].Width = (int)(((long)aiColumnWidth[iIndex] * this.Size.Width) / iSum);
                }
                else
                {
                    this.Columns[iIndex].Width = 0;
                }

                // Display order is mirrored: with four columns, display index 0 becomes 3 and 3
                // becomes 0.
                this.Columns[iIndex].DisplayIndex = this.Columns.Count - 1 - aiDisplayIndex[iIndex];
            }
        }

        /// <summary>
        /// Save ColumnVisibility to settings
        /// </summary>
        protected void SaveColumnVisibility()
        {
            string sVisibility = string.Empty;

            for (int iIndex = 0; iIndex < this.Columns.Count; iIndex++)
            {
                // An empty result means this is the first entry, so no leading comma is written;
                // four columns with only the third hidden yield "True,True,False,True".
                switch (sVisibility.Length)
                {
                    case 0:
                        sVisibility = this.Columns[iIndex].Visible.ToString();
                        break;
                    default:
                        sVisibility = sVisibility + "," + this.Columns[iIndex].Visible.ToString();
                        break;
                }
            }

            // Slot 1 of Settings.Param holds visibility, slot 0 widths and slot 2 column names.
            this.SaveColumnParameter(1, sVisibility);
        }

        /// <summary>
        /// Save Width of columns to settings
        /// </summary>
        protected void SaveColumnWidth()
        {
            string sWidth = string.Empty;

            // Unlike visibility, widths are written only for visible columns, so the list may hold
            // fewer entries than there are columns.
            for (int iIndex = 0; iIndex < this.Columns.Count; iIndex++)
            {
                if (this.Columns[iIndex].Visible)
                {
                    switch (sWidth.Length)
                    {
                        case 0:
                            sWidth = this.Columns[iIndex].Width.ToString();
                            break;
                        default:
                            sWidth = sWidth + "," + this.Columns[iIndex].Width.ToString();
                            break;
                    }
                }
            }

            this.SaveColumnParameter(0, sWidth);
        }

        /// <summary>
        /// Save int parameter
        /// </summary>
        /// <param name="theIndex">index of parameter</param>
        /// <param name="theParameter">parameter value</param>
        protected void SaveColumnParameter(int theIndex, object theParameter)
        {
            long[] ai;
            lock (this.syncConfigFile)
            {
                // The settings are reloaded before writing so that only the chosen slot changes;
                // an index outside the array, or a failed load, writes nothing.
                if (this.Settings.LoadFromIniFile())
                {
                    ai = this.Settings.Param;
                    if ((theIndex >= 0) && (theIndex < ai.Length))
                    {
                        // The value is parsed as a 32-bit integer and stored in the long array.
                        ai[theIndex] = Int32.Parse(theParameter.ToString());
                        this.Settings.Param = ai;
                        this.Settings.SaveToIniFile();
                    }
                }

                // The control counts as initialized after any save attempt, even when the load
                // failed or the index was out of range.
                this.Settings.IsControlInitialized = true;
            }
        }

        /// <summary>
        /// Save indentifiers for all visible columns
        /// </summary>
        protected void SaveColumnIDs()
        {
            string sIDs = string.Empty;

            for (int iIndex = 0; iIndex < this.Columns.Count; iIndex++)
            {
                // Only visible columns that have a display index contribute their Name to the
                // comma-separated list.
                if (this.Columns[iIndex].Visible && this.Columns[iIndex].DisplayIndex >= 0)
                {
                    switch (sIDs)
                    {
                        case "":
                            sIDs = this.Columns[iIndex].Name;
                            break;
                        default:
                            sIDs = sIDs + "," + this.Columns[iIndex].Name;
                            break;
                    }
                }
            }

            this.SaveColumnParameter(2, sIDs);
        }

        /// <summary>
        /// Add fault to grid 
        /// </summary>
        /// <param name="theDateTime">DateTime</param>
        /// <param name="theFaultMessage">fault message</param>
        /// <param name="theModuleId">module ID</param>
        /// <param name="theFaultCode">Fault code</param>
        /// <param name="theColor">color behind cell</param>
        protected void AddFault(string theDateTime, string theFaultMessage, string theModuleId, string theFaultCode, Color theColor)
        {
            // No row is created while no configuration file is set.
            if (this.Settings.ConfigFile == string.Empty)
            {
                return;
            }

            DataGridViewRow row = new DataGridViewRow
            {
                Height = 30
            };

            using (DataGridViewCell cell1 = new DataGridViewTextBoxCell
            {
                Value = theDateTime
            })
            {
                row.Cells.Add(cell1);
            }

            using (DataGridViewCell cell2 = new DataGridViewTextBoxCell
            {
                Value = theFaultMessage
            })
            {
                row.Cells.Add(cell2);
            }

            using (DataGridViewCell cell3 = new DataGridViewTextBoxCell
            {
                Value = theModuleId
            })
            {
                row.Cells.Add(cell3);
            }

            using (DataGridViewCell cell4 = new DataGridViewTextBoxCell
            {
                Value = theFaultCode
            })
            {
                row.Cells.Add(cell4);
            }

            this.AddColor(row, theColor);
            GALDELIO.Core.FaultMonitor.DelegateTypes.View.DelegateFaultAdded hMethod = new GALDELIO.Core.FaultMonitor.DelegateTypes.View.DelegateFaultAdded(this.OnFaultAdded);
            object[] aoArgs = new object[] { row };
            try
            {
                // Invoke runs OnFaultAdded synchronously on the UI thread; an exception there is
                // stored in the Exception property instead of being thrown to the caller.
                this.Invoke(hMethod, aoArgs);
            }
            catch (Exception oEx)
            {
                this.Exception = oEx;
            }
        }

        /// <summary>
        /// Refresh grid
        /// </summary>
        protected void UpdateList()
        {
            // Reconciliation of existing rows runs first, but the rows are then cleared and every
            // fault is added again, so the grid ends up mirroring the model's current fault set.
            this.GenerateRows();
            this.Rows.Clear();
            // Looping from the last index down to 0 makes the model's last fault the first row of
            // the grid.
            for (int iIndex = this.Model.ActualFaultCount - 1; iIndex >= 0; iIndex--)
            {
                // Field 3 of a fault holds an ID string split on FaultTypes.IDDelimiter: part 0 is
                // the fault code and part 1 the module ID, so at least two non-empty parts are
                // needed.
                string[] asArgs = this.Split(this.Model.ActualFault(iIndex, 3));
                this.Columns[0].Visible = this.Settings.IsColumnVisible("0");
                this.Columns[1].Visible = this.Settings.IsColumnVisible("1");
                this.Columns[2].Visible = this.Settings.ModuleID == ModuleID.Archive && this.Settings.IsColumnVisible("2");
                this.Columns[3].Visible = this.Settings.IsColumnVisible("4");
                this.AddFault(
                    DateTime.Parse(this.Model.ActualFault(iIndex, 4)).ToLocalTime().ToString(),
                    this.Translate(this.Model.ActualFault(iIndex, 1)),
                    asArgs[1],
                    asArgs[0],
                    (Result)Enum.Parse(typeof(Result), this.Model.ActualFault(iIndex, 2)) == Result.FALSE ? this.ColorNotAccepted : this.ColorAccepted);
            }

            if (this.RowCount > 0)
            {
                // After the rebuild the grid scrolls so that the last row is the first one
                // displayed.
                this.FirstDisplayedScrollingRowIndex = this.RowCount - 1;
            }
        }

        /// <summary>
        /// Generate rows
        /// </summary>
        protected void GenerateRows()
        {
            int iIndex = 0;
            string sFaultcode;
            string sAddInfo;

            // The model's mutex is held while the actual fault list is filled and read; if
            // FillActual reports failure, the grid is left untouched.
            lock (this.Model.Mutex)
            {
                if (!this.Model.FillActual())
                {
                    return;
                }

                for (int jIndex = 0; jIndex < this.Rows.Count; jIndex++)
                {
                    for (iIndex = 0; iIndex < this.Model.ActualFaultCount; iIndex++)
                    {
                        sFaultcode = this.Split(this.Model.ActualFault(iIndex, 3))[0];
                        sAddInfo = this.Model.ActualFault(iIndex, 1);
                        // Rows are matched to faults by fault code and translated message; the
                        // message comparison uses Translate so that the trailing newline added
                        // when the row was built also matches.
                        if (this.Rows[jIndex].Cells[3].Value.ToString() == sFaultcode && this.Rows[jIndex].Cells[1].Value.ToString() == this.Translate(sAddInfo))
                        {
                            break;
                        }
                    }

                    // When no fault matched, iIndex equals ActualFaultCount; if that exceeds the
                    // last row index the row is kept, e.g. 3 faults against 2 rows leaves it in
                    // place.
                    if (iIndex > this.RowCount - 1)
                    {
                        continue;
                    }

                    if (iIndex == this.Model.ActualFaultCount)
                    {
                        // The removed row shifts later rows up, so jIndex is decremented to visit
                        // the row that moved into this position.
                        this.Rows.RemoveAt(jIndex);
                        jIndex--;
                    }
                    else
                    {
                        // A matched row keeps its position and only has its background colour
                        // updated from the fault's acceptance state.
                        this.AddColor(this.Rows[jIndex], (Result)Enum.Parse(typeof(Result), this.Model.ActualFault(iIndex, 2)) == Result.FALSE ? this.ColorNotAccepted : this.ColorAccepted);
                    }
                }
            }
        }

        /// <summary>
        /// Upadte column visibility
        /// </summary>
        /// <param name="theStr">string to add</param>
        /// <param name="e">column event argument</param>
        /// <returns>true if visible, false otherwise</returns>
        protected bool ColumnVisibilityChanged(string theStr, DataGridViewColumnEventArgs e)
        {
            // Columns[theStr] looks the column up by its Name; when it matches and differs from
            // the argument column's visibility, the change is applied, widths are rescaled and
            // visibility is saved.
            if (this.Settings.IsControlInitialized && (this.Columns[theStr] != null))
            {
                if (this.Columns[theStr].Visible != e.Column.Visible)
                {
                    this.Columns[theStr].Visible = e.Column.Visible;
                    this.ResizeColumns();
                    this.SaveColumnVisibility();
                }
            }

            // The named column's visibility is returned, or the argument column's visibility when
            // no column has that name.
            return this.Columns[theStr] != null ? this.Columns[theStr].Visible : e.Column.Visible;
        }

        /// <summary>
        /// Add color to background of cell
        /// </summary>
        /// <param name="row">row within grid</param>
        /// <param name="newColor">color to add</param>
        protected void AddColor(DataGridViewRow row, Color newColor)
        {
            // A new style replaces the row's default style, so any earlier row-level style
            // settings are dropped; wrapping lets multi-line messages grow within the row.
            DataGridViewCellStyle newStyle = new DataGridViewCellStyle();
            newStyle.BackColor = newColor;
            newStyle.WrapMode = DataGridViewTriState.True;
            row.DefaultCellStyle = newStyle;
        }

        /// <summary>
        /// Split strings
        /// </summary>
        /// <param name="theString">string to split</param>
        /// <returns>split string</returns>
        protected string[] Split(string theString)
        {
            // Empty entries are dropped, so consecutive or trailing delimiters do not shift the
            // code and module positions.
            return theString.Split(new char[] { FaultTypes.IDDelimiter }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Translate string to localized version
        /// </summary>
        /// <param name="theString">string to translate</param>
        /// <returns>translated string</returns>
        protected string Translate(string theString)
        {
            // A newline is appended to every translated message, both when rows are built and when
            // GenerateRows compares them.
            return LocalString.tr(theString) + Environment.NewLine;
        }

        /// <summary>
        /// Add fault to view
        /// </summary>
        /// <param name="theRow">row to append</param>
        protected void OnFaultAdded(DataGridViewRow theRow)
        {
            this.Rows.Add(theRow);
            // The view scrolls so that the second-to-last row is the first one displayed; Math.Max
            // keeps the index at 0 when the grid holds one row or none.
            this.FirstDisplayedScrollingRowIndex = Math.Max(0, this.RowCount - 2);
        }

        /// <summary>
        /// Change selection
        /// </summary>
        /// <param name="theSowIndex">Rows index</param>
        protected void ChangeSelection(int theSowIndex)
        {
            for (int iIndex = 0; iIndex < this.SelectedRows.Count; iIndex++)
            {
                this.SelectedRows[iIndex].Selected = false;
            }

            // -1 and RowCount, one past the last row, mean no selection: all rows end up
            // deselected.
            if ((theSowIndex != -1) && (theSowIndex != this.RowCount))
            {
                this.Rows[theSowIndex].Selected = true;
            }
        }
    }
}
