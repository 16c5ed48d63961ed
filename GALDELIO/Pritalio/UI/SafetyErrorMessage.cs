namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// A safety message that reports an error of the machine.
    /// </summary>
    public class SafetyErrorMessage : SafetyMessage
    {
    }
}
