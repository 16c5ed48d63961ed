namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Where the safe tool drop dialog puts the tool down.
    /// </summary>
    public enum ToolLocation
    {
        None,
        Pocket,
        Spindle,
        AuxiliaryClamp,
        AuxiliaryTop,
        AuxiliaryBottom,
        Automat,
        ToolHolder
    }
}
