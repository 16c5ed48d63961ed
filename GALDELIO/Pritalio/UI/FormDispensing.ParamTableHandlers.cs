/*
 * Handles the dispensing form's parameter table: editing one row in a modal parameter dialog,
 * writing the results back, deleting rows, enabling buttons from the selection, routing
 * double-clicks, and switching the options button's look. onEditParam loads cells 1 to 5 into
 * myParamForm, and only when the dialog returns OK does updateParamValues write them back and
 * possibly re-sort with myComparer. onDoubleClick selects the clicked row first, because editing
 * needs exactly one selected row.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.Core.ParameterServer;
using System.Text;
using System.ComponentModel.Design;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

using GALDELIO.Core.UI.View3D;


namespace GALDELIO.Pritalio.UI
{
    public partial class FormDispensing : OperationView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]

        void onEditParam(object sender, EventArgs e)
        {
            // Edits only a single selected row; with zero or several rows selected nothing
            // happens.
            if(myParamTable.SelectedRows.Count == 1)
            {
                DataGridViewRow selectedRow = 
                    myParamTable.SelectedRows[0];
                double value;

                // Cells 1 to 4 hold numbers as formatted strings and are parsed back to doubles
                // for the dialog.
                NumberProvider.StringToDouble(selectedRow.Cells[1].Value as string, out value);
                myParamForm.PadSize = value;

                NumberProvider.StringToDouble(selectedRow.Cells[2].Value as string, out value);
                myParamForm.DotDistance = value;

                NumberProvider.StringToDouble(selectedRow.Cells[3].Value as string, out value);
                myParamForm.GridAngle = value;

                NumberProvider.StringToDouble(selectedRow.Cells[4].Value as string, out value);
                myParamForm.AlgoMargin = value;

                // Cell 5 holds the tool object itself, passed through without conversion.
                myParamForm.Tool = selectedRow.Cells[5].Value;


                // Cancelling the dialog leaves the row untouched.
                if(myParamForm.ShowDialog(this) == DialogResult.OK)
                {
                    updateParamValues();
                }			
            }
        }

        

              
        [MethodImpl(MethodImplOptions.NoInlining)]

        void updateParamValues()
        {
            if(myParamTable.SelectedRows.Count != 1)
                return;

            // to set the position the selected row to the 
            // specified format
            DataGridViewRow selectedRow = 
                myParamTable.SelectedRows[0];

            // Keeps the old cell 1 object so the check below can decide whether a re-sort is
            // needed.
            object previousX = selectedRow.Cells[1].Value;

            // Length columns use the length unit's precision, while the angle in cell 3 uses the
            // angle unit's precision.
            int decimals = 
                    NumberProvider.GetDefaultPrecision(myUS.LengthUnit);

            // Marks the edited row as checked in cell 0, and further down makes that checkbox
            // editable.
            selectedRow.Cells[0].Value = true;

            selectedRow.Cells[1].Value = NumberProvider.DoubleToString(myParamForm.PadSize, 
                decimals);

            selectedRow.Cells[2].Value = NumberProvider.DoubleToString(myParamForm.DotDistance,
                decimals);

            selectedRow.Cells[3].Value = NumberProvider.DoubleToString(myParamForm.GridAngle, 
                NumberProvider.GetDefaultPrecision(myUS.AngleUnit));

            selectedRow.Cells[4].Value = 
                NumberProvider.DoubleToString(myParamForm.AlgoMargin, 
                decimals);

            selectedRow.Cells[5].Value = 
                myParamForm.Tool;

            // Clears any Tag left on the tool cell after the tool value is replaced.
            selectedRow.Cells[5].Tag = null;

            selectedRow.Cells[0].ReadOnly = false;

            if(previousX != selectedRow.Cells[1].Value)
            {
                // sort... using my specific comparer
                myParamTable.Sort(myComparer);
            }
        }
        

              
        [MethodImpl(MethodImplOptions.NoInlining)]

        void onDelete(object sender, EventArgs e)
        {
            // Removes each row that is selected, so several rows can go at once.
            foreach (DataGridViewRow row in myParamTable.SelectedRows)
                myParamTable.Rows.Remove(row);
        }
        

              
        [MethodImpl(MethodImplOptions.NoInlining)]

        void onTableSelectionChanged(object sender, EventArgs e)
        {
            // Delete accepts any non-empty selection, while Edit matches onEditParam's single-row
            // rule.
            myDeleteBtn.Enabled = (myParamTable.SelectedRows.Count > 0);

            myEditBtn.Enabled = myParamTable.SelectedRows.Count == 1;
        }

              
        [MethodImpl(MethodImplOptions.NoInlining)]

        void onDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo ht = 
                myParamTable.HitTest(e.X, e.Y);

            // A negative row index means the click was outside the data rows, such as on a header
            // or empty space, so a new parameter is added instead.
            if (ht.RowIndex < 0)
            {
                onAddParam(this, EventArgs.Empty);
                return;
            }

            // Clearing first leaves exactly one selected row, so onEditParam goes ahead.
            myParamTable.ClearSelection();

            myParamTable.Rows[ht.RowIndex].Selected = true;

            onEditParam(this, EventArgs.Empty);
        }

              
        [MethodImpl(MethodImplOptions.NoInlining)]

        void onOptionsStateChanged(object sender, EventArgs e)
        {
            // The icon and caption both follow the button's checked state.
            myOptionsBtn.ImageKey = myOptionsBtn.CheckState == System.Windows.Forms.CheckState.Checked ? "OptionsGroupActive" : "OptionsGroup";

            myOptionsBtn.Text = myOptionsBtn.CheckState == System.Windows.Forms.CheckState.Checked ? TranslationController.tr("5Fw2cbXgSsjHelfs8aO", this) : TranslationController.tr("yUSwhaZAmY00eiVvVEj", this);
        }

    }
}
