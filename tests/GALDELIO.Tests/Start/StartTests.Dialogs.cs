using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// Whether a user sees the control whole: it and each panel around it are visible, it lies within
        /// each of them, and its form lies on the screen (1280x1024 under the tests' Xvfb).
        /// </summary>
        private static bool reachable(Control theControl)
        {
            Rectangle aBounds = theControl.RectangleToScreen(theControl.ClientRectangle);
            for (Control aControl = theControl; aControl.Parent != null; aControl = aControl.Parent)
                if (!aControl.Visible || !aControl.Parent.ClientRectangle.Contains(aControl.Parent.RectangleToClient(aBounds))) return false;
            return Screen.PrimaryScreen.Bounds.Contains(theControl.FindForm().Bounds);
        }

        /// <summary>
        /// The positioning view's groups take the height of their content: laid out again, none grows (they grew by their
        /// border at each layout, to thousands of pixels).
        /// </summary>
        private static bool keepsItsHeight(Control theView)
        {
            Control aSections = theView.Controls.OfType<TableLayoutPanel>().Single();
            int aHeight = aSections.PreferredSize.Height;
            foreach (Control aGroup in aSections.Controls) aGroup.PerformLayout();
            aSections.PerformLayout();
            return aSections.PreferredSize.Height == aHeight;
        }

        /// <summary>The process planning wizard is left with its Cancel, once its Cancel and Next are seen whole.</summary>
        private static bool cancelWizard(Form theWizard)
        {
            Button aCancel = (Button)theWizard.Controls.Find("myCancel", true)[0];
            bool isWhole = reachable(aCancel) && reachable(theWizard.Controls.Find("myNext", true)[0]);
            if (isWhole) aCancel.PerformClick();
            else theWizard.DialogResult = DialogResult.Cancel;
            return isWhole;
        }

        /// <summary>Edit > Aperture lists is closed with the Close button that it shows.</summary>
        private static bool closeApertureLists(Form theLists)
        {
            Button aClose = (Button)theLists.Controls.Find("myCloseBtn", true)[0];
            if (!reachable(aClose)) return false;
            aClose.PerformClick();
            return !theLists.Visible;
        }
    }
}
