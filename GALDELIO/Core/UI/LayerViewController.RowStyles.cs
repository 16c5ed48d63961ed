using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;

#pragma warning disable RECS0091

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Controller relative to the LayerView
    /// </summary>
    public sealed partial class LayerViewController : SelectionView, IDisplayView
    {
        #region METHODS

        /// <summary>
        /// set the responsible line for a row
        /// </summary>
        /// <param name="theIsSetVis">the new visibility of the layer</param>
        /// <param name="theRowId">the the row to update</param>
        private void updateVisPropForRow(bool theIsSetVis, int theRowId)
        {
            // The row Tag holds the layer id as a boxed int; the cast throws if any other type is
            // stored.
            mySetModel.SetIsVisible((int) (myLayerView.Rows[theRowId].Tag), theIsSetVis);
            myLayerView.Rows[theRowId].Cells[1].Value = theIsSetVis;
            // Read back from the model rather than left as is, so the cell shows whatever the
            // model holds after the visibility change.
            myLayerView.Rows[theRowId].Cells[2].Value = mySetModel.Model.GetIsSelectable((int) (myLayerView.Rows[theRowId].Tag));
            myLayerView.InvalidateCell(1, theRowId);
            myLayerView.InvalidateCell(2, theRowId);

            processPresentationChanged((int) (myLayerView.Rows[theRowId].Tag), true, false, true, false);
        }

        /// <summary>
        /// set the selection responsible line for a row
        /// </summary>
        /// <param name="theIsSetSel">the new selectable state of the layer</param>
        /// <param name="theRowId">the the row to update</param>
        private void updateSelPropForRow(bool theIsSetSel, int theRowId)
        {
            // Read before the cells are rewritten below, so it holds the value shown before this
            // change.
            bool myWasSelable = (bool) (myLayerView.Rows[theRowId].Cells[1].Value);

            mySetModel.SetIsSelectable((int) (myLayerView.Rows[theRowId].Tag), theIsSetSel);
            myLayerView.Rows[theRowId].Cells[2].Value = theIsSetSel;
            myLayerView.Rows[theRowId].Cells[1].Value = mySetModel.Model.GetIsVisible((int) (myLayerView.Rows[theRowId].Tag));
            myLayerView.InvalidateCell(2, theRowId);
            myLayerView.InvalidateCell(1, theRowId);

            // The second flag is true only when the state is being turned on and the captured cell
            // value was false.
            processPresentationChanged((int) (myLayerView.Rows[theRowId].Tag), theIsSetSel && !myWasSelable, true, true, false);
            myLayerView.Update();
        }

        /// <summary>
        /// sets the ColorCell style for a DataGridViewRow
        /// </summary>
        /// <param name="theRow">the row</param>
        /// <param name="theNObjs">the number of objects in this layer</param>
        private void updateCellStyle(DataGridViewRow theRow, int theNObjs)
        {
            DataGridViewCell myColotCell = theRow.Cells[0];

            if (theNObjs == 0)
            {                
                // Layers with no objects get the shared empty-layer style on their color cell.
                myColotCell.Style = myEmptyLayerStyle;
            }
            else
            {
                // Clearing the style returns the cell to the grid's default look once the layer
                // has objects.
                if (myColotCell.Style != null)
                {
                    myColotCell.Style = null;
                }
            }

            if (!myLayerView.ReadOnly)
            {
                // Only while the grid itself is editable: rows of layers with objects become
                // read-only, and empty layers stay editable.
                theRow.ReadOnly = theNObjs > 0;
            }
        }

        #endregion
    }
}
