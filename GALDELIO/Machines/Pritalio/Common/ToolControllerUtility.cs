using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio.Common
{
    /// <summary>
    /// Tool tasks are looked up by tool class, spindle motor type and the material currently
    /// inserted in the machine.
    /// </summary>
    public static class ToolControllerUtility
    {
        /// <summary>
        /// Returns the correct tool task (with the right material) for a given tool (eg deburr, drill) or a given tool task (atomic tool).
        /// </summary>
        /// <param name="theTool">The tool to get the task for</param>
        /// <param name="theToolTask">outcome: tool task found to the given tool or tool task</param>
        /// <param name="thePritalio">the pritalio controller of the respective machine</param>
        /// <returns>Result.Ok if the tool task was found, an error result if not</returns>
        public static Result GetToolTask(ToolInstance theTool, PritalioController thePritalio, out ToolTask theToolTask)
        {
            // A null tool yields ParameterNull. The ToolClass overload reports ToolNotFound for
            // its own null case instead.
            if (theTool is null)
            {
                theToolTask = null;
                return Result.ParameterNull;
            }
            else if (theTool is DummyTools)
            {
                // theTool is a tool task
                theToolTask = theTool.CurrentToolTask;
                // A DummyTools instance already carries its task, so the library lookup is
                // skipped.
                return Result.Ok;
            }

            // thePritalio is passed on unchecked; the overload dereferences it.
            Result retval = GetToolTask(theTool.ToolClass, thePritalio, out theToolTask);
            if (retval == Result.Ok && !(theToolTask is null))
            {
                // The found task is stored on the tool only on success. On failure the tool keeps
                // its previous task.
                theTool.CurrentToolTask = theToolTask; // take over all tooldata
            }

            return retval;
        }

        /// <summary>
        /// Returns the correct tool task (with the right material) for a given deburring tool or a given drill tool.
        /// </summary>
        /// <param name="theTool">The tool to get the task for</param>
        /// <param name="theToolTask">outcome: tool task found to the given tool or tool task</param>
        /// <param name="thePritalio">the pritalio controller of the respective machine</param>
        /// <returns>Result.Ok if the tool task was found, Result.ToolTaskNotFound if not</returns>
        public static Result GetToolTask(ToolClass theTool, PritalioController thePritalio, out ToolTask theToolTask)
        {
            // Assigned first so that the out value is null on every early return and in the catch
            // block.
            theToolTask = null;

            try
            {
                if (theTool is null)
                {
                    // A null tool class is reported as not found rather than as a null parameter.
                    return Result.ToolNotFound;
                }

                // A null thePritalio throws here. The catch block then dereferences thePritalio
                // again.
                if (thePritalio.ToolController is null || thePritalio.ToolController.ToolLibrary is null)
                {
                    return Result.NoToolLibraryFound;
                }

                // --------------------------------------------
                // GET FIRST FITTING TOOLTASK (matching the material to be processed)

                // filter by:
                // tool class and spindle motor type
                // availability and enabling are not required
                var toolTaskFilter = new ToolTaskFilter(theTool);
                
                // Tasks must match both the tool class and the machine's spindle motor type.
                toolTaskFilter.CombineWith(new ToolTaskFilter(thePritalio.SpindleMotorType));
                // These two settings remove the availability and enabling restrictions, so
                // unavailable or disabled tasks are also candidates.
                toolTaskFilter.IsAvailable = FilterOption.AllowToBeFalse;
                toolTaskFilter.IsEnabled = FilterOption.AllowToBeFalse;

                // The first task whose material GUID matches the inserted material wins. The order
                // therefore depends on what GetFilteredToolTasks returns.
                foreach (ToolTask theTask in thePritalio.ToolController.ToolLibrary.ToolDataHandler.GetFilteredToolTasks(toolTaskFilter))
                {
                    // i have to find the toolTask, which belongs to the material "MaterialSettings.Material_InsertedType"
                    if (theTask.Material.GUID == thePritalio.PritalioSettings.MaterialSettings.Material_InsertedType)
                    {
                        theToolTask = theTask;
                        return Result.Ok;
                    }
                }


                //********************************************************************************
                // This is done to also get the dummytask if the normal dummy wasn't available anymore.
                if (theTool.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.Dummy)
                {
                    // toggle to the alternative filter
                    toolTaskFilter = new ToolTaskFilter(theTool);
                    // The second search drops both the spindle motor and the material conditions,
                    // so any task of the dummy class is accepted.
                    toolTaskFilter.IsAvailable = FilterOption.AllowToBeFalse;
                    toolTaskFilter.IsEnabled = FilterOption.AllowToBeFalse;
                    
                    // take the first one found
                    foreach (ToolTask theTask in thePritalio.ToolController.ToolLibrary.ToolDataHandler.GetFilteredToolTasks(toolTaskFilter))
                    {                        
                        // The first task returned is used, whatever its material.
                        theToolTask = theTask;
                        return Result.Ok;
                    }
                }
                
                // This is reached when no task matched the material, or when the dummy fallback
                // also found nothing.
                return Result.ToolTaskNotFound;
            }
            catch (Exception ex)
            {
                // The exception is shown to the user, not rethrown. Callers only see
                // ToolControllerError.
                thePritalio.EventsAndMessages.ShowException(thePritalio.InvokableForm, thePritalio.ApplicationMainForm, ex, string.Empty);
                return Result.ToolControllerError;
            }
        }

        /// <summary>
        /// Moves the machine to the manual tool exchange position.
        /// </summary>
        /// <param name="thePritalio">The pritalio to move</param>
        /// <returns>Result.Ok, if everything was perfect</returns>
        public static Result MoveToManualToolExchangePosition(PritalioController thePritalio)
        {
            if (thePritalio is null)
            {
                // A null controller is reported as PritalioNotFound.
                return Result.PritalioNotFound;
            }

            // If no manual exchange position is configured, the machine moves to the origin (0, 0,
            // 0).
            Point3D point = new Point3D(0, 0, 0);
            if (thePritalio.PritalioSettings != null && thePritalio.PritalioSettings.ToolExchangeManualPosition_mm != null)
            {
                point = thePritalio.PritalioSettings.ToolExchangeManualPosition_mm;
            }

            // move 
            Result result = thePritalio.Movement.MoveAbs(point.X, point.Y);
            if (Result.Ok != result)
            {
                return result;
            }

            // Z is moved only after a successful XY move. Its failure result is returned as is.
            result = thePritalio.ZAxis.MoveAbsZ(point.Z);
            if (Result.Ok != result)
            {
                return result;
            }

            return Result.Ok;
        }
    }
}
