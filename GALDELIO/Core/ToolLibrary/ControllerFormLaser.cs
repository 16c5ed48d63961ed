using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// A <see cref="ControllerFormMain"/> with extended functionality for tool tasks.
    /// </summary>
    internal abstract class ControllerFormLaser : ControllerFormMain
    {
        #region class construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerFormLaser"/> class.
        /// </summary>
        /// <param name="theToolDataHandler">The tool data handler.</param>
        public ControllerFormLaser(ToolDataHandler theToolDataHandler)
            : base(theToolDataHandler)
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// Updates the given <see cref="ToolTask"/>.
        /// </summary>
        /// <param name="theTaskToUpdate">The <see cref="ToolTask"/> object to be updated.</param>
        public override void UpdateToolTask(ToolTask theTaskToUpdate)
        {
            // Invalid tasks are ignored silently, so nothing is stored and no tool data changes.
            if (ToolTask.IsValid(theTaskToUpdate))
            {
                // update all task referring to the tool
                foreach (ToolTask t in GetAllLaserTasks(theTaskToUpdate.ToolClass))
                {
                    // Every task of the same tool is given the updated task's beam diameter, so
                    // all tasks of a tool share one value; tasks already matching are skipped to
                    // avoid needless writes.
                    if (t.BeamDiameter != theTaskToUpdate.BeamDiameter)
                    {
                        t.BeamDiameter = theTaskToUpdate.BeamDiameter;
                        ToolDataHandler.UpdateToolTask(t);
                    }
                }
                // The edited task itself is stored after its siblings, whether or not its diameter
                // changed.
                ToolDataHandler.UpdateToolTask(theTaskToUpdate);

                ToolClass c = theTaskToUpdate.ToolClass;
                // The tool's default diameter follows the current parameter set of the edited
                // task, keeping new tasks in line with the existing ones.
                if (c.DefaultParameterSet.Diameter != theTaskToUpdate.CurrentParameterSet.Diameter)
                {
                    c.DefaultParameterSet.Diameter = theTaskToUpdate.CurrentParameterSet.Diameter;
                    ToolDataHandler.UpdateToolParameters(c);
                }
            }
        }

        /// <summary>
        /// Deletes the given tool.
        /// </summary>
        /// <param name="theTool">The tool.</param>
        /// <returns></returns>
        public override bool DeleteTool(ToolClass theTool)
        {
            return ToolDataHandler.RemoveTool(theTool);
        }

        /// <summary>
        /// Gets a new name for a tool task.
        /// If the user cancels this dialog by "Cancel" the return value is null.
        /// </summary>
        /// <param name="theInitialName">Initial name for the tool.</param>
        /// <returns>null if no new name has entered, otherwise string != null</returns>
        public string GetNewToolTaskName(string theInitialName)
        {
            // Without a main form there is no owner for the dialog, so no name can be asked for.
            if (MainForm == null)
            {
                return null;
            }
            // Returns null when the user cancels, the same as when no main form exists yet.
            return CProTextBoxDialog.GetInputString(TranslationController.tr("Neue Auftragsbezeichnung", this), TranslationController.tr("Neue Auftragsbezeichnung", MainForm), theInitialName, MainForm, false);
        }

        /// <summary>
        /// Adds a new tooltask to the currently selected tool.
        /// </summary>
        /// <returns>new task
        /// </returns>
        public virtual ToolTask AddNewLaserToolTask(ToolClass theToolClass)
        {
            ToolTask t = null;

            // Returns null for an invalid tool instead of creating a task.
            if (ToolClass.IsValid(theToolClass))
            {
                // get a automatic generated name based on the number of tasks within the tool
                int taskCount = GetAllLaserTasks(theToolClass).Count() + 1;
                // Names count from one past the existing tasks, e.g. with 3 tasks the new one is
                // "Task4"; this relies on names being renumbered after each delete.
                t = ToolDataHandler.AddNewLaserToolTask(theToolClass, "Task" + taskCount.ToString());
            }

            return t;
        }

        /// <summary>
        /// Deletes the tooltask.
        /// </summary>
        /// <param name="theTask">The tool task to delete.</param>
        /// <returns></returns>
        public override bool DeleteTask(ToolTask theTask)
        {
            bool ok = ToolDataHandler.RemoveTask(theTask);

            if (ok)
            {
                // re-order the name: task1, task2 ....
                int taskCount = 1;
                // After a delete the remaining tasks are renamed "Task1", "Task2", ... in the
                // order the filter returns them, so no gaps remain and the next added name stays
                // unique.
                foreach (ToolTask t in GetAllLaserTasks(theTask.ToolClass))
                {
                    ToolDataHandler.UpdateToolTaskName(t, "Task" + taskCount.ToString());
                    taskCount++;
                }
            }

            return ok;
        }

        /// <summary>
        /// Gets all laser tasks of the given tool.
        /// </summary>
        /// <param name="theTool">The tool.</param>
        public IEnumerable<ToolTask> GetAllLaserTasks(ToolClass theTool)
        {
            ToolTaskFilter filter = new ToolTaskFilter(theTool);
            // Both filter options are left undefined so unavailable and disabled tasks are
            // included too; counting and renaming must see every task.
            filter.IsAvailable = FilterOption.NotDefined;
            filter.IsEnabled = FilterOption.NotDefined;

            return ToolDataHandler.GetFilteredToolTasks(filter);
        }

        /// <summary>
        /// Performs a paste operation. Use <see cref="GetIsCopiedTaskValid()"/> to verify that the
        /// current clipboard content is valid.
        /// </summary>
        /// <param name="theTargetTask">Task at which the actual paste operation should be performed.
        /// </param>
        /// <returns>true if success, otherwise false.</returns>
        public override bool PasteTask(ToolTask theTargetTask)
        {
            bool isPasteOK = base.PasteTask(theTargetTask);

            if (isPasteOK)
            {
                // The base paste has succeeded, so the copied task is present; its parameter set
                // replaces the target's.
                theTargetTask.CurrentParameterSet = myCopiedTask.CurrentParameterSet;

                // The pasted diameter also becomes the tool's default, matching the rule kept by
                // UpdateToolTask.
                theTargetTask.ToolClass.DefaultParameterSet.Diameter = myCopiedTask.CurrentParameterSet.Diameter;

                // Tool parameters are stored before the task; the other tasks of the tool are not
                // updated to the new diameter here.
                ToolDataHandler.UpdateToolParameters(theTargetTask.ToolClass);

                ToolDataHandler.UpdateToolTask(theTargetTask);
            }

            return isPasteOK;
        }

        #endregion
    }
}
