using GALDELIO.Core.Utility;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This class handles the text for the process bar.
  /// </summary>
  public static class ProcessTaskText
  {
    /// <summary>
    /// Map the text representation for the process task.
    /// </summary>
    static Dictionary<ProcessTask, string> ProcessTaskToText = new Dictionary<ProcessTask, string> { 
      {ProcessTask.AllPhases, TranslationController.tr("IT_ALL_PHASES", typeof(ProcessTaskText))},
      {ProcessTask.WizardAll, TranslationController.tr("IT_ALL_PHASES", typeof(ProcessTaskText))},
      {ProcessTask.FollowingPhases, TranslationController.tr("IT_FOLLOWING_PHASES", typeof(ProcessTaskText))},
      {ProcessTask.None, TranslationController.tr("IT_NONE", typeof(ProcessTaskText))},
      {ProcessTask.SelectedElements, TranslationController.tr("IT_SEL_ELEMENTS", typeof(ProcessTaskText))},
      {ProcessTask.SinglePhase, TranslationController.tr("IT_SINGLE_PHASE", typeof(ProcessTaskText))},
      {ProcessTask.WizardSingle, TranslationController.tr("IT_SINGLE_PHASE", typeof(ProcessTaskText))},
      {ProcessTask.SelectedToolpaths, TranslationController.tr("IT_SINGLE_TOOLPATH", typeof(ProcessTaskText))}};

    /// <summary>
    /// Access the text-representation for a process task.
    /// </summary>
    /// <param name="theTask">The enum representation.</param>
    /// <returns>The text representation.</returns>
    public static string GetNameOfProcessTask(ProcessTask theTask)
    {
      string taskName = string.Empty;
      // Unmapped tasks fall back to the same label as ProcessTask.None below instead of an empty
      // string.
      if (ProcessTaskToText.TryGetValue(theTask, out taskName))
      {
        return taskName;
      }

      // Translated on each call, unlike the dictionary texts, which are translated once when the
      // class is first used.
      return TranslationController.tr("IT_NONE", typeof(ProcessTaskText));
    }
  }
}
