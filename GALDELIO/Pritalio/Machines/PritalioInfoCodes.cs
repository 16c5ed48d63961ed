/*
 * Lists info codes numbered implicitly from General at 0; being COM-visible, these positions are
 * the numbers COM clients receive, so inserting a member renumbers every later one for those
 * clients.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum PritalioInfoCodes
    {
        General,
        PositionChanged,
        RotationChanged,
        ActiveToolInfo,
        Connecting,
        Connected,
        ConnectionError,
        ToolLaidDown,
        ToolPickedUp,
        LogInfo,
        SettingsChanged,
        ActiveHeadChanged,
        DispenserMountingNotAllowed,
        ActiveDispenserToolUnknown,
        DispenserDisconnected,
        DefaultTlsFileWritten,
        DispenserMounted,
        SwitchingToDispenseHeadFailed,
        PenStateChanged,
        AskingForCurrentTool,
        DepthLimiterStateChanged,
        AdditionalSettingsDirRequested,
        BB_TOOLRACKDISCONNECTED,

        // Names that the product UI layer (034) uses.
        PossibleDirtPen,
        WaitingForPen
    }
}
