namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Values are fixed identifiers; 2 is unassigned, so never reuse or renumber existing values.
    /// </summary>
    public enum CustomDataID
    {
        ToolLibraryFile = 1,
        AlignmentInfo = 3,
        CustomData4 = 4, // Do not change/move the entries in this enumeration
        CustomData5 = 5,
        CustomData6 = 6,
        CustomData7 = 7,
        CustomData8 = 8,
        CustomData9 = 9,
        CustomData10 = 10,
        Screenshot = 11
    }
}
