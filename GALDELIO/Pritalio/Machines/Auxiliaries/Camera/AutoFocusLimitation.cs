namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// How far down the auto focus may move: normally, or limited for the safety of the tool magazine.
    /// </summary>
    public enum AutoFocusLimitation
    {
        NORMAL,
        SAFETY_TOOL_MAGAZINE,
    }
}
