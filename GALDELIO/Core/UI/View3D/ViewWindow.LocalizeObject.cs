using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.Core.UI.View3D
{
    public partial class ViewWindow
    {
        /// <summary>
        /// Translates the texts and tool tips of the view's tool strip buttons.
        /// </summary>
        /// <returns>true if and only if every button was translated.</returns>
        public bool LocalizeObject()
        {
            bool result = true;
            foreach (var item in myStandardItems.Values)
            {
                var button = item as CProToolStripButton;
                if (button != null)
                {
                    result = button.LocalizeObject(this) && result;
                }
            }
            return result;
        }
    }
}
