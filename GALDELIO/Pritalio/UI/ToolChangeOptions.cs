using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Options of the tool change: whether the tool clamp is checked before a magazine change,
    /// and the operator's confirmation of the clamp state.
    /// </summary>
    internal static class ToolChangeOptions
    {
        public static bool CheckToolClamp { get; set; } = true;

        /// <summary>Asks the operator to confirm the clamp state; true when confirmed.</summary>
        public static bool ConfirmToolClamp(bool isOpen)
        {
            string aText = TranslationController.tr(isOpen ? "ConfirmToolClampOpen" : "ConfirmToolClampClosed", typeof(ToolChangeOptions));
            return CProMessageBox.ShowDialog(aText, aText, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
    }
}
