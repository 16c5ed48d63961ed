using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{

  /// <summary>
  /// This class represents all the data that are used for the placing.
  /// This data is stored in the preferences for each user.
  /// </summary>
  public class PlacementData
  {
    public double OffsetX;
    public double OffsetY;
    public int CopyNumberX;
    public int CopyNumberY;
    public double SpacingX;
    public double SpacingY;
    public double Angle;

    /// <summary>
    /// The constructor of this class.
    /// </summary>
    public PlacementData()
    {
      OffsetX = 0.0;
      OffsetY = 0.0;
      // One copy in each direction means a single placement; zero copies would place nothing.
      CopyNumberX = 1;
      CopyNumberY = 1;
      SpacingX = 0.0;
      SpacingY = 0.0;
      // All offsets, spacings and the angle start at zero, so a new instance leaves the board
      // where it is.
      Angle = 0.0;
    }
  }
}
