using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Page of the import dialog that holds the import parameters of the current format.</summary>
    public class ImportParametersPanel : TabPage
    {
        public object Format { get; set; }

        private readonly DataGridView myTable = new DataGridView();
        private readonly Label mySizeLbl = new Label();
        private readonly CheckBox myAdjustExcellonChk = new CheckBox();
        private bool myBusy;

        /// <summary>Raised when the user edits a parameter.</summary>
        public event EventHandler ParametersChanged;

        public ImportParametersPanel()
        {
            myTable.Dock = DockStyle.Fill;
            myTable.AllowUserToAddRows = false;
            myTable.AllowUserToDeleteRows = false;
            myTable.RowHeadersVisible = false;
            myTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            myTable.Columns.Add("Parameter", "Parameter");
            myTable.CellValueChanged += (theSender, theArgs) => { if (!myBusy && ParametersChanged != null) ParametersChanged(this, EventArgs.Empty); };
            mySizeLbl.Dock = DockStyle.Bottom;
            myAdjustExcellonChk.Dock = DockStyle.Bottom;
            myAdjustExcellonChk.Text = "IsAdjustedExcelActive";
            myAdjustExcellonChk.CheckedChanged += (theSender, theArgs) => { if (!myBusy && ParametersChanged != null) ParametersChanged(this, EventArgs.Empty); };
            Controls.Add(myTable);
            Controls.Add(mySizeLbl);
            Controls.Add(myAdjustExcellonChk);
        }

        /// <summary>The parameters of the current format, one entry a row; null when there are none.</summary>
        public string[] Parameters
        {
            get
            {
                if (myTable.Rows.Count == 0) return null;
                string[] aParameters = new string[myTable.Rows.Count];
                for (int i = 0; i < aParameters.Length; i++) aParameters[i] = myTable.Rows[i].Cells[0].Value as string;
                return aParameters;
            }
            set
            {
                myBusy = true;
                myTable.Rows.Clear();
                if (value != null) foreach (string aParameter in value) myTable.Rows.Add(aParameter);
                myBusy = false;
            }
        }

        public bool HasParameters { get { return myTable.Rows.Count > 0; } }

        /// <summary>The layer of the current file, which the parameters belong to.</summary>
        public string UserPagePara { get; set; }

        /// <summary>Whether drill files are adjusted to the artwork files.</summary>
        public bool IsAdjustedExcelActive { get { return myAdjustExcellonChk.Checked; } }

        /// <summary>Shows the page for a format; its parameters are set through Parameters.</summary>
        public void SetParameters(object theFormat)
        {
            if (!Equals(Format, theFormat)) Parameters = null;
            Format = theFormat;
        }

        /// <summary>The parameters shown for the format; null for another format.</summary>
        public string[] GetParameters(object theFormat)
        {
            return Equals(Format, theFormat) ? Parameters : null;
        }

        public void UpdateApertureSize(string theSize)
        {
            mySizeLbl.Text = theSize;
        }

        public bool LocalizeObject(object theContext)
        {
            myAdjustExcellonChk.Text = TranslationController.tr("IsAdjustedExcelActive", theContext);
            return true;
        }

        /// <summary>Tells whether the parameters were changed by the user.</summary>
        public class ParameterEventArgs : EventArgs
        {
            public ParameterEventArgs(bool isChangedByUser) { ChangedByUser = isChangedByUser; }
            public bool ChangedByUser { get; private set; }
        }
    }
}
