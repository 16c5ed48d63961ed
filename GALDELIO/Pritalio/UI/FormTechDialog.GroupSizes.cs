namespace GALDELIO.Pritalio.UI
{
    using System.Drawing;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility.UI;
    using GALDELIO.Core.Utility.Extensions;

    using CoreUILocalization = GALDELIO.Core.UI.Common.CoreResources.CoreResources;

    /// <summary>
    /// Dialog used to collect technology information from the user.
    /// </summary>
    public partial class FormTechDialog : CProBaseForm, IFormTechDialog
    {
        #region Member Variables

        /// <summary>
        /// Size of the group with the details.
        /// </summary>
        private static Size myDetailsGroupSize = new Size(880, 466);

        /// <summary>
        /// Size of the default group.
        /// </summary>
        private static Size myDefaultGroupSize = new Size(880, 230);

        /// <summary>
        /// Offset of the group.
        /// </summary>
        private static Size myGroupOffset = new Size(0, 236);

        /// <summary>
        /// Size of the group with the details.
        /// </summary>
        private static Size myDetailsConvertGroupSize = new Size(620, 170);

        /// <summary>
        /// Size of the custom convert group with the insulation and rubout text.
        /// </summary>
        private static Size myWideDetailsConvertGroupSize = new Size(800, 170);

        /// <summary>
        /// Size of the default convert group.
        /// </summary>
        private static Size myDefaultConvertGroupSize = new Size(320, 170);

        #endregion

        #region Perations and custom methodes

        #region Methodes from interface

        /// <summary>
        /// Show dialog with new parent given.
        /// </summary>
        /// <param name="e">Parent of dialog.</param>
        /// <returns>User dialog result.</returns>
        DialogResult IFormTechDialog.ShowDialog(IWin32Window e)
        {
            // Calling through "this" binds to Form.ShowDialog rather than this explicit interface
            // member, so the call does not recurse. The form opens modally with e as its owner and
            // blocks until it closes, so the result reflects the user's choice. A null owner is
            // handed straight to the Form call. Callers holding only the interface reach the form
            // this way.
            return this.ShowDialog(e);
        }

        #endregion

        #endregion
    }
}
