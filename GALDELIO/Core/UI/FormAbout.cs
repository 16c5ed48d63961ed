using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The about box: the application version, one row per component and its version, and the
    /// buttons that open the licence contract and the third-party licences.
    /// </summary>
    public class FormAbout : OperationView
    {
        private CProLabel myVersionLbl;
        private CProListView myAssembliesLv;

        /// <summary>Raised when the licence contract button is pressed.</summary>
        public event EventHandler ContractBtnClick;

        /// <summary>Raised when the third-party licences button is pressed.</summary>
        public event EventHandler ThirdPartBtnClick;

        public FormAbout()
        {
            Text = "ABOUT";
            LocKey = "ABOUT";
            myVersionLbl = new CProLabel { Name = "myVersionLbl", Dock = DockStyle.Top, Height = 24 };
            myAssembliesLv = new CProListView { Name = "myAssembliesLv", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            myAssembliesLv.Columns.Add("COMPONENT", 260);
            myAssembliesLv.Columns.Add("VERSION", 160);
            CProButton aContractBtn = new CProButton { Name = "myContractBtn", Text = "CONTRACT", Dock = DockStyle.Left };
            CProButton aThirdPartBtn = new CProButton { Name = "myThirdPartBtn", Text = "THIRD_PART", Dock = DockStyle.Left };
            aContractBtn.Click += (s, e) => ContractBtnClick?.Invoke(this, e);
            aThirdPartBtn.Click += (s, e) => ThirdPartBtnClick?.Invoke(this, e);
            Panel aButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            aButtons.Controls.Add(aThirdPartBtn);
            aButtons.Controls.Add(aContractBtn);
            myMainPanel.Controls.Add(myAssembliesLv);
            myMainPanel.Controls.Add(aButtons);
            myMainPanel.Controls.Add(myVersionLbl);
            ShowDialogButtons = "Close";
            Size = new System.Drawing.Size(480, 400);
        }

        /// <summary>The application line: name, version and build hash.</summary>
        public void SetApplicationVersionText(string theText)
        {
            myVersionLbl.Text = theText;
        }

        /// <summary>Adds one row for a component.</summary>
        public void AddAssemblyInfo(string theName, string theVersion)
        {
            myAssembliesLv.Items.Add(new ListViewItem(new[] { theName, theVersion }) { Name = theName });
        }

        /// <summary>Sets the version of the component's row, adding the row if it is not shown yet.</summary>
        public void UpdateAssemblyInfo(string theName, string theVersion)
        {
            ListViewItem[] aRows = myAssembliesLv.Items.Find(theName, false);
            if (aRows.Length == 0)
                AddAssemblyInfo(theName, theVersion);
            else
                aRows[0].SubItems[1].Text = theVersion;
        }
    }
}
