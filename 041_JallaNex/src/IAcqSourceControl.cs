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

        public delegate int LightingDelegate(double fLighting);
    }
}
