/*
 * Variant of the GALDELIOLaserSLDP10 driver that only relabels its second power parameter as a
 * QSW-on time in percent and forwards disposal to the base class.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ICSharpCode.SharpZipLib.Zip;



using Infrastructure;
using System.Runtime.InteropServices;






namespace GALDELIO.DriverSources
{
    #region Laser GALDELIOLaserSLDP10_TOn
    
    /// <summary>
    /// Hidden from COM; everything except this label is inherited unchanged.
    /// </summary>
    [ComVisible(false)]
   internal class GALDELIOLaserSLDP10_TOn : GALDELIOLaserSLDP10
    {
       public override string PowerParam2Name      { get { return "QSW-on time [%]"; } }
       

                                   

        #region Destructor region

        /// <summary>
        /// Each branch passes its own disposing value to base.Dispose inside a finally, so that
        /// call runs even if the try throws.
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
