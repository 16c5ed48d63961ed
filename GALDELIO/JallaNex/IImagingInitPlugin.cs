using DeviceError;

namespace JallaNex
{
    /// <summary>
    /// An imaging plug-in that is named, initialised from its init data and reports when it is ready.
    /// </summary>
    public interface IImagingInitPlugin : IImagingPlugin
    {
        string RoleName { get; set; }
        int InstanceIndex { get; set; }

        event IImagingInitPlugin.InitReadyDelegate OnInitReady;

        void StartInit(object parameter);
        void Init(object parameter);
        void DeInit();

        public delegate void InitReadyDelegate(IErrorContainer error);
    }
}
