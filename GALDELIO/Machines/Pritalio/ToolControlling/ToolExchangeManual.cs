/*
 * Handles tool exchange when automatic exchange is switched off. Every exchange is handed to
 * ManualToolExchange, while the safety checks, safe paths, change heights, holder spots and
 * positioning offsets return neutral values with NoError. The constructor marks automatic exchange
 * as switched off, and the property setter keeps it that way.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
  [ComVisible(false)]
  internal class ToolExchangeManual : ToolExchange
  {
    internal ToolExchangeManual(ToolController theController)
      : base(theController)
    {
      this.m_IsAutomaticToolExchangeSwitchedOff = true;
    }

    internal override Result CheckSafetyMovementWorkingArea(Point2D aCurrentPosition_mm, Point2D aPositionToReach_mm, out bool isCheckForSafetyMovement)
    {
      isCheckForSafetyMovement = false;
      return Result.NoError;
    }

    protected override Result executeExchangeTool(int theTool, PritalioToolType theToolType)
    {
      // Returns without an exchange only when no tool is requested and none is active, for example
      // tool -1 with ActiveToolId -1. Tool -1 with ActiveToolId 2 still runs ManualToolExchange.
      if (theTool >= 0 || this.m_Controller.ActiveToolId >= 0)
        return this.ManualToolExchange(theTool, theToolType);
      return Result.NoError;
    }

    public override Result GetSpotWithTool(ToolInstance theTool, out int theToolHolderSpot)
    {
      theToolHolderSpot = 0;
      return Result.NoError;
    }

    internal override Result ExchangeTool(ToolInstance theTool)
    {
      // There are two checks: the tool class must be a machine tool, and its type must convert to
      // a PritalioToolType other than Undefined.
      if (!theTool.ToolClass.Type.IsPritalioTool())
        return Result.ToolIsNoMachineTool;
      PritalioToolType pritalioType = theTool.ToolClass.Type.ConvertToolType();
      if (pritalioType == PritalioToolType.Undefined)
        return Result.ToolIsNoMachineTool;
      Result exchangeResult = this.ManualToolExchange(1, pritalioType, theTool);
      if (exchangeResult != Result.NoError)
        return exchangeResult;
      // Set only after a successful exchange and before SyncToolParameters, whose result becomes
      // the method's result; a failed exchange leaves the previously recorded tool.
      this.m_Controller.CurrentlyLoadedTool = theTool;
      return this.m_Controller.SyncToolParameters();
    }

    internal override bool isHeadBehindMagazine(Point3D theCurrentPosition)
    {
      return false;
    }

    internal override Result createSafePath(Point2D theStartPoint, Point2D theEndPoint, ref List<Point2D> theSafePath, out bool isSafePathNeeded)
    {
      isSafePathNeeded = false;
      return Result.NoError;
    }

    internal override Result getCurrentChangeHeightLayDown_mm(out double theChangeHeight)
    {
      theChangeHeight = 0.0;
      return Result.NoError;
    }

    public override void GetToolHolderOffsetForAutomaticPositioning(ref Point2D theOffset_mm, out bool isAutomaticRecognitionPossible)
    {
      // theOffset_mm is left as it was passed in.
      isAutomaticRecognitionPossible = false;
    }

    internal override Result CheckToolExchangeState()
    {
      return Result.NoError;
    }

    internal override Result GetCameraWorkingArea(out Rect2D theWorkingArea_mm)
    {
      theWorkingArea_mm = new Rect2D(0.0, 99999.0, 0.0, 99999.0);
      return Result.NoError;
    }

    public override bool IsAutomaticToolExchangeSwitchedOff
    {
      set
      {
        // The assigned value is ignored, so the flag always stays true.
        this.m_IsAutomaticToolExchangeSwitchedOff = true;
      }
    }
  }
}
