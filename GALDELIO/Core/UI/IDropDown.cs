using System.Windows.Forms;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// An operation whose menu or toolbar item drops down a list that the operation fills when the
    /// item opens; the chosen entry's Tag comes back as the operation's parameter.
    /// </summary>
    public interface IDropDown
    {
        void FillDropDown(ToolStripDropDownItem theItem);
    }
}
