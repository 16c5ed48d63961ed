/*
 * Holds the private fields for the controls of a partial form derived from OperationView: layout
 * panels, combo boxes, a numeric up-down, check boxes, buttons and a data grid view with one check
 * box column and five text columns, plus a few non-control helpers. Dispose releases the
 * components container only when disposing is true, then always defers to the base class.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.UI
{
    public partial class FormDispensing : OperationView
    {
        #region Private Members

        /// <summary>
        /// Container disposed as a whole in Dispose; it may stay null, which Dispose checks before
        /// using it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private CProLabel label1;
        private ControlObjectComboBox mySourceCombo;
        private TableLayoutPanel myOptionsPanel;
        private CProNumericUpDown myTolerance;
        private CProComboBox myFillStrategy;
        private CProComboBox myProcessDirection;
        private CProCheckBox myReplaceChk;
        private CProCheckBox myOptionsBtn;
        private CProButton myAddBtn;
        private CProButton myEditBtn;
        private CProButton myDeleteBtn;
        private CProDataGridView myParamTable;
        private CProDataGridViewCheckBoxColumn myEnabledColumn;
        private CProDataGridViewTextBoxColumn mySizeColumn;
        private CProDataGridViewTextBoxColumn myDistColumn;
        private CProDataGridViewTextBoxColumn myAngleColumn;
        private CProDataGridViewTextBoxColumn myMarginColumn;
        private CProDataGridViewTextBoxColumn myToolColumn;
        private CProCheckBox myIsSmooth;
        private FormDispensePad myParamForm;

        private UnitSystemInfo myUS;
        private IComparer myComparer;
        private DataGridViewCellStyle myInvalidStyle;
        private CProLineControl cProLineControl1;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from finalization, where other managed
            // objects must not be touched, so the container is left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases so OperationView releases its own resources after the container.
            base.Dispose(disposing);
        }

        #endregion
    }
}
