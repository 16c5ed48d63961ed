/*
 * Wizard button identifiers; None, value zero, is the default.
 */
namespace GALDELIO.Pritalio.UI.Wizard
{
    public enum ButtonID
    {
        None,
        Previous,
        Next,
        Process,
        Cancel,
        OK,
        Continue,
        Select,
        TryAgain
    }
}
