using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary.GUIs
{
    /// <summary>
    /// Top bar of the Pritalio tool library: the machine type, the active tool and material
    /// filters, and the buttons that open the filter and material editors.
    /// </summary>
    internal class ControlPritalioFilter : UserControl
    {
        private CProComboBox myMachineTypeCB;
        private CProLabel myToolFilterLbl;
        private CProLabel myMaterialFilterLbl;

        public event EventHandler MachineTypeChanged;

        public event EventHandler FilterRequested;

        public event EventHandler MaterialEditorRequested;

        public ControlPritalioFilter()
        {
            FlowLayoutPanel aLayout = new FlowLayoutPanel();
            aLayout.Dock = DockStyle.Fill;
            aLayout.AutoSize = true;
            myMachineTypeCB = new CProComboBox();
            myMachineTypeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            myMachineTypeCB.Width = 220;
            foreach (object aType in Enum.GetValues(typeof(PritalioMachineType)))
                myMachineTypeCB.Items.Add(aType);
            myMachineTypeCB.SelectionChangeCommitted += onMachineTypeSelected;
            CProButton aFilterBtn = new CProButton();
            aFilterBtn.Text = TranslationController.tr("Filter...", this);
            aFilterBtn.AutoSize = true;
            aFilterBtn.Click += delegate { if (FilterRequested != null) FilterRequested(this, EventArgs.Empty); };
            CProButton aMaterialBtn = new CProButton();
            aMaterialBtn.Text = TranslationController.tr("Materials...", this);
            aMaterialBtn.AutoSize = true;
            aMaterialBtn.Click += delegate { if (MaterialEditorRequested != null) MaterialEditorRequested(this, EventArgs.Empty); };
            myToolFilterLbl = new CProLabel();
            myToolFilterLbl.AutoSize = true;
            myMaterialFilterLbl = new CProLabel();
            myMaterialFilterLbl.AutoSize = true;
            aLayout.Controls.AddRange(new Control[] { myMachineTypeCB, aFilterBtn, aMaterialBtn, myToolFilterLbl, myMaterialFilterLbl });
            Controls.Add(aLayout);
        }

        public PritalioMachineType MachineType
        {
            get { return myMachineTypeCB.SelectedItem == null ? PritalioMachineType.PritalioMachineType_Undefined : (PritalioMachineType)myMachineTypeCB.SelectedItem; }
            set { myMachineTypeCB.SelectedItem = value; }
        }

        public UserType UserType { get; set; }

        public string ToolFilterInfo
        {
            set { myToolFilterLbl.Text = value; }
        }

        public string MaterialFilterInfo
        {
            set { myMaterialFilterLbl.Text = value; }
        }

        private void onMachineTypeSelected(object theSender, EventArgs theArgs)
        {
            if (MachineTypeChanged != null) MachineTypeChanged(this, EventArgs.Empty);
        }
    }
}
