namespace GALDELIO.Pritalio.Machines
{
    /// <summary>
    /// States a spindle reports to the tool controller.
    /// </summary>
    public enum SpindleState
    {
        MovingOut,
    }
}
