/*
 * Holds one import rule (file pattern, format, target layer or template, aperture list) and
 * renders it as one bracketed line whose label depends on IsApertureList.
 */
namespace GALDELIO.Pritalio.UI
{
  public class ImportAssignmentDescriptor
  {
    public string FilePattern;
    public string Format;
    public string LayerOrTemplate;
    public string ApertureList;
    public bool IsApertureList;

    public override string ToString()
    {
      return " [ " + this.FilePattern + " ]  [ Format: " + this.Format + " ] " + (IsApertureList ? " [ Template: " : " [ Layer: ") + this.LayerOrTemplate + " ]  [ Aperture List: " + this.ApertureList + " ] ";
    }
  }
}
