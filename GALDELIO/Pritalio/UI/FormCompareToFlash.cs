using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Dialog for the tolerance and the angle of the compare to flash operation.
    /// </summary>
    public partial class FormCompareToFlash : OperationView
    {
        /// <summary>
        /// constructor
        /// </summary>
        public FormCompareToFlash()
        {
            InitializeComponent();
            // The stored preference is a double and is cast to decimal; a value outside the
            // control's range makes the Value setter throw.
            myTollerance.Value = (decimal)UILogicController.PreferencesController.GetDoubleValue(null, 48);
        }

        /// <summary>
        /// Gets the entered tolerance
        /// </summary>
        public double Tollerance
        {
            // The tolerance is shown with four decimal places and steps by 0.0001.
            get { return (double)myTollerance.Value; }
        }

        /// <summary>
        /// Gets the entered angle
        /// </summary>
        public double Angle
        {
            // The angle is limited by the control to whole numbers from 1 to 90.
            get { return (double)myAngle.Value; }
        }
    }
}
