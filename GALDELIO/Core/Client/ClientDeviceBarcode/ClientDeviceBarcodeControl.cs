using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Client.ClientDeviceBarcode
{
    /// <summary>
    /// Control for function "Barcode" of the "ClientDevice" icon
    /// </summary>
    public class ClientDeviceBarcodeControl : ClientDeviceControl, IBarcode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDeviceBarcodeControl"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ClientDeviceBarcodeControl()
        {
            // Assembly.GetCallingAssembly returns the assembly of the method that called this
            // constructor; the NoInlining attribute keeps the constructor a real frame so inlining
            // cannot change which assembly is reported.
            string myName = Assembly.GetCallingAssembly().GetName().Name;
            SetCallingAssemblyName(myName);
        }

        /// <summary>
        /// Set the Calling Assembly Name 
        /// </summary>
        /// <param name="Name">Name of the calling assembly.</param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetCallingAssemblyName(string Name)
        {
            // Stores the name under the "CallingAssemblyName" key, so a later instance overwrites
            // it.
            ClientSettings.Set("CallingAssemblyName", Name);
        }
    }
}
