using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Columns of the layer grid, by index.
    /// </summary>
    public enum LayerViewColumns
    {
        cLayerName,
        cVisible,
        cSelectable,
        cColor,
        cVisMode,
        cTechnology,
        cLayerID,
        cPhase,
        cObjects,
        cLayerOrder
    }

    /// <summary>
    /// Grid of the layer view: one row per layer, which the LayerViewController fills and reads.
    /// </summary>
    public class ControlLayerView : CProDataGridView
    {
        private bool myShowEmptyLayers = true;

        /// <summary>
        /// Raised on a right click in the grid, for the context menu.
        /// </summary>
        public event EventHandler<MouseEventArgs> PopupRequested;

        public ControlLayerView()
        {
            Columns.Add(new DataGridViewTextBoxColumn { Name = "cLayerName", HeaderText = "Name" });
            Columns.Add(new DataGridViewCheckBoxColumn { Name = "cVisible", HeaderText = "Visible", ReadOnly = true });
            Columns.Add(new DataGridViewCheckBoxColumn { Name = "cSelectable", HeaderText = "Selectable", ReadOnly = true });
            Columns.Add(new DataGridViewButtonColumn { Name = "cColor", HeaderText = "Color", FlatStyle = FlatStyle.Flat });
            Columns.Add(new DataGridViewComboBoxColumn { Name = "cVisMode", HeaderText = "Display", CellTemplate = new ParsedComboBoxCell() });
            Columns.Add(new DataGridViewComboBoxColumn { Name = "cTechnology", HeaderText = "Technology", CellTemplate = new ParsedComboBoxCell() });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "cLayerID", HeaderText = "ID", ReadOnly = true, ValueType = typeof(int) });
            Columns.Add(new DataGridViewComboBoxColumn { Name = "cPhase", HeaderText = "Phase", ValueMember = "Value" });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "cObjects", HeaderText = "Objects", ReadOnly = true, ValueType = typeof(int) });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "cLayerOrder", HeaderText = "Z-Order", ValueType = typeof(int) });
            // The check boxes and the color button are switched by the controller on a content click.
            // A phase cell holds the phase name (the entry's Value); mode and technology cells hold
            // their entries.
            // A phase or mode the lists do not hold (yet) is shown as it is, without an error box.
            DataError += (theSender, theArgs) => theArgs.ThrowException = false;
        }

        /// <summary>
        /// Format of the name cell: the layer name and its number of objects.
        /// </summary>
        public string nameCellFormatter
        {
            get { return "{0} ({1})"; }
        }

        /// <summary>
        /// Whether layers without objects are shown.
        /// </summary>
        public bool ShowEmptyLayers
        {
            get { return myShowEmptyLayers; }
            set
            {
                myShowEmptyLayers = value;
                foreach (DataGridViewRow aRow in Rows)
                    aRow.Visible = IsRowShown(aRow);
            }
        }

        /// <summary>
        /// Whether a row is shown: always, or only with objects on its layer.
        /// </summary>
        public bool IsRowShown(DataGridViewRow theRow)
        {
            return myShowEmptyLayers || !(theRow.Cells[(int)LayerViewColumns.cObjects].Value is int) || (int)theRow.Cells[(int)LayerViewColumns.cObjects].Value > 0;
        }

        public void AddTechnologyDescriptors(IEnumerable<string> theDescriptors)
        {
            setItems(LayerViewColumns.cTechnology, theDescriptors);
        }

        public void AddVisualizationModes(IEnumerable<string> theModes)
        {
            setItems(LayerViewColumns.cVisMode, theModes);
        }

        public void AddProcessingPhases(IEnumerable<string> thePhases)
        {
            setItems(LayerViewColumns.cPhase, thePhases);
        }

        /// <summary>
        /// The column indexes in the order the columns are shown, comma separated.
        /// </summary>
        public string GetDisplayedColumnsOrder()
        {
            return string.Join(",", Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Index));
        }

        /// <summary>
        /// Shows the columns in the order given by GetDisplayedColumnsOrder.
        /// </summary>
        public void SetDisplayedColumnsOrder(string theOrder)
        {
            string[] anIndexes = theOrder.Split(',');
            for (int i = anIndexes.Length - 1; i >= 0; i--)
                Columns[int.Parse(anIndexes[i])].DisplayIndex = i;
        }

        protected override void OnMouseUp(MouseEventArgs theArgs)
        {
            base.OnMouseUp(theArgs);
            if (theArgs.Button == MouseButtons.Right && PopupRequested != null)
                PopupRequested(this, theArgs);
        }

        private void setItems(LayerViewColumns theColumn, IEnumerable<string> theTexts)
        {
            DataGridViewComboBoxColumn aColumn = (DataGridViewComboBoxColumn)Columns[(int)theColumn];
            aColumn.Items.Clear();
            foreach (string aText in theTexts)
                aColumn.Items.Add(new CProTranslatedItem<string>(aText, aText, this));
        }
    }
}
