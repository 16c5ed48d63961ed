using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Colour dialog of the kit.</summary>
    public class CProColorDialog : ColorDialog
    {
    }
}
