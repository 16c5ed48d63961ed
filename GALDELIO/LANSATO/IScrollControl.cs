/*
 * Exposes a Windows Forms Scroll event for controls that report scrolling.
 */
namespace LANSATO
{
    using System.Windows.Forms;

    public interface IScrollControl
    {
        event ScrollEventHandler Scroll;
    }
}
