namespace JallaNex
{
    /// <summary>
    /// An imaging plug-in that also tells when its events may be subscribed.
    /// </summary>
    public interface IImagingInitPluginExt : IImagingInitPlugin
    {
        event IImagingInitPluginExt.ReadyForEventRegistration OnReadyForEventRegistration;

        public delegate void ReadyForEventRegistration();
    }
}
