/*
 * Adapts the spiral fiducial search for Pritalio in two steps. initValues takes the expected
 * machine position as the search start, notes whether it lies in the camera head's working area,
 * settles which fiducial configuration applies, loads the camera's fiducial-search parameters and
 * lets the base compute step and image size. centerFiducial then moves the camera onto the found
 * fiducial, approaching from a moved-out point when that point is reachable, and synchronizes the
 * machine. The shared abort flag is checked before each motion.
 */
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Alignment
{
    /// <summary>
    /// Controls the search for circular fiducial markers on Pritalio.
    /// </summary>
    public class SpiralSearchControllerPritalio : SpiralSearchController
    {
        /// <summary>
        /// Adds no state of its own; the machine and the search parameters are kept by the base
        /// class.
        /// </summary>
        public SpiralSearchControllerPritalio(GALDELIO.CPro2DBase.Machines.Controller.Machine2D theMachine, SpiralSearchParameters theParameters)
            : base(theMachine, theParameters)
        {
        }

        /// <summary>
        /// Moves the camera to the position of the found fiducial and synchronizes the machine.
        /// </summary>
        /// <returns></returns>
        protected override Result centerFiducial(Point2D aFiducialSearchStartPoint, Point2D aCurrentPosition, Point2D aDistance_mm)
        {
            Result resultMoved;

            // The target is the current position plus the measured offset, e.g. current (100, 50)
            // and offset (1.5, -0.5) give (101.5, 49.5).
            Point2D targetPosition = aCurrentPosition + aDistance_mm;
            // The status text gets the unit notation first, then the start point and the target X
            // and Y, each converted to the user's length unit.
            this.m_Machine.Camera.SetStatusMessage("CENTER FIDUCIAL STATUS", new object[]
            {
                UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit),
                UnitSystem.ConvertToUserValue(aFiducialSearchStartPoint.X, MeasureType.Length, this.m_SystemInfo),
                UnitSystem.ConvertToUserValue(aFiducialSearchStartPoint.Y, MeasureType.Length, this.m_SystemInfo),
                UnitSystem.ConvertToUserValue(targetPosition.X, MeasureType.Length, this.m_SystemInfo),
                UnitSystem.ConvertToUserValue(targetPosition.Y, MeasureType.Length, this.m_SystemInfo)
            });

            if (this.m_HasOperationBeenAborted)
            {
                return Result.OperationAborted;
            }

            // A target outside the soft frame is reported to the user and ends the flow with
            // ProcessFlowInterrupt before any axis moves.
            if (!this.m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(targetPosition))
            {
                this.m_Machine.BaseCommunicationController.ShowError(this.m_Machine.MainApplicationForm, TranslationController.tr("UNABLE TO CENTER FIDUCIAL", this));
                return Result.ProcessFlowInterrupt;
            }

            // The approach point is the target shifted by DistanceMovingOutWhenCentering; when it
            // falls outside the soft frame this move is skipped and the camera goes straight to
            // the target.
            Point2D movedOutPosition = targetPosition + this.m_Parameters.DistanceMovingOutWhenCentering;
            if (this.m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(movedOutPosition))
            {
                resultMoved = this.m_Machine.Movement.MoveAbs(movedOutPosition);
                if (resultMoved != Result.Ok)
                {
                    return resultMoved;
                }
            }

            // Checked again so an abort during the approach move stops before the final move.
            if (this.m_HasOperationBeenAborted)
            {
                return Result.OperationAborted;
            }

            resultMoved = this.m_Machine.Movement.MoveAbs(targetPosition);
            if (resultMoved != Result.Ok)
            {
                return resultMoved;
            }

            // Synchronization runs only after the target has been reached; any non-Ok result is
            // passed back unchanged.
            resultMoved = this.m_Machine.SynchronizeMachine();
            if (resultMoved != Result.Ok)
            {
                return resultMoved;
            }
            return Result.Ok;
        }

        protected override Result initValues(ref FiducialSearchConfiguration theSearchConfiguration, ref bool aIsStartPointInWorkingArea,
                                             out Point2D aFiducialSearchStartPoint, out Point2D aStepSize, out Point2D theImageSize_mm)
        {
            Rect2D workingArea;

            aFiducialSearchStartPoint = this.m_Machine.Movement.GetExpectedPosition();
            // When the start point fails the check, both out sizes are set to (-1, -1) and
            // Result.False is returned, without loading camera parameters.
            if (!aFiducialSearchStartPoint.AreAllValuesPositive(true))
            {
                aStepSize = new Point2D(-1.0, -1.0);
                theImageSize_mm = new Point2D(-1.0, -1.0);
                return Result.False;
            }

            ((PritalioController)this.m_Machine).Head.GetWorkingArea(HeadTypes.Camera, out workingArea);
            // This only records whether the start lies inside the camera working area; the search
            // is not stopped here.
            aIsStartPointInWorkingArea = workingArea.IsInside(aFiducialSearchStartPoint);

            Settings_FiducialsNT_ParameterSet fiducialParameters = this.m_Machine.Settings2D.FiducialSettings.FiducialParameters;
            FiducialSearch fiducialSearch = this.m_Machine.Camera.SearchController;

            // With a configuration given and a real imaging controller, its diameters and minimum
            // quality are copied into the fiducial settings; the quality percent is truncated by
            // the int cast.
            if (theSearchConfiguration != null && !(this.m_Machine.Camera.SearchControllerNT is Imaging_None))
            {
                fiducialParameters.FiducialDiameter_mm = theSearchConfiguration.FiducialCircleDiameter;
                fiducialParameters.FiducialMaxDiameter_mm = theSearchConfiguration.MaxFiducialDiameter;
                fiducialParameters.FiducialMinDiameter_mm = theSearchConfiguration.MinFiducialDiameter;
                fiducialParameters.FiducialQuality = (int)theSearchConfiguration.MinFiducialQuality_Percent;
            }
            else if (this.m_Machine.Camera.SearchControllerNT is Imaging_None)
            {
                // Without imaging, a null configuration is taken from the search controller; a
                // given one is stored in that controller and applied through SetFiducialValues.
                if (theSearchConfiguration == null)
                {
                    theSearchConfiguration = fiducialSearch.FiducialSearchConfig;
                }
                else
                {
                    fiducialSearch.FiducialSearchConfig = theSearchConfiguration;
                    fiducialSearch.SetFiducialValues();
                }
            }
            else
            {
                // With no configuration given, the controller's diameters are copied into the
                // settings (quality is not) and its configuration is handed back through the ref
                // parameter.
                FiducialSearchConfiguration searchConfiguration = fiducialSearch.FiducialSearchConfig;
                fiducialParameters.FiducialDiameter_mm = searchConfiguration.FiducialCircleDiameter;
                fiducialParameters.FiducialMaxDiameter_mm = searchConfiguration.MaxFiducialDiameter;
                fiducialParameters.FiducialMinDiameter_mm = searchConfiguration.MinFiducialDiameter;
                theSearchConfiguration = fiducialSearch.FiducialSearchConfig;
            }

            this.m_Machine.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
            // Step and image size come from the configuration resolved above, after the fiducial
            // camera parameters have been loaded.
            aStepSize = base.calculateStepSize(theSearchConfiguration, out theImageSize_mm);
            return Result.Ok;
        }
    }
}
