using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// EventArgs used with the <see cref="Tool.AppendPoint"/> event.
  /// </summary>
  public class AppendPointEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
  {
    /// <summary>
    /// The 2D point.
    /// </summary>
    private Point2D myPoint;

    /// <summary>
    /// The list of values.
    /// </summary>
    private System.Collections.Generic.IList<double> myValues;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="theValues">theValues are the command line inputs.</param>
    /// <param name="thePoint">thePoint is the Point, the command line input should correspond to.
    /// Be aware that some input (like "AS 180" for relative start > absolute start) might
    /// be converted into another point, so that you have to use this point instead of the
    /// old one.</param>
    public AppendPointEventArgs (System.Collections.Generic.IList<double> theValues, Point2D thePoint)
    {
      // The list is stored as given, not copied, so changes the caller makes to it later are seen
      // through Values.
      this.myValues = theValues;
      // Handlers should use this point rather than the one they started from, since the input may
      // have converted it.
      this.myPoint = thePoint;
    }

    /// <summary>
    /// List of values given by the user.
    /// </summary>
    public System.Collections.Generic.IList<double> Values
    {
      // Returns the same list instance passed in; nothing here stops a null list.
      get { return this.myValues; }
    }

    /// <summary>
    /// Point on the tools edited path to fit with the values.
    /// </summary>
    public Point2D Point
    {
      get { return this.myPoint; }
    }
  }
}
