/*
 * Prepares the camera-settings teach step by filling in an unset processing mode and by starting
 * an autofocus search with the camera. The focus move clamps the guessed focus height above the
 * surface and derives a start height from the settings and the pen step size. It then passes these
 * values to the camera's focus controller and returns that controller's result unchanged.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Settings;

using GALDELIO.Core.ToolLibrary;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;


namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Controls the camera settings process.
    /// </summary>
    public partial class TeachCameraSettingsController : SetUpStepController
    {
        #region Private Functions

        private void InitialChecks()
        {
            // Only an unset mode is replaced, so a mode chosen earlier is kept.
            if (this.Pritalio.ProcessingMode == GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.None)
            {
                this.Pritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.GM5;
            }
        }

        private Result MoveToFocusHeight(TeachCameraSettings theSettings)
        {
            double theChosenInitiallyGuessedFocusHeight = theSettings.InitialStartValueAutoFocus_mm;

            // if the height position is too near to the surface, then increase the height by 2 mm
            double theMinPos = System.Math.Max(this.Pritalio.Pen.SurfaceHeight_mm + 2.0, this.Pritalio.Pen.SurfaceHeight_mm + theSettings.SurfaceOffsetForAutoFocus_mm);
            // The floor is the surface plus the larger of 2 mm and the configured offset; for
            // example, surface 10 and offset 1 give 12, so a guess of 11 becomes 12.
            if (theChosenInitiallyGuessedFocusHeight < theMinPos)
            {
                theChosenInitiallyGuessedFocusHeight = theMinPos;
            }

            // The start is the smaller of the stop value and five scaled steps; for example,
            // surface 10, stop 8, step 0.5 and 0.1 mm per step give min(18, 10.25) = 10.25.
            double theStartHeightForAutoFocus = System.Math.Min(this.Pritalio.Pen.SurfaceHeight_mm + theSettings.InitialStopValueAutoFocus_mm, this.Pritalio.Pen.SurfaceHeight_mm + theSettings.InitialStepAutoFocus_mm * this.Pritalio.Pen.DistancePerStep_mm * 5.0);
            if (this.Pritalio.Pen.CurrentToolType != PritalioToolType.Plotter)
            {
                theStartHeightForAutoFocus += this.Pritalio.Pen.SurfaceHeight_mm;
            }

            // The start height is passed relative to the surface, and the target step is scaled by
            // the pen's distance per step.
            Result theResult = ((GALDELIO.Pritalio.Machines.Auxiliaries.Camera.Focus_Pritalio)this.Pritalio.Camera.FocusController).MoveToAutoFocus(theMinPos, this.Pritalio.Settings.PenUpHeight_mm, theStartHeightForAutoFocus - this.Pritalio.Pen.SurfaceHeight_mm,
                theSettings.TargetStepForAutoFocus_mm * this.Pritalio.Pen.DistancePerStep_mm, theChosenInitiallyGuessedFocusHeight, theSettings.AutoFocusFilterType, theSettings.AutoFocusFilterSize);

            return theResult;
        }

        #endregion
    }
}
