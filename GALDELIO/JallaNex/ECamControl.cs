namespace JallaNex
{
    /// <summary>
    /// Controls of the camera settings dialogs that can be shown or hidden.
    /// </summary>
    public enum ECamControl
    {
        ccGainControls,
        ccAutoWhiteBalance,
        ccLightingSettings,
        ccProbePositionControl,
        CC_APPROACH_IO
    }
}
