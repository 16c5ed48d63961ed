/*
 * Shows a dialog for choosing one camera type from a combo box. Each constructor builds a list of
 * CameraType values and binds it through fillLocationBox. The OK and Cancel handlers set
 * DialogResult and close, and the caller then reads SelectedCameraType.
 */
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Core.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
    public partial class FormCameraSelection : OperationView
    {
        public FormCameraSelection()
        {
            InitializeComponent();

            // Offers every CameraType value except Unknown.
            var aresults = new List<CameraType>();
            foreach (CameraType atype in Enum.GetValues(typeof(CameraType)))
            {
                if (atype != CameraType.Unknown)
                    aresults.Add(atype);
            }
            fillLocationBox(aresults);
        }

        public FormCameraSelection(List<CameraType> theSupportedCameraTypes)
        {
            InitializeComponent();

            fillLocationBox(theSupportedCameraTypes);
        }

        private void fillLocationBox(List<CameraType> theAvailableTypes)
        {
            var aBindingItems = new Dictionary<CameraType, string>();
            foreach (var atype in theAvailableTypes)
            {
                // Dictionary.Add throws if the supplied list holds the same type twice.
                aBindingItems.Add(atype, atype.ToString());
            }
            // The combo box binds KeyValuePair items, so Key holds the enum value and Value holds
            // its name as display text.
            myCameraTypes.ValueMember = "Key";
            myCameraTypes.DisplayMember = "Value";
            myCameraTypes.DataSource = new BindingSource(aBindingItems, null);            
        }

        /// <summary>
        /// The selected moving camera type
        /// </summary>
        public CameraType SelectedCameraType
        {
            // If the list was empty, SelectedValue is null and this cast throws.
            get { return (CameraType)myCameraTypes.SelectedValue; }
        }

        protected override void onCancelPressed(object theSender, EventArgs theArgs)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Gets called when OK was pressed
        /// </summary>        
        protected override void onOkPressed(object theSender, EventArgs theArgs)
        {
            // The DialogResult tells a ShowDialog caller whether to read SelectedCameraType.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
