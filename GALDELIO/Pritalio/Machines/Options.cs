/*
 * COM-visible option identifiers in declaration order, with ToolWidthAdjustment at 0 and Camera at
 * 3.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum Options
    {
        ToolWidthAdjustment,
        ToolDepthAdjustment_36mm,
        ToolDepthAdjustment_38mm,
        Camera
    }
}
