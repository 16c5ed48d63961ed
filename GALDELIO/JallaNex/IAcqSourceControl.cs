namespace JallaNex
{
    /// <summary>
    /// Control of the acquisition source: its mode and the lighting it asks for.
    /// </summary>
    public interface IAcqSourceControl
    {
        event DeviceDelegates.ValueChangedDelegate<int> OnAcqModeChanged;
        event IAcqSourceControl.LightingDelegate SetLightingRequest;
        bool LightingRequestHandlerRegistered { get; }
        int raise_SetLightingRequest(double fLighting);

        int GetAcqMode(ref int nVal);
        int SetAcqMode(int nVal);
        int GetFps(ref double fVal);
        int SetFps(double fVal);
        int GetAperture(ref double fVal);
        int SetAperture(double fVal);
        int GetDigitalGain(ref int nVal);
        int SetDigitalGain(int nVal);
        int GetContrast(ref int nVal);
        int SetContrast(int nVal);
        int GetExposure(ref int nVal, ref bool bAuto);
        int SetExposure(int nVal, bool bAuto);
        int GetWhiteBalance(ref int nVal, ref bool bAuto);
        int SetWhiteBalance(int nVal, bool bAuto);
        int GetSharpness(ref int nVal);
        int SetSharpness(int nVal);
        int GetGammaCorr(ref int nVal);
        int SetGammaCorr(int nVal);
        int GetBacklightCompOffset(ref int nVal, ref bool bAuto, ref bool bEnabled);
        int SetBacklightCompOffset(int nVal, bool bAuto, bool bEnabled);
        int GetGainRGB(ref IPRGB nVal);
        int SetGainRGB(IPRGB nVal);

        public delegate int LightingDelegate(double fLighting);
    }
}
