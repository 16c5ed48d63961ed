namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Dialog of the kit: a message box whose main panel can hold more controls.</summary>
    public class CProDialogBox : CProMessageBox
    {
    }
}
