namespace GALDELIO.Pritalio.Machines
{
    /// <summary>
    /// The parameter sets of a motion controller parameter block.
    /// </summary>
    public enum EN_M_PARAMS
    {
        M_PortimeSpeed,
    }
}
