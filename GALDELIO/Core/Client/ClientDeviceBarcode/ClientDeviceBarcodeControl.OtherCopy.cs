using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Client.ClientDeviceBarcode
{
    /// <summary>
    /// <b>Client device base implementation for barcode controls.</b>
    /// This class inherits the standard methods for configuration (like a standard ClientDevice) and additionally provides some barcode specific
    /// methods like reading the barcode.
    /// </summary>
    public class ClientDeviceBarcodeControl : ClientDeviceControl, IBarcode
    {
        /// <summary>
        /// <b>Sets the assembly name of the clients.
        /// This is the name of the DLL of the ClientDevice.</b>
        /// </summary>
        protected void SetCallingAssemblyName(string Name)
        {
            // The name is stored in the client settings under the COLOR_ASSEMBLY_NAME_CLIENTS key,
            // so anything reading that key later gets the most recently set name. Derived classes
            // call this with their own DLL name.
            ClientSettings.Set(SettingsColors.COLOR_ASSEMBLY_NAME_CLIENTS, Name);
        }
    }
}
