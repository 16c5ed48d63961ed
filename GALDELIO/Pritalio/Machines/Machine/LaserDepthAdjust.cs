namespace GALDELIO.Pritalio.Machines.Machine
{
    /// <summary>
    /// The laser depth adjusting unit a machine can carry as its sub machine (PritalioController.SubMachine).
    /// </summary>
    public class LaserDepthAdjust
    {
    }
}
