using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Machine.SMCU4;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Common
{
    public static class ToolControllerUtility
    {      
        /// <summary>
        /// Gets the first ToolTask from the ToolClass of the given tool that fits to the current requirements.
        /// Sets the CurrentToolTask of the given ToolInstance to that ToolTask.
        /// </summary>
        /// <param name="theTool">The tool to set the ToolTask for</param>
        /// <param name="thePritalio">The pritalio</param>
        /// <param name="theToolTask">The found ToolTask</param>
        /// <returns>S0K when found, otherwise the error result</returns>
        public static Result GetToolTask(ToolInstance theTool, PritalioController thePritalio, out ToolTask theToolTask)
        {
            if (theTool == null)
            {
                theToolTask = null;
                return Result.H103_GetGraverGeometry_ToolNotFound;
            }

            // Dummy tools bypass the library lookup and keep their current task, even when it is
            // null.
            if (theTool is DummyTools)
            {
                theToolTask = theTool.CurrentToolTask;
                return Result.S0K;
            }

            Result result = GetToolTask(theTool.ToolClass, thePritalio, out theToolTask);

            // The tool's current task is changed only on success, so a failed lookup leaves the
            // previous task in place.
            if ((result == Result.S0K) && (theToolTask != null))
            {
                theTool.CurrentToolTask = theToolTask;
            }

            return result;
        }

        /// <summary>
        /// Gets the first ToolTask from the given ToolClass that fits to the current requirements.
        /// </summary>
        /// <param name="theTool">The tool to get the ToolTask for</param>
        /// <param name="thePritalio">The pritalio</param>
		/// <param name="theToolTask">The found ToolTask</param>
        /// <returns>S0K when found, H103_GetGraverGeometry_NoToolTaskFound when no ToolTask found</returns>
        public static Result GetToolTask(ToolClass theTool, PritalioController thePritalio, out ToolTask theToolTask)
        {
            // Assigned before the try block so the out parameter is set on every return path,
            // including the catch.
            theToolTask = null;

            try
            {
                if (theTool == null)
                {
                    return Result.ToolLibrary_General;
                }

                // thePritalio itself is not null-checked; a null controller throws here and ends
                // in the catch below.
                if ((thePritalio.ToolController == null || thePritalio.ToolController.ToolLibrary == null))
                {
                    return Result.H103_GetGraverGeometry_NoToolLibrary;
                }

                // creation of the filter list basing on the material of the insertion
                ToolTaskFilter filter = new ToolTaskFilter(theTool);
                // Both the tool class and the spindle type must match before a task is returned.
                filter.CombineWith(new ToolTaskFilter(thePritalio.SpindleMotorType));
                filter.IsAvailable = FilterOption.True;
                filter.IsEnabled = FilterOption.True;

                foreach (ToolTask toolTask in thePritalio.ToolController.ToolLibrary.ToolDataHandler.GetFilteredToolTasks(filter))
                {
                    // The first task whose material equals the inserted material wins, so the
                    // library's enumeration order decides between several matches.
                    if (toolTask.Material.GUID == thePritalio.PritalioSettings.Material.Material_InsertedType)
                    {
                        theToolTask = toolTask;
                        return Result.S0K;
                    }
                }

                // on vacuum we do not care for the material
                if (theTool.Type == Core.Client.IContracts.Enumerations.Type.ToolType.Vacuum)
                {
                    // Builds a new filter without the spindle condition, so a vacuum tool may also
                    // match a task for another spindle type.
                    filter = new ToolTaskFilter(theTool);
                    filter.IsAvailable = FilterOption.True;
                    filter.IsEnabled = FilterOption.True;

                    foreach (ToolTask toolTask in thePritalio.ToolController.ToolLibrary.ToolDataHandler.GetFilteredToolTasks(filter))
                    {
                        // Returns the first available, enabled task of any material.
                        theToolTask = toolTask;
                        return Result.S0K;
                    }
                }

                return Result.H103_GetGraverGeometry_NoToolTaskFound;
            }
            catch (Exception e)
            {
                // Exceptions are shown to the user and turned into a result code, so callers only
                // ever see a Result.
                thePritalio.EventsAndMessages.ShowException(
                    thePritalio.InvokableForm,
                    thePritalio.ApplicationMainForm,
                    e,
                    string.Empty,
                    new object[0]);

                return Result.H103_GetGraverGeometry_Unexpected;
            }
        }

        /// <summary>
        /// Moves the Z axis to the height of the manual tool exchange position and then
        /// moves X and Y to that position, unless they are already there.
        /// </summary>
        public static Result MoveToManualToolExchangePosition(PritalioController thePritalio)
        {
            if (thePritalio == null)
            {
                // A null controller gives a result code instead of an exception.
                return Result.H103_MoveToManualToolExchangePosition_UnableDetermineWafer;
            }

            // determine the manual tool exchange position
            Point3D center = new Point3D(0, 0, 0);

            // Falls back to the origin (0, 0, 0) when settings or the stored position are missing.
            if ((thePritalio.PritalioSettings != null) && (thePritalio.PritalioSettings.ToolExchangeManualPosition_mm != null))
            {
                center = thePritalio.PritalioSettings.ToolExchangeManualPosition_mm;
            }

            Point2D position2d = null;
            Result result = Result.S0K;

            // Z moves before X and Y so the horizontal travel happens at the exchange height; a
            // gap under 0.001 mm counts as already there.
            if (Math.Abs(thePritalio.ZAxis.ExpectedZPosition_mm - center.Z) >= 0.001)
            {
                result = thePritalio.ZAxis.MoveAbsZ(center.Z);

                // A failed Z move stops before any X/Y motion.
                if (result != Result.S0K)
                {
                    return result;
                }
            }

            position2d = thePritalio.Movement.GetExpectedPosition();

            // Skips the X/Y move when the expected position is within 0.001 mm of the target; with
            // no expected position the move always runs.
            if ((position2d != null) && (position2d.DistanceTo(center.ToPoint2D()) < 0.001))
            {
                return Result.S0K;
            }

            result = thePritalio.Movement.MoveAbs(center.X, center.Y);

            return result;
        }

        /// <summary>
        /// Tells whether the tools of the given class are turned by the spindle (milling and drilling tools).
        /// </summary>
        public static bool IsSpindleTool(ToolClass theToolClass)
        {
            return ToolTypeExtensions.IsMillingTool(theToolClass.Type) || ToolTypeExtensions.IsDrillingTool(theToolClass.Type);
        }
    }
}
