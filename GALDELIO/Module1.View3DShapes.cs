/*
 * Thin unsafe helpers over native 3D modelling and viewer objects, reached through raw pointers
 * and fixed byte offsets. Most methods cast a typed handle or object to a base type and forward to
 * one shared routine, so the release and assign chains for views, drawers, filters and shapes end
 * in a base call. Vector helpers read X, Y and Z as doubles at offsets 0, 8 and 16 and write
 * results through SetCoord into a target the caller supplies. The map helpers share one layout for
 * the embedded base map: the bucket array pointer first, the bucket count at 16 and the element
 * count at 20. Their bind routines resize, hash, walk a bucket chain and then prepend a new node.
 * Iterators keep their current node in a single word that the has-more checks test for zero.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Attaches anItem to the handle through the shared-handle base routine and returns the same
    /// handle so calls can be chained, as the other Assign helpers here do.
    /// </summary>
    internal unsafe static Handle_TopoDS_TShape* AssignTShape(Handle_TopoDS_TShape* theHandle, TopoDS_TShape* anItem) {
        AssignSharedHandle((Handle_MMgt_TShared*)theHandle, (MMgt_TShared*)anItem);
        return theHandle;
    }
    
    /// <summary>
    /// AssignLocation relies on this to copy a location's item list; the result is whatever
    /// AssignItemLocations returns.
    /// </summary>
    internal unsafe static TopLoc_SListOfItemLocation* AppendLocations(TopLoc_SListOfItemLocation* theThis, TopLoc_SListOfItemLocation* Other) {
        TopLoc_SListOfItemLocation* result = AssignItemLocations(theThis, Other);
        return result;
    }
    
    /// <summary>
    /// The location is passed as an item list at the same address, so the list is taken to begin at
    /// offset 0 of the location.
    /// </summary>
    internal unsafe static void ReleaseLocation(TopLoc_Location* theThis) {
        ReleaseItemLocations((TopLoc_SListOfItemLocation*)theThis);
    }
    
    internal unsafe static void ClearShapeList(TopoDS_ListOfShape* theThis) {
        ClearShapeListItems(theThis);
    }
    
    /// <summary>
    /// The iterator's first word is its current position: any nonzero value means an item remains,
    /// and zero means the end.
    /// </summary>
    internal unsafe static uint ShapeListHasMore(TopoDS_ListIteratorOfListOfShape* theThis) {
        int hasMore;
        if (*(int*)theThis != 0) {
            hasMore = 1;
        } else {
            hasMore = 0;
        }
        uint result = (uint)hasMore;
        return result;
    }
    
    /// <summary>
    /// Bit 3 (value 8) of the flag word at offset 16 holds this state, and other bits are kept.
    /// Flags 13 with C = 0 become 13 &amp; -9 = 5; with any nonzero C they become 13 | 8 = 13.
    /// </summary>
    internal unsafe static void SetFreeFlag(TopoDS_TShape* theThis, uint C) {
        if (C != 0U) {
            *(int*)((byte*)theThis + 16) = *(int*)((byte*)theThis + 16) | 8;
        } else {
            *(int*)((byte*)theThis + 16) = *(int*)((byte*)theThis + 16) & -9;
        }
    }
    
    /// <summary>
    /// The value is the result of IsTransientNull on the shape viewed as a transient handle, not a
    /// count read from the shape.
    /// </summary>
    internal unsafe static uint GetReferenceCount(TopoDS_Shape* theThis) {
        uint result = IsTransientNull((Handle_Standard_Transient*)theThis);
        return result;
    }
    
    /// <summary>
    /// The shape's location is stored at byte offset 4 and is replaced in place through
    /// AssignLocation rather than swapped as a pointer.
    /// </summary>
    internal unsafe static void SetShapeLocation(TopoDS_Shape* theThis, TopLoc_Location* Loc) {
        AssignLocation((TopLoc_Location*)((byte*)theThis + 4), Loc);
    }
    
    /// <summary>
    /// Copies Other's item list into theThis and returns theThis, ignoring the return value of
    /// AppendLocations.
    /// </summary>
    internal unsafe static TopLoc_Location* AssignLocation(TopLoc_Location* theThis, TopLoc_Location* Other) {
        AppendLocations((TopLoc_SListOfItemLocation*)theThis, (TopLoc_SListOfItemLocation*)Other);
        TopLoc_Location* result = theThis;
        return result;
    }
    
    /// <summary>
    /// Resolves the handle to its object via GetTransientObject; the cast assumes the handle really
    /// refers to a machine entity.
    /// </summary>
    internal unsafe static DataModel_IMachineEntity* GetMachineEntity(Handle_DataModel_IMachineEntity* theHandle) {
        DataModel_IMachineEntity* result = (DataModel_IMachineEntity*) GetTransientObject((Handle_Standard_Transient*)theHandle);
        return result;
    }
    
    /// <summary>
    /// Nestable and machine-entity handles are released by reinterpreting them down to the
    /// data-model object handle, so both end in ReleaseDataModelObject.
    /// </summary>
    internal unsafe static void ReleaseNestable(Handle_DataModel_INestable* theHandle) {
        ReleaseDataModelObject((Handle_DataModel_IObject*)theHandle);
    }
    
    internal unsafe static void ReleaseMachineEntity(Handle_DataModel_IMachineEntity* theHandle) {
        ReleaseNestable((Handle_DataModel_INestable*)theHandle);
    }
    
    internal unsafe static Handle_TopoDS_TCompound* AssignCompound(Handle_TopoDS_TCompound* theHandle, TopoDS_TCompound* anItem) {
        AssignTShape((Handle_TopoDS_TShape*)theHandle, (TopoDS_TShape*)anItem);
        return theHandle;
    }
    
    internal unsafe static void ReleaseCompoundTShape(TopoDS_TCompound* theThis) {
        ReleaseTShapeBase((TopoDS_TShape*)theThis);
    }
    
    internal unsafe static TopoDS_Compound* ReleaseCompound(TopoDS_Compound* theThis) {
        InitShape((TopoDS_Shape*)theThis);
        return theThis;
    }
    
    internal unsafe static void ReleaseCompoundHandle(Handle_TopoDS_TCompound* theHandle) {
        ReleaseTShape((Handle_TopoDS_TShape*)theHandle);
    }
    
    /// <summary>
    /// Runs the context's teardown first and frees its memory only when bit 0 of Flags is set. With
    /// Flags 0 the object is torn down but its storage is left alone. The incoming pointer is
    /// returned either way.
    /// </summary>
    internal unsafe static void* DeleteSurfaceContext(AISObject_SurfaceContext* theThis, uint Flags) {
        DestroySurfaceContext(theThis);
        if ((Flags & 1U) != 0) {
            delete(theThis);
        }
        void* result = theThis;
        return result;
    }
    
    internal unsafe static void ReleaseTriangulation(Handle_Poly_Triangulation* theHandle) {
        ReleaseSharedHandle((Handle_MMgt_TShared*)theHandle);
    }
    
    internal unsafe static void ReleaseCompoundShapeRef(TopoDS_Compound* theThis) {
        ReleaseShapeBase((TopoDS_Shape*)theThis);
    }
    
    /// <summary>
    /// Keeps the low 16 bits: 0x12345678 gives 0x5678, and -1 gives 65535.
    /// </summary>
    internal static int LowWord(int word) {
        int result = word & 65535;
        return result;
    }
    
    /// <summary>
    /// The shift is arithmetic, so the sign carries into the result: 0x12345678 gives 0x1234, but
    /// -1 gives -1, not 65535.
    /// </summary>
    internal static int HighWord(int word) {
        int result = word >> 16;
        return result;
    }
    
    /// <summary>
    /// Wraps the native pow routine; no range checks are made on Value or P.
    /// </summary>
    internal static double Pow(double Value, double P) {
        double result = pow(Value, P);
        return result;
    }
    
    /// <summary>
    /// The work is done by CopyColor on theThis and Other, and its return value is passed through
    /// unchanged.
    /// </summary>
    internal unsafe static Quantity_Color* MixColor(Quantity_Color* theThis, Quantity_Color* Other) {
        Quantity_Color* result = CopyColor(theThis, Other);
        return result;
    }
    
    /// <summary>
    /// All three sums are computed as call arguments before SetCoord writes, so theResult may be
    /// the same object as either input.
    /// </summary>
    internal unsafe static gp_XYZ* AddXYZ(gp_XYZ* theThis, gp_XYZ* theResult, gp_XYZ* Other) {
        SumXYZInto(theThis, theResult, Other);
        gp_XYZ* result = theResult;
        return result;
    }
    
    internal unsafe static gp_XYZ* CrossXYZ(gp_XYZ* theThis, gp_XYZ* theResult, gp_XYZ* Right) {
        CrossXYZInto(theThis, theResult, Right);
        gp_XYZ* result = theResult;
        return result;
    }
    
    /// <summary>
    /// The result comes straight from DotProduct, with no normalisation of either vector.
    /// </summary>
    internal unsafe static double DotXYZ(gp_XYZ* theThis, gp_XYZ* Other) {
        double result = DotProduct(theThis, Other);
        return result;
    }
    
    /// <summary>
    /// Writes the three doubles directly at offsets 0, 8 and 16 instead of going through SetCoord,
    /// which fixes the gp_XYZ layout as X, Y, Z in that order.
    /// </summary>
    internal unsafe static void SetXYZ(gp_XYZ* theThis, double theX, double theY, double theZ) {
        *(double*)theThis = theX;
        *(double*)((byte*)theThis + 8) = theY;
        *(double*)((byte*)theThis + 16) = theZ;
    }
    
    internal unsafe static gp_XYZ* SumXYZInto(gp_XYZ* theThis, gp_XYZ* theResult, gp_XYZ* Other) {
        SetCoord(theResult, *(double*)theThis + *(double*)Other, *(double*)((byte*)theThis + 8) + *(double*)((byte*)Other + 8), *(double*)((byte*)theThis + 16) + *(double*)((byte*)Other + 16));
        gp_XYZ* result = theResult;
        return result;
    }
    
    /// <summary>
    /// Right-handed cross product theThis × Right. For (1,0,0) × (0,1,0) the components are 0*0 -
    /// 0*1 = 0, 0*0 - 1*0 = 0 and 1*1 - 0*0 = 1, giving (0,0,1). Every component is computed before
    /// SetCoord writes, so theResult may alias an input.
    /// </summary>
    internal unsafe static gp_XYZ* CrossXYZInto(gp_XYZ* theThis, gp_XYZ* theResult, gp_XYZ* Right) {
        SetCoord(theResult, *(double*)((byte*)theThis + 8) * *(double*)((byte*)Right + 16) - *(double*)((byte*)theThis + 16) * *(double*)((byte*)Right + 8), *(double*)((byte*)theThis + 16) * *(double*)Right - *(double*)theThis * *(double*)((byte*)Right + 16), *(double*)theThis * *(double*)((byte*)Right + 8) - *(double*)((byte*)theThis + 8) * *(double*)Right);
        gp_XYZ* result = theResult;
        return result;
    }
    
    /// <summary>
    /// Scales each component by Scalar into theResult: (1,-2,3) with Scalar 2 gives (2,-4,6), and
    /// Scalar 0 gives the zero vector.
    /// </summary>
    internal unsafe static gp_XYZ* MultiplyXYZ(gp_XYZ* theThis, gp_XYZ* theResult, double Scalar) {
        SetCoord(theResult, *(double*)theThis * Scalar, *(double*)((byte*)theThis + 8) * Scalar, *(double*)((byte*)theThis + 16) * Scalar);
        gp_XYZ* result = theResult;
        return result;
    }
    
    /// <summary>
    /// Does the same as MultiplyXYZ with the parameters reordered: the target comes first and the
    /// source vector last.
    /// </summary>
    internal unsafe static gp_XYZ* ScaleXYZInto(gp_XYZ* theResult, double Scalar, gp_XYZ* Coord1) {
        MultiplyXYZ(Coord1, theResult, Scalar);
        gp_XYZ* result = theResult;
        return result;
    }
    
    /// <summary>
    /// Returns the same address under a new type, so no copy is made, and writes through the result
    /// change the direction in place.
    /// </summary>
    internal unsafe static gp_XYZ* DirToXYZ(gp_Dir* theThis) {
        gp_XYZ* result = (gp_XYZ*)theThis;
        return result;
    }
    
    /// <summary>
    /// Treats the point as a bare gp_XYZ at offset 0; the X, Y and Z setters below rely on the same
    /// layout.
    /// </summary>
    internal unsafe static gp_Pnt* ResetPoint(gp_Pnt* theThis) {
        InitXYZ((gp_XYZ*)theThis);
        return theThis;
    }
    
    internal unsafe static void SetPointX(gp_Pnt* theThis, double X) {
        SetXCoord((gp_XYZ*)theThis, X);
    }
    
    internal unsafe static void SetPointY(gp_Pnt* theThis, double Y) {
        SetYCoord((gp_XYZ*)theThis, Y);
    }
    
    internal unsafe static void SetPointZ(gp_Pnt* theThis, double Z) {
        SetZCoord((gp_XYZ*)theThis, Z);
    }
    
    /// <summary>
    /// Copies the list's first word into the iterator's first word and zeroes the iterator's second
    /// word; nothing else in the list is read.
    /// </summary>
    internal unsafe static void InitListIterator(NCollection_BaseList.Iterator* theThis, NCollection_BaseList* theList) {
        *(int*)theThis = *(int*)theList;
        *(int*)((byte*)theThis + 4) = 0;
    }
    
    /// <summary>
    /// ReleaseV3dView, ReleaseOrthographicView and ReleaseNisView all end here, so clearing any of
    /// those view handles is one ClearSharedHandle call on the same address.
    /// </summary>
    internal unsafe static Handle_Viewer_View* ReleaseViewerView(Handle_Viewer_View* theHandle) {
        ClearSharedHandle((Handle_MMgt_TShared*)theHandle);
        return theHandle;
    }
    
    internal unsafe static Handle_V3d_View* ReleaseV3dView(Handle_V3d_View* theHandle) {
        ReleaseViewerView((Handle_Viewer_View*)theHandle);
        return theHandle;
    }
    
    internal unsafe static Handle_V3d_OrthographicView* ReleaseOrthographicView(Handle_V3d_OrthographicView* theHandle) {
        ReleaseV3dView((Handle_V3d_View*)theHandle);
        return theHandle;
    }
    
    internal unsafe static V3d_Viewer* GetViewerObject(Handle_V3d_Viewer* theHandle) {
        V3d_Viewer* result = (V3d_Viewer*) GetTransientObject((Handle_Standard_Transient*)theHandle);
        return result;
    }
    
    internal unsafe static Visual3d_ViewManager* GetViewManager(Handle_Visual3d_ViewManager* theHandle) {
        Visual3d_ViewManager* result = (Visual3d_ViewManager*) GetTransientObject((Handle_Standard_Transient*)theHandle);
        return result;
    }
    
    /// <summary>
    /// Bit 0 of the flag word at offset 636 holds theTop, and only theTop's low bit is used: theTop
    /// = 2 clears the bit and theTop = 3 sets it. Other bits are preserved, including the one
    /// SetSecondFlag writes.
    /// </summary>
    internal unsafe static void SetTopFlag(NIS_View* theThis, uint theTop) {
        *(int*)((byte*)theThis + 636) = (*(int*)((byte*)theThis + 636) & -2 | ((int)theTop & 1));
    }
    
    internal unsafe static Handle_NIS_View* ReleaseNisView(Handle_NIS_View* theHandle) {
        ReleaseOrthographicView((Handle_V3d_OrthographicView*)theHandle);
        return theHandle;
    }
    
    /// <summary>
    /// AssignTransient is given aHandle's object, so both handles then refer to the same object.
    /// The data-model, triangulated and screen-drawer handle assigns follow the same pattern.
    /// </summary>
    internal unsafe static Handle_NIS_View* AssignNisView(Handle_NIS_View* theHandle, Handle_NIS_View* aHandle) {
        AssignTransient((Handle_Standard_Transient*)theHandle, GetTransientAccess((Handle_Standard_Transient*)aHandle));
        Handle_NIS_View* result = theHandle;
        return result;
    }
    
    /// <summary>
    /// Returns the address of the filter handle embedded at offset 240, not a copy, so callers see
    /// later changes made by SetSelectFilter.
    /// </summary>
    internal unsafe static Handle_NIS_SelectFilter* GetSelectFilterHandle(NIS_InteractiveContext* theThis) {
        Handle_NIS_SelectFilter* result = (Handle_NIS_SelectFilter*)((byte*)theThis + 240);
        return result;
    }
    
    /// <summary>
    /// Overwrites the embedded handle at offset 240 with theFilter via CopySelectFilterHandle.
    /// </summary>
    internal unsafe static void SetSelectFilter(NIS_InteractiveContext* theThis, Handle_NIS_SelectFilter* theFilter) {
        CopySelectFilterHandle((Handle_NIS_SelectFilter*)((byte*)theThis + 240), theFilter);
    }
    
    internal unsafe static void ReleasePrimitiveFilterBase(AISSelect_PrimitiveFilter* theThis) {
        ReleaseSelectFilterObject((NIS_SelectFilter*)theThis);
    }
    
    internal unsafe static Handle_AISSelect_PrimitiveFilter* AssignPrimitiveFilter(Handle_AISSelect_PrimitiveFilter* theHandle, AISSelect_PrimitiveFilter* anItem) {
        AssignSelectFilterHandle((Handle_NIS_SelectFilter*)theHandle, (NIS_SelectFilter*)anItem);
        return theHandle;
    }
    
    /// <summary>
    /// The view mapping holds a real-array handle at offset 72; only that handle is released here.
    /// </summary>
    internal unsafe static void ReleaseMappingArray(Visual3d_ViewMapping* theThis) {
        ReleaseRealArray((Handle_TColStd_HArray2OfReal*)((byte*)theThis + 72));
    }
    
    internal unsafe static void ReleaseRealArray(Handle_TColStd_HArray2OfReal* theHandle) {
        ReleaseSharedHandle((Handle_MMgt_TShared*)theHandle);
    }
    
    internal unsafe static void ReleasePrimitiveFilterHandle(Handle_AISSelect_PrimitiveFilter* theHandle) {
        ReleaseSelectFilter((Handle_NIS_SelectFilter*)theHandle);
    }
    
    internal unsafe static void ReleaseViewer(Handle_V3d_Viewer* theHandle) {
        ReleaseBaseViewer((Handle_Viewer_Viewer*)theHandle);
    }
    
    internal unsafe static void ReleaseViewManager(Handle_Visual3d_ViewManager* theHandle) {
        ReleaseStructureManager((Handle_Graphic3d_StructureManager*)theHandle);
    }
    
    /// <summary>
    /// A map iterator counts as positioned while its word at offset 12 is nonzero. The string,
    /// object and data map iterators all delegate here with their base iterator at offset 4.
    /// </summary>
    internal unsafe static uint IteratorHasMore2(NCollection_BaseMap.Iterator* theThis) {
        int hasMore;
        if (*(int*)((byte*)theThis + 12) != 0) {
            hasMore = 1;
        } else {
            hasMore = 0;
        }
        uint result = (uint)hasMore;
        return result;
    }
    
    /// <summary>
    /// The bucket count is the word at offset 16 of the base map, and the element count is the word
    /// at offset 20.
    /// </summary>
    internal unsafe static int GetNbBuckets(NCollection_BaseMap* theThis) {
        int result = *(int*)((byte*)theThis + 16);
        return result;
    }
    
    internal unsafe static int GetMapSize(NCollection_BaseMap* theThis) {
        int result = *(int*)((byte*)theThis + 20);
        return result;
    }
    
    /// <summary>
    /// Empty means the element count at offset 20 is zero, whether or not buckets exist.
    /// </summary>
    internal unsafe static uint IsMapEmpty(NCollection_BaseMap* theThis) {
        int isEmpty;
        if (*(int*)((byte*)theThis + 20) == 0) {
            isEmpty = 1;
        } else {
            isEmpty = 0;
        }
        uint result = (uint)isEmpty;
        return result;
    }
    
    /// <summary>
    /// Sets up a map with no storage: the bucket pointer at offset 0 and the words at 4 and 12 are
    /// zeroed, the requested bucket count goes to 16, and the size at 20 starts at 0. Because the
    /// size is zero, the first bind sees NeedsResize as true and resizes then.
    /// </summary>
    internal unsafe static NCollection_BaseMap* InitMap(NCollection_BaseMap* theThis, int NbBuckets, uint single) {
        *(int*)theThis = 0;
        *(int*)((byte*)theThis + 4) = 0;
        uint isMultiple;
        // The word at offset 8 stores the inverse of single: single = 0 stores 1, and any nonzero
        // single stores 0.
        if (single == 0) {
            isMultiple = 1U;
        } else {
            isMultiple = 0U;
        }
        *(int*)((byte*)theThis + 8) = (int)isMultiple;
        *(int*)((byte*)theThis + 12) = 0;
        *(int*)((byte*)theThis + 16) = NbBuckets;
        *(int*)((byte*)theThis + 20) = 0;
        return theThis;
    }
    
    /// <summary>
    /// No resize is reported only for a non-empty map whose word at 12 is nonzero or whose size
    /// does not exceed the bucket count. With 101 buckets and a zero word at 12, size 101 needs no
    /// resize but size 102 does. An empty map always reports one.
    /// </summary>
    internal unsafe static uint NeedsResize(NCollection_BaseMap* theThis) {
        uint needsResize;
        if (IsMapEmpty(theThis) == 0 && (*(int*)((byte*)theThis + 12) != 0 || *(int*)((byte*)theThis + 20) <= *(int*)((byte*)theThis + 16))) {
            needsResize = 0U;
        } else {
            needsResize = 1U;
        }
        uint result = needsResize;
        return result;
    }
    
    /// <summary>
    /// The bind routines call this only after a new node is linked in; a duplicate key returns
    /// before reaching it.
    /// </summary>
    internal unsafe static void IncrementSize(NCollection_BaseMap* theThis) {
        *(int*)((byte*)theThis + 20) = *(int*)((byte*)theThis + 20) + 1;
    }
    
    /// <summary>
    /// Applies the same test as IsMapEmpty to the basic-map layout: the count at offset 20 is zero.
    /// </summary>
    internal unsafe static uint IsBasicMapEmpty(TCollection_BasicMap* theThis) {
        int isEmpty;
        if (*(int*)((byte*)theThis + 20) == 0) {
            isEmpty = 1;
        } else {
            isEmpty = 0;
        }
        uint result = (uint)isEmpty;
        return result;
    }
    
    /// <summary>
    /// A packed map is read through the basic-map layout, so its emptiness is that same count test.
    /// </summary>
    internal unsafe static int IsPackedMapEmpty(TColStd_PackedMapOfInteger* theThis) {
        int result = (int)IsBasicMapEmpty((TCollection_BasicMap*)theThis);
        return result;
    }
    
    /// <summary>
    /// Forwards to AdvanceStringMapIterator with the iterator viewed as its base type.
    /// </summary>
    internal unsafe static void ResetListIterator(StringKeyMap.Iterator* theThis) {
        AdvanceStringMapIterator((StringKeyMapBase.Iterator*)theThis);
    }
    
    /// <summary>
    /// The string's first word is read as the pointer to its characters, so the returned pointer
    /// refers to the string's own storage.
    /// </summary>
    internal unsafe static sbyte* GetAsciiStr(TCollection_AsciiString* theThis) {
        sbyte* result = (sbyte*) (*(int*)theThis);
        return result;
    }
    
    internal unsafe static void ClearExtendedString(TCollection_ExtendedString* theThis) {
        ClearExtendedStringData(theThis);
    }
    
    /// <summary>
    /// Writes bit 1 (value 2) of the word at offset 636 that SetTopFlag also uses. theTop = 1 sets
    /// it, and theTop = 2 clears it, because only the low bit is shifted in.
    /// </summary>
    internal unsafe static void SetSecondFlag(NIS_View* theThis, uint theTop) {
        *(int*)((byte*)theThis + 636) = (*(int*)((byte*)theThis + 636) & -3 | (((int)theTop & 1) << 1));
    }
    
    internal unsafe static Handle_DataModel_IDataModel* ReleaseDataModel(Handle_DataModel_IDataModel* theHandle) {
        ClearTransientHandle((Handle_Standard_Transient*)theHandle);
        return theHandle;
    }
    
    internal unsafe static Handle_DataModel_IDataModel* AssignDataModel(Handle_DataModel_IDataModel* theHandle, Handle_DataModel_IDataModel* aHandle) {
        AssignTransient((Handle_Standard_Transient*)theHandle, GetTransientAccess((Handle_Standard_Transient*)aHandle));
        Handle_DataModel_IDataModel* result = theHandle;
        return result;
    }
    
    /// <summary>
    /// Progress-indicator handles are assigned through the shared-handle base;
    /// AssignPenProgressable and AssignProgressable reach here by casting down the chain.
    /// </summary>
    internal unsafe static Handle_Message_ProgressIndicator* AssignProgressIndicator(Handle_Message_ProgressIndicator* theHandle, Message_ProgressIndicator* anItem) {
        AssignSharedHandle((Handle_MMgt_TShared*)theHandle, (MMgt_TShared*)anItem);
        return theHandle;
    }
    
    internal unsafe static Handle_PenFormatData_IProgressable* AssignPenProgressable(Handle_PenFormatData_IProgressable* theHandle, PenFormatData_IProgressable* anItem) {
        AssignProgressIndicator((Handle_Message_ProgressIndicator*)theHandle, (Message_ProgressIndicator*)anItem);
        return theHandle;
    }
    
    internal unsafe static Handle_DataModel_IProgressable* AssignProgressable(Handle_DataModel_IProgressable* theHandle, DataModel_IProgressable* anItem) {
        AssignPenProgressable((Handle_PenFormatData_IProgressable*)theHandle, (PenFormatData_IProgressable*)anItem);
        return theHandle;
    }
    
    internal unsafe static DataModel_IProgressable* GetProgressable(Handle_DataModel_IProgressable* theHandle) {
        DataModel_IProgressable* result = (DataModel_IProgressable*) GetTransientObject((Handle_Standard_Transient*)theHandle);
        return result;
    }
    
    /// <summary>
    /// Writes bit 2 (value 4) of the word at offset 168: -5 clears that bit before isPritalio's low
    /// bit is shifted into it.
    /// </summary>
    internal unsafe static void SetPritalioFlag(AISObject_DisplayContext* theThis, uint isPritalio) {
        *(int*)((byte*)theThis + 168) = (*(int*)((byte*)theThis + 168) & -5 | (((int)isPritalio & 1) << 2));
    }
    
    /// <summary>
    /// Stores the raw context pointer at offset 20 with no handle assignment, so no reference is
    /// taken on the selection context.
    /// </summary>
    internal unsafe static void SetSelectionContext(AISObject_DisplayContext* theThis, AISSelect_SelectionContext* theContext) {
        *(int*)((byte*)theThis + 20) = (int)theContext;
    }
    
    /// <summary>
    /// The cast argument selects the overload that takes a pen-format progressable handle.
    /// </summary>
    internal unsafe static void ReleaseProgressable(Handle_DataModel_IProgressable* theHandle) {
        ReleaseProgressable((Handle_PenFormatData_IProgressable*)theHandle);
    }
    
    internal unsafe static void AppendShapeList(TopoDS_ListOfShape* theThis, TopoDS_ListOfShape* Other) {
        AppendShapeListItems(theThis, Other);
    }
    
    /// <summary>
    /// The selection mode is the int at offset 8, cast directly to the enum with no range check.
    /// </summary>
    internal unsafe static AISSelect_SelectionContext.SelectMode GetSelectMode(AISSelect_SelectionContext* theThis) {
        AISSelect_SelectionContext.SelectMode result = (AISSelect_SelectionContext.SelectMode)(*(int*)((byte*)theThis + 8));
        return result;
    }
    
    /// <summary>
    /// The model's handle is taken to sit at offset 0, so the same address is returned under the
    /// handle type.
    /// </summary>
    internal unsafe static Handle_DataModel_IDataModel* GetDataModelHandle(ModelNative* theModel) {
        Handle_DataModel_IDataModel* result = (Handle_DataModel_IDataModel*)theModel;
        return result;
    }

    internal unsafe static void* DeleteSelectionContext(AISSelect_SelectionContext* theThis, uint Flags) {
        DestroySelectionContext(theThis);
        if ((Flags & 1U) != 0) {
            delete(theThis);
        }
        void* result = theThis;
        return result;
    }
    
    internal unsafe static void* DeleteDisplayContext(AISObject_DisplayContext* theThis, uint Flags) {
        DestroyDisplayContext(theThis);
        if ((Flags & 1U) != 0) {
            delete(theThis);
        }
        void* result = theThis;
        return result;
    }
    
    internal unsafe static void ReleaseDataModelHandle(Handle_DataModel_IDataModel* theHandle) {
        ReleaseTransient((Handle_Standard_Transient*)theHandle);
    }

    /// <summary>
    /// Returns null when theProgress is null. Otherwise the reset and set-value delegates forward
    /// to theProgress, and combining with the still-null fields leaves exactly one target in each.
    /// </summary>
    internal static GALDELIO.Core.OCC.Common.ProgressableCallback createProgressableCallback(GALDELIO.Core.IContracts.IProgressable theProgress)
    {
        GALDELIO.Core.OCC.Common.ProgressableCallback result = null;

        result = null;
        if (theProgress != null)
        {
            result = new GALDELIO.Core.OCC.Common.ProgressableCallback();
            result.DoReset = (GALDELIO.Core.OCC.Common.ProgressableCallback.ResetHandler)System.Delegate.Combine(result.DoReset, new GALDELIO.Core.OCC.Common.ProgressableCallback.ResetHandler(theProgress.Reset));
            result.DoSetValue = (GALDELIO.Core.OCC.Common.ProgressableCallback.SetValueHandler)System.Delegate.Combine(result.DoSetValue, new GALDELIO.Core.OCC.Common.ProgressableCallback.SetValueHandler(theProgress.SetValue));
        }
        return result;
    }

    internal unsafe static void ClearObjectMap(DataModel_MapOfObjectWithSubPart* theThis) {
        ClearObjectMapData((ObjectMap*)theThis);
    }
    
    internal unsafe static void ResetObjectMapIterator(ObjectMap.Iterator* theThis) {
        AdvanceObjectMapBaseIterator((ObjectMapBase.Iterator*)theThis);
    }
    
    internal unsafe static void ResetDataMapIterator(DataMap.Iterator* theThis) {
        AdvanceDataMapBaseIterator((DataMapBase.Iterator*)theThis);
    }
    
    /// <summary>
    /// String map iterators keep their base map iterator at offset 4; this check and the advance
    /// below delegate to it.
    /// </summary>
    internal unsafe static uint ListIteratorHasMore(StringKeyMap.Iterator* theThis) {
        uint result = IteratorHasMore2((NCollection_BaseMap.Iterator*)((byte*)theThis + 4));
        return result;
    }
    
    internal unsafe static void AdvanceListIterator(StringKeyMap.Iterator* theThis) {
        AdvanceMapIterator((NCollection_BaseMap.Iterator*)((byte*)theThis + 4));
    }
    
    /// <summary>
    /// ObjectMap and DataMap embed their base map at offset 12, with the allocator handle at 4, and
    /// size and bucket reads go through that embedded base.
    /// </summary>
    internal unsafe static int GetObjectMapSize(ObjectMap* theThis) {
        int result = GetMapSize((NCollection_BaseMap*)((byte*)theThis + 12));
        return result;
    }
    
    internal unsafe static uint ObjectMapIteratorHasMore(ObjectMap.Iterator* theThis) {
        uint result = IteratorHasMore2((NCollection_BaseMap.Iterator*)((byte*)theThis + 4));
        return result;
    }
    
    internal unsafe static void AdvanceObjectMapIterator(ObjectMap.Iterator* theThis) {
        AdvanceMapIterator((NCollection_BaseMap.Iterator*)((byte*)theThis + 4));
    }
    
    /// <summary>
    /// Binds theKey to theItem and merges on duplicates. An existing key gets theItem's shapes
    /// appended to its list and 0 is returned; a new key gets a node and 1 is returned.
    /// </summary>
    internal unsafe static uint BindShapeList(DataMap* theThis, int* theKey, TopoDS_ListOfShape* theItem) {
        // Resizing comes before hashing, so the bucket index is computed against the bucket count
        // in effect afterwards.
        if (NeedsResize((NCollection_BaseMap*)((byte*)theThis + 12)) != 0) {
            ResizeDataMap(theThis, GetMapSize((NCollection_BaseMap*)((byte*)theThis + 12)));
        }
        // The bucket array is the first word of the embedded base map, read after the optional
        // resize.
        byte* buckets = (byte*)*(int*)((byte*)theThis + 12);
        // The key is hashed into the bucket count's range. Each bucket slot is 4 bytes wide, so
        // bucket 3 is the word at byte 12 of the array.
        int bucket = HashCode(*theKey, GetNbBuckets((NCollection_BaseMap*)((byte*)theThis + 12)));
        DataMap.DataMapNode* node = (DataMap.DataMapNode*)*(int*)(buckets + bucket * 4);
        // Walks the bucket's chain comparing keys; the chain ends at a null next link.
        while (node != null) {
            if (IsEqual(*GetDataNodeKey(node), *theKey) != 0) {
                AppendShapeList(GetNodeItemList((ShapeListNode*)node), theItem);
                uint result = 0;
                return result;
            }
            node = (DataMap.DataMapNode*)*(int*)GetNextNode((NCollection_ListNode*)node);
        }
        // A node takes 16 bytes from the allocator at offset 4: the next link at 0, the shape list
        // from 4 and the key at 12. It is linked in front of the current bucket head, so each
        // bucket lists its newest node first.
        DataMap.DataMapNode* memory = (DataMap.DataMapNode*) AllocateDataMapNode(16U, (Handle_NCollection_BaseAllocator*)((byte*)theThis + 4));
        DataMap.DataMapNode* newNode;
        if (memory != null) {
            newNode = InitDataMapNode(memory, theKey, theItem, (NCollection_ListNode*)*(int*)(buckets + bucket * 4));
        } else {
            newNode = null;
        }
        *(int*)(buckets + bucket * 4) = (int)newNode;
        IncrementSize((NCollection_BaseMap*)((byte*)theThis + 12));
        uint bound = 1;
        return bound;
    }
    
    internal unsafe static int GetDataMapSize(DataMap* theThis) {
        int result = GetMapSize((NCollection_BaseMap*)((byte*)theThis + 12));
        return result;
    }
    
    internal unsafe static uint DataMapIteratorHasMore(DataMap.Iterator* theThis) {
        uint result = IteratorHasMore2((NCollection_BaseMap.Iterator*)((byte*)theThis + 4));
        return result;
    }
    
    internal unsafe static void AdvanceDataMapIterator(DataMap.Iterator* theThis) {
        AdvanceMapIterator((NCollection_BaseMap.Iterator*)((byte*)theThis + 4));
    }
    
    /// <summary>
    /// The selection stamp's list sits at offset 12, and its size comes from the base list routine.
    /// </summary>
    internal unsafe static int GetShapeListSize(SelectionStamp* theThis) {
        int result = GetListSize((NCollection_BaseList*)((byte*)theThis + 12));
        return result;
    }
    
    /// <summary>
    /// Allocates a 12-byte iterator from the list's allocator and starts it on the list at offset
    /// 12; a null allocation gives a null result.
    /// </summary>
    internal unsafe static ShapeEnumList.Iterator* CreateShapeListIterator(SelectionStamp* theThis) {
        ShapeEnumIterator* iterator;
        ShapeEnumIterator* memory = (ShapeEnumIterator*)AllocateIterator(12U, GetListAllocator((ShapeEnumList*)theThis));
        if (memory != null) {
            SelectionStamp* list;
            if (theThis != null) {
                list = (SelectionStamp*)((byte*)theThis + 12);
            } else {
                list = null;
            }
            iterator = InitShapeEnumIterator(memory, (NCollection_BaseList*)list);
        } else {
            iterator = null;
        }
        ShapeEnumList.Iterator* result = (ShapeEnumList.Iterator*) iterator;
        return result;
    }
    
    /// <summary>
    /// Set insertion. An equal key already present makes this return 0 with nothing changed.
    /// Otherwise a 16-byte node is linked at the head of its bucket, the size is bumped and 1 is
    /// returned. It resizes before hashing, in the same order as BindShapeList.
    /// </summary>
    internal unsafe static uint BindObjectKey(ObjectMap* theThis, DataModel_ObjectWithSubPart* K) {
        if (NeedsResize((NCollection_BaseMap*)((byte*)theThis + 12)) != 0) {
            ResizeObjectMap(theThis, GetMapSize((NCollection_BaseMap*)((byte*)theThis + 12)));
        }
        byte* buckets = (byte*)*(int*)((byte*)theThis + 12);
        int bucket = HashCode(K, GetNbBuckets((NCollection_BaseMap*)((byte*)theThis + 12)));
        ObjectMap.MapNode* node = (ObjectMap.MapNode*)*(int*)(buckets + bucket * 4);
        while (node != null) {
            if (IsEqual(GetObjectMapNodeKey(node), K) != 0) {
                uint result = 0;
                return result;
            }
            node = (ObjectMap.MapNode*)*(int*)GetNextNode((NCollection_ListNode*)node);
        }
        ObjectMap.MapNode* memory = (ObjectMap.MapNode*) AllocateObjectMapNode(16U, (Handle_NCollection_BaseAllocator*)((byte*)theThis + 4));
        ObjectMap.MapNode* newNode;
        if (memory != null) {
            newNode = InitObjectMapNode(memory, K, (NCollection_ListNode*)*(int*)(buckets + bucket * 4));
        } else {
            newNode = null;
        }
        *(int*)(buckets + bucket * 4) = (int)newNode;
        IncrementSize((NCollection_BaseMap*)((byte*)theThis + 12));
        uint bound = 1;
        return bound;
    }
    
    /// <summary>
    /// Returns the address of the drawer handle stored at offset 4, not a copy.
    /// </summary>
    internal unsafe static Handle_NIS_Drawer* GetDrawerHandle(DrawerHolder* theThis) {
        Handle_NIS_Drawer* result = (Handle_NIS_Drawer*)((byte*)theThis + 4);
        return result;
    }
    
    /// <summary>
    /// The payload starts at offset 4, after the next-link word at offset 0.
    /// </summary>
    internal unsafe static DataModel_ObjectWithSubPart* GetObjectWithSubPart(ObjectWithSubPartNode* theThis) {
        DataModel_ObjectWithSubPart* result = (DataModel_ObjectWithSubPart*)((byte*)theThis + 4);
        return result;
    }
    
    /// <summary>
    /// In a data-map node the key lives at offset 12, after the next link and the shape list that
    /// starts at offset 4.
    /// </summary>
    internal unsafe static int* GetDataNodeKey(DataMap.DataMapNode* theThis) {
        int* result = (int*)((byte*)theThis + 12);
        return result;
    }
    
    internal unsafe static TopoDS_ListOfShape* GetNodeShapeList(ShapeListNode* theThis) {
        TopoDS_ListOfShape* result = (TopoDS_ListOfShape*)((byte*)theThis + 4);
        return result;
    }
    
    internal unsafe static TopoDS_ListOfShape* GetNodeItemList(ShapeListNode* theThis) {
        TopoDS_ListOfShape* result = (TopoDS_ListOfShape*)((byte*)theThis + 4);
        return result;
    }
    
    /// <summary>
    /// Links the node to theNext through the base list node, then copies the enum value into the
    /// payload word at offset 4.
    /// </summary>
    internal unsafe static ShapeEnumNode* InitShapeEnumNode(ShapeEnumNode* theThis, TopAbs_ShapeEnum* theItem, NCollection_ListNode* theNext) {
        InitListNode((NCollection_ListNode*)theThis, theNext);
        *(int*)((byte*)theThis + 4) = *(int*)theItem;
        return theThis;
    }
    
    internal unsafe static TopAbs_ShapeEnum* GetNodeShapeEnum(ShapeEnumNode* theThis) {
        TopAbs_ShapeEnum* result = (TopAbs_ShapeEnum*)((byte*)theThis + 4);
        return result;
    }
    
    /// <summary>
    /// The iterator's word at offset 4 is the current node, and zero means iteration is finished.
    /// </summary>
    internal unsafe static uint ShapeIteratorHasMore(ShapeEnumIterator* theThis) {
        int hasMore;
        if (*(int*)((byte*)theThis + 4) != 0) {
            hasMore = 1;
        } else {
            hasMore = 0;
        }
        uint result = (uint)hasMore;
        return result;
    }
    
    /// <summary>
    /// Saves the current node at offset 8, then moves to its next link. The current node is
    /// dereferenced, so it must be non-null, which ShapeIteratorHasMore reports.
    /// </summary>
    internal unsafe static void AdvanceShapeIterator(ShapeEnumIterator* theThis) {
        *(int*)((byte*)theThis + 8) = *(int*)((byte*)theThis + 4);
        *(int*)((byte*)theThis + 4) = *(int*)GetNextNode((NCollection_ListNode*)*(int*)((byte*)theThis + 4));
    }
    
    /// <summary>
    /// Reads the enum from the current node's payload at offset 4, the same word
    /// GetShapeIteratorEnum reads; the current node must be non-null.
    /// </summary>
    internal unsafe static TopAbs_ShapeEnum* GetShapeIteratorType(ShapeEnumIterator* theThis) {
        TopAbs_ShapeEnum* result = GetNodeShapeEnumField((ShapeEnumNode*)*(int*)((byte*)theThis + 4));
        return result;
    }
    
    internal unsafe static TopAbs_ShapeEnum* GetShapeIteratorEnum(ShapeEnumIterator* theThis) {
        TopAbs_ShapeEnum* result = GetNodeShapeEnum((ShapeEnumNode*)*(int*)((byte*)theThis + 4));
        return result;
    }
    
    internal unsafe static void ClearNodeShapeList(ShapeListNode* theThis) {
        ClearShapeList((TopoDS_ListOfShape*)((byte*)theThis + 4));
    }
    
    internal unsafe static void ResetShapeIterator(ShapeEnumIterator* theThis) {
        AdvanceShapeEnumListIterator((ShapeEnumList.Iterator*)theThis);
    }
    
    /// <summary>
    /// A map node is laid out as an object-with-subpart node, so initialisation is delegated to
    /// that type.
    /// </summary>
    internal unsafe static ObjectMap.MapNode* InitObjectMapNode(ObjectMap.MapNode* theThis, DataModel_ObjectWithSubPart* theKey, NCollection_ListNode* theNext) {
        InitObjectWithSubPartNode((ObjectWithSubPartNode*)theThis, theKey, theNext);
        return theThis;
    }
    
    internal unsafe static DataModel_ObjectWithSubPart* GetObjectMapNodeKey(ObjectMap.MapNode* theThis) {
        DataModel_ObjectWithSubPart* result = GetObjectWithSubPart((ObjectWithSubPartNode*)theThis);
        return result;
    }
    
    internal unsafe static TopAbs_ShapeEnum* GetNodeShapeEnumField(ShapeEnumNode* theThis) {
        TopAbs_ShapeEnum* result = (TopAbs_ShapeEnum*)((byte*)theThis + 4);
        return result;
    }
    
    /// <summary>
    /// Clears the node's shape list, then frees the node when bit 0 of Flags is set; the pointer is
    /// returned either way.
    /// </summary>
    internal unsafe static void* DeleteDataMapNode(DataMap.DataMapNode* theThis, uint Flags) {
        ClearDataMapNode(theThis);
        if ((Flags & 1U) != 0) {
            delete(theThis);
        }
        void* result = theThis;
        return result;
    }
    
    internal unsafe static void ClearDataMapNode(DataMap.DataMapNode* theThis) {
        ClearNodeShapeList((ShapeListNode*)theThis);
    }
    
    /// <summary>
    /// Normalises two corner points into a rectangle whose size is never negative. For (10,5) and
    /// (3,8) the location is (3,5) and the size 7 by 3. Equal points give an empty rectangle at
    /// that point.
    /// </summary>
    internal static System.Drawing.Rectangle createRectangle(System.Drawing.Point p1, System.Drawing.Point p2)
    {
        System.Drawing.Rectangle result;

        var tempLocation = new System.Drawing.Point(
            System.Math.Min(p1.X, p2.X),
            System.Math.Min(p1.Y, p2.Y)
        );
        var tempSize = new System.Drawing.Size(
            System.Math.Abs(p2.X - p1.X),
            System.Math.Abs(p2.Y - p1.Y)
        );
        result = new System.Drawing.Rectangle(tempLocation, tempSize);
        return result;
    }
    
    /// <summary>
    /// Reads the handle's first word as the object pointer with no check, so a handle holding zero
    /// yields null.
    /// </summary>
    internal unsafe static Standard_Transient* GetTransientPointer(Handle_Standard_Transient* theHandle) {
        Standard_Transient* result = (Standard_Transient*)*(int*)theHandle;
        return result;
    }
    
    /// <summary>
    /// Only the two low bits of id are used, so indices wrap over four ints starting at offset 716:
    /// id 5 reads index 1 at offset 720.
    /// </summary>
    internal unsafe static int GetViewArrayItem(NIS_View* theThis, int id) {
        int result = *(int*)((byte*)theThis + 716 + (id & 3) * 4);
        return result;
    }
    
    internal unsafe static Handle_NIS_Triangulated* ReleaseTriangulatedObject(Handle_NIS_Triangulated* theHandle) {
        ClearInteractiveObjectHandle((Handle_NIS_InteractiveObject*)theHandle);
        return theHandle;
    }
    
    internal unsafe static Handle_NIS_Triangulated* AssignTriangulated(Handle_NIS_Triangulated* theHandle, Handle_NIS_Triangulated* aHandle) {
        AssignTransient((Handle_Standard_Transient*)theHandle, GetTransientAccess((Handle_Standard_Transient*)aHandle));
        Handle_NIS_Triangulated* result = theHandle;
        return result;
    }
    
    internal unsafe static Handle_NIS_TriangulatedDrawer* ReleaseTriangulatedDrawer(Handle_NIS_TriangulatedDrawer* theHandle) {
        ClearDrawerHandle((Handle_NIS_Drawer*)theHandle);
        return theHandle;
    }
    
    internal unsafe static Handle_NIS_TriangulatedDrawer* AssignTriangulatedDrawer(Handle_NIS_TriangulatedDrawer* theHandle, NIS_TriangulatedDrawer* anItem) {
        AssignDrawerHandle((Handle_NIS_Drawer*)theHandle, (NIS_Drawer*)anItem);
        return theHandle;
    }
    
    /// <summary>
    /// Stores the flag at offset 172 as a whole word rather than as a bit, unlike the NIS_View flag
    /// setters.
    /// </summary>
    internal unsafe static void SetDrawPolygons(AISObject_TriangulatedScreenDrawer* theThis, uint isDrawPolygons) {
        *(int*)((byte*)theThis + 172) = (int)isDrawPolygons;
    }
    
    /// <summary>
    /// The polygon type is stored as its int value at offset 176, next to the draw-polygons word.
    /// </summary>
    internal unsafe static void SetPolygonType(AISObject_TriangulatedScreenDrawer* theThis, NIS_Triangulated.PolygonType theType) {
        *(int*)((byte*)theThis + 176) = (int)theType;
    }
    
    internal unsafe static void ReleaseTriangulatedDrawerBase(NIS_TriangulatedDrawer* theThis) {
        ReleaseDrawerBase((NIS_Drawer*)theThis);
    }
    
    /// <summary>
    /// Releasing a screen drawer casts down the drawer hierarchy until it reaches the NIS_Drawer
    /// base release.
    /// </summary>
    internal unsafe static void ReleaseScreenDrawer(AISObject_TriangulatedScreenDrawer* theThis) {
        ReleaseTriangulatedDrawerBase((NIS_TriangulatedDrawer*)theThis);
    }
    
    internal unsafe static Handle_AISObject_TriangulatedScreenDrawer* ReleaseScreenDrawerHandle(Handle_AISObject_TriangulatedScreenDrawer* theHandle) {
        ReleaseTriangulatedDrawer((Handle_NIS_TriangulatedDrawer*)theHandle);
        return theHandle;
    }
    
    internal unsafe static Handle_AISObject_TriangulatedScreenDrawer* AssignScreenDrawer(Handle_AISObject_TriangulatedScreenDrawer* theHandle, AISObject_TriangulatedScreenDrawer* anItem) {
        AssignTriangulatedDrawer((Handle_NIS_TriangulatedDrawer*)theHandle, (NIS_TriangulatedDrawer*)anItem);
        return theHandle;
    }
    
    /// <summary>
    /// Shares aHandle's object with theHandle through AssignTransient, whereas AssignScreenDrawer
    /// attaches a bare object pointer through the drawer-handle path.
    /// </summary>
    internal unsafe static Handle_AISObject_TriangulatedScreenDrawer* AssignScreenDrawerHandle(Handle_AISObject_TriangulatedScreenDrawer* theHandle, Handle_AISObject_TriangulatedScreenDrawer* aHandle) {
        AssignTransient((Handle_Standard_Transient*)theHandle, GetTransientAccess((Handle_Standard_Transient*)aHandle));
        Handle_AISObject_TriangulatedScreenDrawer* result = theHandle;
        return result;
    }
    
    internal unsafe static AISObject_TriangulatedScreenDrawer* GetScreenDrawer(Handle_AISObject_TriangulatedScreenDrawer* theHandle) {
        AISObject_TriangulatedScreenDrawer* result = (AISObject_TriangulatedScreenDrawer*) GetTransientObject((Handle_Standard_Transient*)theHandle);
        return result;
    }
}
