namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// available operations for manual tool holder checking
    /// </summary>
    public enum ManualToolHolderCheckOperations
    {
        /// <summary>
        /// These values equal the control subset's values member for member.
        /// </summary>
        MoveToPos=0,
        SetCurrentPosAsHolder = 1,
        Interpolate = 2
    }
}
