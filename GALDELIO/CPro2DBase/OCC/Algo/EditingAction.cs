/*
 * Lists the edit kinds on curve points, arcs and whole curves, visible only inside this assembly.
 */
namespace GALDELIO.CPro2DBase.OCC.Algo
{
    internal enum EditingAction
    {
      MovePoint,
      MoveArc,
      AddPoint,
      SplitCurve,
      RemovePoint,
      RemoveArc,
      RemoveSmall,
      RemoveCurve,
      CorrectEnds,
      CheckInvalid
    }
}
