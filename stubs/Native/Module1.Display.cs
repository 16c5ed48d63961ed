// Stands in for the native functions of the display and selection contexts (AISObject_DisplayContext,
// AISSelect_SelectionContext, NIS_InteractiveContext) that the view controller and the hot-point
// displayer of part 027 call as members of Module1. Displayed objects, their mode, colour,
// transparency, selectability and selection are kept in NativeDisplayContext; nothing is drawn,
// and what only the renderer computes (views on a window, picked points, screen-to-world
// conversion, Z ranges, local sub-shape selection) hands back nothing.
using GALDELIO.Core.OCC.UnmanagedCommon;

internal unsafe partial class Module1
{
    internal static AISObject_DisplayContext* CreateDisplayContext(uint theIsNIS, uint theIs3D) { return NativeDisplayContext.Create(); }
    internal static AISSelect_SelectionContext* CreateSelectionContext(AISObject_DisplayContext* theContext) { return NativeDisplayContext.CreateSelection(theContext); }
    internal static Handle_NIS_View* CreateView(AISObject_DisplayContext* theContext, System.IntPtr theWindow) { return null; }
    internal static void RemoveView(AISObject_DisplayContext* theContext, Handle_NIS_View* theView) { }
    internal static void SetTolerances(AISObject_DisplayContext* theContext, double theTolerance, double theAngle, GALDELIO.Core.OCC.Common.ProgressableCallback theProgress) { }

    internal static void DisplayObject(AISObject_DisplayContext* theContext, int theID, int theMode, Quantity_Color* theColor)
    {
        var context = NativeDisplayContext.Find(theContext);
        if (context == null) return;
        var displayed = context.Get(theID) ?? (context.Displayed[theID] = new NativeDisplayedObject());
        displayed.Mode = theMode;
        displayed.Red = ColorRed(theColor); displayed.Green = ColorGreen(theColor); displayed.Blue = ColorBlue(theColor);
    }

    internal static void RedisplayObject(AISObject_DisplayContext* theContext, int theID) { }
    internal static void EraseObject(AISObject_DisplayContext* theContext, int theID) { NativeDisplayContext.Find(theContext)?.Erase(theID); }

    internal static void EraseAll(AISObject_DisplayContext* theContext)
    {
        var context = NativeDisplayContext.Find(theContext);
        if (context == null) return;
        context.Displayed.Clear();
        context.Selected.Clear();
    }

    internal static uint IsDisplayed(AISObject_DisplayContext* theContext, int theID) { return NativeDisplayContext.Find(theContext)?.Get(theID) != null ? 1u : 0u; }

    internal static uint GetColor(AISObject_DisplayContext* theContext, int theID, Quantity_Color* theColor)
    {
        var displayed = NativeDisplayContext.Find(theContext)?.Get(theID);
        if (displayed == null) return 0u;
        SetColorValues(theColor, displayed.Red, displayed.Green, displayed.Blue, Quantity_TypeOfColor.Quantity_TOC_RGB);
        return 1u;
    }

    internal static int GetDisplayMode(AISObject_DisplayContext* theContext, int theID) { return NativeDisplayContext.Find(theContext)?.Get(theID)?.Mode ?? -1; }

    internal static void SetDisplayMode(AISObject_DisplayContext* theContext, int theID, int theMode)
    {
        var displayed = NativeDisplayContext.Find(theContext)?.Get(theID);
        if (displayed != null) displayed.Mode = theMode;
    }

    internal static double GetTransparency(AISObject_DisplayContext* theContext, int theID) { return NativeDisplayContext.Find(theContext)?.Get(theID)?.Transparency ?? 0.0; }

    internal static void SetTransparency(AISObject_DisplayContext* theContext, int theID, double theTransparency)
    {
        var displayed = NativeDisplayContext.Find(theContext)?.Get(theID);
        if (displayed != null) displayed.Transparency = theTransparency;
    }

    internal static void SetSelectable(AISObject_DisplayContext* theContext, int theID, uint theIsSelectable)
    {
        var context = NativeDisplayContext.Find(theContext);
        var displayed = context?.Get(theID);
        if (displayed == null) return;
        displayed.Selectable = theIsSelectable != 0;
        if (!displayed.Selectable) context.Selected.Remove(theID);
    }

    internal static void SelectAll(AISSelect_SelectionContext* theSelection)
    {
        var context = NativeDisplayContext.Find(theSelection);
        if (context == null) return;
        foreach (var displayed in context.Displayed)
            if (displayed.Value.Selectable) context.Selected.Add(displayed.Key);
    }

    internal static void InvertSelection(AISSelect_SelectionContext* theSelection)
    {
        var context = NativeDisplayContext.Find(theSelection);
        if (context == null) return;
        foreach (var displayed in context.Displayed)
            if (displayed.Value.Selectable && !context.Selected.Remove(displayed.Key)) context.Selected.Add(displayed.Key);
    }

    /// <summary>The selection context takes the objects of a selection map (a SelectionData's list of objects with their parts).</summary>
    internal static void SelectObjects(AISSelect_SelectionContext* theSelection, DataModel_MapOfObjectWithSubPart* theObjects)
    {
        var context = NativeDisplayContext.Find(theSelection);
        var objects = theObjects == null ? null : System.Runtime.InteropServices.GCHandle.FromIntPtr((System.IntPtr)theObjects).Target as System.Collections.Generic.IEnumerable<GALDELIO.Core.IContracts.ObjectWithComponents>;
        if (context == null || objects == null) return;
        context.Selected.Clear();
        foreach (var selected in objects) context.Selected.Add(selected.ID);
    }

    /// <summary>The objects the selection context holds.</summary>
    internal static System.Collections.Generic.IList<int> GetSelected(AISSelect_SelectionContext* theSelection)
    {
        var context = NativeDisplayContext.Find(theSelection);
        return context == null ? new System.Collections.Generic.List<int>() : new System.Collections.Generic.List<int>(context.Selected);
    }
    internal static void StartLocalSelection(AISSelect_SelectionContext* theSelection, Handle_NIS_SelectFilter* theFilter, uint theIsObjectSelectable) { var context = NativeDisplayContext.Find(theSelection); if (context != null) context.HasLocalSelection = true; }
    internal static void StartLocalSelection(AISSelect_SelectionContext* theSelection, GALDELIO.Core.OCC.Common.BRepShapeType theType, int theShapeID, uint theIsExcept, uint theUsePose) { var context = NativeDisplayContext.Find(theSelection); if (context != null) context.HasLocalSelection = true; }
    internal static void AddLocalSelectionShape(AISSelect_SelectionContext* theSelection, TopoDS_HShape* theShape, Quantity_Color* theColor, double theLineWidth) { }
    internal static int HasLocalSelection(AISSelect_SelectionContext* theSelection) { return NativeDisplayContext.Find(theSelection)?.HasLocalSelection == true ? 1 : 0; }
    internal static int GetLocalSelectedCount(AISSelect_SelectionContext* theSelection) { return 0; }
    internal static TopoDS_HShape* GetLocalSelected(AISSelect_SelectionContext* theSelection, int theIndex) { return null; }
    internal static void SetToolpathSelectionMode(AISSelect_SelectionContext* theSelection, AISObject.ToolpathSelectionMode theMode) { }

    internal static void ActivateTPJumps(AISObject_DisplayContext* theContext, uint theIsActive) { }
    internal static void SetToolpathColorAutoMode(AISObject_DisplayContext* theContext, uint theIsAuto) { }
    internal static void HideFreeBoundary(AISObject_DisplayContext* theContext) { }
    internal static void DisableColor(AISObject_DisplayContext* theContext, Handle_V3d_View* theView) { }
    internal static void SetMaxZLevel(AISObject_DisplayContext* theContext, double theZ) { }
    internal static void UpdateZRange(AISObject_DisplayContext* theContext) { }
    internal static void UpdateTransformation(AISObject_DisplayContext* theContext, int theID, uint theIsFinished) { }
    internal static void FinishTransformation(AISObject_DisplayContext* theContext) { }
    internal static void CreateTransformationCopy(AISObject_DisplayContext* theContext, int theID) { }
    internal static void StartedTransform(AISObject_DisplayContext* theContext) { }
    internal static void ProjectionChanged(AISObject_DisplayContext* theContext) { }
    internal static void UpdateCurrentViewer(NIS_InteractiveContext* theContext) { }
    internal static uint GetPointOnObject(AISObject_DisplayContext* theContext, int theID, double theTolerance, ref double theX, ref double theY, ref double theZ) { return 0u; }
    internal static uint ConvertToWorld(NIS_View* theView, int theX, int theY, uint theIsOnGrid, out double theWorldX, out double theWorldY, out double theWorldZ) { theWorldX = theWorldY = theWorldZ = 0.0; return 0u; }
    internal static uint ConvertToScreen(NIS_View* theView, double theX, double theY, double theZ, out int theScreenX, out int theScreenY) { theScreenX = theScreenY = 0; return 0u; }
    internal static int GetPicked(AISObject_DisplayContext* theContext, NIS_View* theView, int theX, int theY, uint theIsTopmost, out double thePickedX, out double thePickedY, out double thePickedZ) { thePickedX = thePickedY = thePickedZ = 0.0; return -1; }
    internal static AISObject_SurfaceContext* CreateSurfaceContext(AISObject_DisplayContext* theContext) { return null; }
    internal static void ConvertWithProj(V3d_View* theView, int theX, int theY, out double theWorldX, out double theWorldY, out double theWorldZ, out double theProjX, out double theProjY, out double theProjZ) { theWorldX = theWorldY = theWorldZ = theProjX = theProjY = theProjZ = 0.0; }
    internal static void GetBndBox(AISObject_DisplayContext* theContext, NIS_View* theView, out double theLeft, out double theRight, out double theBottom, out double theTop) { theLeft = theRight = theBottom = theTop = 0.0; }
    internal static void DisplayPageOutlines(AISObject_DisplayContext* theContext, double theLeft, double theRight, double theBottom, double theTop, double theWidthStep, double theHeightStep, double theOverlap) { }
    internal static void ErasePageOutlines(AISObject_DisplayContext* theContext) { }
    internal static void SetBackgroundColor(V3d_View* theView, double theRed, double theGreen, double theBlue) { }
    internal static void GetAt(V3d_View* theView, out double theX, out double theY, out double theZ) { theX = theY = theZ = 0.0; }
    internal static void GetEye(V3d_View* theView, out double theX, out double theY, out double theZ) { theX = theY = theZ = 0.0; }
    internal static void GetUp(V3d_View* theView, out double theX, out double theY, out double theZ) { theX = theY = theZ = 0.0; }
    internal static void GetCenter(V3d_View* theView, out double theX, out double theY) { theX = theY = 0.0; }
    internal static void ShowMachineModel(AISObject_DisplayContext* theContext, uint theIsShown) { }
    internal static void SetSelectionColor(AISObject_DisplayContext* theContext, Quantity_Color* theColor) { }
    internal static double ConvertPixelsToMil(V3d_View* theView, int theDistance) { return 0.0; }

    // The interactive context of the hot-point displayer: it holds no objects, so lookups find none.
    internal static Handle_NIS_InteractiveObject* GetObjs(NIS_InteractiveContext* theContext, int theID) { return null; }
    internal static void Erase(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* theObject, uint theIsUpdate) { }
    internal static void EraseAll(NIS_InteractiveContext* theContext) { }
    internal static void Remove(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* theObject, uint theIsUpdate) { }
    internal static void RemoveAll(NIS_InteractiveContext* theContext) { }
    internal static void SetCurrentView(NIS_InteractiveContext* theContext, Handle_NIS_View* theView) { }
    internal static Handle_NCollection_IncAllocator* CreateIncAllocator() { return null; }
    internal static Handle_NIS_InteractiveContext* CreateInteractiveContext(Handle_NCollection_IncAllocator* theAllocator) { return null; }
    internal static int DisplayHotPoint(NIS_InteractiveContext* theContext, double theX, double theY, double theZ, Quantity_Color* theColor, double theSize) { return ++ourHotObjects; }
    internal static int DisplayHotEdge(NIS_InteractiveContext* theContext, int thePointCount, Quantity_Color* theColor, double theWidth) { return ++ourHotObjects; }
    internal static void SetHotPoint(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* thePoint, double theX, double theY, double theZ) { }
    internal static void SetHotEdgePoint(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* theEdge, int theIndex, Handle_NIS_InteractiveObject* thePoint) { }
    internal static void SetHotPointMarker(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* thePoint, int theType) { }
    internal static void SetHotPointColor(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* thePoint, Quantity_Color* theColor) { }
    internal static void SetHotPointSize(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* thePoint, double theSize) { }
    internal static void SetHotObjectSelectable(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* theObject, uint theIsSelectable) { }
    internal static void SetHotPointInversible(NIS_InteractiveContext* theContext, Handle_NIS_InteractiveObject* thePoint, uint theIsInversible) { }
    internal static int DetectHotObject(NIS_InteractiveContext* theContext, Handle_NIS_View* theView, int theX, int theY) { return -1; }
    internal static void UpdateHotPoints(NIS_InteractiveContext* theContext, NIS_InteractiveContext* theViewContext, uint theIsForced) { }

    /// <summary>Keys of the hot points and edges drawn, one count for all contexts.</summary>
    private static int ourHotObjects;
    internal static void Destroy(NCollection_IncAllocator* theAllocator, uint theFlags) { }
}

/// <summary>The toolpath selection modes of the native display objects; the managed enum shares their values.</summary>
public static class AISObject
{
    public enum ToolpathSelectionMode { WholeToolpath, ToolpathCurve, ToolpathElement }
}
