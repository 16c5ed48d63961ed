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

        /// <summary>
        /// A user clicks a property grid's row and types its value, as its list shows it, into the row's edit box: Enter,
        /// as the window system hands the key to the focused box, sets it.
        /// </summary>
        private static void typeInRow(PropertyGrid theGrid, GridItem theRow, string theText)
        {
            theGrid.SelectedGridItem = theRow;
            TextBox aBox = controls(theGrid).OfType<TextBox>().First(b => b.Visible);
            aBox.Focus();
            aBox.Text = theText;
            Message anEnter = Message.Create(aBox.Handle, 0x100, (System.IntPtr)Keys.Return, System.IntPtr.Zero);
            aBox.PreProcessMessage(ref anEnter);
        }
    }
}
