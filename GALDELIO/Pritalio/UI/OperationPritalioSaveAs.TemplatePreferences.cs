using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This class implements save as operation for pritalio.
  /// </summary>
  partial class OperationPritalioSaveAs : OperationSaveAs
  {
    /// <summary>
    /// Primary constructor of this class.
    /// <param name="theOperationId"></param>
    /// </summary>
    public OperationPritalioSaveAs(int theOperationId)
      : base(theOperationId)
    {
    }

    /// <summary>
    /// Removes all non template preferences from the template.
    /// </summary>
    /// <param name="aDocument"></param>
    protected override void RemoveNonTemplatePreferences(IDocument aDocument)
    {
      // The base removes its own non-template preferences first; these eight and the
      // simulation ones of getNonTemplatePreferences are removed in addition.
      base.RemoveNonTemplatePreferences(aDocument);

      PreferencesController prefs = UILogicController.PreferencesController;
      // Without a preferences controller only the base removal takes place.
      if (prefs != null)
      {
        // These image import and conversion settings belong to the file being saved, so a template
        // built from it carries none of them.
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.LoadColorTable);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.NoBlack);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.RefineEdge);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.InvertImage);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.ConvertRawObjects);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.ConvertOptions);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.ConvertCenterType);
        prefs.RemoveParameter(null, (int)PreparationPreferenceIds.Mirror);
        foreach (int aPreference in getNonTemplatePreferences(aDocument))
        {
          prefs.RemoveParameter(null, aPreference);
        }
      }
    }
  }
}
