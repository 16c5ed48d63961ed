using System.Runtime.InteropServices;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    /// <summary>
    /// Values are implicit from zero, so adding a member anywhere but the end renumbers the ones
    /// after it.
    /// </summary>
    [ComVisible(false)]
    public enum MessageEventType
    {
        ShowNoSettingsStored,
        NoTaskFoundForCurrentTool,
        NotInsideRefHoleStripArea,
        PenDownHeightNotInSoftFrame,
        MovementOutOfSoftFrame,
        MovementOutOfSoftFrameZ,
        ToolDropManual_BeforeOpenClamp,
        ToolDropManual_ConfirmExchangeDone,
        ToolDropManual_ErrorOpenClamp,
        ToolDropManual_ErrorCloseClamp,
        ToolDropManual_PutToolIntoMagazine,
        ToolDropManual_ErrorMovement,
        OpenClampBecauseOfAbnormalTermination,
        MakeSureToolIsInASafePosition,
        CameraShowLiveFailed,
        MakeSureDispenserHasBeenDismounted,
        StartCleaningDispenser,
        ErrorReadingSettingsFromMachine,
        LoadSettingsFromBackup,
        LoadDefaultSettings,
        CameraClientNotInitialized,
        ErrorLoadingFiducialParams,
        ErrorSavingSettingsToDisk,
        CalibrationSwitchedOff,
        ReferenceZForSafeState
    }
}
