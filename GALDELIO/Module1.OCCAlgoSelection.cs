/*
 * Helpers that read and write fields at fixed byte offsets inside native geometry, collection,
 * viewer and data-model objects, and wrap their handles and containers. A caller usually turns a
 * handle into an object pointer with one of the FromHandle helpers and reads fields through the
 * offset accessors. For lists and maps it goes through Create, More, Value and Next, and ends with
 * the matching Destroy or Delete helper. Map insertion runs through BindLayer and BindContext,
 * which share the bucket walk and allocate nodes from the allocator that ConstructWithAllocator
 * stores. Shared static state is limited to the Tolerance and SquareTolerance pairs,
 * EqualityTolerance and DepthScale, and each must be set before the code that reads it runs.
 */
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Returns the address 4 bytes into the node, past its first 4-byte field, rather than a copy.
    /// The pointer aliases the node's memory and stays valid only while that node does.
    /// </summary>
    internal static unsafe MachData_SelectionContext.ObjectWithIndexAndSubPart* SelectionNodeValue(SelectionListNode* node) {
        MachData_SelectionContext.ObjectWithIndexAndSubPart* value = ((MachData_SelectionContext.ObjectWithIndexAndSubPart*)(((byte*)node + 4)));
        return value;
    }
    
    /// <summary>
    /// Stores 1 in the collection's first field. It then keeps the caller's allocator when that
    /// handle is non-null, and otherwise falls back to the allocator from CommonBaseAllocator. The chosen handle
    /// lands at offset 4, where BindLayer and BindContext later allocate their nodes.
    /// </summary>
    internal static unsafe void ConstructWithAllocator(er* collection, Handle_NCollection_BaseAllocator* theAllocator) {
        SetErFirstField(collection, ((uint)(1u)));
        Handle_NCollection_BaseAllocator* chosen;
        // HandleIsNull returns 0 for a handle that holds an object, so this branch keeps the
        // caller's allocator only when one was actually supplied.
        if ((HandleIsNull(((Handle_Standard_Transient*)(theAllocator))) == 0u)) {
            chosen = theAllocator;
        }
        else {
            chosen = CommonBaseAllocator();
        }
        Handle_NCollection_BaseAllocator* allocator = chosen;
        CopyBaseAllocatorHandle(((Handle_NCollection_BaseAllocator*)(((byte*)collection + 4))), allocator);
    }
    
    /// <summary>
    /// Reads the double stored at offset 88 of the measurement directly from native memory.
    /// </summary>
    internal static unsafe double MeasurementValue(Mill2D_Measurement* measurement) {
        double value = *((double*)(((byte*)measurement + 88)));
        return value;
    }
    
    /// <summary>
    /// Marshals the result as a single byte. The object is accepted only when the handle is
    /// non-null and the object is a kind of DataModel_IGeomObject or DataModel_IToolpath. The null
    /// test runs first, so a null handle returns false without IObjectFromHandle being called.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool checkObjectForMeasure(Handle_DataModel_IObject* theObj) {
        int accepted = 0;
        if ((HandleIsNull(((Handle_Standard_Transient*)(theObj))) == 0u)) {
            if ((IsKindOfType(((Standard_Transient*)(IObjectFromHandle(theObj))), DataModel_IGeomObject_Type_()) == 1u || IsKindOfType(((Standard_Transient*)(IObjectFromHandle(theObj))), DataModel_IToolpath_Type_()) == 1u)) {
                accepted = 1;
            }
        }
        bool result = (accepted != 0);
        return result;
    }
    
    /// <summary>
    /// Each InitTolerance/InitSquareTolerance pair stores AlgoPrecisionConfusion() and its square. The squared form
    /// lets distance checks compare squared lengths without a square root.
    /// </summary>
    internal static void InitTolerance1() {
        Tolerance1 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance1() {
        SquareTolerance1 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    /// <summary>
    /// Writes the element into both the first slot and the slot at offset 4, so start and current
    /// begin equal, and writes the sense at offset 8. Seg3DIteratorMore and Seg3DIteratorValue both
    /// read offset 4, so a null element gives an iterator that reports no more items at once. The
    /// iterator is returned so Curve3DIterator can hand it straight back.
    /// </summary>
    internal static unsafe PhGeom_Seg3DIterator* InitSeg3DIterator(PhGeom_Seg3DIterator* iterator, PhGeom_Segment3D* theElement, PhGeom_Seg3DIterator.Sense theSense) {
        *((PhGeom_Segment3D**)(iterator)) = theElement;
        *((PhGeom_Segment3D**)(((byte*)iterator + 4))) = theElement;
        *((int*)(((byte*)iterator + 8))) = ((int)(theSense));
        return iterator;
    }
    
    /// <summary>
    /// Tests the current-segment slot at offset 4 as a 4-byte int. This matches the 4-byte pointer
    /// strides used by every layout in this class. A zero slot means the walk has ended.
    /// </summary>
    internal static unsafe uint Seg3DIteratorMore(PhGeom_Seg3DIterator* iterator) {
        int more;
        if ((*((int*)(((byte*)iterator + 4))) != 0)) {
            more = 1;
        }
        else {
            more = 0;
        }
        uint result = ((uint)(more));
        return result;
    }
    
    internal static unsafe PhGeom_Curve3D* Curve3DFromHandle(Handle_PhGeom_Curve3D* handle) {
        // Casts the generic transient object behind the handle to the curve type. No type check is
        // made here, so the handle must really hold a PhGeom_Curve3D.
        PhGeom_Curve3D* curve = ((PhGeom_Curve3D*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return curve;
    }
    
    internal static unsafe Curve3DList* Curve3DSegments(PhGeom_Curve3D* curve) {
        // Returns the address of the segment list embedded at offset 20 of the curve, so changes
        // through it alter the curve itself.
        Curve3DList* segments = ((Curve3DList*)(((byte*)curve + 20)));
        return segments;
    }
    
    internal static unsafe PhGeom_Seg3DIterator* Curve3DIterator(PhGeom_Curve3D* curve, PhGeom_Seg3DIterator* iterator, PhGeom_Seg3DIterator.Sense theSense) {
        // Starts the walk from the segment pointer stored at offset 12 of the curve. If that
        // pointer is null, Seg3DIteratorMore returns 0 on the first test.
        InitSeg3DIterator(iterator, *((PhGeom_Segment3D**)(((byte*)curve + 12))), theSense);
        PhGeom_Seg3DIterator* result = iterator;
        return result;
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* AttCurve3DCurve(DataModel_AttCurve3D* attribute) {
        // The curve handle lives inside the attribute at offset 32. The returned pointer refers to
        // that embedded handle, not to a new one.
        Handle_PhGeom_Curve3D* curve = ((Handle_PhGeom_Curve3D*)(((byte*)attribute + 32)));
        return curve;
    }
    
    internal static unsafe DataModel_AttCurve3D* AttCurve3DFromHandle(Handle_DataModel_AttCurve3D* handle) {
        DataModel_AttCurve3D* attribute = ((DataModel_AttCurve3D*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return attribute;
    }
    
    internal static unsafe Mill2D_ZLevelAlgo* ZLevelAlgoFromHandle(Handle_Mill2D_ZLevelAlgo* handle) {
        Mill2D_ZLevelAlgo* algo = ((Mill2D_ZLevelAlgo*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return algo;
    }
    
    internal static unsafe void DestroyZLevelAlgoHandle(Handle_Mill2D_ZLevelAlgo* handle) {
        // The handle pointer is cast to the base algorithm handle type and released through that
        // type's release routine.
        ReleaseBaseAlgoHandle(((Handle_Mill2D_BaseAlgo*)(handle)));
    }
    
    internal static unsafe void DestroyAttCurve3DHandle(Handle_DataModel_AttCurve3D* handle) {
        // Releases the handle through the attribute base-handle routine.
        ReleaseAttributeHandle(((Handle_TDF_Attribute*)(handle)));
    }
    
    internal static unsafe void DestroyObjectListIterator(ObjectListIterator* iterator) {
        // Destroys the iterator through the generic collection-iterator routine, which matches the
        // generic iterator type returned by CreateObjectListIterator.
        DestroyObjectCollectionIterator(((ObjectCollection.Iterator*)(iterator)));
    }
    
    internal static unsafe int ObjectListExtent(ObjectList* list) {
        // The list's base list starts 12 bytes into the ObjectList, and its count is read there.
        int extent = BaseListSize(((NCollection_BaseList*)(((byte*)list + 12))));
        return extent;
    }
    
    internal static unsafe ObjectCollection.Iterator* CreateObjectListIterator(ObjectList* list) {
        ObjectListIterator* iterator;
        ObjectList* baseList;
        // Takes 12 bytes from the list's own allocator, which is room for the three 4-byte slots
        // used later at offsets 0, 4 and 8. If the allocator returns null, the function returns
        // null without constructing anything.
        ObjectListIterator* memory = ((ObjectListIterator*)(AllocateObjectListIterator(12u, ObjectCollectionAllocator(((ObjectCollection*)(list))))));
        if ((memory != null)) {
            // A null list passes a null base list to the constructor instead of computing an
            // offset from a null pointer.
            if ((list != null)) {
                baseList = ((ObjectList*)(((byte*)list + 12)));
            }
            else {
                baseList = null;
            }
            iterator = ConstructObjectListIterator(memory, ((NCollection_BaseList*)(baseList)));
        }
        else {
            iterator = null;
        }
        ObjectCollection.Iterator* result = ((ObjectCollection.Iterator*)(iterator));
        return result;
    }
    
    internal static unsafe uint ObjectListIteratorMore(ObjectListIterator* iterator) {
        int more;
        // Offset 4 holds the current node, and a zero value there means the walk has passed the
        // last node.
        if ((*((int*)(((byte*)iterator + 4))) != 0)) {
            more = 1;
        }
        else {
            more = 0;
        }
        uint result = ((uint)(more));
        return result;
    }
    
    internal static unsafe void ObjectListIteratorNext(ObjectListIterator* iterator) {
        // Next first copies the current node into the slot at offset 8, then replaces current with
        // that node's next link. It dereferences current, so it may only be called while
        // ObjectListIteratorMore returns 1. Example: for list A then B, Init gives current A. The
        // first Next gives previous A and current B. The second gives previous B and current null,
        // after which More returns 0.
        NCollection_ListNode** current = ((NCollection_ListNode**)(((byte*)iterator + 4)));
        *((NCollection_ListNode**)(((byte*)iterator + 8))) = *current;
        *current = *((NCollection_ListNode**)(ListNodeNextField(*current)));
    }
    
    internal static unsafe Handle_DataModel_IObject* ObjectListIteratorValue(ObjectListIterator* iterator) {
        // Reads the handle stored 4 bytes into the current node, so the iterator must not be at
        // its end.
        Handle_DataModel_IObject* value = ObjectListNodeValue(*((ObjectNode**)(((byte*)iterator + 4))));
        return value;
    }
    
    internal static unsafe Handle_DataModel_IObject* ObjectListIteratorChangeValue(ObjectListIterator* iterator) {
        // Gives the same address as ObjectListIteratorValue, so a write through either pointer
        // changes the handle held in the list node.
        Handle_DataModel_IObject* value = ObjectListNodeChangeValue(*((ObjectNode**)(((byte*)iterator + 4))));
        return value;
    }
    
    internal static unsafe Handle_DataModel_IObject* ObjectListNodeValue(ObjectNode* node) {
        Handle_DataModel_IObject* value = ((Handle_DataModel_IObject*)(((byte*)node + 4)));
        return value;
    }
    
    internal static unsafe Handle_DataModel_IObject* ObjectListNodeChangeValue(ObjectNode* node) {
        Handle_DataModel_IObject* value = ((Handle_DataModel_IObject*)(((byte*)node + 4)));
        return value;
    }
    
    internal static unsafe void* DeleteObjectHandle(Handle_DataModel_IObject* handle, uint flags) {
        // Disposes the handle first. Only when bit 0 of flags is set are the 4 bytes of the handle
        // freed as well. The original pointer is returned in both cases, so it must not be
        // dereferenced once bit 0 caused the free.
        DisposeIObjectHandle(handle);
        if (((flags & 1u) 
                    != 0u)) {
            FreeSizedMemory(((void*)(handle)), 4u);
        }
        void* result = ((void*)(handle));
        return result;
    }
    
    internal static void InitTolerance2() {
        Tolerance2 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance2() {
        SquareTolerance2 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    internal static unsafe uint SegmentFlag(PhGeom_Segment3D* segment) {
        // Only bit 0 of the int at offset 64 is returned, and all higher bits are masked off.
        return ((uint)((*((int*)(((byte*)segment + 64))) & 1)));
    }
    
    internal static unsafe gp_XYZ* SegmentPoint(PhGeom_Segment3D* segment, int index) {
        // index & 1 selects one of two points stored 24 bytes apart, the size of three doubles.
        // Index 0 gives offset 8 and index 1 gives offset 32. Larger or negative indices wrap, so
        // 2 gives offset 8 and -1 gives offset 32. getZ uses index 1 as the segment end point.
        gp_XYZ* point = ((gp_XYZ*)(((byte*)segment + 8 
                        + ((index & 1) 
                        * 24))));
        return point;
    }
    
    internal static unsafe PhGeom_Segment3D* Seg3DIteratorValue(PhGeom_Seg3DIterator* iterator) {
        // Returns the current segment from offset 4, the slot InitSeg3DIterator fills.
        PhGeom_Segment3D* segment = *((PhGeom_Segment3D**)(((byte*)iterator + 4)));
        return segment;
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* ConstructCurve3DHandle(Handle_PhGeom_Curve3D* handle) {
        // Initialises the handle through MakeTransientHandle with no object attached, then returns
        // it for chaining.
        MakeTransientHandle(((Handle_Standard_Transient*)(handle)));
        return handle;
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* AssignCurve3DHandle(Handle_PhGeom_Curve3D* handle, Handle_PhGeom_Curve3D* aHandle) {
        // Copies the object pointer held by aHandle into handle through AssignTransientPointer.
        // The target handle is returned so assignments can be chained. The other Assign helpers in
        // this class follow the same pattern.
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_PhGeom_Curve3D* result = handle;
        return result;
    }
    
    internal static unsafe int Curve3DKind(PhGeom_Curve3D* curve) {
        // Shifting left by 20 and then arithmetically right by 24 extracts bits 4 to 11 of the int
        // at offset 56 as a signed 8-bit value. Example: 0x50 gives 5, while 0xFF0 gives -1
        // because bit 11 is copied into the sign.
        int kind = (*((int*)(((byte*)curve + 56))) << 20 >> 24);
        return kind;
    }
    
    internal static unsafe gp_XY* ArcCenter(PhGeom_Arc* arc) {
        // The arc center is an XY pair embedded at offset 56 of the arc.
        gp_XY* center = ((gp_XY*)(((byte*)arc + 56)));
        return center;
    }
    
    internal static unsafe void DestroyArc(PhGeom_Arc* arc) {
        DestroyElement(((PhGeom_Element*)(arc)));
    }
    
    internal static unsafe void DestroyCurve3DHandle(Handle_PhGeom_Curve3D* handle) {
        DiscardTransientHandle(((Handle_Standard_Transient*)(handle)));
    }
    
    internal static unsafe Bnd_B2d* ConstructBox2d(Bnd_B2d* box) {
        // A newly constructed box is put into the void state by ClearBox2d before use.
        ClearBox2d(box);
        return box;
    }
    
    internal static unsafe void ClearBox2d(Bnd_B2d* box) {
        *((double*)(box)) = 1E+30;
        *((double*)(((byte*)box + 8))) = 1E+30;
        *((double*)(((byte*)box + 16))) = -1E+30;
        *((double*)(((byte*)box + 24))) = -1E+30;
    }
    
    internal static unsafe uint IsVoidBox2d(Bnd_B2d* box) {
        int isVoid;
        // Only the X half-extent at offset 16 is tested, against -1E-05 rather than zero. A box
        // shrunk to a single point, with half-extent 0, therefore still counts as non-void, and a
        // freshly cleared box at -1E+30 counts as void.
        if ((*((double*)(((byte*)box + 16))) < -1E-05)) {
            isVoid = 1;
        }
        else {
            isVoid = 0;
        }
        uint result = ((uint)(isVoid));
        return result;
    }
    
    internal static unsafe gp_XY* Box2dCornerMin(Bnd_B2d* box, gp_XY* corner) {
        // Computes each corner coordinate as center minus half-extent. Example: center (10, 5)
        // with half-extents (2, 1) gives (8, 4), and Box2dCornerMax gives (12, 6). On a cleared
        // box the result is (2E+30, 2E+30), so the corners carry meaning only when IsVoidBox2d
        // returns 0.
        SetupXY(corner, ((*((double*)(box)) - *((double*)(((byte*)box + 16))))), ((*((double*)(((byte*)box + 8))) - *((double*)(((byte*)box + 24))))));
        gp_XY* result = corner;
        return result;
    }
    
    internal static unsafe gp_XY* Box2dCornerMax(Bnd_B2d* box, gp_XY* corner) {
        // Computes each coordinate as center plus half-extent. On a cleared box this gives (0, 0).
        SetupXY(corner, ((*((double*)(box)) + *((double*)(((byte*)box + 16))))), ((*((double*)(((byte*)box + 8))) + *((double*)(((byte*)box + 24))))));
        gp_XY* result = corner;
        return result;
    }
    
    
    /// <summary>
    /// Compares using EqualityTolerance, which must have been set before the first call.
    /// </summary>
    internal static uint areEqual(double v1, double v2) {
        uint result = areEqual(v1, v2, EqualityTolerance);
        return result;
    }
    
    internal static unsafe void* DeletePlacement(MachData_Placement* placement, uint flags) {
        // Runs the placement's destructor, then releases its storage with delete only when bit 0
        // of flags is set. The returned pointer is the same address either way.
        DestroyPlacement(placement);
        if (((flags & 1u) 
                    != 0u)) {
            delete(((void*)(placement)));
        }
        void* result = ((void*)(placement));
        return result;
    }
    
    internal static unsafe void DestroyCurveListIterator(Curve3DListIterator* iterator) {
        // Destroys the iterator through the generic Curve3D collection-iterator routine.
        DestroyCurve3DCollectionIterator(((Curve3DCollection.Iterator*)(iterator)));
    }
    
    /// <summary>
    /// Returns depth as an integer scaled by DepthScale, and the fraction is truncated toward zero. With
    /// no material thickness (within the default tolerance), depth is the negated scaled Z of the
    /// segment end point. Otherwise it is thickness minus end Z. For example, with DepthScale = 1000,
    /// thickness 1.6 and end Z 1.2, the result is 400.
    /// </summary>
    internal static unsafe int getZ(PhGeom_Segment3D* theElement, double theMaterialThickness) {
        int z;
        gp_XYZ* endPoint = SegmentPoint(theElement, 1);
        // The zero test uses EqualityTolerance rather than exact equality, so a thickness within
        // EqualityTolerance of zero takes the no-material branch.
        if ((areEqual(theMaterialThickness, 0d) != 0u)) {
            // Example for the no-material branch: with DepthScale 1000 and end Z -0.5, the product
            // is -500, and negating it gives 500.
            z = -(((int)((DepthScale * XYZCoordZ(endPoint)))));
        }
        else {
            // The cast to int truncates toward zero. In an unchecked context, a scaled value
            // outside the int range produces an unspecified result instead of an exception.
            z = ((int)((DepthScale 
                        * ((theMaterialThickness - XYZCoordZ(endPoint))))));
        }
        return z;
    }
    
    /// <summary>
    /// Returns true only for curve types 1, 2, 3 and 4. Zero, negative values and any other number
    /// fall through the switch and give false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool isProcessingCurveType(int theCurveType) {
        int processing = 0;
        switch (theCurveType) {
            case 1:
            case 4:
            case 3:
            case 2:
                processing = 1;
                break;
        }
        bool result = (processing != 0);
        return result;
    }

    internal static unsafe int CurveMapExtent(CurveMap* map) {
        // The curve map's base map sits at offset 12, the same offset the other map wrappers in
        // this class use.
        int extent = MapSize(((NCollection_BaseMap*)(((byte*)map + 12))));
        return extent;
    }
    
    internal static unsafe int CurveListExtent(Curve3DList* list) {
        // The list count is read from the base list embedded 12 bytes into the Curve3DList.
        int extent = BaseListSize(((NCollection_BaseList*)(((byte*)list + 12))));
        return extent;
    }
    
    internal static unsafe Curve3DCollection.Iterator* CreateCurveListIterator(Curve3DList* list) {
        Curve3DListIterator* iterator;
        Curve3DList* baseList;
        // Like CreateObjectListIterator, this takes 12 bytes for three 4-byte slots from the
        // list's own allocator. If that allocation fails it returns null, and a null list is
        // passed on as a null base list.
        Curve3DListIterator* memory = ((Curve3DListIterator*)(AllocateCurve3DListIterator(12u, Curve3DCollectionAllocator(((Curve3DCollection*)(list))))));
        if ((memory != null)) {
            if ((list != null)) {
                baseList = ((Curve3DList*)(((byte*)list + 12)));
            }
            else {
                baseList = null;
            }
            iterator = ConstructCurve3DListIterator(memory, ((NCollection_BaseList*)(baseList)));
        }
        else {
            iterator = null;
        }
        Curve3DCollection.Iterator* result = ((Curve3DCollection.Iterator*)(iterator));
        return result;
    }
    
    internal static unsafe uint CurveListIteratorMore(Curve3DListIterator* iterator) {
        int more;
        // A zero current-node slot at offset 4 means the walk is over.
        if ((*((int*)(((byte*)iterator + 4))) != 0)) {
            more = 1;
        }
        else {
            more = 0;
        }
        uint result = ((uint)(more));
        return result;
    }
    
    internal static unsafe void CurveListIteratorNext(Curve3DListIterator* iterator) {
        // Saves current into offset 8 and then follows current's next link. It may only be called
        // while CurveListIteratorMore returns 1, because it dereferences the current node.
        NCollection_ListNode** current = ((NCollection_ListNode**)(((byte*)iterator + 4)));
        *((NCollection_ListNode**)(((byte*)iterator + 8))) = *current;
        *current = *((NCollection_ListNode**)(ListNodeNextField(*current)));
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* CurveListIteratorValue(Curve3DListIterator* iterator) {
        // Reads the curve handle 4 bytes into the current node, so it needs a live current node.
        Handle_PhGeom_Curve3D* value = CurveListNodeValue(*((Curve3DListNode**)(((byte*)iterator + 4))));
        return value;
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* CurveListIteratorChangeValue(Curve3DListIterator* iterator) {
        // Returns the same address as CurveListIteratorValue, so either pointer can be used to
        // overwrite the stored handle.
        Handle_PhGeom_Curve3D* value = CurveListNodeChangeValue(*((Curve3DListNode**)(((byte*)iterator + 4))));
        return value;
    }
    
    internal static unsafe uint CurveMapIteratorMore(CurveMap.Iterator* iterator) {
        // The map iterator embeds a base-map iterator at offset 4, and both More and Next delegate
        // to it.
        uint more = MapIteratorHasMore(((NCollection_BaseMap.Iterator*)(((byte*)iterator + 4))));
        return more;
    }
    
    internal static unsafe void CurveMapIteratorNext(CurveMap.Iterator* iterator) {
        MapIteratorAdvance(((NCollection_BaseMap.Iterator*)(((byte*)iterator + 4))));
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* CurveListNodeValue(Curve3DListNode* node) {
        // List nodes keep their handle at offset 4, after the 4-byte link field.
        Handle_PhGeom_Curve3D* value = ((Handle_PhGeom_Curve3D*)(((byte*)node + 4)));
        return value;
    }
    
    internal static unsafe Handle_PhGeom_Curve3D* CurveListNodeChangeValue(Curve3DListNode* node) {
        Handle_PhGeom_Curve3D* value = ((Handle_PhGeom_Curve3D*)(((byte*)node + 4)));
        return value;
    }
    
    internal static unsafe void DestroyCurveMapIterator(CurveMap.Iterator* iterator) {
        // Destroys the iterator through the generic map-item collection-iterator routine.
        DestroyCurveMapItemCollectionIterator(((CurveMapItemCollection.Iterator*)(iterator)));
    }
    
    internal static unsafe MachData_Location* LocationNodeValue(LocationListNode* node) {
        // Location nodes keep their value at offset 8, not 4 as the handle-carrying nodes do. The
        // Value and ChangeValue helpers return the same address.
        MachData_Location* value = ((MachData_Location*)(((byte*)node + 8)));
        return value;
    }
    
    internal static unsafe MachData_Location* LocationNodeChangeValue(LocationListNode* node) {
        MachData_Location* value = ((MachData_Location*)(((byte*)node + 8)));
        return value;
    }
    
    internal static unsafe void* DeleteCurve3DHandle(Handle_PhGeom_Curve3D* handle, uint flags) {
        // Releases the curve handle, and frees its 4 bytes only when bit 0 of flags is set. The
        // returned address must not be used after that free.
        DestroyCurve3DHandle(handle);
        if (((flags & 1u) 
                    != 0u)) {
            FreeSizedMemory(((void*)(handle)), 4u);
        }
        void* result = ((void*)(handle));
        return result;
    }
    
    internal static unsafe void DestroyTransientHandle(Handle_Standard_Transient* handle) {
        DisposeTransientHandle(handle);
    }
    
    internal static unsafe Quantity_Color* AssignColor(Quantity_Color* color, Quantity_Color* Other) {
        // The value returned is whatever SetColorFrom returns for the target color.
        Quantity_Color* result = SetColorFrom(color, Other);
        return result;
    }
    
    internal static unsafe void SetLayerColor(PenFormatData_Layer* layer, Quantity_Color* theColor) {
        // The primary color lives at offset 28 of the layer, the secondary color at offset 40 and
        // the order at offset 24, so these setters write separate fields.
        AssignColor(((Quantity_Color*)(((byte*)layer + 28))), theColor);
    }
    
    internal static unsafe void SetLayerSecondaryColor(PenFormatData_Layer* layer, Quantity_Color* theColor) {
        AssignColor(((Quantity_Color*)(((byte*)layer + 40))), theColor);
    }
    
    internal static unsafe void SetLayerOrder(PenFormatData_Layer* layer, int theOrder) {
        *((int*)(((byte*)layer + 24))) = theOrder;
    }
    
    internal static unsafe Handle_PenFormatData_Layer* ConstructLayerHandle(Handle_PenFormatData_Layer* handle) {
        // The default overload builds an empty layer handle through the generic pen-format object
        // handle routine. The second overload attaches anItem to the handle.
        ConstructPenFormatObjectHandle(((Handle_PenFormatData_Object*)(handle)));
        return handle;
    }
    
    internal static unsafe Handle_PenFormatData_Layer* ConstructLayerHandle(Handle_PenFormatData_Layer* handle, PenFormatData_Layer* anItem) {
        ConstructPenFormatObjectHandle(((Handle_PenFormatData_Object*)(handle)), ((PenFormatData_Object*)(anItem)));
        return handle;
    }
    
    internal static unsafe Handle_PenFormatData_Layer* AssignLayerHandle(Handle_PenFormatData_Layer* handle, Handle_PenFormatData_Layer* aHandle) {
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_PenFormatData_Layer* result = handle;
        return result;
    }
    
    internal static unsafe void DecrementMapSize(NCollection_BaseMap* map) {
        *((int*)(((byte*)map + 20))) = (*((int*)(((byte*)map + 20))) - 1);
    }
    
    internal static unsafe uint IsEqual(TCollection_ExtendedString* One, TCollection_ExtendedString* Two) {
        uint equal = ExtendedStringIsEqual(One, Two);
        return equal;
    }
    
    internal static unsafe int HashCode(TCollection_ExtendedString* One, int N) {
        // BindLayer passes the bucket count as N and uses the result directly as an index into the
        // bucket array.
        int hash = ExtendedStringHashCode(One, N);
        return hash;
    }
    
    internal static unsafe NIS_View* NisViewFromHandle(Handle_NIS_View* handle) {
        NIS_View* view = ((NIS_View*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return view;
    }
    
    internal static unsafe void DestroyNisViewHandle(Handle_NIS_View* handle) {
        // The view handle is released through the orthographic view handle routine.
        ReleaseOrthographicViewHandle(((Handle_V3d_OrthographicView*)(handle)));
    }
    
    internal static unsafe Handle_NIS_InteractiveContext* ConstructContextHandle(Handle_NIS_InteractiveContext* handle) {
        MakeTransientHandle(((Handle_Standard_Transient*)(handle)));
        return handle;
    }
    
    internal static unsafe Handle_NIS_InteractiveContext* ConstructContextHandle(Handle_NIS_InteractiveContext* handle, NIS_InteractiveContext* anItem) {
        // Attaches anItem to the handle through MakeTransientHandle. The single-argument overload
        // above leaves the handle empty.
        MakeTransientHandle(((Handle_Standard_Transient*)(handle)), ((Standard_Transient*)(anItem)));
        return handle;
    }
    
    internal static unsafe Handle_NIS_InteractiveContext* AssignContextHandle(Handle_NIS_InteractiveContext* handle, Handle_NIS_InteractiveContext* aHandle) {
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_NIS_InteractiveContext* result = handle;
        return result;
    }
    
    internal static unsafe NIS_InteractiveContext* ContextFromHandle(Handle_NIS_InteractiveContext* handle) {
        NIS_InteractiveContext* context = ((NIS_InteractiveContext*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return context;
    }
    
    internal static unsafe V3d_Viewer* ViewerFromHandle(Handle_V3d_Viewer* handle) {
        V3d_Viewer* viewer = ((V3d_Viewer*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return viewer;
    }
    
    internal static unsafe Visual3d_ViewManager* ViewManagerFromHandle(Handle_Visual3d_ViewManager* handle) {
        Visual3d_ViewManager* manager = ((Visual3d_ViewManager*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return manager;
    }
    
    internal static unsafe Handle_Message_ProgressIndicator* ConstructProgressIndicatorHandle(Handle_Message_ProgressIndicator* handle, Message_ProgressIndicator* anItem) {
        // Progress indicator handles are built through MakeSharedHandle.
        // ConstructProgressableHandle routes through this function by casting both the handle and
        // the item.
        MakeSharedHandle(((Handle_MMgt_TShared*)(handle)), ((MMgt_TShared*)(anItem)));
        return handle;
    }
    
    internal static unsafe Handle_PenFormatData_IProgressable* ConstructProgressableHandle(Handle_PenFormatData_IProgressable* handle, PenFormatData_IProgressable* anItem) {
        ConstructProgressIndicatorHandle(((Handle_Message_ProgressIndicator*)(handle)), ((Message_ProgressIndicator*)(anItem)));
        return handle;
    }
    
    internal static unsafe Handle_V3d_Viewer* DisplayContextViewer(AISObject_DisplayContext* context) {
        // The viewer handle is embedded at offset 12 of the display context.
        Handle_V3d_Viewer* viewer = ((Handle_V3d_Viewer*)(((byte*)context + 12)));
        return viewer;
    }
    
    internal static unsafe void DestroyViewManagerHandle(Handle_Visual3d_ViewManager* handle) {
        // Releases the handle through the structure-manager handle routine.
        ReleaseStructureManagerHandle(((Handle_Graphic3d_StructureManager*)(handle)));
    }
    
    internal static unsafe void DestroyContextHandle(Handle_NIS_InteractiveContext* handle) {
        DiscardTransientHandle(((Handle_Standard_Transient*)(handle)));
    }
    
    internal static unsafe void* DeletePreviewModel(AISObject_PreviewModel* model, uint flags) {
        // Destroys the preview model, then calls delete on its storage only when bit 0 of flags is
        // set.
        DestroyPreviewModel(model);
        if (((flags & 1u) 
                    != 0u)) {
            delete(((void*)(model)));
        }
        void* result = ((void*)(model));
        return result;
    }
    
    internal static unsafe void DestroyContextMapIterator(IntegerToContextMap.Iterator* iterator) {
        // Destroys the iterator through the generic context collection-iterator routine.
        DestroyContextCollectionIterator(((ContextCollection.Iterator*)(iterator)));
    }
    
    internal static unsafe void DestroyLayerHandle(Handle_PenFormatData_Layer* handle) {
        ReleasePenFormatObjectHandle(((Handle_PenFormatData_Object*)(handle)));
    }
    
    /// <summary>
    /// Returns 1 when a new key is added and 0 when an existing key's layer is replaced. Duplicate
    /// keys never arise, because the chain walk finds any equal key before a node is created.
    /// </summary>
    internal static unsafe uint BindLayer(StringToLayerMap* map, TCollection_ExtendedString* theKey, Handle_PenFormatData_Layer* theItem) {
        // The resize runs before the bucket array and bucket count are read, because resizing can
        // change both. Reading them first would hash into a stale array.
        if ((MapNeedsResize(((NCollection_BaseMap*)(((byte*)map + 12)))) != 0u)) {
            ResizeLayerMap(map, MapSize(((NCollection_BaseMap*)(((byte*)map + 12)))));
        }
        StringToLayerMap.DataMapNode** buckets = *((StringToLayerMap.DataMapNode***)(((byte*)map + 12)));
        int hash = HashCode(theKey, MapBucketCount(((NCollection_BaseMap*)(((byte*)map + 12)))));
        StringToLayerMap.DataMapNode* node = buckets[hash];
        while (node != null) {
            // A match reassigns the existing node's layer handle in place and leaves the map size
            // unchanged.
            if ((IsEqual(LayerMapNodeKey(node), theKey) != 0u)) {
                AssignLayerHandle(LayerNodeValue(((LayerNode*)(node))), theItem);
                return 0u;
            }
            node = *((StringToLayerMap.DataMapNode**)(ListNodeNextField(((NCollection_ListNode*)(node)))));
        }
        StringToLayerMap.DataMapNode* newNode;
        // The 16-byte node comes from the allocator handle at offset 4, the one
        // ConstructWithAllocator chose.
        StringToLayerMap.DataMapNode* memory = ((StringToLayerMap.DataMapNode*)(AllocateLayerMapNode(16u, ((Handle_NCollection_BaseAllocator*)(((byte*)map + 4))))));
        if ((memory != null)) {
            // The new node receives the current bucket head as its next link and then becomes the
            // head itself. Newer keys are therefore found first when a chain is walked.
            newNode = ConstructLayerMapNode(memory, theKey, theItem, buckets[hash]);
        }
        else {
            newNode = null;
        }
        buckets[hash] = newNode;
        // The size grows only on this insertion path, never on replacement.
        MapIncreaseSize(((NCollection_BaseMap*)(((byte*)map + 12))));
        return 1u;
    }
    
    internal static unsafe int LayerMapExtent(StringToLayerMap* map) {
        int extent = MapSize(((NCollection_BaseMap*)(((byte*)map + 12))));
        return extent;
    }
    
    internal static unsafe int NameMapExtent(StringIndexedMap* map) {
        int extent = MapSize(((NCollection_BaseMap*)(((byte*)map + 12))));
        return extent;
    }
    
    /// <summary>
    /// Uses the same steps as BindLayer with an int key: resize first, hash with the current bucket
    /// count, and replace in place on a match. Otherwise it adds a 12-byte node at the head of the
    /// bucket. It returns 1 for a new key and 0 for a replacement.
    /// </summary>
    internal static unsafe uint BindContext(IntegerToContextMap* map, int* theKey, Handle_NIS_InteractiveContext* theItem) {
        if ((MapNeedsResize(((NCollection_BaseMap*)(((byte*)map + 12)))) != 0u)) {
            ResizeContextMap(map, MapSize(((NCollection_BaseMap*)(((byte*)map + 12)))));
        }
        IntegerToContextMap.DataMapNode** buckets = *((IntegerToContextMap.DataMapNode***)(((byte*)map + 12)));
        int hash = HashCode(*theKey, MapBucketCount(((NCollection_BaseMap*)(((byte*)map + 12)))));
        IntegerToContextMap.DataMapNode* node = buckets[hash];
        while (node != null) {
            // The key is compared with the int stored at offset 8 of each node, as
            // ContextMapNodeKey shows.
            if ((IsEqual(*ContextMapNodeKey(node), *theKey) != 0u)) {
                AssignContextHandle(ContextNodeChangeValue(((ContextNode*)(node))), theItem);
                return 0u;
            }
            node = *((IntegerToContextMap.DataMapNode**)(ListNodeNextField(((NCollection_ListNode*)(node)))));
        }
        IntegerToContextMap.DataMapNode* newNode;
        IntegerToContextMap.DataMapNode* memory = ((IntegerToContextMap.DataMapNode*)(AllocateContextMapNode(12u, ((Handle_NCollection_BaseAllocator*)(((byte*)map + 4))))));
        if ((memory != null)) {
            newNode = ConstructContextMapNode(memory, theKey, theItem, buckets[hash]);
        }
        else {
            newNode = null;
        }
        buckets[hash] = newNode;
        MapIncreaseSize(((NCollection_BaseMap*)(((byte*)map + 12))));
        return 1u;
    }
    
    internal static unsafe int ContextMapExtent(IntegerToContextMap* map) {
        int extent = MapSize(((NCollection_BaseMap*)(((byte*)map + 12))));
        return extent;
    }
    
    internal static unsafe uint ContextMapIteratorMore(IntegerToContextMap.Iterator* iterator) {
        uint more = MapIteratorHasMore(((NCollection_BaseMap.Iterator*)(((byte*)iterator + 4))));
        return more;
    }
    
    internal static unsafe void ContextMapIteratorNext(IntegerToContextMap.Iterator* iterator) {
        MapIteratorAdvance(((NCollection_BaseMap.Iterator*)(((byte*)iterator + 4))));
    }
    
    internal static unsafe void* DeleteContextMapNode(IntegerToContextMap.DataMapNode* node, uint flags) {
        // Destroying a context node releases only its handle at offset 4, since the int key needs
        // no cleanup. delete then frees the node only when bit 0 of flags is set.
        DestroyContextMapNode(node);
        if (((flags & 1u) 
                    != 0u)) {
            delete(((void*)(node)));
        }
        void* result = ((void*)(node));
        return result;
    }
    
    internal static unsafe void DestroyContextMapNode(IntegerToContextMap.DataMapNode* node) {
        DestroyContextNodeValue(((ContextNode*)(node)));
    }
    
    internal static unsafe void DestroyContextNodeValue(ContextNode* node) {
        DestroyContextHandle(((Handle_NIS_InteractiveContext*)(((byte*)node + 4))));
    }
    
    /// <summary>
    /// The iterator holds a map pointer at offset 4 and an int index at offset 8. It reports more
    /// while the index is at most the map size, so for a map of size 3, index 3 reports more and
    /// index 4 does not.
    /// </summary>
    internal static unsafe uint NameMapIteratorMore(StringIndexedMap.Iterator* iterator) {
        int more;
        // Follows the map pointer and then steps 12 bytes to its base map, the same offset
        // NameMapExtent reads.
        NCollection_BaseMap* baseMap = ((NCollection_BaseMap*)((*((byte**)(((byte*)iterator + 4)))) + 12));
        if ((*((int*)(((byte*)iterator + 8))) <= MapSize(baseMap))) {
            more = 1;
        }
        else {
            more = 0;
        }
        uint result = ((uint)(more));
        return result;
    }
    
    internal static unsafe void NameMapIteratorNext(StringIndexedMap.Iterator* iterator) {
        *((int*)(((byte*)iterator + 8))) = (*((int*)(((byte*)iterator + 8))) + 1);
    }
    
    internal static unsafe int* ContextMapNodeKey(IntegerToContextMap.DataMapNode* node) {
        // Context map nodes hold the handle at offset 4 and the int key at offset 8.
        int* key = ((int*)(((byte*)node + 8)));
        return key;
    }
    
    internal static unsafe Handle_NIS_InteractiveContext* ContextNodeValue(ContextNode* node) {
        Handle_NIS_InteractiveContext* value = ((Handle_NIS_InteractiveContext*)(((byte*)node + 4)));
        return value;
    }
    
    internal static unsafe Handle_NIS_InteractiveContext* ContextNodeChangeValue(ContextNode* node) {
        // Returns the same address as ContextNodeValue. BindContext writes through this pointer
        // when it replaces an item.
        Handle_NIS_InteractiveContext* value = ((Handle_NIS_InteractiveContext*)(((byte*)node + 4)));
        return value;
    }
    
    internal static unsafe void DestroyLayerNodeValue(LayerNode* node) {
        // Releases the layer handle that layer map nodes store at offset 4.
        DestroyLayerHandle(((Handle_PenFormatData_Layer*)(((byte*)node + 4))));
    }
    
    internal static unsafe void* DeleteLayerMapNode(StringToLayerMap.DataMapNode* node, uint flags) {
        // Calls DestroyLayerMapNode and then delete only when bit 0 of flags is set, returning the
        // original address either way.
        DestroyLayerMapNode(node);
        if (((flags & 1u) 
                    != 0u)) {
            delete(((void*)(node)));
        }
        void* result = ((void*)(node));
        return result;
    }
    
    internal static unsafe void DestroyNameMapIterator(StringIndexedMap.Iterator* iterator) {
        DestroyStringCollectionIterator(((StringCollection.Iterator*)(iterator)));
    }
    
    internal static unsafe TCollection_ExtendedString* NameMapNodeKey(StringIndexedMap.IndexedMapNode* node) {
        TCollection_ExtendedString* key = StringNodeKey(((StringNode*)(node)));
        return key;
    }
    
    internal static unsafe int* NameMapNodeIndex(StringIndexedMap.IndexedMapNode* node) {
        // The node's int index lives at offset 12.
        int* index = ((int*)(((byte*)node + 12)));
        return index;
    }
    
    internal static unsafe StringIndexedMap.IndexedMapNode** NameMapNodeNext2(StringIndexedMap.IndexedMapNode* node) {
        // Returns the address of the pointer slot at offset 16 instead of its value, so callers
        // can read or relink it in place.
        StringIndexedMap.IndexedMapNode** next = ((StringIndexedMap.IndexedMapNode**)(((byte*)node + 16)));
        return next;
    }
    
    internal static unsafe void DestroyNameNodeKey(StringNode* node) {
        // Only the key string at offset 4 is released. The index and the link fields need no
        // cleanup.
        ReleaseExtendedString(((TCollection_ExtendedString*)(((byte*)node + 4))));
    }
    
    internal static unsafe void* DeleteNameMapNode(StringIndexedMap.IndexedMapNode* node, uint flags) {
        // Destroys the node's key, then frees the node with delete only when bit 0 of flags is
        // set.
        DestroyNameMapNode(node);
        if (((flags & 1u) 
                    != 0u)) {
            delete(((void*)(node)));
        }
        void* result = ((void*)(node));
        return result;
    }
    
    internal static unsafe void DestroyNameMapNode(StringIndexedMap.IndexedMapNode* node) {
        DestroyNameNodeKey(((StringNode*)(node)));
    }
    
    internal static unsafe Handle_TColStd_HArray1OfReal* ConstructRealArrayHandle(Handle_TColStd_HArray1OfReal* handle, TColStd_HArray1OfReal* anItem) {
        MakeSharedHandle(((Handle_MMgt_TShared*)(handle)), ((MMgt_TShared*)(anItem)));
        return handle;
    }
    
    internal static unsafe TCollection_AsciiString* ApertureName(DataModel_IAperture* aperture) {
        TCollection_AsciiString* name = IObjectName(((DataModel_IObject*)(aperture)));
        return name;
    }
    
    internal static unsafe int RealArrayLower(TColStd_Array1OfReal* array) {
        // The lower bound is the int at offset 4 of the array. RealHArrayLower reads the same
        // field from the array embedded at offset 8 of the handle-managed array.
        int lower = *((int*)(((byte*)array + 4)));
        return lower;
    }
    
    internal static unsafe int RealHArrayLower(TColStd_HArray1OfReal* array) {
        int lower = RealArrayLower(((TColStd_Array1OfReal*)(((byte*)array + 8))));
        return lower;
    }
    
    internal static void InitTolerance3() {
        Tolerance3 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance3() {
        SquareTolerance3 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    internal static unsafe Bnd_B2f* MeasurementBox(Mill2D_Measurement* measurement) {
        // Returns the address of the float-precision box embedded at offset 128 of the
        // measurement.
        Bnd_B2f* box = ((Bnd_B2f*)(((byte*)measurement + 128)));
        return box;
    }

    /// <summary>
    /// Sets start and current to the element. Unlike InitSeg3DIterator, it does not write the int
    /// at offset 8 from an argument: it only changes a stored 2 to 0 and leaves other values as
    /// they are. For example, 1 stays 1.
    /// </summary>
    internal static unsafe void InitElemIterator(PhGeom_ElemIterator* iterator, PhGeom_Element* theElement) {
        *((PhGeom_Element**)(iterator)) = theElement;
        *((PhGeom_Element**)(((byte*)iterator + 4))) = theElement;
        if ((*((int*)(((byte*)iterator + 8))) == 2)) {
            *((int*)(((byte*)iterator + 8))) = 0;
        }
    }
    
    internal static void InitTolerance4() {
        Tolerance4 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance4() {
        SquareTolerance4 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    internal static unsafe Handle_DataModel_ILayer* ConstructILayerHandle(Handle_DataModel_ILayer* handle) {
        // A new layer handle is initialised through the generic IObject handle routine.
        InitIObjectHandle(((Handle_DataModel_IObject*)(handle)));
        return handle;
    }
    
    internal static unsafe Handle_DataModel_ILayer* AssignILayerHandle(Handle_DataModel_ILayer* handle, Handle_DataModel_ILayer* aHandle) {
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_DataModel_ILayer* result = handle;
        return result;
    }
    
    internal static unsafe void* DeleteMeasurement(Mill2D_Measurement* measurement, uint flags) {
        // Destroys the measurement and frees its storage only when bit 0 of flags is set.
        DestroyMeasurement(measurement);
        if (((flags & 1u) 
                    != 0u)) {
            delete(((void*)(measurement)));
        }
        void* result = ((void*)(measurement));
        return result;
    }
    
    internal static void InitTolerance5() {
        Tolerance5 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance5() {
        SquareTolerance5 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    internal static unsafe DataModel_IPhaseContainer* PhaseContainerFromHandle(Handle_DataModel_IPhaseContainer* handle) {
        DataModel_IPhaseContainer* container = ((DataModel_IPhaseContainer*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return container;
    }
    
    internal static void InitTolerance6() {
        Tolerance6 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance6() {
        SquareTolerance6 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    /// <summary>
    /// Squares the value and compares it with the squared tolerance SquareTolerance6, which avoids calling fabs.
    /// The comparison is strict, so a value exactly at the tolerance counts as non-null.
    /// InitSquareTolerance6 must have run first.
    /// </summary>
    internal static uint IsNull(double theVal) {
        int isNull;
        // Example: with SquareTolerance6 at 1E-14, a value of 5E-08 squares to 2.5E-15 and counts
        // as null. NaN squared fails the comparison, so NaN, like infinity, counts as non-null.
        if ((theVal * theVal < SquareTolerance6)) {
            isNull = 1;
        }
        else {
            isNull = 0;
        }
        uint result = ((uint)(isNull));
        return result;
    }
    
    internal static void InitTolerance7() {
        Tolerance7 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance7() {
        SquareTolerance7 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    internal static unsafe SelectedObjectsMap* DocumentMap(DataModel_Document* document) {
        // The selected-objects map is embedded at offset 296 of the document, so the returned
        // pointer lives only as long as the document.
        SelectedObjectsMap* map = ((SelectedObjectsMap*)(((byte*)document + 296)));
        return map;
    }
    
    internal static unsafe DataModel_Document* DocumentFromHandle(Handle_DataModel_Document* handle) {
        DataModel_Document* document = ((DataModel_Document*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return document;
    }
    
    internal static unsafe Handle_DataModel_Document* DataModelDocument(DataModel_IDataModel* dataModel) {
        // The data model holds its document handle at offset 8. DocumentFromHandle then turns that
        // handle into the document pointer.
        Handle_DataModel_Document* document = ((Handle_DataModel_Document*)(((byte*)dataModel + 8)));
        return document;
    }
    
    internal static unsafe int* DocumentMapNodeValue(SelectedObjectsMap.DataMapNode* node) {
        // The map node's int value is read at offset 12.
        int* value = ((int*)(((byte*)node + 12)));
        return value;
    }
    
    internal static unsafe Standard_Transient* TransientFromHandle(Handle_Standard_Transient* handle) {
        // Reads the object pointer stored in the handle's first slot directly, without going
        // through AlgoTransientObjectFromHandle as the typed FromHandle helpers do.
        Standard_Transient* transient = *((Standard_Transient**)(handle));
        return transient;
    }
    
    internal static void InitTolerance8() {
        Tolerance8 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance8() {
        SquareTolerance8 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
    
    internal static unsafe void DestroyTransientList(TColStd_ListOfTransient* list) {
        // Destroying the list consists of clearing it through ClearTransientList.
        ClearTransientList(list);
    }
    
    internal static unsafe uint TransientListIteratorMore(TColStd_ListIteratorOfListOfTransient* iterator) {
        int more;
        // This iterator keeps its current-node slot at offset 0, not at offset 4 as the other list
        // iterators in this class do.
        if ((*((int*)(iterator)) != 0)) {
            more = 1;
        }
        else {
            more = 0;
        }
        uint result = ((uint)(more));
        return result;
    }
    
    internal static unsafe Handle_DataModel_IGroup* ConstructGroupHandle(Handle_DataModel_IGroup* handle) {
        // Group handles, like toolpath handles, are initialised through the groupable handle
        // routine.
        InitIGroupableHandle(((Handle_DataModel_IGroupable*)(handle)));
        return handle;
    }
    
    internal static unsafe Handle_DataModel_IGroup* AssignGroupHandle(Handle_DataModel_IGroup* handle, Handle_DataModel_IGroup* aHandle) {
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_DataModel_IGroup* result = handle;
        return result;
    }
    
    internal static unsafe DataModel_IPose* PoseFromHandle(Handle_DataModel_IPose* handle) {
        DataModel_IPose* pose = ((DataModel_IPose*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return pose;
    }
    
    internal static unsafe Handle_DataModel_IToolpath* ConstructToolpathHandle(Handle_DataModel_IToolpath* handle) {
        InitIGroupableHandle(((Handle_DataModel_IGroupable*)(handle)));
        return handle;
    }
    
    internal static unsafe Handle_DataModel_IToolpath* AssignToolpathHandle(Handle_DataModel_IToolpath* handle, Handle_DataModel_IToolpath* aHandle) {
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_DataModel_IToolpath* result = handle;
        return result;
    }
    
    /// <summary>
    /// Always passes 0 as the second argument to AttCurveSetCurve, and returns whatever handle AttCurveSetCurve returns.
    /// </summary>
    internal static unsafe Handle_PhGeom_Curve* SetCurve(DataModel_AttCurve* attribute, Handle_PhGeom_Curve* newContour, Handle_NCollection_BaseAllocator* Al) {
        Handle_PhGeom_Curve* result = AttCurveSetCurve(attribute, 0, newContour, Al);
        return result;
    }
    
    internal static unsafe Handle_DataModel_IScanField* AssignScanFieldHandle(Handle_DataModel_IScanField* handle, Handle_DataModel_IScanField* aHandle) {
        AssignTransientPointer(((Handle_Standard_Transient*)(handle)), TransientHandlePointer(((Handle_Standard_Transient*)(aHandle))));
        Handle_DataModel_IScanField* result = handle;
        return result;
    }
    
    internal static unsafe DataModel_IScanField* ScanFieldFromHandle(Handle_DataModel_IScanField* handle) {
        // Casts the transient object behind the handle to the scan field type without checking its
        // kind.
        DataModel_IScanField* scanField = ((DataModel_IScanField*)(AlgoTransientObjectFromHandle(((Handle_Standard_Transient*)(handle)))));
        return scanField;
    }
    
    /// <summary>
    /// Each numbered Tolerance and SquareTolerance pair is set independently, and each must run
    /// before code reads it. IsNull, for example, reads SquareTolerance6.
    /// </summary>
    internal static void InitTolerance9() {
        Tolerance9 = AlgoPrecisionConfusion();
    }
    
    internal static void InitSquareTolerance9() {
        SquareTolerance9 = (AlgoPrecisionConfusion() * AlgoPrecisionConfusion());
    }
}
