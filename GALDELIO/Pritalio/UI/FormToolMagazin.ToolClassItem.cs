using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
  public partial class FormToolMagazin : OperationView
  {
    /// <summary>
    /// Management class for the tool treeview list
    /// </summary>
    internal partial class ToolClassItem
    {
      /// <summary>
      /// Constructor of ToolClassItem
      /// </summary>
      /// <param name="theTool">The ToolClass object</param>
      public ToolClassItem(ToolClass theTool)
      {
        myToolClass = theTool;
      }

      /// <summary>
      /// Return the string representation for displaying purpose
      /// </summary>
      /// <returns>Representation for displaying purpose</returns>
      public override string ToString()
      {
        string retValue = string.Empty;

        // An invalid or absent tool class yields an empty string rather than an error, so the tree
        // entry shows no text.
        if(ToolClass.IsValid(ToolClass))
        {
          string[] buffer = new string[5];
          buffer[0] = "(";
          buffer[2] = " - ";
          buffer[3] = TranslationController.tr("Tools", typeof(FormToolMagazin));
          // Slots are filled out of order; string.Concat joins by index, giving e.g. "(Drill -
          // Tools)".
          buffer[1] = (string)ToolClass.Name;
          buffer[4] = ")";
          retValue = string.Concat(buffer);
        }

        return retValue;
      }
    }

    /// <summary>
    /// Unknown comes first, so a default-initialised value is Unknown, not Red.
    /// </summary>
    private enum LifeTimeColor
    {
      Unknown,
      Red,
      Green,
    }
  }
}
