namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
    /// <summary>
    /// Indicates whether a HW device of Pritalio is active (On) or not (Off)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public enum ActivityState
    {
        /// <summary>
        /// Numeric values are visible to COM clients, so they must stay fixed.
        /// </summary>
        Unknown = 0,
        Off = 1,
        On = 2
    }
}
