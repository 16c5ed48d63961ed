/*
 * Static helpers for the operation UI that read shared state from UILogicController: the operation
 * stack, the current document, the display controller and the main frame. The layer, phase and
 * group methods turn document objects into descriptor lists of ID and display text for use in UI
 * lists. The view methods find the 2D, 3D and machining views or bring one to the front. The
 * remaining methods compare doubles within a tolerance and rotate a point. Each list method
 * returns a new list that is empty, never null, when no OccDocument is loaded or the document has
 * none of that kind.
 */
using GALDELIO.Core.OCC.Common;
using System;
using System.Collections.Generic;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using TD.SandDock;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.OCC.Algo;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
  public class OperationUtilities
  {
    public static String CurrentOperationName
    {
      get
      {
        // The name is resolved in two steps: first the ID of the current operation, then the
        // stack's name for that ID.
        int aCurID = UILogicController.OperationStack.CurrentOperation.ID;
        return UILogicController.OperationStack.OperationName(aCurID);
      }
    }

    public static String GetLayerPrefix()
    {
      return TranslationController.tr(Loc.OPERATION_LAYER_PREFIX, typeof(OperationUtilities).FullName);
    }

    public static IList<BaseDescriptorObject> GetDocumentSortedLayers(Boolean theUsePrefix)
    {
      IList<BaseDescriptorObject> aResult = new List<BaseDescriptorObject>();

      OccDocument aDocument = UILogicController.Document as OccDocument;
      if (aDocument != null)
      {
        IList<int> aLayers = aDocument.GetObjects(ObjectType.LAYER);
        if ((aLayers != null) &&
            (aLayers.Count > 0))
        {
          // Without a prefix, Loc.NAME_ARG0 is the format string. With one, the translated prefix
          // becomes the format, and the layer name is passed to it as argument {0}.
          String aLocText = Loc.NAME_ARG0;
          if (theUsePrefix)
          {
            aLocText = OperationUtilities.GetLayerPrefix();
          }

          foreach (int aID in aLayers)
          {
            aResult.Add(new BaseDescriptorObject(aID, String.Format(aLocText, aDocument.GetObjectName(aID))));
          }
        }
      }

      return aResult;
    }

    public static String GetPhasePrefix()
    {
      return TranslationController.tr(Loc.OPERATION_PHASE_PREFIX, typeof(OperationUtilities).FullName);
    }

    public static IList<BaseDescriptorObject> GetDocumentSortedPhases(Boolean theUsePrefix, Boolean theOnlyDataPhases)
    {
      IList<BaseDescriptorObject> aResult = new List<BaseDescriptorObject>();

      OccDocument aDocument = UILogicController.Document as OccDocument;
      if (aDocument != null)
      {
        // Phases come from a PhaseModel built over the document rather than from GetObjects, and
        // theOnlyDataPhases is handed straight to it.
        PhaseModel aModel = new PhaseModel(aDocument);
        IList<PhaseDescriptorObject> aPhases = aModel.GetPhases(theOnlyDataPhases);
        if ((aPhases != null) &&
            (aPhases.Count > 0))
        {
          String aLocText = Loc.NAME_ARG0;
          if (theUsePrefix)
          {
            aLocText = OperationUtilities.GetPhasePrefix();
          }

          foreach (PhaseDescriptorObject aPhase in aPhases)
          {
            aResult.Add(new BaseDescriptorObject(aPhase.ID, String.Format(aLocText, aPhase.Name)));
          }
        }
      }

      return aResult;
    }

    public static String GetGroupPrefix()
    {
      return TranslationController.tr(Loc.OPERATION_GROUP_PREFIX, typeof(OperationUtilities).FullName);
    }

    public static IList<BaseDescriptorObject> GetDocumentGroups(Boolean theUsePrefix)
    {
      IList<BaseDescriptorObject> aResult = new List<BaseDescriptorObject>();

      OccDocument aDocument = UILogicController.Document as OccDocument;
      if (aDocument != null)
      {
        IList<int> aGroups = aDocument.GetObjects(ObjectType.GROUP);
        if ((aGroups != null) &&
            (aGroups.Count > 0))
        {
          String aLocText = Loc.NAME_ARG0;
          if (theUsePrefix)
          {
            aLocText = OperationUtilities.GetGroupPrefix();
          }

          foreach (int aID in aGroups)
          {
            aResult.Add(new BaseDescriptorObject(aID, String.Format(aLocText, aDocument.GetObjectName(aID))));
          }
        }
      }

      return aResult;
    }

    public static ViewController GetView2D()
    {
      IList<IDisplayView> aVC = UILogicController.DisplayController.DisplayViews(ViewType.VIEW_2D);
      if (aVC != null && aVC.Count > 0)
      {
        // Only the first registered 2D view is used, and the "as" cast yields null if that view is
        // not a ViewController.
        return aVC[0] as ViewController;
      }

      return null;
    }

    public static ViewController GetView3D()
    {
      IList<IDisplayView> aVC = UILogicController.DisplayController.DisplayViews(ViewType.VIEW_3D);
      if ((aVC != null) && (aVC.Count > 0))
      {
        return aVC[0] as ViewController;
      }

      return null;
    }

    public static MachViewController GetMachiningView()
    {
      IList<IDisplayView> aVC = UILogicController.DisplayController.DisplayViews(ViewType.MACHINING);
      if ((aVC != null) && (aVC.Count > 0))
      {
        // The "as" cast gives null if the first machining view is not a MachViewController.
        return aVC[0] as MachViewController;
      }

      return null;
    }

    public static ViewController GetActiveView()
    {
      // The order of checks sets the priority: when several frames are open, 2D wins over 3D, and
      // 3D wins over machining.
      FormMainFrame anFormMainFrame = UILogicController.MainFrame as FormMainFrame;
      if (anFormMainFrame.ViewFrame2D.IsOpen)
      {
        return GetView2D();
      }

      if (anFormMainFrame.ViewFrame3D.IsOpen)
      {
        return GetView3D();
      }

      if (anFormMainFrame.ViewFrame2DMachine.IsOpen)
      {
        return GetMachiningView();
      }

      return null;
    }

    public static void ActivateView(GALDELIO.Core.IContracts.ViewType theViewType)
    {
      // The lookup throws if no dock control is registered for the view type.
      DockControl aFormMainView = UILogicController.MainFrame.Views[theViewType];
      // A closed dock is opened first, so Activate has a visible control to bring forward.
      if (!aFormMainView.IsOpen)
      {
        aFormMainView.Open();
      }
      aFormMainView.Activate();
    }

    public static Boolean AreEqual(Double v1, Double v2)
    {
      // The tolerance is absolute, not relative to the size of the values: 1.0 and 1.0000005 count
      // as equal, while 1.0 and 1.00001 do not.
      Double aDiff = Math.Abs(v1 - v2);
      return aDiff <= 0.000001;
    }

    public static void RotatePoint(ref Point2D thePoint, Point2D theCenter, Double theAngle)
    {
      // Math.Cos and Math.Sin take radians, and an angle of magnitude 0.0001 or less leaves the
      // point untouched.
      if (Math.Abs(theAngle) > 0.0001)
      {
        Double aCos = Math.Cos(theAngle);
        Double aSin = Math.Sin(theAngle);

        // The offsets from the center are rotated counterclockwise and added back to the center.
        // For example, point (1,0) about (0,0) by π/2 gives about (0,1).
        Double aDeltaX = thePoint.X - theCenter.X;
        Double aDeltaY = thePoint.Y - theCenter.Y;

        // Trigonometrie
        thePoint.X = theCenter.X + (aCos * aDeltaX) - (aSin * aDeltaY);
        thePoint.Y = theCenter.Y + (aSin * aDeltaX) + (aCos * aDeltaY);
      }
    }

    #region Object ID of a chosen entry (the Pritalio rule check)
    /// <summary>
    /// Gets the object ID of a descriptor chosen in a list; InvalidID for anything else.
    /// </summary>
    public static int GetObjectID(object theDescriptor)
    {
      // The BaseDescriptorObject alias stands for the Core.Utility type, so both descriptor
      // classes are accepted. Null or any other object falls through to InvalidID.
      if (theDescriptor is BaseDescriptorObject)
        return ((BaseDescriptorObject)theDescriptor).ID;
      if (theDescriptor is GALDELIO.Core.OCC.Common.BaseDescriptorObject)
        return ((GALDELIO.Core.OCC.Common.BaseDescriptorObject)theDescriptor).ID;
      return BaseModel.InvalidID;
    }
    #endregion
  }
}
