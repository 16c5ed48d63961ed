internal partial class Module1
{
    /// <summary>
    /// Reads the object the handle refers to through the shared ViewTransientObjectFromHandle path
    /// and casts the result to the allocator type. No type check is made, so the handle must
    /// already refer to an allocator.
    /// </summary>
    internal static unsafe NCollection_IncAllocator* GetIncAllocator(Handle_NCollection_IncAllocator* handle)
    {
        var result = (NCollection_IncAllocator*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Builds the base map with NbBuckets buckets, then zeroes the int at offset 24.
    /// GetPackedMapExtent reads that same field, so a freshly initialized map reports 0. The map
    /// pointer is returned so the call can be chained.
    /// </summary>
    internal static unsafe TColStd_PackedMapOfInteger* InitPackedMap(TColStd_PackedMapOfInteger* map, int NbBuckets)
    {
        ConstructBasicMap((TCollection_BasicMap*)map, NbBuckets, 1u);
        *(int*)((nint)map + 24) = 0;
        return map;
    }

    /// <summary>
    /// Only ClearPackedMapData runs here; the map's own memory is not released, so the caller still
    /// owns it.
    /// </summary>
    internal static unsafe void DestroyPackedMap(TColStd_PackedMapOfInteger* map)
    {
        ClearPackedMapData(map);
    }

    /// <summary>
    /// Reads the int at offset 24, the field that InitPackedMap sets to 0.
    /// </summary>
    internal static unsafe int GetPackedMapExtent(TColStd_PackedMapOfInteger* map)
    {
        var result = *(int*)((nint)map + 24);
        return result;
    }

    /// <summary>
    /// The first int of the iterator decides the result: any nonzero value gives 1 and zero gives
    /// 0. Like the other predicates here, it returns a uint used as a boolean.
    /// </summary>
    internal static unsafe uint IsIteratorValid(TCollection_BasicMapIterator* iterator)
    {
        uint result = ((*(int*)iterator != 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Nothing is allocated and size is not used. The caller supplies the storage, and that same
    /// address comes back so an object can be built in place.
    /// </summary>
    internal static unsafe void* PlacementAllocate(uint size, void* anAddress)
    {
        var result = anAddress;
        return result;
    }

    /// <summary>
    /// XYZCrossed takes the output as its middle argument and writes the cross product of left and
    /// Right into result. The result pointer is returned for chaining.
    /// </summary>
    internal static unsafe gp_XYZ* CrossInto(gp_XYZ* left, gp_XYZ* result, gp_XYZ* Right)
    {
        XYZCrossed(left, result, Right);
        var cross = result;
        return cross;
    }

    /// <summary>
    /// Computes the three cross-product components inline, with X, Y and Z read at offsets 0, 8 and
    /// 16, and returns their squared length without a square root. Example: left (1,0,0) and Right
    /// (0,1,0) give crossX 0*0-0*1=0, crossY 0*0-1*0=0 and crossZ 1*1-0*0=1, so the result is 1.
    /// </summary>
    internal static unsafe double CrossSquareMagnitude(gp_XYZ* left, gp_XYZ* Right)
    {
        var crossX = *(double*)((nint)left + 8) * *(double*)((nint)Right + 16) - *(double*)((nint)left + 16) * *(double*)((nint)Right + 8);
        var crossY = *(double*)((nint)left + 16) * *(double*)Right - *(double*)left * *(double*)((nint)Right + 16);
        var crossZ = *(double*)left * *(double*)((nint)Right + 8) - *(double*)((nint)left + 8) * *(double*)Right;
        var result = crossX * crossX + crossY * crossY + crossZ * crossZ;
        return result;
    }

    /// <summary>
    /// X goes to offset 0 and Y to offset 8, the same offsets GetXCoord and GetYCoord read. The
    /// point pointer is returned for chaining.
    /// </summary>
    internal static unsafe gp_XY* SetXY(gp_XY* point, double X, double Y)
    {
        *(double*)point = X;
        *(double*)((nint)point + 8) = Y;
        return point;
    }

    /// <summary>
    /// Both points are read as their XYZ coordinates, the squared differences are summed, and the
    /// square root is taken. Example: (0,0,0) and (3,4,0) give 9+16+0=25, and sqrt returns 5.
    /// </summary>
    internal static unsafe double Distance(gp_Pnt* point, gp_Pnt* Other)
    {
        var squareSum = 0.0;
        var otherXyz = (gp_XYZ*)Other;
        var dx = XYZIntX((gp_XYZ*)point) - XYZIntX(otherXyz);
        dx *= dx;
        squareSum += dx;
        var dy = XYZIntY((gp_XYZ*)point) - XYZIntY(otherXyz);
        dy *= dy;
        squareSum += dy;
        var dz = XYZIntZ((gp_XYZ*)point) - XYZIntZ(otherXyz);
        dz *= dz;
        squareSum += dz;
        var result = (double)sqrt(squareSum);
        return result;
    }

    /// <summary>
    /// Empties the box through SetVoidBox and returns the same pointer so the call can be chained.
    /// </summary>
    internal static unsafe Bnd_B3f* ResetBox(Bnd_B3f* box)
    {
        SetVoidBox(box);
        return box;
    }

    /// <summary>
    /// Puts 1E+30 in the first three floats (offsets 0, 4, 8) and -1E+30 in the next three (offsets
    /// 12, 16, 20). IsVoidBox tests only the float at offset 12, which is now far below -1E-05, so
    /// the box reads as void.
    /// </summary>
    internal static unsafe void SetVoidBox(Bnd_B3f* box)
    {
        *(float*)box = 1E+30f;
        *(float*)((nint)box + 4) = 1E+30f;
        *(float*)((nint)box + 8) = 1E+30f;
        *(float*)((nint)box + 12) = -1E+30f;
        *(float*)((nint)box + 16) = -1E+30f;
        *(float*)((nint)box + 20) = -1E+30f;
    }

    /// <summary>
    /// A box counts as void only when the float at offset 12 is below -1E-05. After SetVoidBox it
    /// is -1E+30, so the result is 1. A value of 0 or more gives 0.
    /// </summary>
    internal static unsafe uint IsVoidBox(Bnd_B3f* box)
    {
        uint result = ((*(float*)((nint)box + 12) < -1E-05) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Pairs each float at offsets 0, 4 and 8 with the float 12 bytes later, widening both to
    /// double before subtracting, and writes the three results into result. Example: on a void box
    /// each component is 1E+30 - (-1E+30), about 2E+30.
    /// </summary>
    internal static unsafe gp_XYZ* GetBoxDifference(Bnd_B3f* box, gp_XYZ* result)
    {
        AssignXYZCoord(result, *(float*)box - (double)(*(float*)((nint)box + 12)), *(float*)((nint)box + 4) - (double)(*(float*)((nint)box + 16)), *(float*)((nint)box + 8) - (double)(*(float*)((nint)box + 20)));
        var difference = result;
        return difference;
    }

    /// <summary>
    /// Uses the same pairing as GetBoxDifference but adds the values. Example: on a void box both
    /// floats of each pair have equal magnitude and opposite sign, so every component is exactly 0.
    /// </summary>
    internal static unsafe gp_XYZ* GetBoxSum(Bnd_B3f* box, gp_XYZ* result)
    {
        AssignXYZCoord(result, *(float*)box + (double)(*(float*)((nint)box + 12)), *(float*)((nint)box + 4) + (double)(*(float*)((nint)box + 16)), *(float*)((nint)box + 8) + (double)(*(float*)((nint)box + 20)));
        var sum = result;
        return sum;
    }

    /// <summary>
    /// Reads the context pointer stored at offset 104 of the drawer. It is a plain pointer, not a
    /// handle, so no reference is taken.
    /// </summary>
    internal static unsafe NIS_InteractiveContext* GetDrawerContext(NIS_Drawer* drawer)
    {
        var result = *(NIS_InteractiveContext**)((nint)drawer + 104);
        return result;
    }

    /// <summary>
    /// The two-argument form of SetupTransientHandle binds the handle to anItem. The one-argument
    /// form, used by the Clear*Handle methods, is called without an item.
    /// </summary>
    internal static unsafe Handle_NIS_Drawer* AssignDrawerHandle(Handle_NIS_Drawer* handle, NIS_Drawer* anItem)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    /// <summary>
    /// Same lookup as GetIncAllocator, but the result is cast to a drawer.
    /// </summary>
    internal static unsafe NIS_Drawer* GetDrawerPtr(Handle_NIS_Drawer* handle)
    {
        var result = (NIS_Drawer*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Stores the enum value as an int at offset 244 of the context.
    /// </summary>
    internal static unsafe void SetSelectionMode(NIS_InteractiveContext* context, NIS_InteractiveContext.SelectionMode theMode)
    {
        *(int*)((nint)context + 244) = (int)theMode;
    }

    /// <summary>
    /// Returns the address of a map inside the context at offset 184, not a copy. The pointer is
    /// valid only while the context lives and can be passed to GetPackedMapExtent.
    /// </summary>
    internal static unsafe TColStd_PackedMapOfInteger* GetSelectedMap(NIS_InteractiveContext* context)
    {
        var result = (TColStd_PackedMapOfInteger*)((nint)context + 184);
        return result;
    }

    /// <summary>
    /// Forwards to DestroyViewCollectionIterator by casting the list iterator to the collection
    /// iterator type.
    /// </summary>
    internal static unsafe void ResetIterator(ViewListIterator* iterator)
    {
        DestroyViewCollectionIterator((ViewCollection.Iterator*)iterator);
    }

    /// <summary>
    /// Calls SetupTransientHandle with no item, the same form used by every Clear*Handle method in
    /// this class.
    /// </summary>
    internal static unsafe Handle_NIS_InteractiveContext* ClearContextHandle(Handle_NIS_InteractiveContext* handle)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Binds the handle to anItem with SetupTransientHandle. SetContextHandle does the same through
    /// InitTransientHandle.
    /// </summary>
    internal static unsafe Handle_NIS_InteractiveContext* AssignContextHandle(Handle_NIS_InteractiveContext* handle, NIS_InteractiveContext* anItem)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    /// <summary>
    /// Uses InitTransientHandle rather than SetupTransientHandle; the Copy*Handle methods use the
    /// same helper.
    /// </summary>
    internal static unsafe Handle_NIS_InteractiveContext* SetContextHandle(Handle_NIS_InteractiveContext* handle, NIS_InteractiveContext* anItem)
    {
        InitTransientHandle((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        var result = handle;
        return result;
    }

    /// <summary>
    /// Same lookup as GetDrawerPtr, cast to the interactive context.
    /// </summary>
    internal static unsafe NIS_InteractiveContext* GetContextPtr(Handle_NIS_InteractiveContext* handle)
    {
        var result = (NIS_InteractiveContext*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// The block's base address is read as a 32-bit value at offset 20, then theInd*theSize bytes
    /// are added. Example: base 0x1000, theInd 3 and theSize 24 give 0x1000+72=0x1048. The caller
    /// must keep theInd inside the block.
    /// </summary>
    internal static unsafe void* GetElementAddress(NCollection_BaseVector.MemBlock* block, int theInd, uint theSize)
    {
        var result = (void*)(*(int*)((nint)block + 20) + (nint)theInd * (nint)theSize);
        return result;
    }

    /// <summary>
    /// Clearing the string's text is left entirely to ClearAsciiStringText.
    /// </summary>
    internal static unsafe void ClearAsciiString(TCollection_AsciiString* text)
    {
        ClearAsciiStringText(text);
    }

    /// <summary>
    /// Window handles are released through the shared-object path, DiscardSharedHandle;
    /// ReleaseWindow ends here too.
    /// </summary>
    internal static unsafe void ReleaseAspectWindow(Handle_Aspect_Window* handle)
    {
        DiscardSharedHandle((Handle_MMgt_TShared*)handle);
    }

    /// <summary>
    /// Same shared-object release as ReleaseAspectWindow.
    /// </summary>
    internal static unsafe void ReleaseLocationNode(Handle_TopLoc_SListNodeOfSListOfItemLocation* handle)
    {
        DiscardSharedHandle((Handle_MMgt_TShared*)handle);
    }

    /// <summary>
    /// The location is reinterpreted as its item list, and DestroyItemLocationList destroys that
    /// list.
    /// </summary>
    internal static unsafe void ClearLocationList(TopLoc_Location* location)
    {
        DestroyItemLocationList((TopLoc_SListOfItemLocation*)location);
    }

    /// <summary>
    /// Data-model handles use FreeTransientHandle, not the DiscardSharedHandle path.
    /// </summary>
    internal static unsafe void ReleaseDataModelObject(Handle_DataModel_IObject* handle)
    {
        FreeTransientHandle((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Releases through DiscardSharedHandle.
    /// </summary>
    internal static unsafe void ReleaseProgressIndicator(Handle_Message_ProgressIndicator* handle)
    {
        DiscardSharedHandle((Handle_MMgt_TShared*)handle);
    }

    /// <summary>
    /// The handle is reinterpreted as a progress-indicator handle, so it ends in
    /// DiscardSharedHandle as well.
    /// </summary>
    internal static unsafe void ReleaseProgressable(Handle_PenFormatData_IProgressable* handle)
    {
        ReleaseProgressIndicator((Handle_Message_ProgressIndicator*)handle);
    }

    /// <summary>
    /// Reads the int at offset 12 of the object.
    /// </summary>
    internal static unsafe int GetObjectSignature(NIS_InteractiveObject* obj)
    {
        var result = *(int*)((nint)obj + 12);
        return result;
    }

    /// <summary>
    /// Keeps only the low three bits of the flag word at offset 16, so the draw type is in the
    /// range 0 to 7. Example: a word of 0x45 gives 0x45 &amp; 7 = 5.
    /// </summary>
    internal static unsafe NIS_Drawer.DrawType GetDrawType(NIS_InteractiveObject* obj)
    {
        var result = (NIS_Drawer.DrawType)((uint)(*(int*)((nint)obj + 16) & 7));
        return result;
    }

    /// <summary>
    /// Returns the address of the drawer handle stored in place at offset 8, not a new reference;
    /// GetDrawerPtr can resolve it.
    /// </summary>
    internal static unsafe Handle_NIS_Drawer* GetDrawerHandle(NIS_InteractiveObject* obj)
    {
        var result = (Handle_NIS_Drawer*)((nint)obj + 8);
        return result;
    }

    /// <summary>
    /// Bit 6 of the same flag word GetDrawType reads. Example: 0x45 is 64+5, so
    /// (0x45&gt;&gt;6)&amp;1 = 1.
    /// </summary>
    internal static unsafe uint GetFlag6(NIS_InteractiveObject* obj)
    {
        var result = (uint)((*(int*)((nint)obj + 16) >> 6) & 1);
        return result;
    }

    /// <summary>
    /// Inverse of GetFlag6: it masks 0x40 and returns 1 only when that bit is 0. Example: 0x45 has
    /// the bit set, so the result is 0.
    /// </summary>
    internal static unsafe uint IsFlag6Clear(NIS_InteractiveObject* obj)
    {
        uint bit6 = (uint)*(int*)((nint)obj + 16) & 0x40u;
        return ((bit6 == 0) ? 1u : 0u);
    }

    /// <summary>
    /// Bit 7 of the flag word. Example: for 0x45, (0x45&gt;&gt;7)&amp;1 = 0.
    /// </summary>
    internal static unsafe uint GetFlag7(NIS_InteractiveObject* obj)
    {
        var result = (uint)((*(int*)((nint)obj + 16) >> 7) & 1);
        return result;
    }

    /// <summary>
    /// The pointer is stored as a 32-bit int at offset 44. getObjectID reads this slot back as the
    /// fallback ID.
    /// </summary>
    internal static unsafe void SetAttributePtr(NIS_InteractiveObject* obj, void* theAttributePtr)
    {
        *(int*)((nint)obj + 44) = (int)theAttributePtr;
    }

    /// <summary>
    /// Reads back the 32-bit value that SetAttributePtr stored at offset 44 and returns it as a
    /// pointer.
    /// </summary>
    internal static unsafe void* GetAttributePtr(NIS_InteractiveObject* obj)
    {
        var result = (void*)*(int*)((nint)obj + 44);
        return result;
    }

    /// <summary>
    /// TShape handles are released through DiscardSharedHandle.
    /// </summary>
    internal static unsafe void ReleaseTShape(Handle_TopoDS_TShape* handle)
    {
        DiscardSharedHandle((Handle_MMgt_TShared*)handle);
    }

    /// <summary>
    /// Select-filter handles go through FreeTransientHandle; DeleteSelectFilter and
    /// ReleaseNativeSelectFilter both end here.
    /// </summary>
    internal static unsafe void ReleaseSelectFilter(Handle_NIS_SelectFilter* handle)
    {
        FreeTransientHandle((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Forwards the byte count to AllocateStorage and returns its result unchanged.
    /// </summary>
    internal static unsafe void* AllocateMemory(uint size)
    {
        var result = AllocateStorage(size);
        return result;
    }

    /// <summary>
    /// Triangulated objects are bound through ConstructInteractiveObjectHandle, the same helper
    /// used for points and polygon selectors.
    /// </summary>
    internal static unsafe Handle_NIS_Triangulated* AssignTriangulatedHandle(Handle_NIS_Triangulated* handle, NIS_Triangulated* anItem)
    {
        ConstructInteractiveObjectHandle((Handle_NIS_InteractiveObject*)handle, (NIS_InteractiveObject*)anItem);
        return handle;
    }

    /// <summary>
    /// Same handle-to-object lookup as the other Get*Ptr methods, cast to a triangulated object.
    /// </summary>
    internal static unsafe NIS_Triangulated* GetTriangulatedPtr(Handle_NIS_Triangulated* handle)
    {
        var result = (NIS_Triangulated*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// The three floats at offsets 64, 68 and 72 are widened to double and handed to ConstructPnt,
    /// which writes the point into result. The result pointer is returned.
    /// </summary>
    internal static unsafe gp_Pnt* GetPointCoords(NIS_Point* point, gp_Pnt* result)
    {
        ConstructPnt(result, *(float*)((nint)point + 64), (double)(*(float*)((nint)point + 68)), (double)(*(float*)((nint)point + 72)));
        var coords = result;
        return coords;
    }

    /// <summary>
    /// Binds the handle with the interactive-object helper, as AssignTriangulatedHandle does.
    /// </summary>
    internal static unsafe Handle_NIS_Point* AssignPointHandle(Handle_NIS_Point* handle, NIS_Point* anItem)
    {
        ConstructInteractiveObjectHandle((Handle_NIS_InteractiveObject*)handle, (NIS_InteractiveObject*)anItem);
        return handle;
    }

    /// <summary>
    /// Same lookup, cast to a point.
    /// </summary>
    internal static unsafe NIS_Point* GetPointPtr(Handle_NIS_Point* handle)
    {
        var result = (NIS_Point*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Same lookup, cast to a circle path; getObjectID calls this only after the kind check passes.
    /// </summary>
    internal static unsafe AISObject_CirclePath* GetCirclePathPtr(Handle_AISObject_CirclePath* handle)
    {
        var result = (AISObject_CirclePath*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Same lookup, cast to a toolpath part; getObjectID calls this only after the kind check
    /// passes.
    /// </summary>
    internal static unsafe AISObject_PartOfToolpath* GetPartOfToolpathPtr(Handle_AISObject_PartOfToolpath* handle)
    {
        var result = (AISObject_PartOfToolpath*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Same lookup, cast to a window.
    /// </summary>
    internal static unsafe WNT_Window* GetWindowPtr(Handle_WNT_Window* handle)
    {
        var result = (WNT_Window*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Reads the 32-bit value at offset 92 of the window and returns it as a pointer.
    /// </summary>
    internal static unsafe void* GetWindowHandleValue(WNT_Window* window)
    {
        var result = (void*)*(int*)((nint)window + 92);
        return result;
    }

    internal static void InitViewConfusionTolerance()
    {
        // Caches the confusion tolerance returned by ViewPrecisionConfusion as a float. Precision beyond float is lost.
        ViewConfusionTolerance = (float)(double)ViewPrecisionConfusion();
    }

    internal static void InitViewSquareConfusionTolerance()
    {
        // ViewPrecisionConfusion is called twice and the product, the square of the view's confusion tolerance, is
        // rounded to float.
        ViewSquareConfusionTolerance = (float)(double)(ViewPrecisionConfusion() * ViewPrecisionConfusion());
    }

    /// <summary>
    /// Binds a curve handle with the two-argument SetupTransientHandle.
    /// </summary>
    internal static unsafe Handle_PhGeom_Curve3D* AssignCurve3DHandle(Handle_PhGeom_Curve3D* handle, PhGeom_Curve3D* anItem)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    /// <summary>
    /// Same lookup, cast to a curve.
    /// </summary>
    internal static unsafe PhGeom_Curve3D* GetCurve3DPtr(Handle_PhGeom_Curve3D* handle)
    {
        var result = (PhGeom_Curve3D*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Point handles are released as interactive-object handles.
    /// </summary>
    internal static unsafe void ReleaseNISPoint(Handle_NIS_Point* handle)
    {
        ReleaseInteractiveObjectHandle((Handle_NIS_InteractiveObject*)handle);
    }

    /// <summary>
    /// Curve handles use FreeTransientHandle.
    /// </summary>
    internal static unsafe void ReleaseCurve3D(Handle_PhGeom_Curve3D* handle)
    {
        FreeTransientHandle((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Type handles use FreeTransientHandle.
    /// </summary>
    internal static unsafe void ReleaseStandardType(Handle_Standard_Type* handle)
    {
        FreeTransientHandle((Handle_Standard_Transient*)handle);
    }

    internal static unsafe int getObjectID(Handle_NIS_InteractiveObject* theIO)
    {
        // Both type descriptors are fetched on every call, before either kind check.
        var partOfToolpathType = AISObject_PartOfToolpath_Type_();
        var circlePathType = AISObject_CirclePath_Type_();
        var objectId = -1;
        // The value in the attribute slot, truncated to int, becomes the ID for any object that
        // neither branch below replaces.
        objectId = (int)GetAttributePtr(InteractiveObjectFromHandle(theIO));
        // The toolpath-part check comes first, so an object of both kinds takes this branch and
        // always gets PartOfToolpathId.
        if (TransientIsKind((Standard_Transient*)InteractiveObjectFromHandle(theIO), partOfToolpathType) == 1)
        {
            // The handle is reinterpreted in place; no new reference is made.
            var handle_AISObject_PartOfToolpath_ = (Handle_AISObject_PartOfToolpath*)theIO;
            objectId = PartOfToolpathId(GetPartOfToolpathPtr(handle_AISObject_PartOfToolpath_));
        }
        else if (TransientIsKind((Standard_Transient*)InteractiveObjectFromHandle(theIO), circlePathType) != 0)
        {
            var handle_AISObject_CirclePath_ = (Handle_AISObject_CirclePath*)theIO;
            var circleId = CirclePathId(GetCirclePathPtr(handle_AISObject_CirclePath_));
            // Only a positive circle ID replaces the fallback. Example: an attribute of 17 and
            // CirclePathId 0 returns 17, while CirclePathId 42 returns 42.
            if (circleId > 0)
            {
                objectId = circleId;
            }
        }

        var result = objectId;
        return result;
    }

    /// <summary>
    /// The window handle is reinterpreted as an aspect-window handle and released through
    /// DiscardSharedHandle.
    /// </summary>
    internal static unsafe void ReleaseWindow(Handle_WNT_Window* handle)
    {
        ReleaseAspectWindow((Handle_Aspect_Window*)handle);
    }

    /// <summary>
    /// The current node is kept at offset 4, and 0 there means the list is exhausted.
    /// </summary>
    internal static unsafe uint HasNextEntry(ViewListIterator* iterator)
    {
        uint result = ((*(int*)((nint)iterator + 4) != 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Records the current node at offset 8 before moving to the next one through ListNodeNextSlot. HasNextEntry
    /// then checks the new current node for null. Keep this order, or the previous node is lost.
    /// </summary>
    internal static unsafe void AdvanceEntry(ViewListIterator* iterator)
    {
        *(int*)((nint)iterator + 8) = *(int*)((nint)iterator + 4);
        *(int*)((nint)iterator + 4) = *(int*)ListNodeNextSlot(*(int*)((nint)iterator + 4));
    }

    /// <summary>
    /// Resolves the current node at offset 4 to its view handle. Call this only while HasNextEntry
    /// returns 1, because a 0 node would give address 4.
    /// </summary>
    internal static unsafe Handle_NIS_View* GetViewHandle(ViewListIterator* iterator)
    {
        var result = GetViewHandleRef((ViewListNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// GetViewHandleAlt uses the same offset as GetViewHandleRef, so this returns the same address
    /// as GetViewHandle.
    /// </summary>
    internal static unsafe Handle_NIS_View* GetViewHandleCopy(ViewListIterator* iterator)
    {
        var result = GetViewHandleAlt((ViewListNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// The base vector is embedded at offset 12 of the vector, and its size is the length.
    /// </summary>
    internal static unsafe int GetVectorLength(XYZVector* vector)
    {
        var result = VectorSize((NCollection_BaseVector*)((nint)vector + 12));
        return result;
    }

    /// <summary>
    /// The lookup runs through VectorXYZAt on the base vector embedded at offset 12, and the
    /// element pointer is returned.
    /// </summary>
    internal static unsafe gp_XYZ* GetVectorItem(XYZVector* vector, int theIndex)
    {
        var result = (gp_XYZ*)VectorXYZAt((NCollection_BaseVector*)((nint)vector + 12), theIndex);
        return result;
    }

    /// <summary>
    /// Releases the handle first, then frees its 4 bytes only when bit 0 of flags is set. Example:
    /// flags 1 or 3 free the storage and flags 0 does not. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeletePolygonSelector(Handle_NIS_PolygonSelector* handle, uint flags)
    {
        ReleasePolygonSelector(handle);
        uint shouldFree = flags & 1;
        if (shouldFree != 0)
        {
            FreeHandleStorage(handle, 4u);
        }

        var result = handle;
        return result;
    }

    /// <summary>
    /// Same release-then-free pattern as DeletePolygonSelector, applied to a select-filter handle.
    /// </summary>
    internal static unsafe void* DeleteSelectFilter(Handle_NIS_SelectFilter* handle, uint flags)
    {
        ReleaseSelectFilter(handle);
        uint shouldFree = flags & 1;
        if (shouldFree != 0)
        {
            FreeHandleStorage(handle, 4u);
        }

        var result = handle;
        return result;
    }

    /// <summary>
    /// Polygon selectors are released as interactive-object handles.
    /// </summary>
    internal static unsafe void ReleasePolygonSelector(Handle_NIS_PolygonSelector* handle)
    {
        ReleaseInteractiveObjectHandle((Handle_NIS_InteractiveObject*)handle);
    }

    /// <summary>
    /// The view handle sits at offset 4 of the list node.
    /// </summary>
    internal static unsafe Handle_NIS_View* GetViewHandleRef(ViewListNode* node)
    {
        var result = (Handle_NIS_View*)((nint)node + 4);
        return result;
    }

    /// <summary>
    /// Same offset as GetViewHandleRef.
    /// </summary>
    internal static unsafe Handle_NIS_View* GetViewHandleAlt(ViewListNode* node)
    {
        var result = (Handle_NIS_View*)((nint)node + 4);
        return result;
    }

    /// <summary>
    /// The base-vector iterator is embedded at offset 4 of the typed iterator; every XYZ iterator
    /// helper below uses that offset.
    /// </summary>
    internal static unsafe uint IteratorHasMore(XYZVector.Iterator* iterator)
    {
        var result = VectorIteratorHasMore((NCollection_BaseVector.Iterator*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// Advances the embedded base iterator at offset 4.
    /// </summary>
    internal static unsafe void AdvanceIterator(XYZVector.Iterator* iterator)
    {
        VectorIteratorAdvance((NCollection_BaseVector.Iterator*)((nint)iterator + 4));
    }

    /// <summary>
    /// Takes the iterator's current block and the index stored at offset 16, then finds the element
    /// with GetMemBlockItem.
    /// </summary>
    internal static unsafe gp_XYZ* GetCurrentItem(XYZVector.Iterator* iterator)
    {
        var result = GetMemBlockItem((XYZVector.MemBlock*)VectorIteratorBlock((NCollection_BaseVector.Iterator*)((nint)iterator + 4)), *(int*)((nint)iterator + 16));
        return result;
    }

    /// <summary>
    /// Same arithmetic as GetCurrentItem, through the Copy variant of the block accessor.
    /// </summary>
    internal static unsafe gp_XYZ* GetCurrentItemValue(XYZVector.Iterator* iterator)
    {
        var result = GetMemBlockItemCopy((XYZVector.MemBlock*)VectorIteratorBlock((NCollection_BaseVector.Iterator*)((nint)iterator + 4)), *(int*)((nint)iterator + 16));
        return result;
    }

    /// <summary>
    /// The iterator is reinterpreted as the collection iterator and destroyed.
    /// </summary>
    internal static unsafe void ReleaseIterator(XYZVector.Iterator* iterator)
    {
        DestroyXYZCollectionIterator((XYZCollection.Iterator*)iterator);
    }

    /// <summary>
    /// The block base is read as a 32-bit value at offset 20, and each gp_XYZ takes 24 bytes, three
    /// doubles. Example: index 2 is base+48.
    /// </summary>
    internal static unsafe gp_XYZ* GetMemBlockItem(XYZVector.MemBlock* block, int theIndex)
    {
        var result = (gp_XYZ*)(*(int*)((nint)block + 20) + (nint)theIndex * 24);
        return result;
    }

    /// <summary>
    /// Same address arithmetic as GetMemBlockItem.
    /// </summary>
    internal static unsafe gp_XYZ* GetMemBlockItemCopy(XYZVector.MemBlock* block, int theIndex)
    {
        var result = (gp_XYZ*)(*(int*)((nint)block + 20) + (nint)theIndex * 24);
        return result;
    }

    /// <summary>
    /// Same lookup, cast to a V3d view.
    /// </summary>
    internal static unsafe V3d_View* GetV3dViewPtr(Handle_V3d_View* handle)
    {
        var result = (V3d_View*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Runs DestroyPrimitiveContext on the context first, then frees the memory only when bit 0 of flags is set. The
    /// pointer is returned either way, but after a free it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeletePrimitiveContext(AISObject_PrimitiveContext* context, uint flags)
    {
        DestroyPrimitiveContext(context);
        uint shouldFree = flags & 1;
        if (shouldFree != 0)
        {
            delete(context);
        }

        var result = context;
        return result;
    }

    /// <summary>
    /// Same layout as GetVectorLength: the base vector sits at offset 12.
    /// </summary>
    internal static unsafe int GetDoubleVectorLength(ColorCookie* vector)
    {
        var result = VectorSize((NCollection_BaseVector*)((nint)vector + 12));
        return result;
    }

    /// <summary>
    /// Reserves the slot at the index held at offset 20 through VectorDoubleAt and copies the value in. The
    /// returned pointer refers to storage inside the vector.
    /// </summary>
    internal static unsafe double* AppendDouble(ColorCookie* vector, double* theValue)
    {
        var slot = (double*)VectorDoubleAt((NCollection_BaseVector*)((nint)vector + 12), *(int*)((nint)vector + 20));
        *slot = *theValue;
        var result = slot;
        return result;
    }

    /// <summary>
    /// Same as IteratorHasMore, with the base iterator at offset 4.
    /// </summary>
    internal static unsafe uint DoubleIteratorHasMore(ColorCookie.Iterator* iterator)
    {
        var result = VectorIteratorHasMore((NCollection_BaseVector.Iterator*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// Advances the embedded base iterator at offset 4.
    /// </summary>
    internal static unsafe void AdvanceDoubleIterator(ColorCookie.Iterator* iterator)
    {
        VectorIteratorAdvance((NCollection_BaseVector.Iterator*)((nint)iterator + 4));
    }

    /// <summary>
    /// Takes the current block and the index at offset 16, with an 8-byte stride per double.
    /// </summary>
    internal static unsafe double* GetCurrentDouble(ColorCookie.Iterator* iterator)
    {
        var result = GetDoubleItemAddress((ColorCookie.MemBlock*)VectorIteratorBlock((NCollection_BaseVector.Iterator*)((nint)iterator + 4)), *(int*)((nint)iterator + 16));
        return result;
    }

    /// <summary>
    /// Same arithmetic as GetCurrentDouble, through the Copy accessor.
    /// </summary>
    internal static unsafe double* GetCurrentDoubleValue(ColorCookie.Iterator* iterator)
    {
        var result = GetDoubleItemAddressCopy((ColorCookie.MemBlock*)VectorIteratorBlock((NCollection_BaseVector.Iterator*)((nint)iterator + 4)), *(int*)((nint)iterator + 16));
        return result;
    }

    /// <summary>
    /// The iterator is reinterpreted as the real-collection iterator and destroyed.
    /// </summary>
    internal static unsafe void ReleaseDoubleIterator(ColorCookie.Iterator* iterator)
    {
        DestroyRealCollectionIterator((RealCollection.Iterator*)iterator);
    }

    /// <summary>
    /// Base at offset 20 plus 8 bytes per double. Example: index 5 is base+40.
    /// </summary>
    internal static unsafe double* GetDoubleItemAddress(ColorCookie.MemBlock* block, int theIndex)
    {
        var result = (double*)(*(int*)((nint)block + 20) + (nint)theIndex * 8);
        return result;
    }

    /// <summary>
    /// Same arithmetic as GetDoubleItemAddress.
    /// </summary>
    internal static unsafe double* GetDoubleItemAddressCopy(ColorCookie.MemBlock* block, int theIndex)
    {
        var result = (double*)(*(int*)((nint)block + 20) + (nint)theIndex * 8);
        return result;
    }

    /// <summary>
    /// Returns Val2 only when Val1 is strictly greater, so on a tie Val1 is returned. Example:
    /// Min(3,7) and Min(7,3) both give 3.
    /// </summary>
    internal static int Min(int Val1, int Val2)
    {
        int result = ((Val1 > Val2) ? Val2 : Val1);
        return result;
    }

    /// <summary>
    /// Reads the object pointer directly from the start of the handle, not through
    /// ViewTransientObjectFromHandle.
    /// </summary>
    internal static unsafe Standard_Transient* GetTransientPtr(Handle_Standard_Transient* handle)
    {
        var result = *(Standard_Transient**)handle;
        return result;
    }

    /// <summary>
    /// Binds a type handle with the two-argument SetupTransientHandle.
    /// </summary>
    internal static unsafe Handle_Standard_Type* AssignStandardTypeHandle(Handle_Standard_Type* handle, Standard_Type* anItem)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    /// <summary>
    /// The filter object is released as a plain transient; ReleaseNativeSelectFilterObject ends
    /// here too.
    /// </summary>
    internal static unsafe void ReleaseSelectFilterObject(NIS_SelectFilter* filter)
    {
        ReleaseTransientObject((Standard_Transient*)filter);
    }

    /// <summary>
    /// Clears the handle with the one-argument SetupTransientHandle.
    /// </summary>
    internal static unsafe Handle_NIS_SelectFilter* ClearSelectFilterHandle(Handle_NIS_SelectFilter* handle)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Binds the filter with the two-argument SetupTransientHandle.
    /// </summary>
    internal static unsafe Handle_NIS_SelectFilter* AssignSelectFilterHandle(Handle_NIS_SelectFilter* handle, NIS_SelectFilter* anItem)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    /// <summary>
    /// Assigns from the object that aHandle refers to, read through TransientHandleAddress, rather than copying the
    /// handle bytes.
    /// </summary>
    internal static unsafe Handle_NIS_SelectFilter* CopySelectFilterHandle(Handle_NIS_SelectFilter* handle, Handle_NIS_SelectFilter* aHandle)
    {
        InitTransientHandle((Handle_Standard_Transient*)handle, TransientHandleAddress((Handle_Standard_Transient*)aHandle));
        var result = handle;
        return result;
    }

    /// <summary>
    /// Native filters are released as their NIS_SelectFilter base.
    /// </summary>
    internal static unsafe void ReleaseNativeSelectFilterObject(NativeSelectFilter* filter)
    {
        ReleaseSelectFilterObject((NIS_SelectFilter*)filter);
    }

    /// <summary>
    /// Clears the handle through the select-filter form.
    /// </summary>
    internal static unsafe Handle_NativeSelectFilter* ClearNativeSelectFilterHandle(Handle_NativeSelectFilter* handle)
    {
        ClearSelectFilterHandle((Handle_NIS_SelectFilter*)handle);
        return handle;
    }

    /// <summary>
    /// This is an assignment between handles that share the select-filter layout, so it forwards to
    /// InitSelectFilterHandle.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Handle_NativeSelectFilter* AssignNativeSelectFilterHandle(Handle_NativeSelectFilter* handle, Handle_NativeSelectFilter* aHandle)
    {
        InitSelectFilterHandle((Handle_NIS_SelectFilter*)handle, (Handle_NIS_SelectFilter*)aHandle);
        return handle;
    }

    /// <summary>
    /// Same copy path as CopySelectFilterHandle: InitTransientHandle with the object address that
    /// TransientHandleAddress reads from aHandle.
    /// </summary>
    internal static unsafe Handle_NativeSelectFilter* CopyNativeSelectFilterHandle(Handle_NativeSelectFilter* handle, Handle_NativeSelectFilter* aHandle)
    {
        InitTransientHandle((Handle_Standard_Transient*)handle, TransientHandleAddress((Handle_Standard_Transient*)aHandle));
        var result = handle;
        return result;
    }

    /// <summary>
    /// Native filter handles are released like select-filter handles, ending in
    /// FreeTransientHandle.
    /// </summary>
    internal static unsafe void ReleaseNativeSelectFilter(Handle_NativeSelectFilter* handle)
    {
        ReleaseSelectFilter((Handle_NIS_SelectFilter*)handle);
    }

    /// <summary>
    /// The descriptor comes from NativeSelectFilter_Type_, so it is the same for any filter passed.
    /// </summary>
    internal static unsafe Handle_Standard_Type* GetNativeSelectFilterType(NativeSelectFilter* filter)
    {
        var result = NativeSelectFilter_Type_();
        return result;
    }

    /// <summary>
    /// Forwards to DiscardTransientHandle.
    /// </summary>
    internal static unsafe void ReleaseTransient(Handle_Standard_Transient* handle)
    {
        DiscardTransientHandle(handle);
    }

    /// <summary>
    /// Clears with the one-argument SetupTransientHandle.
    /// </summary>
    internal static unsafe Handle_NIS_InteractiveObject* ClearInteractiveObjectHandle(Handle_NIS_InteractiveObject* handle)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// The two-argument InitSharedHandle binds the handle to anItem, reinterpreted as a shared
    /// object.
    /// </summary>
    internal static unsafe Handle_Viewer_View* AssignViewerViewHandle(Handle_Viewer_View* handle, Viewer_View* anItem)
    {
        InitSharedHandle((Handle_MMgt_TShared*)handle, (MMgt_TShared*)anItem);
        return handle;
    }

    internal static unsafe Handle_V3d_View* AssignV3dViewHandle(Handle_V3d_View* handle, V3d_View* anItem)
    {
        AssignViewerViewHandle((Handle_Viewer_View*)handle, (Viewer_View*)anItem);
        return handle;
    }

    internal static unsafe Handle_V3d_OrthographicView* AssignOrthographicViewHandle(Handle_V3d_OrthographicView* handle, V3d_OrthographicView* anItem)
    {
        AssignV3dViewHandle((Handle_V3d_View*)handle, (V3d_View*)anItem);
        return handle;
    }

    /// <summary>
    /// A NIS_View handle is assigned by stepping down through the orthographic, V3d and viewer view
    /// forms to InitSharedHandle. Each step reinterprets the same handle memory.
    /// </summary>
    internal static unsafe Handle_NIS_View* AssignNISViewHandle(Handle_NIS_View* handle, NIS_View* anItem)
    {
        AssignOrthographicViewHandle((Handle_V3d_OrthographicView*)handle, (V3d_OrthographicView*)anItem);
        return handle;
    }

    /// <summary>
    /// The first int of the list is 0 exactly when the list is empty.
    /// </summary>
    internal static unsafe uint IsListEmpty(NCollection_BaseList* list)
    {
        uint result = ((*(int*)list == 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// The first node pointer is stored at offset 4 of the list.
    /// </summary>
    internal static unsafe NCollection_ListNode* GetListFirstNode(NCollection_BaseList* list)
    {
        var result = *(NCollection_ListNode**)((nint)list + 4);
        return result;
    }

    /// <summary>
    /// Sets both coordinates to 0.0 and returns the point for chaining.
    /// </summary>
    internal static unsafe gp_XY* SetXYZero(gp_XY* point)
    {
        *(double*)point = 0.0;
        *(double*)((nint)point + 8) = 0.0;
        return point;
    }

    internal static unsafe double GetXCoord(gp_XY* point)
    {
        var result = *(double*)point;
        return result;
    }

    internal static unsafe double GetYCoord(gp_XY* point)
    {
        var result = *(double*)((nint)point + 8);
        return result;
    }

    /// <summary>
    /// Clears the drawer handle with the one-argument SetupTransientHandle.
    /// </summary>
    internal static unsafe Handle_NIS_Drawer* ClearDrawerHandle(Handle_NIS_Drawer* handle)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Same copy path as CopySelectFilterHandle.
    /// </summary>
    internal static unsafe Handle_NIS_InteractiveContext* CopyContextHandle(Handle_NIS_InteractiveContext* handle, Handle_NIS_InteractiveContext* aHandle)
    {
        InitTransientHandle((Handle_Standard_Transient*)handle, TransientHandleAddress((Handle_Standard_Transient*)aHandle));
        var result = handle;
        return result;
    }

    internal static unsafe void ResetViewInteractiveObject(NIS_View* view)
    {
        alk(view, (Handle_NIS_InteractiveObject*)((nint)view + 632));
    }

    /// <summary>
    /// Returns the address of the context handle at offset 16, the same field IsDisplayContextNull
    /// tests.
    /// </summary>
    internal static unsafe Handle_NIS_InteractiveContext* GetDisplayContextHandle(AISObject_DisplayContext* context)
    {
        var result = (Handle_NIS_InteractiveContext*)((nint)context + 16);
        return result;
    }

    /// <summary>
    /// Reads the plain pointer at offset 20 of the display context.
    /// </summary>
    internal static unsafe AISSelect_SelectionContext* GetSelectionContext(AISObject_DisplayContext* context)
    {
        var result = *(AISSelect_SelectionContext**)((nint)context + 20);
        return result;
    }

    /// <summary>
    /// Returns 1 when IsNullHandle reports 0 for the handle at offset 16, and 0 otherwise.
    /// </summary>
    internal static unsafe uint IsDisplayContextNull(AISObject_DisplayContext* context)
    {
        uint result = ((IsNullHandle((Handle_Standard_Transient*)((nint)context + 16)) == 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Releases the handle through FreeTransientHandle.
    /// </summary>
    internal static unsafe void ReleaseDisplayObject(DisplayObjectHandle* handle)
    {
        FreeTransientHandle((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Clears through the interactive-object form.
    /// </summary>
    internal static unsafe Handle_NIS_PolygonSelector* ClearPolygonSelectorHandle(Handle_NIS_PolygonSelector* handle)
    {
        ClearInteractiveObjectHandle((Handle_NIS_InteractiveObject*)handle);
        return handle;
    }

    /// <summary>
    /// Binds with the interactive-object helper.
    /// </summary>
    internal static unsafe Handle_NIS_PolygonSelector* AssignPolygonSelectorHandle(Handle_NIS_PolygonSelector* handle, NIS_PolygonSelector* anItem)
    {
        ConstructInteractiveObjectHandle((Handle_NIS_InteractiveObject*)handle, (NIS_InteractiveObject*)anItem);
        return handle;
    }

    /// <summary>
    /// Same copy path as CopySelectFilterHandle.
    /// </summary>
    internal static unsafe Handle_NIS_PolygonSelector* CopyPolygonSelectorHandle(Handle_NIS_PolygonSelector* handle, Handle_NIS_PolygonSelector* aHandle)
    {
        InitTransientHandle((Handle_Standard_Transient*)handle, TransientHandleAddress((Handle_Standard_Transient*)aHandle));
        var result = handle;
        return result;
    }

    /// <summary>
    /// Same lookup, cast to a polygon selector.
    /// </summary>
    internal static unsafe NIS_PolygonSelector* GetPolygonSelectorPtr(Handle_NIS_PolygonSelector* handle)
    {
        var result = (NIS_PolygonSelector*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// Reinterpreted and destroyed as the integer collection iterator.
    /// </summary>
    internal static unsafe void DestroyIntegerListIterator(IntegerListIterator* iterator)
    {
        DestroyIntegerCollectionIterator((IntegerCollection.Iterator*)iterator);
    }

    /// <summary>
    /// The base list is embedded at offset 12, and its extent is the length.
    /// </summary>
    internal static unsafe int GetListLength(XYZList* list)
    {
        var result = ListExtent((NCollection_BaseList*)((nint)list + 12));
        return result;
    }

    /// <summary>
    /// Allocates 12 bytes through the list's own allocator, which covers the fields up to offset 8
    /// that the HasNext and Advance helpers use. The iterator is built in place only if that memory
    /// is non-null; otherwise null is returned. A null list passes a null base list.
    /// </summary>
    internal static unsafe XYZCollection.Iterator* CreateListIterator(XYZList* list)
    {
        var memory = AllocateXYZListIterator(12u, XYZCollectionAllocator((XYZCollection*)list));
        XYZListIterator* iterator;
        if ((nint)memory != 0)
        {
            iterator = ConstructXYZListIterator((XYZListIterator*)memory, (NCollection_BaseList*)((list != null) ? ((nint)list + 12) : 0));
        }
        else
        {
            iterator = null;
        }

        var result = (XYZCollection.Iterator*)iterator;
        return result;
    }

    internal static unsafe DisplayObjectHandle* ClearDisplayObjectHandle(DisplayObjectHandle* handle)
    {
        SetupTransientHandle((Handle_Standard_Transient*)handle);
        return handle;
    }

    /// <summary>
    /// Same as GetListLength, for XY lists.
    /// </summary>
    internal static unsafe int GetXYListLength(XYList* list)
    {
        var result = ListExtent((NCollection_BaseList*)((nint)list + 12));
        return result;
    }

    /// <summary>
    /// Same allocate-then-construct steps as CreateListIterator, through the XY allocator and
    /// constructor.
    /// </summary>
    internal static unsafe XYCollection.Iterator* CreateXYListIterator(XYList* list)
    {
        var memory = AllocateXYListIterator(12u, XYCollectionAllocator((XYCollection*)list));
        XYListIterator* iterator;
        if ((nint)memory != 0)
        {
            iterator = ConstructXYListIterator((XYListIterator*)memory, (NCollection_BaseList*)((list != null) ? ((nint)list + 12) : 0));
        }
        else
        {
            iterator = null;
        }

        var result = (XYCollection.Iterator*)iterator;
        return result;
    }

    /// <summary>
    /// Same embedded base list at offset 12.
    /// </summary>
    internal static unsafe int GetDrawCookieLength(DrawCookie* list)
    {
        var result = ListExtent((NCollection_BaseList*)((nint)list + 12));
        return result;
    }

    /// <summary>
    /// Same pattern for the integer list; a failed allocation returns null.
    /// </summary>
    internal static unsafe IntegerCollection.Iterator* CreateDrawCookieIterator(DrawCookie* list)
    {
        var memory = AllocateIntegerListIterator(12u, IntegerCollectionAllocator((IntegerCollection*)list));
        IntegerListIterator* iterator;
        if ((nint)memory != 0)
        {
            iterator = ConstructIntegerListIterator((IntegerListIterator*)memory, (NCollection_BaseList*)((list != null) ? ((nint)list + 12) : 0));
        }
        else
        {
            iterator = null;
        }

        var result = (IntegerCollection.Iterator*)iterator;
        return result;
    }

    /// <summary>
    /// Offset 4 holds the current node, and 0 means the end of the list.
    /// </summary>
    internal static unsafe uint HasNextIntegerListEntry(IntegerListIterator* iterator)
    {
        uint result = ((*(int*)((nint)iterator + 4) != 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Keeps the previous node at offset 8, then moves offset 4 to the next node through ListNodeNextSlot.
    /// Offset 4 becomes 0 at the end of the list.
    /// </summary>
    internal static unsafe void AdvanceIntegerListEntry(IntegerListIterator* iterator)
    {
        *(int*)((nint)iterator + 8) = *(int*)((nint)iterator + 4);
        *(int*)((nint)iterator + 4) = *(int*)ListNodeNextSlot(*(int*)((nint)iterator + 4));
    }

    /// <summary>
    /// Resolves the current node's int payload; valid only while HasNextIntegerListEntry returns 1.
    /// </summary>
    internal static unsafe int* GetIntegerListValue(IntegerListIterator* iterator)
    {
        var result = GetNodeItemRef((IntegerNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// Uses the same node offset as GetIntegerListValue.
    /// </summary>
    internal static unsafe int* GetIntegerListValueAlt(IntegerListIterator* iterator)
    {
        var result = GetNodeItemRefAlt((IntegerNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// The end is reached when offset 4 is 0.
    /// </summary>
    internal static unsafe uint HasNextXYZListEntry(XYZListIterator* iterator)
    {
        uint result = ((*(int*)((nint)iterator + 4) != 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Same advance order as AdvanceIntegerListEntry: save the current node, then step.
    /// </summary>
    internal static unsafe void AdvanceXYZListEntry(XYZListIterator* iterator)
    {
        *(int*)((nint)iterator + 8) = *(int*)((nint)iterator + 4);
        *(int*)((nint)iterator + 4) = *(int*)ListNodeNextSlot(*(int*)((nint)iterator + 4));
    }

    /// <summary>
    /// The point lies 8 bytes into the current node.
    /// </summary>
    internal static unsafe gp_XYZ* GetXYZListCoord(XYZListIterator* iterator)
    {
        var result = GetXYZListNodePoint((XYZListNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// Returns the same address as GetXYZListCoord.
    /// </summary>
    internal static unsafe gp_XYZ* GetXYZListCoordAlt(XYZListIterator* iterator)
    {
        var result = GetXYZListNodePointAlt((XYZListNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// XY payloads start 8 bytes into the node, the same offset XYZ nodes use.
    /// </summary>
    internal static unsafe gp_XY* GetXYListNodeCoordRef(XYListNode* node)
    {
        var result = (gp_XY*)((nint)node + 8);
        return result;
    }

    /// <summary>
    /// The end is reached when offset 4 is 0.
    /// </summary>
    internal static unsafe uint HasNextXYListEntry(XYListIterator* iterator)
    {
        uint result = ((*(int*)((nint)iterator + 4) != 0) ? 1u : 0u);
        return result;
    }

    /// <summary>
    /// Same advance order as AdvanceIntegerListEntry.
    /// </summary>
    internal static unsafe void AdvanceXYListEntry(XYListIterator* iterator)
    {
        *(int*)((nint)iterator + 8) = *(int*)((nint)iterator + 4);
        *(int*)((nint)iterator + 4) = *(int*)ListNodeNextSlot(*(int*)((nint)iterator + 4));
    }

    /// <summary>
    /// Returns the current node's XY payload through GetXYListNodeCoordRef.
    /// </summary>
    internal static unsafe gp_XY* GetXYListCoord(XYListIterator* iterator)
    {
        var result = GetXYListNodeCoordRef((XYListNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// GetXYListNodeCoord uses the same offset 8, so this returns the same address as
    /// GetXYListCoord.
    /// </summary>
    internal static unsafe gp_XY* GetXYListCoordAlt(XYListIterator* iterator)
    {
        var result = GetXYListNodeCoord((XYListNode*)*(int*)((nint)iterator + 4));
        return result;
    }

    /// <summary>
    /// Links the node to theNext first, then copies the int into offset 4, the slot GetNodeItemRef
    /// reads. The node is returned.
    /// </summary>
    internal static unsafe IntegerNode* InitListNode(IntegerNode* node, int* theItem, NCollection_ListNode* theNext)
    {
        LinkListNode((NCollection_ListNode*)node, theNext);
        *(int*)((nint)node + 4) = *theItem;
        return node;
    }

    /// <summary>
    /// Integer payloads sit at offset 4, not 8 as in XY and XYZ nodes.
    /// </summary>
    internal static unsafe int* GetNodeItemRef(IntegerNode* node)
    {
        var result = (int*)((nint)node + 4);
        return result;
    }

    internal static unsafe int* GetNodeItemRefAlt(IntegerNode* node)
    {
        var result = (int*)((nint)node + 4);
        return result;
    }

    /// <summary>
    /// Destroyed as the XYZ collection iterator.
    /// </summary>
    internal static unsafe void DestroyXYZListIterator(XYZListIterator* iterator)
    {
        DestroyXYZCollectionIterator((XYZCollection.Iterator*)iterator);
    }

    /// <summary>
    /// Destroyed as the XY collection iterator.
    /// </summary>
    internal static unsafe void DestroyXYListIterator(XYListIterator* iterator)
    {
        DestroyXYCollectionIterator((XYCollection.Iterator*)iterator);
    }

    /// <summary>
    /// The XYZ payload starts at offset 8 of the node.
    /// </summary>
    internal static unsafe gp_XYZ* GetXYZListNodePoint(XYZListNode* node)
    {
        var result = (gp_XYZ*)((nint)node + 8);
        return result;
    }

    internal static unsafe gp_XYZ* GetXYZListNodePointAlt(XYZListNode* node)
    {
        var result = (gp_XYZ*)((nint)node + 8);
        return result;
    }

    internal static unsafe gp_XY* GetXYListNodeCoord(XYListNode* node)
    {
        var result = (gp_XY*)((nint)node + 8);
        return result;
    }

    /// <summary>
    /// Releases the shared object as a plain transient.
    /// </summary>
    internal static unsafe void ReleaseSharedObject(MMgt_TShared* shared)
    {
        ReleaseTransientObject((Standard_Transient*)shared);
    }

    /// <summary>
    /// Only values strictly above 0.0001 are stored; anything else leaves the old value. Example:
    /// 0.5 is stored, while 0.0001, 0.00005 and NaN are ignored.
    /// </summary>
    internal static unsafe void SetSurfaceThreshold(AISObject_SurfaceContext* context, double theValue)
    {
        if (theValue > 0.0001)
        {
            *(double*)((nint)context + 48) = theValue;
        }
    }

    /// <summary>
    /// Reads the double at offset 48 that SetSurfaceThreshold writes.
    /// </summary>
    internal static unsafe double GetSurfaceThreshold(AISObject_SurfaceContext* context)
    {
        var result = *(double*)((nint)context + 48);
        return result;
    }

    /// <summary>
    /// Same lookup, cast to a data-model object.
    /// </summary>
    internal static unsafe DataModel_IObject* GetDataModelObjectPtr(Handle_DataModel_IObject* handle)
    {
        var result = (DataModel_IObject*)ViewTransientObjectFromHandle((Handle_Standard_Transient*)handle);
        return result;
    }

    /// <summary>
    /// The one-argument InitSharedHandle leaves the handle without an object.
    /// </summary>
    internal static unsafe Handle_TopoDS_TShape* ClearTShapeHandle(Handle_TopoDS_TShape* handle)
    {
        InitSharedHandle((Handle_MMgt_TShared*)handle);
        return handle;
    }
}
