/*
 * Contract for plugins with an initialization phase: StartInit and Init take a parameter,
 * IsInitialized reports the state, OnInitReady carries an error container, and DeInit shuts down.
 * The extended interface adds an event for readiness to register events.
 */
using System.Runtime.InteropServices;
using DeviceError;

namespace Infrastructure
{
    public interface IInitPlugin : IPlugin
    {
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsInitialized();
        event IInitPlugin.InitReadyDelegate OnInitReady;

        void StartInit(object parameter);

        void Init(object parameter);

        //Only when everybody has done whith the deinit we should completely shoutdown
        void DeInit();

        public delegate void InitReadyDelegate(IErrorContainer error); 
    }

    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IInitPluginExt : IInitPlugin
    {
        public delegate void ReadyForEventRegistration();
        event IInitPluginExt.ReadyForEventRegistration OnReadyForEventRegistration;
    }
}
