/*
 * Four options: None is 0 and the default, then BothDirection, Pull and MinPull.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public enum ToolSensorStickSlipType
    {
        None,
        BothDirection,
        Pull,
        MinPull
    }
}
