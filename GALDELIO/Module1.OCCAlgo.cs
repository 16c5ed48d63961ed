/*
 * Gives managed code direct access to native geometry, collection and algorithm objects by reading
 * and writing their fields at fixed byte offsets through unsafe pointers. Value types such as 2D
 * and 3D coordinates, 3x3 matrices, transforms and float bounding boxes are built and read in
 * place. Iterators over linked lists, block vectors, packed maps and bounding-box trees walk
 * native memory through stored node and block pointers. Handle helpers form chains in which a
 * derived handle's construct, copy or destroy call casts to its base handle and delegates until an
 * external routine is reached. Pointer fields are read and written as 4-byte ints, and the offsets
 * follow that layout.
 */
using System;

internal partial class Module1
{
  /// <summary>
  /// Construction hands the handle to MakeSharedHandle. The two progressable constructors below
  /// reach this method by casting down, so all three handle kinds share one set-up path.
  /// </summary>
  internal static unsafe Handle_Message_ProgressIndicator* ConstructProgressIndicatorHandle(Handle_Message_ProgressIndicator* e)
  {
    MakeSharedHandle((Handle_MMgt_TShared*) e);
    return e;
  }

  /// <summary>
  /// Delegates one level down the chain, so set-up still ends in MakeSharedHandle.
  /// </summary>
  internal static unsafe Handle_PenFormatData_IProgressable* ConstructPenFormatProgressableHandle(
    Handle_PenFormatData_IProgressable* e)
  {
    Module1.ConstructProgressIndicatorHandle((Handle_Message_ProgressIndicator*) e);
    return e;
  }

  /// <summary>
  /// Ends the destroy chain for progress handles: the pen-format and data-model progressable
  /// destroyers cast down and arrive here.
  /// </summary>
  internal static unsafe void DestroyProgressIndicatorHandle(Handle_Message_ProgressIndicator* e)
  {
    DisposeSharedHandle((Handle_MMgt_TShared*) e);
  }

  /// <summary>
  /// Outermost link of the progressable construct chain: data-model, then pen-format, then progress
  /// indicator, then MakeSharedHandle.
  /// </summary>
  internal static unsafe Handle_DataModel_IProgressable* ConstructDataModelProgressableHandle(
    Handle_DataModel_IProgressable* e)
  {
    Module1.ConstructPenFormatProgressableHandle((Handle_PenFormatData_IProgressable*) e);
    return e;
  }

  internal static unsafe void DestroyPenFormatProgressableHandle(Handle_PenFormatData_IProgressable* e)
  {
    Module1.DestroyProgressIndicatorHandle((Handle_Message_ProgressIndicator*) e);
  }

  /// <summary>
  /// A gp_XY is two consecutive doubles, X at offset 0 and Y at offset 8. This overload zeroes
  /// both.
  /// </summary>
  internal static unsafe gp_XY* InitXY(gp_XY* e)
  {
    *(double*) e = 0.0;
    *(double*) ((IntPtr) e + 8) = 0.0;
    return e;
  }

  internal static unsafe gp_XY* InitXY(gp_XY* e, double X, double Y)
  {
    *(double*) e = X;
    *(double*) ((IntPtr) e + 8) = Y;
    return e;
  }

  internal static unsafe double GetX(gp_XY* e)
  {
    return *(double*) e;
  }

  internal static unsafe double GetY(gp_XY* e)
  {
    return *(double*) ((IntPtr) e + 8);
  }

  /// <summary>
  /// Pointers are truncated to 4-byte ints. The element pointer goes to both offset 0 and offset 4,
  /// and the sense enum goes to offset 8.
  /// </summary>
  internal static unsafe PhGeom_ElemIterator* InitElemIterator(PhGeom_ElemIterator* e, PhGeom_Element* theElement, PhGeom_ElemIterator.Sense theSense)
  {
    *(int*) e = (int) theElement;
    *(int*) ((IntPtr) e + 4) = (int) theElement;
    *(int*) ((IntPtr) e + 8) = (int) theSense;
    return e;
  }

  /// <summary>
  /// The nine entries are stored row by row at 8-byte steps, a11 at offset 0 through a33 at offset
  /// 64, for 72 bytes in all.
  /// </summary>
  internal static unsafe gp_Mat* InitMat(
    gp_Mat* e,
    double a11,
    double a12,
    double a13,
    double a21,
    double a22,
    double a23,
    double a31,
    double a32,
    double a33)
  {
    void* v = (void*) e;
    *(double*) v = a11;
    *(double*) ((IntPtr) v + 8) = a12;
    *(double*) ((IntPtr) v + 16 /*0x10*/) = a13;
    *(double*) ((IntPtr) v + 24) = a21;
    *(double*) ((IntPtr) v + 32 /*0x20*/) = a22;
    *(double*) ((IntPtr) v + 40) = a23;
    *(double*) ((IntPtr) v + 48 /*0x30*/) = a31;
    *(double*) ((IntPtr) v + 56) = a32;
    *(double*) ((IntPtr) v + 64 /*0x40*/) = a33;
    return e;
  }

  /// <summary>
  /// Writes the same values as InitMat with 1, 0, 0, 0, 1, 0, 0, 0, 1, only in a different order.
  /// The diagonal offsets are 0, 32 and 64.
  /// </summary>
  internal static unsafe void SetIdentity(gp_Mat* e)
  {
    void* v = (void*) e;
    *(double*) ((IntPtr) v + 64 /*0x40*/) = 1.0;
    *(double*) ((IntPtr) v + 32 /*0x20*/) = 1.0;
    *(double*) v = 1.0;
    *(double*) ((IntPtr) v + 56) = 0.0;
    *(double*) ((IntPtr) v + 48 /*0x30*/) = 0.0;
    *(double*) ((IntPtr) v + 40) = 0.0;
    *(double*) ((IntPtr) v + 24) = 0.0;
    *(double*) ((IntPtr) v + 16 /*0x10*/) = 0.0;
    *(double*) ((IntPtr) v + 8) = 0.0;
  }

  /// <summary>
  /// X, Y and Z are stored as doubles at offsets 0, 8 and 16.
  /// </summary>
  internal static unsafe gp_XYZ* InitXYZ(gp_XYZ* e, double X, double Y, double Z)
  {
    *(double*) e = X;
    *(double*) ((IntPtr) e + 8) = Y;
    *(double*) ((IntPtr) e + 16 /*0x10*/) = Z;
    return e;
  }

  /// <summary>
  /// Writes the componentwise difference e minus Right into i and leaves e unchanged. For example,
  /// (5, 3, 1) minus (2, 1, 1) gives (3, 2, 0) in i, and i is returned.
  /// </summary>
  internal static unsafe gp_XYZ* SubtractedXYZ(gp_XYZ* e, gp_XYZ* i, gp_XYZ* Right)
  {
    Module1.InitXYZ(i, *(double*) e - *(double*) Right, *(double*) ((IntPtr) e + 8) - *(double*) ((IntPtr) Right + 8), *(double*) ((IntPtr) e + 16 /*0x10*/) - *(double*) ((IntPtr) Right + 16 /*0x10*/));
    gp_XYZ* gpXyz = i;
    return gpXyz;
  }

  /// <summary>
  /// A gp_Pnt shares the gp_XYZ layout, so the point is filled through the XYZ initialiser.
  /// </summary>
  internal static unsafe gp_Pnt* InitPnt(gp_Pnt* e, double Xp, double Yp, double Zp)
  {
    Module1.InitXYZ((gp_XYZ*) e, Xp, Yp, Zp);
    return e;
  }

  /// <summary>
  /// Reinterprets the pointer without copying, so any write through the result changes the point
  /// itself.
  /// </summary>
  internal static unsafe gp_XYZ* PntXYZ(gp_Pnt* e)
  {
    gp_XYZ* gpXyz = (gp_XYZ*) e;
    return gpXyz;
  }

  /// <summary>
  /// The double at offset 0 is set to 1.0 and the int at offset 8 to 0. The matrix starts at offset
  /// 16 and is set to identity. Because the matrix is 72 bytes, the translation starts at offset 88
  /// and is set to zero.
  /// </summary>
  internal static unsafe gp_Trsf* InitTrsf(gp_Trsf* e)
  {
    *(double*) e = 1.0;
    *(int*) ((IntPtr) e + 8) = 0;
    Module1.InitMat((gp_Mat*) ((IntPtr) e + 16 /*0x10*/), 1.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 1.0);
    Module1.InitXYZ((gp_XYZ*) ((IntPtr) e + 88), 0.0, 0.0, 0.0);
    return e;
  }

  /// <summary>
  /// Aliases the 2D point as its coordinate pair, with no copy.
  /// </summary>
  internal static unsafe gp_XY* Pnt2dXY(gp_Pnt2d* e)
  {
    gp_XY* gpXy = (gp_XY*) e;
    return gpXy;
  }

  /// <summary>
  /// A new box starts out empty, so initialisation is just a clear.
  /// </summary>
  internal static unsafe Bnd_B2f* InitB2f(Bnd_B2f* e)
  {
    Module1.ClearB2f(e);
    return e;
  }

  /// <summary>
  /// Offsets 0 and 4 hold the centre and offsets 8 and 12 hold the half-extents, as the corner
  /// methods show. Clearing puts the centre at 1e30 and makes the half-extents negative, which
  /// B2fIsVoid treats as empty.
  /// </summary>
  internal static unsafe void ClearB2f(Bnd_B2f* e)
  {
    *(float*) e = 1E+30f;
    *(float*) ((IntPtr) e + 4) = 1E+30f;
    *(float*) ((IntPtr) e + 8) = -1E+30f;
    *(float*) ((IntPtr) e + 12) = -1E+30f;
  }

  /// <summary>
  /// Only the X half-extent is tested, with a small tolerance. A cleared box has -1e30 there and
  /// returns 1, while any half-extent of -1e-5 or more returns 0.
  /// </summary>
  internal static unsafe uint B2fIsVoid(Bnd_B2f* e)
  {
    int result;
    if (*(float*) ((IntPtr) e + 8) < -1E-05)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  /// <summary>
  /// The minimum corner is the centre minus the half-extent on each axis, widened to double. For
  /// centre (2, 3) and half-extents (1, 0.5) the result is (1, 2.5).
  /// </summary>
  internal static unsafe gp_XY* B2fCornerMin(Bnd_B2f* e, gp_XY* i)
  {
    Module1.InitXY(i, (double) *(float*) e - (double) *(float*) ((IntPtr) e + 8), (double) *(float*) ((IntPtr) e + 4) - (double) *(float*) ((IntPtr) e + 12));
    gp_XY* gpXy = i;
    return gpXy;
  }

  /// <summary>
  /// The maximum corner is the centre plus the half-extent. The same box gives (3, 3.5).
  /// </summary>
  internal static unsafe gp_XY* B2fCornerMax(Bnd_B2f* e, gp_XY* i)
  {
    Module1.InitXY(i, (double) *(float*) e + (double) *(float*) ((IntPtr) e + 8), (double) *(float*) ((IntPtr) e + 4) + (double) *(float*) ((IntPtr) e + 12));
    gp_XY* gpXy = i;
    return gpXy;
  }

  internal static unsafe Handle_PhGeom_Curve* InitCurveHandle(Handle_PhGeom_Curve* e)
  {
    MakeTransientHandle((Handle_Standard_Transient*) e);
    return e;
  }

  /// <summary>
  /// Repoints e at the object held by aHandle, going through the external pointer helpers rather
  /// than copying the handle bytes.
  /// </summary>
  internal static unsafe Handle_PhGeom_Curve* CopyCurveHandle(
    Handle_PhGeom_Curve* e,
    Handle_PhGeom_Curve* aHandle)
  {
    AssignTransientPointer((Handle_Standard_Transient*) e, TransientHandlePointer((Handle_Standard_Transient*) aHandle));
    Handle_PhGeom_Curve* curveHandle = e;
    return curveHandle;
  }

  /// <summary>
  /// Returns the raw object behind the handle, cast to the curve type. Every other Access method in
  /// this class follows the same pattern and differs only in the target type of the cast.
  /// </summary>
  internal static unsafe PhGeom_Curve* AccessCurve(Handle_PhGeom_Curve* e)
  {
    PhGeom_Curve* curve = (PhGeom_Curve*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return curve;
  }

  /// <summary>
  /// Sets the int at offset 0 and the double at offset 8 to zero. The 4-byte gap between them keeps
  /// the double 8-byte aligned.
  /// </summary>
  internal static unsafe PhGeom_Curve.Location* InitCurveLocation(PhGeom_Curve.Location* e)
  {
    *(int*) e = 0;
    *(double*) ((IntPtr) e + 8) = 0.0;
    return e;
  }

  /// <summary>
  /// The curve's first element pointer is read from offset 12, and the iterator starts on it in the
  /// Forward sense.
  /// </summary>
  internal static unsafe PhGeom_ElemIterator* CurveElemIterator(
    PhGeom_Curve* e,
    PhGeom_ElemIterator* i)
  {
    Module1.InitElemIterator(i, (PhGeom_Element*) *(int*) ((IntPtr) e + 12), PhGeom_ElemIterator.Sense.Forward);
    PhGeom_ElemIterator* phGeomElemIterator = i;
    return phGeomElemIterator;
  }

  internal static unsafe DataModel_ITool* AccessTool(Handle_DataModel_ITool* e)
  {
    DataModel_ITool* tool = (DataModel_ITool*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return tool;
  }

  /// <summary>
  /// Tool, layer, phase and selection handles are all released through the common IObject disposer.
  /// </summary>
  internal static unsafe void DestroyToolHandle(Handle_DataModel_ITool* e)
  {
    DisposeIObjectHandle((Handle_DataModel_IObject*) e);
  }

  internal static unsafe void DestroyCurveHandle(Handle_PhGeom_Curve* e)
  {
    DiscardTransientHandle((Handle_Standard_Transient*) e);
  }

  internal static unsafe void DestroyIncAllocatorHandle(Handle_NCollection_IncAllocator* e)
  {
    DiscardBaseAllocatorHandle((Handle_NCollection_BaseAllocator*) e);
  }

  internal static unsafe void DestroyLayerHandle(Handle_DataModel_ILayer* e)
  {
    DisposeIObjectHandle((Handle_DataModel_IObject*) e);
  }

  internal static unsafe void DestroyPhaseHandle(Handle_DataModel_IPhase* e)
  {
    DisposeIObjectHandle((Handle_DataModel_IObject*) e);
  }

  /// <summary>
  /// Same access pattern as AccessCurve, here with the base-algorithm type as the result.
  /// </summary>
  internal static unsafe Mill2D_BaseAlgo* AccessBaseAlgo(Handle_Mill2D_BaseAlgo* e)
  {
    Mill2D_BaseAlgo* algo = (Mill2D_BaseAlgo*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  /// <summary>
  /// Selection handles are set up through the IObject base initialiser. CopySelectionHandle and
  /// DestroySelectionHandle complete the lifecycle.
  /// </summary>
  internal static unsafe Handle_DataModel_ISelection* InitSelectionHandle(
    Handle_DataModel_ISelection* e)
  {
    InitIObjectHandle((Handle_DataModel_IObject*) e);
    return e;
  }

  internal static unsafe Handle_DataModel_ISelection* CopySelectionHandle(
    Handle_DataModel_ISelection* e,
    Handle_DataModel_ISelection* aHandle)
  {
    AssignTransientPointer((Handle_Standard_Transient*) e, TransientHandlePointer((Handle_Standard_Transient*) aHandle));
    Handle_DataModel_ISelection* iSelection = e;
    return iSelection;
  }

  internal static unsafe DataModel_ISelection* AccessSelection(Handle_DataModel_ISelection* e)
  {
    DataModel_ISelection* selection = (DataModel_ISelection*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return selection;
  }

  internal static unsafe Mill2D_ContourRouting* AccessContourRouting(
    Handle_Mill2D_ContourRouting* e)
  {
    Mill2D_ContourRouting* algo = (Mill2D_ContourRouting*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  /// <summary>
  /// Most Mill2D algorithm destroyers end here, some by way of DestroyInsulationBaseAlgoHandle, and
  /// all of them reach ReleaseIAlgoHandle.
  /// </summary>
  internal static unsafe void DestroyBaseAlgoHandle(Handle_Mill2D_BaseAlgo* e)
  {
    ReleaseIAlgoHandle((Handle_DataModel_IAlgo*) e);
  }

  internal static unsafe DataModel_ISelectionsContainer* AccessSelectionsContainer(
    Handle_DataModel_ISelectionsContainer* e)
  {
    DataModel_ISelectionsContainer* selectionsContainer = (DataModel_ISelectionsContainer*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return selectionsContainer;
  }

  /// <summary>
  /// The iterator has more entries while the int at offset 0 is nonzero. The result is 1 or 0.
  /// </summary>
  internal static unsafe uint MapIteratorMore(TCollection_BasicMapIterator* e)
  {
    int result;
    if (*(int*) e != 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  /// <summary>
  /// After the base iterator is built, the int at offset 16 is set to -1 and the int at offset 20
  /// to 0.
  /// </summary>
  internal static unsafe TColStd_MapIteratorOfPackedMapOfInteger* InitPackedMapIterator(
    TColStd_MapIteratorOfPackedMapOfInteger* e)
  {
    ConstructBasicMapIterator((TCollection_BasicMapIterator*) e);
    *(int*) ((IntPtr) e + 16) = -1;
    *(int*) ((IntPtr) e + 20) = 0;
    return e;
  }

  /// <summary>
  /// The selection iterator embeds a packed-map iterator at offset 4, so More and Destroy simply
  /// forward to it.
  /// </summary>
  internal static unsafe DataModel_ISelection.Iterator* InitSelectionIterator(
    DataModel_ISelection.Iterator* e,
    Handle_DataModel_ISelection* theSelection)
  {
    // The map iterator lives at offset 4 of the selection iterator. It is initialised before the
    // selection is handed to StartSelectionIterator, and More and Destroy read the same offset.
    Module1.InitPackedMapIterator((TColStd_MapIteratorOfPackedMapOfInteger*) ((IntPtr) e + 4));
    StartSelectionIterator(e, theSelection);
    return e;
  }

  internal static unsafe uint SelectionIteratorMore(DataModel_ISelection.Iterator* e)
  {
    return Module1.MapIteratorMore((TCollection_BasicMapIterator*) ((IntPtr) e + 4));
  }

  internal static unsafe void DestroySelectionIterator(DataModel_ISelection.Iterator* e)
  {
    DestroyPackedMapIterator((TColStd_MapIteratorOfPackedMapOfInteger*) ((IntPtr) e + 4));
  }

  /// <summary>
  /// All four epsilon initialisers draw on this single constant.
  /// </summary>
  internal static double RealEpsilon()
  {
    return 1E-07;
  }

  /// <summary>
  /// Writes the shared static FirstEpsilon, so readers see 1e-7 only after this has run.
  /// </summary>
  internal static void InitFirstEpsilon()
  {
    FirstEpsilon = Module1.RealEpsilon();
  }

  /// <summary>
  /// Squares the epsilon, so FirstSquareEpsilon becomes 1e-14.
  /// </summary>
  internal static void InitFirstSquareEpsilon()
  {
    FirstSquareEpsilon = Module1.RealEpsilon() * Module1.RealEpsilon();
  }

  internal static unsafe Mill2D_InsulationAlgo* AccessInsulationAlgo(
    Handle_Mill2D_InsulationAlgo* e)
  {
    Mill2D_InsulationAlgo* algo = (Mill2D_InsulationAlgo*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  internal static unsafe void DestroyInsulationBaseAlgoHandle(Handle_Mill2D_InsulationBaseAlgo* e)
  {
    Module1.DestroyBaseAlgoHandle((Handle_Mill2D_BaseAlgo*) e);
  }

  internal static unsafe Mill2D_ConvertToToolpath* AccessConvertToToolpath(Handle_Mill2D_ConvertToToolpath* e)
  {
    Mill2D_ConvertToToolpath* algo = (Mill2D_ConvertToToolpath*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  internal static unsafe Mill2D_DispenseAlgo* AccessDispenseAlgo(Handle_Mill2D_DispenseAlgo* e)
  {
    Mill2D_DispenseAlgo* algo = (Mill2D_DispenseAlgo*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  internal static unsafe Mill2D_DrillsAlgo* AccessDrillsAlgo(Handle_Mill2D_DrillsAlgo* e)
  {
    Mill2D_DrillsAlgo* algo = (Mill2D_DrillsAlgo*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  internal static unsafe Mill2D_ProtoLaserAlgo* AccessProtoLaserAlgo(
    Handle_Mill2D_ProtoLaserAlgo* e)
  {
    Mill2D_ProtoLaserAlgo* algo = (Mill2D_ProtoLaserAlgo*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  internal static unsafe Mill2D_PLContourRouting* AccessPLContourRouting(
    Handle_Mill2D_PLContourRouting* e)
  {
    Mill2D_PLContourRouting* algo = (Mill2D_PLContourRouting*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  internal static unsafe Mill2D_PLDrillsAlgo* AccessPLDrillsAlgo(
    Handle_Mill2D_PLDrillsAlgo* e)
  {
    Mill2D_PLDrillsAlgo* algo = (Mill2D_PLDrillsAlgo*) AlgoTransientObjectFromHandle((Handle_Standard_Transient*) e);
    return algo;
  }

  /// <summary>
  /// Copies are made by MakeSharedHandle with both source and target. The NIS, orthographic and V3d
  /// view copiers all cast down and end here.
  /// </summary>
  internal static unsafe Handle_Viewer_View* CopyViewerViewHandle(
    Handle_Viewer_View* e,
    Handle_Viewer_View* aHandle)
  {
    MakeSharedHandle((Handle_MMgt_TShared*) e, (Handle_MMgt_TShared*) aHandle);
    return e;
  }

  internal static unsafe Handle_V3d_View* CopyV3dViewHandle(Handle_V3d_View* e, Handle_V3d_View* aHandle)
  {
    Module1.CopyViewerViewHandle((Handle_Viewer_View*) e, (Handle_Viewer_View*) aHandle);
    return e;
  }

  internal static unsafe void DestroyViewerViewHandle(Handle_Viewer_View* e)
  {
    DisposeSharedHandle((Handle_MMgt_TShared*) e);
  }

  internal static unsafe Handle_V3d_OrthographicView* CopyOrthographicViewHandle(
    Handle_V3d_OrthographicView* e,
    Handle_V3d_OrthographicView* aHandle)
  {
    Module1.CopyV3dViewHandle((Handle_V3d_View*) e, (Handle_V3d_View*) aHandle);
    return e;
  }

  internal static unsafe void DestroyV3dViewHandle(Handle_V3d_View* e)
  {
    Module1.DestroyViewerViewHandle((Handle_Viewer_View*) e);
  }

  /// <summary>
  /// Outermost link of the copy chain: NIS, then orthographic, then V3d, then viewer view, then
  /// MakeSharedHandle.
  /// </summary>
  internal static unsafe Handle_NIS_View* CopyNisViewHandle(Handle_NIS_View* e, Handle_NIS_View* aHandle)
  {
    Module1.CopyOrthographicViewHandle((Handle_V3d_OrthographicView*) e, (Handle_V3d_OrthographicView*) aHandle);
    return e;
  }

  internal static unsafe void DestroyOrthographicViewHandle(Handle_V3d_OrthographicView* e)
  {
    Module1.DestroyV3dViewHandle((Handle_V3d_View*) e);
  }

  /// <summary>
  /// Unlike the view handles, interactive-context handles are copied through the transient-handle
  /// routine.
  /// </summary>
  internal static unsafe Handle_NIS_InteractiveContext* CopyInteractiveContextHandle(
    Handle_NIS_InteractiveContext* e,
    Handle_NIS_InteractiveContext* aHandle)
  {
    MakeTransientHandle((Handle_Standard_Transient*) e, (Handle_Standard_Transient*) aHandle);
    return e;
  }

  /// <summary>
  /// The algorithm and selection containers are both released through the BaseContainer helper.
  /// </summary>
  internal static unsafe void DestroyAlgoContainerHandle(Handle_DataModel_IAlgoContainer* e)
  {
    ReleaseBaseContainerHandle((Handle_DataModel_BaseContainer*) e);
  }

  internal static unsafe void DestroyDataModelHandle(Handle_DataModel_IDataModel* e)
  {
    DiscardTransientHandle((Handle_Standard_Transient*) e);
  }

  internal static unsafe void DestroySelectionsContainerHandle(
    Handle_DataModel_ISelectionsContainer* e)
  {
    ReleaseBaseContainerHandle((Handle_DataModel_BaseContainer*) e);
  }

  internal static unsafe void DestroySelectionHandle(Handle_DataModel_ISelection* e)
  {
    DisposeIObjectHandle((Handle_DataModel_IObject*) e);
  }

  internal static unsafe void DestroyContourRoutingHandle(Handle_Mill2D_ContourRouting* e)
  {
    Module1.DestroyBaseAlgoHandle((Handle_Mill2D_BaseAlgo*) e);
  }

  /// <summary>
  /// The vector iterator is destroyed as its base collection iterator.
  /// </summary>
  internal static unsafe void DestroyVectorIterator(ErrorWithParamVector.Iterator* e)
  {
    DestroyErrorWithParamCollectionIterator((ErrorWithParamCollection.Iterator*) e);
  }

  internal static unsafe void DestroyInsulationAlgoHandle(Handle_Mill2D_InsulationAlgo* e)
  {
    Module1.DestroyInsulationBaseAlgoHandle((Handle_Mill2D_InsulationBaseAlgo*) e);
  }

  internal static unsafe void DestroyConvertToToolpathHandle(Handle_Mill2D_ConvertToToolpath* e)
  {
    Module1.DestroyBaseAlgoHandle((Handle_Mill2D_BaseAlgo*) e);
  }

  internal static unsafe void DestroyDrillsAlgoHandle(Handle_Mill2D_DrillsAlgo* e)
  {
    Module1.DestroyBaseAlgoHandle((Handle_Mill2D_BaseAlgo*) e);
  }

  /// <summary>
  /// Dispense and proto-laser handles go through the insulation-base destroyer, which then reaches
  /// DestroyBaseAlgoHandle.
  /// </summary>
  internal static unsafe void DestroyDispenseAlgoHandle(Handle_Mill2D_DispenseAlgo* e)
  {
    Module1.DestroyInsulationBaseAlgoHandle((Handle_Mill2D_InsulationBaseAlgo*) e);
  }

  internal static unsafe void DestroyProtoLaserAlgoHandle(Handle_Mill2D_ProtoLaserAlgo* e)
  {
    Module1.DestroyInsulationBaseAlgoHandle((Handle_Mill2D_InsulationBaseAlgo*) e);
  }

  internal static unsafe void DestroyPLContourRoutingHandle(Handle_Mill2D_PLContourRouting* e)
  {
    Module1.DestroyBaseAlgoHandle((Handle_Mill2D_BaseAlgo*) e);
  }

  internal static unsafe void DestroyPLDrillsAlgoHandle(Handle_Mill2D_PLDrillsAlgo* e)
  {
    Module1.DestroyBaseAlgoHandle((Handle_Mill2D_BaseAlgo*) e);
  }

  internal static unsafe void DestroyDataModelProgressableHandle(Handle_DataModel_IProgressable* e)
  {
    Module1.DestroyPenFormatProgressableHandle((Handle_PenFormatData_IProgressable*) e);
  }

  internal static unsafe void DestroyCurveListIterator(CurveListIterator* e)
  {
    DestroyCurveCollectionIterator((CurveCollection.Iterator*) e);
  }

  internal static unsafe void DestroyPointListIterator(PointListIterator* e)
  {
    DestroyPointCollectionIterator((PointCollection.Iterator*) e);
  }

  /// <summary>
  /// The node list is embedded at offset 12 of the collection, and its size comes from the base
  /// list.
  /// </summary>
  internal static unsafe int CurveListSize(CurveList* e)
  {
    return BaseListSize((NCollection_BaseList*) ((IntPtr) e + 12));
  }

  /// <summary>
  /// Allocates 12 bytes from the collection's own allocator, which is enough for the three 4-byte
  /// fields the iterator uses. If that allocation returns null, no iterator is built and null is
  /// returned. A null e produces a null list pointer for the constructor rather than an offset from
  /// null.
  /// </summary>
  internal static unsafe CurveCollection.Iterator* CreateCurveListIterator(CurveList* e)
  {
    CurveListIterator* result;
    CurveList* list;
    CurveListIterator* iterator = (CurveListIterator*) AllocateCurveListIterator(12U, CurveCollectionAllocator((CurveCollection*) e));
    if (iterator != null)
    {
      if (e != null)
      {
        list = (CurveList*) ((IntPtr) e + 12);
      }
      else
      {
        list = null;
      }
      result = ConstructCurveListIterator(iterator, (NCollection_BaseList*) list);
    }
    else
    {
      result = null;
    }
    return (CurveCollection.Iterator*) result;
  }

  /// <summary>
  /// Same layout as CurveListSize: the base list is read at offset 12.
  /// </summary>
  internal static unsafe int PointListSize(PointList* e)
  {
    return BaseListSize((NCollection_BaseList*) ((IntPtr) e + 12));
  }

  /// <summary>
  /// Mirrors CreateCurveListIterator: it allocates 12 bytes and returns null if that fails, and
  /// passes the list at offset 12, or null when e is null.
  /// </summary>
  internal static unsafe PointCollection.Iterator* CreatePointListIterator(PointList* e)
  {
    PointListIterator* result;
    PointList* list;
    PointListIterator* iterator = (PointListIterator*) AllocatePointListIterator(12U, PointCollectionAllocator((PointCollection*) e));
    if (iterator != null)
    {
      if (e != null)
      {
        list = (PointList*) ((IntPtr) e + 12);
      }
      else
      {
        list = null;
      }
      result = ConstructPointListIterator(iterator, (NCollection_BaseList*) list);
    }
    else
    {
      result = null;
    }
    return (PointCollection.Iterator*) result;
  }

  /// <summary>
  /// The block-vector iterator is embedded at offset 4, so More and Next forward to it.
  /// </summary>
  internal static unsafe uint VectorIteratorMore(ErrorWithParamVector.Iterator* e)
  {
    return BaseVectorIteratorMore((NCollection_BaseVector.Iterator*) ((IntPtr) e + 4));
  }

  internal static unsafe void VectorIteratorNext(ErrorWithParamVector.Iterator* e)
  {
    BaseVectorIteratorNext((NCollection_BaseVector.Iterator*) ((IntPtr) e + 4));
  }

  /// <summary>
  /// The element index is held at offset 16 of this iterator, and MemBlockValue uses it to locate
  /// the element inside the current block.
  /// </summary>
  internal static unsafe DataModel_IAlgo.ErrorWithParam* VectorIteratorValue(ErrorWithParamVector.Iterator* e)
  {
    DataModel_IAlgo.ErrorWithParam* value = Module1.MemBlockValue((ErrorWithParamVector.MemBlock*) BaseVectorIteratorBlock((NCollection_BaseVector.Iterator*) ((IntPtr) e + 4)), *(int*) ((IntPtr) e + 16 /*0x10*/));
    return value;
  }

  internal static unsafe DataModel_IAlgo.ErrorWithParam* VectorIteratorChangeValue(ErrorWithParamVector.Iterator* e)
  {
    DataModel_IAlgo.ErrorWithParam* value = Module1.MemBlockChangeValue((ErrorWithParamVector.MemBlock*) BaseVectorIteratorBlock((NCollection_BaseVector.Iterator*) ((IntPtr) e + 4)), *(int*) ((IntPtr) e + 16 /*0x10*/));
    return value;
  }

  /// <summary>
  /// The current node pointer is kept at offset 4. A zero value means iteration has passed the last
  /// node.
  /// </summary>
  internal static unsafe uint CurveListIteratorMore(CurveListIterator* e)
  {
    int result;
    if (*(int*) ((IntPtr) e + 4) != 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  /// <summary>
  /// The current node is saved at offset 8 as the previous node. The current node then advances
  /// through the node's next field, so at the end of the list the current node becomes 0 and More
  /// returns 0.
  /// </summary>
  internal static unsafe void CurveListIteratorNext(CurveListIterator* e)
  {
    *(int*) ((IntPtr) e + 8) = *(int*) ((IntPtr) e + 4);
    *(int*) ((IntPtr) e + 4) = *(int*) ListNodeNextField(*(int*) ((IntPtr) e + 4));
  }

  /// <summary>
  /// The curve handle sits 4 bytes into a list node, just after the 4-byte next pointer.
  /// </summary>
  internal static unsafe Handle_PhGeom_Curve* CurveListIteratorValue(CurveListIterator* e)
  {
    Handle_PhGeom_Curve* phGeomCurve = Module1.CurveNodeValue((CurveListNode*) *(int*) ((IntPtr) e + 4));
    return phGeomCurve;
  }

  internal static unsafe Handle_PhGeom_Curve* CurveListIteratorChangeValue(CurveListIterator* e)
  {
    Handle_PhGeom_Curve* phGeomCurve = Module1.CurveNodeChangeValue((CurveListNode*) *(int*) ((IntPtr) e + 4));
    return phGeomCurve;
  }

  /// <summary>
  /// Same scheme as the curve list: the node at offset 4 is live while it is nonzero.
  /// </summary>
  internal static unsafe uint PointListIteratorMore(PointListIterator* e)
  {
    int result;
    if (*(int*) ((IntPtr) e + 4) != 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  /// <summary>
  /// Advances exactly as CurveListIteratorNext does: the previous node goes to offset 8 and the
  /// next node goes to offset 4.
  /// </summary>
  internal static unsafe void PointListIteratorNext(PointListIterator* e)
  {
    *(int*) ((IntPtr) e + 8) = *(int*) ((IntPtr) e + 4);
    *(int*) ((IntPtr) e + 4) = *(int*) ListNodeNextField(*(int*) ((IntPtr) e + 4));
  }

  /// <summary>
  /// Point nodes store the coordinate pair 8 bytes in, so the doubles stay 8-byte aligned.
  /// </summary>
  internal static unsafe gp_XY* PointListIteratorValue(PointListIterator* e)
  {
    gp_XY* gpXy = Module1.PointNodeValue((PointListNode*) *(int*) ((IntPtr) e + 4));
    return gpXy;
  }

  internal static unsafe gp_XY* PointListIteratorChangeValue(PointListIterator* e)
  {
    gp_XY* gpXy = Module1.PointNodeChangeValue((PointListNode*) *(int*) ((IntPtr) e + 4));
    return gpXy;
  }

  /// <summary>
  /// The tree counts as empty when the int at offset 4 is zero. The curve tree uses the same test.
  /// </summary>
  internal static unsafe uint OffsetTreeIsEmpty(OffsetTree* e)
  {
    int result;
    if (*(int*) ((IntPtr) e + 4) == 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  internal static unsafe uint CurveTreeIsEmpty(CurveElementTree* e)
  {
    int result;
    if (*(int*) ((IntPtr) e + 4) == 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  internal static unsafe Handle_PhGeom_Curve* CurveNodeValue(CurveListNode* e)
  {
    return (Handle_PhGeom_Curve*) ((IntPtr) e + 4);
  }

  internal static unsafe Handle_PhGeom_Curve* CurveNodeChangeValue(CurveListNode* e)
  {
    return (Handle_PhGeom_Curve*) ((IntPtr) e + 4);
  }

  internal static unsafe gp_XY* PointNodeValue(PointListNode* e)
  {
    return (gp_XY*) ((IntPtr) e + 8);
  }

  internal static unsafe gp_XY* PointNodeChangeValue(PointListNode* e)
  {
    return (gp_XY*) ((IntPtr) e + 8);
  }

  /// <summary>
  /// Elements are 16 bytes each, counted from the data pointer held at offset 20 of the block. For
  /// example, index 3 resolves to the data pointer plus 48. The index is not range-checked here.
  /// </summary>
  internal static unsafe DataModel_IAlgo.ErrorWithParam* MemBlockValue(ErrorWithParamVector.MemBlock* e,
    int theIndex)
  {
    return (DataModel_IAlgo.ErrorWithParam*) (*(int*) ((IntPtr) e + 20) + theIndex * 16 /*0x10*/);
  }

  internal static unsafe DataModel_IAlgo.ErrorWithParam* MemBlockChangeValue(ErrorWithParamVector.MemBlock* e,
    int theIndex)
  {
    return (DataModel_IAlgo.ErrorWithParam*) (*(int*) ((IntPtr) e + 20) + theIndex * 16 /*0x10*/);
  }

  /// <summary>
  /// Bit 0 of flags decides whether the 4-byte handle storage is freed after the destroy step. With
  /// flags 0 only the destroy runs. The pointer e is returned in both cases.
  /// </summary>
  internal static unsafe void* DeleteCurveHandle(Handle_PhGeom_Curve* e, uint flags)
  {
    Module1.DestroyCurveHandle(e);
    if ((flags & 1U) != 0U)
    {
      FreeSizedMemory((void*) e, 4U);
    }
    return (void*) e;
  }

  /// <summary>
  /// The selected count is the int at offset 4, returned as uint.
  /// </summary>
  internal static unsafe uint OffsetSelectorNbSelected(OffsetTree.Selector* e)
  {
    return (uint) *(int*) ((IntPtr) e + 4);
  }

  internal static unsafe uint CurveSelectorNbSelected(CurveElementTree.Selector* e)
  {
    return (uint) *(int*) ((IntPtr) e + 4);
  }

  /// <summary>
  /// An offset-tree node is 40 bytes: a float box at 0, the element at 16, and a child-array
  /// pointer at 32. A zero child pointer marks a leaf.
  /// </summary>
  internal static unsafe uint OffsetTreeNodeIsLeaf(OffsetTree.TreeNode* e)
  {
    int result;
    if (*(int*) ((IntPtr) e + 32 /*0x20*/) == 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  internal static unsafe Bnd_B2f* OffsetTreeNodeBox(OffsetTree.TreeNode* e)
  {
    return (Bnd_B2f*) e;
  }

  internal static unsafe Mill2D_ElemOffset* OffsetTreeNodeObject(OffsetTree.TreeNode* e)
  {
    return (Mill2D_ElemOffset*) ((IntPtr) e + 16);
  }

  /// <summary>
  /// Children are laid out contiguously in 40-byte steps, so child 1 is at the child pointer plus
  /// 40. This is only meaningful for non-leaf nodes.
  /// </summary>
  internal static unsafe OffsetTree.TreeNode* OffsetTreeNodeChild(OffsetTree.TreeNode* e, int index)
  {
    return (OffsetTree.TreeNode*) (*(int*) ((IntPtr) e + 32 /*0x20*/) + index * 40);
  }

  /// <summary>
  /// Curve-tree nodes are 32 bytes, with the child-array pointer at offset 24. A zero value there
  /// marks a leaf.
  /// </summary>
  internal static unsafe uint CurveTreeNodeIsLeaf(CurveElementTree.TreeNode* e)
  {
    int result;
    if (*(int*) ((IntPtr) e + 24) == 0)
    {
      result = 1;
    }
    else
    {
      result = 0;
    }
    return (uint) result;
  }

  internal static unsafe Bnd_B2f* CurveTreeNodeBox(CurveElementTree.TreeNode* e)
  {
    return (Bnd_B2f*) e;
  }

  internal static unsafe PhGeom_CurveElement* CurveTreeNodeObject(CurveElementTree.TreeNode* e)
  {
    return (PhGeom_CurveElement*) ((IntPtr) e + 16);
  }

  /// <summary>
  /// Child nodes follow each other in 32-byte steps, so child 1 is at the child pointer plus 32.
  /// </summary>
  internal static unsafe CurveElementTree.TreeNode* CurveTreeNodeChild(CurveElementTree.TreeNode* e, int index)
  {
    return (CurveElementTree.TreeNode*) (*(int*) ((IntPtr) e + 24) + index * 32 /*0x20*/);
  }

  /// <summary>
  /// This is the smallest positive normalized double under IEEE 754. Subnormal values below it
  /// still exist.
  /// </summary>
  internal static double RealSmall()
  {
    return 2.2250738585072014E-308;
  }

  /// <summary>
  /// The incremental allocator handle is initialised through its base-allocator handle.
  /// </summary>
  internal static unsafe Handle_NCollection_IncAllocator* InitIncAllocatorHandle(
    Handle_NCollection_IncAllocator* e,
    NCollection_IncAllocator* anItem)
  {
    InitBaseAllocatorHandle((Handle_NCollection_BaseAllocator*) e, (NCollection_BaseAllocator*) anItem);
    return e;
  }

  internal static double MinPositiveReal()
  {
    return Module1.RealSmall();
  }

  internal static unsafe gp_XYZ* InitXYZ(gp_XYZ* e)
  {
    *(double*) e = 0.0;
    *(double*) ((IntPtr) e + 8) = 0.0;
    *(double*) ((IntPtr) e + 16 /*0x10*/) = 0.0;
    return e;
  }

  internal static unsafe void SetX(gp_XYZ* e, double X)
  {
    *(double*) e = X;
  }

  internal static unsafe void SetY(gp_XYZ* e, double Y)
  {
    *(double*) ((IntPtr) e + 8) = Y;
  }

  internal static unsafe void SetZ(gp_XYZ* e, double Z)
  {
    *(double*) ((IntPtr) e + 16 /*0x10*/) = Z;
  }

  internal static unsafe double GetX(gp_XYZ* e)
  {
    return *(double*) e;
  }

  internal static unsafe double GetY(gp_XYZ* e)
  {
    return *(double*) ((IntPtr) e + 8);
  }

  internal static unsafe double GetZ(gp_XYZ* e)
  {
    return *(double*) ((IntPtr) e + 16 /*0x10*/);
  }

  /// <summary>
  /// Euclidean length, the square root of x² + y² + z². For example, (3, 4, 0) gives 5.
  /// </summary>
  internal static unsafe double Modulus(gp_XYZ* e)
  {
    return Math.Sqrt(*(double*) e * *(double*) e + *(double*) ((IntPtr) e + 8) * *(double*) ((IntPtr) e + 8) + *(double*) ((IntPtr) e + 16 /*0x10*/) * *(double*) ((IntPtr) e + 16 /*0x10*/));
  }

  /// <summary>
  /// Replaces e with e × Right in place. The new X and Y are held in locals because the Z line
  /// still needs the old X and Y. For example, (1, 0, 0) × (0, 1, 0) gives x = 0, y = 0, z = 1.
  /// </summary>
  internal static unsafe void Cross(gp_XYZ* e, gp_XYZ* Right)
  {
    double y;
    double x = *(double*) ((IntPtr) e + 8) * *(double*) ((IntPtr) Right + 16 /*0x10*/) - *(double*) ((IntPtr) e + 16 /*0x10*/) * *(double*) ((IntPtr) Right + 8);
    y = *(double*) ((IntPtr) e + 16 /*0x10*/) * *(double*) Right - *(double*) e * *(double*) ((IntPtr) Right + 16 /*0x10*/);
    *(double*) ((IntPtr) e + 16 /*0x10*/) = *(double*) e * *(double*) ((IntPtr) Right + 8) - *(double*) ((IntPtr) e + 8) * *(double*) Right;
    *(double*) e = x;
    *(double*) ((IntPtr) e + 8) = y;
  }

  /// <summary>
  /// Replaces e with e × (Coord1 × Coord2) in place, expanding the inner cross product in each
  /// term. For e = (1, 0, 0), Coord1 = (1, 0, 0) and Coord2 = (0, 1, 0), the inner product is (0,
  /// 0, 1) and e becomes (0, -1, 0).
  /// </summary>
  internal static unsafe void CrossCross(gp_XYZ* e, gp_XYZ* Coord1, gp_XYZ* Coord2)
  {
    double y;
    double x = *(double*) ((IntPtr) e + 8) * (*(double*) Coord1 * *(double*) ((IntPtr) Coord2 + 8) - *(double*) ((IntPtr) Coord1 + 8) * *(double*) Coord2) - *(double*) ((IntPtr) e + 16 /*0x10*/) * (*(double*) ((IntPtr) Coord1 + 16 /*0x10*/) * *(double*) Coord2 - *(double*) Coord1 * *(double*) ((IntPtr) Coord2 + 16 /*0x10*/));
    y = *(double*) ((IntPtr) e + 16 /*0x10*/) * (*(double*) ((IntPtr) Coord1 + 8) * *(double*) ((IntPtr) Coord2 + 16 /*0x10*/) - *(double*) ((IntPtr) Coord1 + 16 /*0x10*/) * *(double*) ((IntPtr) Coord2 + 8)) - *(double*) e * (*(double*) Coord1 * *(double*) ((IntPtr) Coord2 + 8) - *(double*) ((IntPtr) Coord1 + 8) * *(double*) Coord2);
    *(double*) ((IntPtr) e + 16 /*0x10*/) = *(double*) e * (*(double*) ((IntPtr) Coord1 + 16 /*0x10*/) * *(double*) Coord2 - *(double*) Coord1 * *(double*) ((IntPtr) Coord2 + 16 /*0x10*/)) - *(double*) ((IntPtr) e + 8) * (*(double*) ((IntPtr) Coord1 + 8) * *(double*) ((IntPtr) Coord2 + 16 /*0x10*/) - *(double*) ((IntPtr) Coord1 + 16 /*0x10*/) * *(double*) ((IntPtr) Coord2 + 8));
    *(double*) e = x;
    *(double*) ((IntPtr) e + 8) = y;
  }

  /// <summary>
  /// No guard against zero: under IEEE doubles a zero Scalar gives infinities, or NaN for zero
  /// components, and no exception is thrown.
  /// </summary>
  internal static unsafe void Divide(gp_XYZ* e, double Scalar)
  {
    *(double*) e = *(double*) e / Scalar;
    *(double*) ((IntPtr) e + 8) = *(double*) ((IntPtr) e + 8) / Scalar;
    *(double*) ((IntPtr) e + 16 /*0x10*/) = *(double*) ((IntPtr) e + 16 /*0x10*/) / Scalar;
  }

  /// <summary>
  /// Writes the shared static SecondEpsilon with the same 1e-7 used for FirstEpsilon.
  /// </summary>
  internal static void InitSecondEpsilon()
  {
    SecondEpsilon = Module1.RealEpsilon();
  }

  internal static void InitSecondSquareEpsilon()
  {
    SecondSquareEpsilon = Module1.RealEpsilon() * Module1.RealEpsilon();
  }

  /// <summary>
  /// The 3D float box uses the 2D scheme extended by one axis. The centre is at offsets 0, 4 and 8
  /// and the half-extents at 12, 16 and 20. Clearing sets the centre to 1e30 and the half-extents
  /// to -1e30.
  /// </summary>
  internal static unsafe Bnd_B3f* InitB3f(Bnd_B3f* e)
  {
    Module1.ClearB3f(e);
    return e;
  }

  internal static unsafe void ClearB3f(Bnd_B3f* e)
  {
    *(float*) e = 1E+30f;
    *(float*) ((IntPtr) e + 4) = 1E+30f;
    *(float*) ((IntPtr) e + 8) = 1E+30f;
    *(float*) ((IntPtr) e + 12) = -1E+30f;
    *(float*) ((IntPtr) e + 16 /*0x10*/) = -1E+30f;
    *(float*) ((IntPtr) e + 20) = -1E+30f;
  }

  /// <summary>
  /// Centre minus half-extent on each axis. For example, centre (1, 1, 1) with half-extents (1, 2,
  /// 3) gives (0, -1, -2).
  /// </summary>
  internal static unsafe gp_XYZ* B3fCornerMin(Bnd_B3f* e, gp_XYZ* i)
  {
    Module1.InitXYZ(i, (double) *(float*) e - (double) *(float*) ((IntPtr) e + 12), (double) *(float*) ((IntPtr) e + 4) - (double) *(float*) ((IntPtr) e + 16 /*0x10*/), (double) *(float*) ((IntPtr) e + 8) - (double) *(float*) ((IntPtr) e + 20));
    gp_XYZ* gpXyz = i;
    return gpXyz;
  }

  /// <summary>
  /// Centre plus half-extent on each axis. The same box gives (2, 3, 4).
  /// </summary>
  internal static unsafe gp_XYZ* B3fCornerMax(Bnd_B3f* e, gp_XYZ* i)
  {
    Module1.InitXYZ(i, (double) *(float*) e + (double) *(float*) ((IntPtr) e + 12), (double) *(float*) ((IntPtr) e + 4) + (double) *(float*) ((IntPtr) e + 16 /*0x10*/), (double) *(float*) ((IntPtr) e + 8) + (double) *(float*) ((IntPtr) e + 20));
    gp_XYZ* gpXyz = i;
    return gpXyz;
  }

  internal static unsafe Handle_PhGeom_Curve3D* CopyCurve3DHandle(
    Handle_PhGeom_Curve3D* e,
    Handle_PhGeom_Curve3D* aHandle)
  {
    MakeTransientHandle((Handle_Standard_Transient*) e, (Handle_Standard_Transient*) aHandle);
    return e;
  }

  internal static unsafe void DestroyPenFormatObjectHandle(Handle_PenFormatData_Object* e)
  {
    DiscardTransientHandle((Handle_Standard_Transient*) e);
  }

  /// <summary>
  /// The three packed maps lie in the tool at offsets 80, 108 and 136, 28 bytes apart.
  /// </summary>
  internal static unsafe TColStd_PackedMapOfInteger* ToolFirstMap(Mill2D_Tool* e)
  {
    return (TColStd_PackedMapOfInteger*) ((IntPtr) e + 80);
  }

  internal static unsafe TColStd_PackedMapOfInteger* ToolSecondMap(Mill2D_Tool* e)
  {
    return (TColStd_PackedMapOfInteger*) ((IntPtr) e + 108);
  }

  internal static unsafe TColStd_PackedMapOfInteger* ToolThirdMap(Mill2D_Tool* e)
  {
    return (TColStd_PackedMapOfInteger*) ((IntPtr) e + 136);
  }

  /// <summary>
  /// Reads the base list embedded at offset 12, the same offset used by CurveListSize and
  /// PointListSize.
  /// </summary>
  internal static unsafe int ListSize(du* e)
  {
    return BaseListSize((NCollection_BaseList*) ((IntPtr) e + 12));
  }
}
