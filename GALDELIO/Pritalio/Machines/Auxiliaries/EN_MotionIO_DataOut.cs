namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    /// <summary>
    /// The output ports of a motion controller parameter block.
    /// </summary>
    public enum EN_MotionIO_DataOut
    {
        LaserStabilizeTimer,
    }
}
