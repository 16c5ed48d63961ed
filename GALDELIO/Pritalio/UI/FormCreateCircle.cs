/*
 * Circle dialog on the shared geometry-creation form, taking center and diameter input; it zeroes
 * the diameter on reset and re-applies the center point when the mode changes.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.Localizer;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.UI
{
    public partial class FormCreateCircle : FormCreateGeomBase
    {
        public FormCreateCircle()
        {
            InitializeComponent();
        }

        public override void InitDefault()
        {
            base.InitDefault();
            Diameter = 0d;
        }

        public bool EnableDiameter
        { set { myGeomControl.myCircleDiam.Enabled = value; } }

        #region event handling

        /// <summary>
        /// A mode change is treated as an edit of the center point, but only once a valid center
        /// exists.
        /// </summary>
        protected override void onModeValueChanged(object sender, EventArgs theArgs)
        {
            if (myCenterPoint.IsValid())
                onCenterPointModified(sender, theArgs);
        }

        #endregion event handling
    }
}
