using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Form for Draw Routing Flash To Aperture
    /// </summary>
    public partial class FormDrawToFlash : OperationView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FormDrawToFlash()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets value of chosen aperture combo box
        /// </summary>
        public object ApertureList
        {
            get { return myApertureList.SelectedItem; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the UI controls
        /// </summary>
        /// <param name="theObjects">Objects to use</param>
        public void InitApertureLists(object[] theObjects)
        {
            // Aperture
            myApertureList.Items.Clear();
            // With null or empty input the box is left empty with nothing selected, so
            // ApertureList then returns null.
            if (theObjects != null && theObjects.Length > 0)
            {
                myApertureList.Items.AddRange(theObjects);
                // The first item is preselected, so a choice always exists when the list is not
                // empty.
                myApertureList.SelectedIndex = 0;
            }
        }

        #endregion
    }
}
