using System.Windows.Forms;
using System.Runtime.InteropServices;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksums;


using GALDELIO.ToolsDK.Client.GUI;
using GALDELIO.ToolsDK.Client;
using GALDELIO.ToolsDK.Client.System;
using GALDELIO.ToolsDK.Client.Hardware;

using Infrastructure;
using GALDELIO.Core.Client.Plugins;
using System.Runtime.InteropServices;


using GALDELIO.Core.Devices;
using GALDELIO.Core.HardwareBase.DebugDevice;
using GALDELIO.Core.SerialComm;
using GALDELIO.DeviceID;


using VC;


namespace GALDELIO.DriverSources
{
    #region Laser GALDELIOLaserSLDP10_Cur
    
    /// <summary>
    /// Pump-current variant. The second power setting is still shown to the operator as a
    /// percentage, not as an absolute current.
    /// </summary>
    [ComVisible(false)]
   internal class GALDELIOLaserSLDP10_Cur : GALDELIOLaserSLDP10
    {
       public override string PowerParam2Name      { get { return "Current [%]"; } }
       

                                   

        #region Destructor region

        /// <summary>
        /// Both branches only forward to the base. By the standard pattern, disposing is true when
        /// called from Dispose() and false when called from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                try
                {
                   
                }
                finally
                {
                    base.Dispose(true);
				}
			}
			else
			{
                try
                {
                    
                }
                finally
                {
                    base.Dispose(false);
				}
			}
		}

		#endregion
	}

    #endregion
}
