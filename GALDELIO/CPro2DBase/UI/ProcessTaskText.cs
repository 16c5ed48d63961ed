/*
 * Maps each ProcessTask value to a translated display name. The map is built once, in the static
 * constructor, the first time the class is used, and values missing from it get a generic unknown
 * text.
 */
using System.Collections.Generic;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Provides translated text resources for ProcessTask
    /// </summary>
    public static class ProcessTaskText
    {
        /// <summary>
        /// Filled once by the static constructor. The translated strings are fixed at that point,
        /// so a later change of language does not update these entries.
        /// </summary>
        private static Dictionary<ProcessTask, string> ProcessTaskToText;

        /// <summary>
        /// Gets the name of a specific ProcessTask
        /// </summary>
        /// <param name="theTask">task</param>
        /// <returns>short readable description of process task</returns>
        public static string GetNameOfProcessTask(ProcessTask theTask)
        {
            string retVal = string.Empty;
            // TryGetValue handles tasks that have no entry; those get the translated unknown text
            // instead of an empty string.
            if (ProcessTaskToText.TryGetValue(theTask, out retVal))
            {
                return retVal;
            }

            return TranslationController.tr("ProcessTaskUnknown", typeof(ProcessTaskText));
        }

        static ProcessTaskText()
        {
            // Add throws on a repeated key, so each task may appear only once here.
            // ProcessTask.None takes its text from the NoUnit key.
            ProcessTaskToText = new Dictionary<ProcessTask, string>();
            ProcessTaskToText.Add(ProcessTask.AllPhases, TranslationController.tr("ProcessTaskAllPhases", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.FollowingPhases, TranslationController.tr("ProcessTaskFollowingPhases", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.SelectedElements, TranslationController.tr("ProcessTaskSelectedElements", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.SelectedToolpaths, TranslationController.tr("ProcessTaskSelectedToolpaths", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.None, TranslationController.tr("NoUnit", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.SinglePhase, TranslationController.tr("ProcessTaskSinglePhase", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.WizardAll, TranslationController.tr("ProcessTaskWizardAllPhases", typeof(ProcessTaskText)));
            ProcessTaskToText.Add(ProcessTask.WizardSingle, TranslationController.tr("ProcessTaskWizardSinglePhase", typeof(ProcessTaskText)));
        }

    }
}
