using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Splash screen of the kit: a borderless form shown while the program starts.</summary>
    public class CProSplashScreen : Form
    {
    }
}
