using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Settings panel of the tool conversion file: the file path and the table that maps each
    /// imported tool name to a library tool.
    /// </summary>
    public class ControlToolConversionPanel : CProUserControlPanel
    {
        private readonly CProTextBox myFileEdt = new CProTextBox();
        private readonly DataGridView myTable = new DataGridView();
        private readonly DataGridViewComboBoxColumn myToolColumn = new DataGridViewComboBoxColumn();

        public event EventHandler ToolConversionFileChanged;

        public ControlToolConversionPanel()
        {
            myFileEdt.Dock = DockStyle.Top;
            myFileEdt.Leave += (s, e) => { if (ToolConversionFileChanged != null) ToolConversionFileChanged(this, EventArgs.Empty); };
            myTable.Dock = DockStyle.Fill;
            myTable.Columns.Add("colImported", "Imported");
            myToolColumn.Name = "colTool";
            myTable.Columns.Add(myToolColumn);
            Controls.Add(myTable);
            Controls.Add(myFileEdt);
        }

        public string ToolConversionFile
        {
            get { return myFileEdt.Text; }
            set { myFileEdt.Text = value; }
        }

        /// <summary>
        /// Imported tool name to library tool name; null clears the table.
        /// </summary>
        public Dictionary<string, string> ConversionTable
        {
            get
            {
                Dictionary<string, string> aTable = new Dictionary<string, string>();
                foreach (DataGridViewRow aRow in myTable.Rows)
                    if (!aRow.IsNewRow && aRow.Cells[0].Value != null)
                        aTable[aRow.Cells[0].Value.ToString()] = aRow.Cells[1].Value as string;
                return aTable;
            }
            set
            {
                myTable.Rows.Clear();
                if (value == null)
                    return;
                foreach (KeyValuePair<string, string> anEntry in value)
                {
                    if (anEntry.Value != null && !myToolColumn.Items.Contains(anEntry.Value))
                        myToolColumn.Items.Add(anEntry.Value);
                    myTable.Rows.Add(anEntry.Key, anEntry.Value);
                }
            }
        }

        public void InitTools(IList<string> theToolNames)
        {
            myToolColumn.Items.Clear();
            foreach (string aName in theToolNames)
                myToolColumn.Items.Add(aName);
        }

        public void UpdateLanguage()
        {
            LocalizeObject();
        }
    }
}
