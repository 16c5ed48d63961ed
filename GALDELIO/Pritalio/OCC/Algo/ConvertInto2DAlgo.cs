using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo {
  /// <summary>
  /// Summary description for ConvertInto2DAlgo.
  /// </summary>
  public class ConvertInto2DAlgo : BaseModel {

    /// <summary>
    /// Construct an intent with a unique DocumentId.
    /// </summary>
    public ConvertInto2DAlgo (OccDocument theDocument) :
      base (theDocument) {
    }
  }
}
