namespace GALDELIO.Core.OCC.Common
{
  using System.Collections.Generic;

  /// <summary>
  /// Collects native shapes (imported, selected or split faces) to hand them on to the views and
  /// algorithms.
  /// </summary>
  public unsafe class ShapeCollector
  {
    private readonly List<System.IntPtr> myShapes = new List<System.IntPtr>();

    /// <summary>
    /// Gets the collected shapes, in the order they were added.
    /// </summary>
    internal IList<System.IntPtr> Shapes
    {
      get { return myShapes; }
    }

    /// <summary>
    /// Adds a shape.
    /// </summary>
    public void AddShape(TopoDS_HShape* theShape)
    {
      myShapes.Add((System.IntPtr)theShape);
    }
  }
}
