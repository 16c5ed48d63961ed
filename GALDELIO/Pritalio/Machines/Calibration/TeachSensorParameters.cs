/*
 * Declares a parameter class with no fields or behaviour beyond a parameterless constructor that
 * only calls the base constructor.
 */
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public class TeachSensorParameters
    {
        #region  constructors, dtor & cloning

        public TeachSensorParameters() : base()
        {
        } //--

        #endregion
    }
} //-- NAMESPACE
//-----------------------------------------------------------------------------
