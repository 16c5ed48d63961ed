/*
 * Declares a private enumeration, inside the partial point measurement controller, that gives the
 * four corners of a measured point fixed integer values.
 */
using System;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        #region Private Enum

        /// <summary>
        /// Lists the corners of a point.
        /// </summary>
        private enum CornerPoints : int
        {
            /// <summary>
            /// Values run from 0 to 3 with both left corners first; read as bits, bit 0 marks upper
            /// and bit 1 marks right, so UpperRight is 3.
            /// </summary>
            LowerLeft = 0,
            UpperLeft = 1,
            LowerRight = 2,
            UpperRight = 3
        }

        #endregion
    }
}
