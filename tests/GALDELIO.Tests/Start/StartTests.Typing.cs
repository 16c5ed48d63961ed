using System.Linq;
using System.Windows.Forms;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// A user types a number into a numeric field: the field takes the focus, its edit box the typed text (a key over
        /// the selected text), and Tab leaves it for the next control.
        /// </summary>
        private static void type(Control theField, string theText)
        {
            theField.Focus();
            theField.Controls.OfType<TextBox>().Single().Text = theText;
            theField.FindForm().SelectNextControl(theField, true, true, true, true);
        }
    }
}
