/*
 * COM-visible dialog identifiers numbered in declaration order, with Unknown at 0, which is also
 * the value of an unset field.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum Dialogs
    {
        Unknown,
        PritalioSettings,
        MillingDepthAdjusterConfig,
        MillingDepthAdjusterTeaching,
        ToolExchangeStressTest,
        ServiceModeOperations,
        MachineSetUpDialog,
        NoCarrierOnAxis
    }
}
