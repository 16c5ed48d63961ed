namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Collections.Generic;
  using GALDELIO.Core.CAAManager;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.CPro2DBase.Machines.Common;

  /// <summary>
  /// Is a class that encapsulates some helpers to define and work with MachineProcess data in an alternative, but consistent way.
  /// </summary>
  /// <remarks>
  /// <para>
  /// The idea is, that we find a general structure for storing machine process data. The machine process data consist
  /// of labels (Toolpaths with some extra information) and of drill information (and potentially further information that
  /// is not needed currently).
  /// </para>
  /// Labels are stored as <code>Dictionary&lt;string, List&lt;Toolpath2DElement&gt;&gt;</code>. The list contains all fixturpaths with varying matrix number
  /// under one label name. The dictionary contains one name per toolpath. Usually this is the fixture name, but for SpringBoard it
  /// is a unique name which distinguish between multiple fixtures in one toolpath-list.
  /// </remarks>
  public static class MachineProcessDatasHelper
  {
    /// <summary>
    /// Creates a copy of the given toolpath2d that refers to the same points.
    /// </summary>
    /// <param name="theInput">The toolpath to be copied.</param>
    /// <returns>The copy.</returns>
    public static Toolpath2DElement DeepCopy(this Toolpath2DElement theInput)
    {
      // Only the point references are copied, so transforming the copy's points also moves the
      // original's points.
      Toolpath2DElement toolPathCopy = new Toolpath2DElement();
      toolPathCopy.Angle = theInput.Angle;
      toolPathCopy.CenterPoint = theInput.CenterPoint;
      toolPathCopy.FirstPoint = theInput.FirstPoint;
      toolPathCopy.SecondPoint = theInput.SecondPoint;
      toolPathCopy.Type = theInput.Type;
      return toolPathCopy;
    }

    /// <summary>
    /// Transforms all points of the toolpath and returns success state.
    /// </summary>
    /// <param name="theInput">The toolpath to be transformed.</param>
    /// <param name="theTransformation">The CAA transformation.</param>
    /// <returns>
    /// <c>true</c> if all points could be transformed.
    /// </returns>
    public static bool TransformMembers(this Toolpath2DElement theInput, CAATransformationBuilder theTransformation)
    {
      // Starts as true so an element with no points at all counts as successfully transformed.
      bool result = true;

      // Null points are skipped rather than counted as failures, so arcs without a center or
      // single-point elements still succeed.
      if (theInput.CenterPoint != null)
      {
        // A failed point forces the result to false for good, while the remaining points are still
        // transformed; a later success never resets it.
        result = theTransformation.Transform(theInput.CenterPoint) ? result : false;
      }

      if (theInput.FirstPoint != null)
      {
        result = theTransformation.Transform(theInput.FirstPoint) ? result : false;
      }

      if (theInput.SecondPoint != null)
      {
        result = theTransformation.Transform(theInput.SecondPoint) ? result : false;
      }

      // On false, some points may already have been moved, because a failure does not roll back
      // earlier transforms.
      return result;
    }
  }
}
