/*
 * Unsafe helpers that let managed code work on native geometry, transform, bounding-box, handle
 * and hash-map objects by reading and writing fixed byte offsets, with stored pointers read and
 * written as 4-byte ints. The start/end-point functions go from a curve handle to its object and
 * check a point or element count. They then either read the curve's own points or fall back to the
 * first and last entries of its sub-curve list, whose base list sits 12 bytes into the list
 * object. The Bind functions for the three data maps resize if needed, hash the key against the
 * current bucket count, and then either overwrite the item of a matching node or push a new
 * 12-byte node at the bucket head. Handle and node helpers mostly recast pointers, forward to
 * base-type construct, assign or release calls, and return the first argument for chaining.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Takes the raw object pointer out of aHandle with TransientHandleRawAccess, hands it to
	/// AssignTransientObject on i, and returns i so assignments can be chained.
	/// AssignPhGeomCurveHandle and AssignStandardTypeHandleFrom follow the same two steps.
	/// </summary>
	internal static unsafe Handle_DataModel_IToolpath3D* AssignIToolpath3DHandle(Handle_DataModel_IToolpath3D* i, Handle_DataModel_IToolpath3D* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)i, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		Handle_DataModel_IToolpath3D* result = i;
		return result;
	}

	/// <summary>
	/// Clearing the map's contents through ClearIntegerPntMap is the whole teardown here; nothing
	/// else is released.
	/// </summary>
	internal static unsafe void DestroyIntegerPntMap(BRepMesh_DataMapOfIntegerPnt* i)
	{
		ClearIntegerPntMap(i);
	}

	/// <summary>
	/// Points come from the curve itself when Curve3DPointCount is positive. Otherwise they come from the first
	/// sub-curve's start and the last sub-curve's end. In that second case they are written only
	/// when BaseListIsEmpty on the list at offset 12 returns zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool getStartAndEndPoints(Handle_PhGeom_Curve3D* theCurve, gp_Pnt* theStartPnt, gp_Pnt* theEndPnt)
	{
		bool result = false;
		// A null curve handle skips both branches, so the output points keep whatever they held
		// before the call.
		if (IsNullTransientHandle((Handle_Standard_Transient*)theCurve) == 0u) {
			if (Curve3DPointCount(AccessPhGeomCurve3D(theCurve)) > 0) {
				CopyPnt(theStartPnt, Curve3DStartPoint(AccessPhGeomCurve3D(theCurve)));
				CopyPnt(theEndPnt, Curve3DEndPoint(AccessPhGeomCurve3D(theCurve)));
			} else {
				Curve3DList* curves = Curve3DSubCurves(AccessPhGeomCurve3D(theCurve));
				// The base list lies 12 bytes into the Curve3DList, the same offset
				// Curve3DListExtent and CreateCurve3DListIterator use. The first and last
				// sub-curves are read only after this check, so an empty list never reaches
				// Curve3DListFirst or Curve3DListLast.
				if (BaseListIsEmpty((NCollection_BaseList*)(12 + ((nint)curves))) == 0u) {
					// Only the two outer sub-curves are visited; any sub-curves between the first
					// and the last are not read.
					CopyPnt(theStartPnt, Curve3DStartPoint(AccessPhGeomCurve3D(Curve3DListFirst(curves))));
					CopyPnt(theEndPnt, Curve3DEndPoint(AccessPhGeomCurve3D(Curve3DListLast(curves))));
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Casts the object pointer held by the attribute handle to TDF_Attribute* with no type check;
	/// AttCurveFromHandle does the same for DataModel_AttCurve.
	/// </summary>
	internal static unsafe TDF_Attribute* TDFAttributeFromHandle(Handle_TDF_Attribute* i)
	{
		TDF_Attribute* result = (TDF_Attribute*)AccessTransientObject((Handle_Standard_Transient*)i);
		return result;
	}

	/// <summary>
	/// Passes the handle and item on in their IObject forms to ConstructIObjectHandle and returns
	/// i. ConstructIAperturesListHandle reaches ConstructIObjectHandle through this method, and
	/// InitILayerHandle calls it directly.
	/// </summary>
	internal static unsafe Handle_DataModel_BaseContainer* ConstructBaseContainerHandle(Handle_DataModel_BaseContainer* i, DataModel_BaseContainer* anItem)
	{
		ConstructIObjectHandle((Handle_DataModel_IObject*)i, (DataModel_IObject*)anItem);
		return i;
	}

	/// <summary>
	/// The overload without an item constructs an empty transient handle; the overload below binds
	/// the new handle to anItem instead.
	/// </summary>
	internal static unsafe Handle_PhGeom_Curve* ConstructPhGeomCurveHandle(Handle_PhGeom_Curve* i)
	{
		ConstructTransientHandle((Handle_Standard_Transient*)i);
		return i;
	}

	internal static unsafe Handle_PhGeom_Curve* ConstructPhGeomCurveHandle(Handle_PhGeom_Curve* i, PhGeom_Curve* anItem)
	{
		ConstructTransientHandle((Handle_Standard_Transient*)i, (Standard_Transient*)anItem);
		return i;
	}

	internal static unsafe Handle_PhGeom_Curve* AssignPhGeomCurveHandle(Handle_PhGeom_Curve* i, Handle_PhGeom_Curve* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)i, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		Handle_PhGeom_Curve* result = i;
		return result;
	}

	/// <summary>
	/// Reads the 4-byte value at offset 44 of the element and returns it as an element pointer.
	/// CurveEndPoint uses it to step from a curve's first element to the element whose point 1 it
	/// returns.
	/// </summary>
	internal static unsafe PhGeom_Element* clb(PhGeom_Element* i)
	{
		PhGeom_Element* result = (PhGeom_Element*)*(int*)(44 + ((nint)i));
		return result;
	}

	/// <summary>
	/// The iterator's current element pointer sits at offset 4 and is returned as stored, with no
	/// null check.
	/// </summary>
	internal static unsafe PhGeom_Element* ElemIteratorValue(PhGeom_ElemIterator* i)
	{
		PhGeom_Element* result = (PhGeom_Element*)*(int*)(4 + ((nint)i));
		return result;
	}

	/// <summary>
	/// Reads the point as a gp_XYZ and sets all three coordinates through the three-value
	/// SetXYZCoord overload.
	/// </summary>
	internal static unsafe void SetPntCoord(gp_Pnt* i, double Xp, double Yp, double Zp)
	{
		SetXYZCoord((gp_XYZ*)i, Xp, Yp, Zp);
	}

	/// <summary>
	/// The element pointer at offset 12 is the same one CurveFirstElement returns; point 0 of that
	/// element is taken as the start.
	/// </summary>
	internal static unsafe gp_XY* CurveStartPoint(PhGeom_Curve* i)
	{
		gp_XY* result = ElementPoint((PhGeom_Element*)*(int*)(12 + ((nint)i)), 0);
		return result;
	}

	/// <summary>
	/// The end is point 1 of the element that clb reaches from the first element, not point 1 of
	/// the first element itself. It therefore depends on the pointer stored 44 bytes into that
	/// first element.
	/// </summary>
	internal static unsafe gp_XY* CurveEndPoint(PhGeom_Curve* i)
	{
		gp_XY* result = ElementPoint(clb((PhGeom_Element*)*(int*)(12 + ((nint)i))), 1);
		return result;
	}

	internal static unsafe PhGeom_Element* CurveFirstElement(PhGeom_Curve* i)
	{
		PhGeom_Element* result = (PhGeom_Element*)*(int*)(12 + ((nint)i));
		return result;
	}

	/// <summary>
	/// CurveSubCurves and CurveSubCurveList return the same list address at offset 20.
	/// </summary>
	internal static unsafe CurveList* CurveSubCurves(PhGeom_Curve* i)
	{
		CurveList* result = (CurveList*)(20 + ((nint)i));
		return result;
	}

	internal static unsafe CurveList* CurveSubCurveList(PhGeom_Curve* i)
	{
		CurveList* result = (CurveList*)(20 + ((nint)i));
		return result;
	}

	/// <summary>
	/// getStarAndEndPoints tests this int at offset 16. A value above zero means the points come
	/// from the curve's own elements; otherwise they come from the sub-curve list at offset 20.
	/// </summary>
	internal static unsafe int CurveElementCount(PhGeom_Curve* i)
	{
		int result = *(int*)(16 + ((nint)i));
		return result;
	}

	/// <summary>
	/// Appends crv to the sub-curve list at offset 20, the same address CurveSubCurves returns, and
	/// passes back whatever AppendCurveListCurve gives.
	/// </summary>
	internal static unsafe Handle_PhGeom_Curve* AppendSubCurve(PhGeom_Curve* i, Handle_PhGeom_Curve* crv)
	{
		Handle_PhGeom_Curve* result = AppendCurveListCurve((CurveList*)(20 + ((nint)i)), crv);
		return result;
	}

	/// <summary>
	/// Only bits 3 to 7 of the int at offset 80 change: the mask -249 clears them, and theType, cut
	/// to five bits, is shifted in. For example, theType 5 over an old value of 0xFF gives 0x07 |
	/// 0x28 = 0x2F. A type of 32 or more loses its high bits.
	/// </summary>
	internal static unsafe void SetCurveType(PhGeom_Curve* i, PhGeom_Curve.CurveType theType)
	{
		*(int*)(80 + ((nint)i)) = *(int*)(80 + ((nint)i)) & -249 | ((int)theType & 31) << 3;
	}

	/// <summary>
	/// Binds the handle to anItem through ConstructIObjectHandle, with both recast to IObject
	/// types, and returns i.
	/// </summary>
	internal static unsafe Handle_DataModel_ILayer* InitILayerHandle(Handle_DataModel_ILayer* i, DataModel_ILayer* anItem)
	{
		ConstructIObjectHandle((Handle_DataModel_IObject*)i, (DataModel_IObject*)anItem);
		return i;
	}

	internal static unsafe DataModel_AttCurve* AttCurveFromHandle(Handle_DataModel_AttCurve* i)
	{
		DataModel_AttCurve* result = (DataModel_AttCurve*)AccessTransientObject((Handle_Standard_Transient*)i);
		return result;
	}

	/// <summary>
	/// Releases the AttCurve handle through the generic attribute-handle release. The AttObject,
	/// AsciiString, IntPackedMap and AttLocation variants further down do the same.
	/// </summary>
	internal static unsafe void DestroyAttCurveAttributeHandle(Handle_DataModel_AttCurve* i)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)i);
	}

	/// <summary>
	/// Copies CorePrecisionConfusion into ConfusionTolerance4. The square variant below multiplies
	/// two fresh calls rather than reading this field, so the two initialisers can run in either
	/// order; sets 5 and 6 work the same way.
	/// </summary>
	internal static void InitConfusionTolerance4()
	{
		ConfusionTolerance4 = CorePrecisionConfusion();
	}

	internal static void InitSquareConfusionTolerance4()
	{
		SquareConfusionTolerance4 = CorePrecisionConfusion() * CorePrecisionConfusion();
	}

	/// <summary>
	/// Returns bits 4 to 11 of the int at offset 56 as a signed value. Shifting left by 20 puts bit
	/// 11 at the top, and the arithmetic shift right by 24 brings those eight bits down with their
	/// sign. For example, 0xAB0 becomes 0xAB000000 after the left shift and -85 after the right
	/// shift.
	/// </summary>
	internal static unsafe int clq(PhGeom_Curve3D* i)
	{
		int result = *(int*)(56 + ((nint)i)) << 20 >> 24;
		return result;
	}

	/// <summary>
	/// This 3D overload follows the same path as getStartAndEndPoints: the point count first, then
	/// the Curve3D sub-curve list with its base list at offset 12.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool getStarAndEndPoints(Handle_PhGeom_Curve3D* theCurve, gp_Pnt* theStartPnt, gp_Pnt* theEndPnt)
	{
		bool result = false;
		if (IsNullTransientHandle((Handle_Standard_Transient*)theCurve) == 0u) {
			if (Curve3DPointCount(AccessPhGeomCurve3D(theCurve)) > 0) {
				CopyPnt(theStartPnt, Curve3DStartPoint(AccessPhGeomCurve3D(theCurve)));
				CopyPnt(theEndPnt, Curve3DEndPoint(AccessPhGeomCurve3D(theCurve)));
			} else {
				Curve3DList* curves = Curve3DSubCurves(AccessPhGeomCurve3D(theCurve));
				if (BaseListIsEmpty((NCollection_BaseList*)(12 + ((nint)curves))) == 0u) {
					CopyPnt(theStartPnt, Curve3DStartPoint(AccessPhGeomCurve3D(Curve3DListFirst(curves))));
					CopyPnt(theEndPnt, Curve3DEndPoint(AccessPhGeomCurve3D(Curve3DListLast(curves))));
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The 2D overload lifts planar points into 3D: X and Y come from the curve's gp_XY points, and
	/// Z is set to 0.0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool getStarAndEndPoints(Handle_PhGeom_Curve* theCurve, gp_Pnt* theStartPnt, gp_Pnt* theEndPnt)
	{
		bool result = false;
		if (IsNullTransientHandle((Handle_Standard_Transient*)theCurve) == 0u) {
			if (CurveElementCount(AccessPhGeomCurve(theCurve)) > 0) {
				// On the element path the start is point 0 of the first element, so a start of (1,
				// 2) makes theStartPnt (1, 2, 0). The end comes through CurveEndPoint.
				gp_XY* startPoint = CurveStartPoint(AccessPhGeomCurve(theCurve));
				SetPntCoord(theStartPnt, XYXCoord(startPoint), XYYCoord(startPoint), 0.0);
				gp_XY* endPoint = CurveEndPoint(AccessPhGeomCurve(theCurve));
				SetPntCoord(theEndPnt, XYXCoord(endPoint), XYYCoord(endPoint), 0.0);
			} else {
				CurveList* curves = CurveSubCurveList(AccessPhGeomCurve(theCurve));
				// On the sub-curve path the list must be non-empty at its base offset 12. The
				// first sub-curve supplies the start and the last supplies the end, each through
				// the same element accessors as the direct path.
				if (BaseListIsEmpty((NCollection_BaseList*)(12 + ((nint)curves))) == 0u) {
					gp_XY* startPoint = CurveStartPoint(AccessPhGeomCurve(CurveListFirst(curves)));
					SetPntCoord(theStartPnt, XYXCoord(startPoint), XYYCoord(startPoint), 0.0);
					gp_XY* endPoint = CurveEndPoint(AccessPhGeomCurve(CurveListLast(curves)));
					SetPntCoord(theEndPnt, XYXCoord(endPoint), XYYCoord(endPoint), 0.0);
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Forwards to the collection iterator's destructor with the pointer recast; no memory is freed
	/// here.
	/// </summary>
	internal static unsafe void DestroySubCurveListIterator(CurveListIterator* i)
	{
		DestroyCurveCollectionIterator((CurveCollection.Iterator*)i);
	}

	/// <summary>
	/// Counts through the base list 12 bytes into the CurveList, the same offset used by the
	/// emptiness checks and by iterator creation.
	/// </summary>
	internal static unsafe int SubCurveListExtent(CurveList* i)
	{
		int result = BaseListExtent((NCollection_BaseList*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// The 12-byte iterator is placed in memory from AllocateCurveListIterator, using the allocator that CurveCollectionAllocator returns for
	/// the list. A failed allocation gives null, and a null list gives an iterator over null
	/// instead of the address 12 bytes in.
	/// </summary>
	internal static unsafe CurveCollection.Iterator* CreateSubCurveListIterator(CurveList* i)
	{
		CurveListIterator* iterator;
		CurveListIterator* memory = (CurveListIterator*)AllocateCurveListIterator(12u, CurveCollectionAllocator((CurveCollection*)i));
		if (memory != null) {
			CurveList* list;
			if (i != null) {
				list = (CurveList*)(12 + ((nint)i));
			} else {
				list = null;
			}
			iterator = ConstructCurveListIterator(memory, (NCollection_BaseList*)list);
		} else {
			iterator = null;
		}
		CurveCollection.Iterator* result = (CurveCollection.Iterator*)iterator;
		return result;
	}

	internal static unsafe int Curve3DListExtent(Curve3DList* i)
	{
		int result = BaseListExtent((NCollection_BaseList*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// Same steps as CreateSubCurveListIterator, for the 3D list type: it allocates 12 bytes from
	/// the collection's allocator and builds the iterator over the base list at offset 12. It
	/// returns null if the allocation gave nothing.
	/// </summary>
	internal static unsafe Curve3DCollection.Iterator* CreateCurve3DListIterator(Curve3DList* i)
	{
		Curve3DListIterator* iterator;
		Curve3DListIterator* memory = (Curve3DListIterator*)AllocateCurve3DListIterator(12u, Curve3DCollectionAllocator((Curve3DCollection*)i));
		if (memory != null) {
			Curve3DList* list;
			if (i != null) {
				list = (Curve3DList*)(12 + ((nint)i));
			} else {
				list = null;
			}
			iterator = ConstructCurve3DListIterator(memory, (NCollection_BaseList*)list);
		} else {
			iterator = null;
		}
		Curve3DCollection.Iterator* result = (Curve3DCollection.Iterator*)iterator;
		return result;
	}

	/// <summary>
	/// Returns 1 only when a node in K's bucket holds the same pointer as K. Equality is identity
	/// through IsEqual, not value comparison. The lookup is skipped and 0 returned when MapIsEmpty reports
	/// nonzero.
	/// </summary>
	internal static unsafe uint ObjectWithSubPartMapContains(ObjectWithSubPartMap* i, DataModel_ObjectWithSubPart* K)
	{
		uint result = 0u;
		if (MapIsEmpty((NCollection_BaseMap*)(12 + ((nint)i))) == 0u) {
			ObjectWithSubPartMap.MapNode** buckets = (ObjectWithSubPartMap.MapNode**)*(int*)(12 + ((nint)i));
			// The bucket address is the array start plus the bucket index times 4, because each
			// bucket entry is a 4-byte pointer; for example, bucket 3 is read 12 bytes in.
			ObjectWithSubPartMap.MapNode* node = (ObjectWithSubPartMap.MapNode*)*(int*)((nint)buckets + HashCode(K, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i)))) * 4);
			while (node != null) {
				if (IsEqual(ObjectWithSubPartMapKeyAsInt(node), K) != 0u) {
					result = 1u;
					break;
				}
				// Follows the chain through each list node's next pointer until a null ends the
				// bucket.
				node = (ObjectWithSubPartMap.MapNode*)*(int*)ListNodeNextPointer((NCollection_ListNode*)node);
			}
		}
		return result;
	}

	/// <summary>
	/// Reports more while the current-node pointer at offset 4 is nonzero; SubCurveListIteratorNext
	/// writes the successor there.
	/// </summary>
	internal static unsafe uint SubCurveListIteratorMore(CurveListIterator* i)
	{
		uint result = (*(int*)(4 + ((nint)i)) != 0) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// The current node is saved at offset 8 before advancing, so after the call the previous node
	/// stays reachable while offset 4 holds its successor. A zero at offset 4 is what SubCurveListIteratorMore reports
	/// as the end.
	/// </summary>
	internal static unsafe void SubCurveListIteratorNext(CurveListIterator* i)
	{
		*(int*)(8 + ((nint)i)) = *(int*)(4 + ((nint)i));
		*(int*)(4 + ((nint)i)) = *(int*)ListNodeNextPointer((NCollection_ListNode*)*(int*)(4 + ((nint)i)));
	}

	/// <summary>
	/// SubCurveListIteratorMore must have reported 1 before this call, because the node pointer at
	/// offset 4 is used without a null check.
	/// </summary>
	internal static unsafe Handle_PhGeom_Curve* SubCurveListIteratorValue(CurveListIterator* i)
	{
		Handle_PhGeom_Curve* result = SubCurveListNodeValue((CurveListNode*)*(int*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe Handle_PhGeom_Curve* SubCurveListIteratorChangeValue(CurveListIterator* i)
	{
		Handle_PhGeom_Curve* result = SubCurveListNodeChangeValue((CurveListNode*)*(int*)(4 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// The curve handle lives 4 bytes into the node. Value and ChangeValue return the same address,
	/// so the caller can write through either result.
	/// </summary>
	internal static unsafe Handle_PhGeom_Curve* SubCurveListNodeValue(CurveListNode* i)
	{
		Handle_PhGeom_Curve* result = (Handle_PhGeom_Curve*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe Handle_PhGeom_Curve* SubCurveListNodeChangeValue(CurveListNode* i)
	{
		Handle_PhGeom_Curve* result = (Handle_PhGeom_Curve*)(4 + ((nint)i));
		return result;
	}

	/// <summary>
	/// Bit 0 of t decides whether the 4-byte handle storage is freed after the handle is released
	/// with DestroyPhGeomCurveHandle. Without that bit only the release happens.
	/// </summary>
	internal static unsafe void* DeletePhGeomCurveHandle(Handle_PhGeom_Curve* i, uint t)
	{
		DestroyPhGeomCurveHandle(i);
		if ((t & 1u) != 0u) {
			DeleteSizedMemory((void*)i, 4u);
		}
		void* result = (void*)i;
		return result;
	}

	/// <summary>
	/// Works the same way as DeletePhGeomCurveHandle, for 3D curve handles: it releases the handle
	/// first and frees the 4-byte storage only when bit 0 of t is set. It returns i either way.
	/// </summary>
	internal static unsafe void* DeletePhGeomCurve3DHandle(Handle_PhGeom_Curve3D* i, uint t)
	{
		DestroyPhGeomCurve3DHandle(i);
		if ((t & 1u) != 0u) {
			DeleteSizedMemory((void*)i, 4u);
		}
		void* result = (void*)i;
		return result;
	}

	/// <summary>
	/// Constructs the handle through the base allocator handle constructor, recasting both the
	/// handle and the allocator, and returns i.
	/// </summary>
	internal static unsafe Handle_NCollection_IncAllocator* ConstructIncAllocatorHandle(Handle_NCollection_IncAllocator* i, NCollection_IncAllocator* anItem)
	{
		ConstructBaseAllocatorHandle((Handle_NCollection_BaseAllocator*)i, (NCollection_BaseAllocator*)anItem);
		return i;
	}

	/// <summary>
	/// Replaces the orientation int at offset 8 with the value ReversedOrientation gives for it,
	/// changing the shape in place.
	/// </summary>
	internal static unsafe void ReverseShapeOrientation(TopoDS_Shape* i)
	{
		*(int*)(8 + ((nint)i)) = (int)ReversedOrientation((TopAbs_Orientation)(*(int*)(8 + ((nint)i))));
	}

	internal static void InitConfusionTolerance5()
	{
		ConfusionTolerance5 = CorePrecisionConfusion();
	}

	internal static void InitSquareConfusionTolerance5()
	{
		SquareConfusionTolerance5 = CorePrecisionConfusion() * CorePrecisionConfusion();
	}

	/// <summary>
	/// Returns a pointer into the matrix rather than a value, which lets ConstructTrsf2dFromTrsf
	/// copy cells by writing through the result; Mat2dValue does the same for 2D.
	/// </summary>
	internal static unsafe double* MatValue(gp_Mat* i, int Row, int Col)
	{
		double* result = MatCell(i, Row, Col);
		return result;
	}

	/// <summary>
	/// Zeroes all nine doubles of the 72-byte matrix, from offset 0x40 down to 0, and returns i.
	/// </summary>
	internal static unsafe gp_Mat* InitMatZero(gp_Mat* i)
	{
		*(double*)(0x40 + ((nint)i)) = 0.0;
		*(double*)(0x38 + ((nint)i)) = 0.0;
		*(double*)(0x30 + ((nint)i)) = 0.0;
		*(double*)(0x28 + ((nint)i)) = 0.0;
		*(double*)(0x20 + ((nint)i)) = 0.0;
		*(double*)(0x18 + ((nint)i)) = 0.0;
		*(double*)(0x10 + ((nint)i)) = 0.0;
		*(double*)(0x8 + ((nint)i)) = 0.0;
		*(double*)i = 0.0;
		return i;
	}

	/// <summary>
	/// Puts S in doubles 0, 4 and 8, at offsets 0x00, 0x20 and 0x40, and zero in the six others,
	/// giving a diagonal matrix. S = 1.0 gives the identity that ConstructGTrsf uses.
	/// </summary>
	internal static unsafe void SetMatScale(gp_Mat* i, double S)
	{
		*(double*)(0x40 + ((nint)i)) = S;
		*(double*)(0x20 + ((nint)i)) = S;
		*(double*)i = S;
		*(double*)(0x38 + ((nint)i)) = 0.0;
		*(double*)(0x30 + ((nint)i)) = 0.0;
		*(double*)(0x28 + ((nint)i)) = 0.0;
		*(double*)(0x18 + ((nint)i)) = 0.0;
		*(double*)(0x10 + ((nint)i)) = 0.0;
		*(double*)(0x8 + ((nint)i)) = 0.0;
	}

	/// <summary>
	/// Scales every one of the nine cells in place; for example, Scalar 2 turns a diagonal of 3
	/// into 6 and leaves zero cells at zero.
	/// </summary>
	internal static unsafe void MultiplyMat(gp_Mat* i, double Scalar)
	{
		*(double*)i = *(double*)i * Scalar;
		*(double*)(0x8 + ((nint)i)) = *(double*)(0x8 + ((nint)i)) * Scalar;
		*(double*)(0x10 + ((nint)i)) = *(double*)(0x10 + ((nint)i)) * Scalar;
		*(double*)(0x18 + ((nint)i)) = *(double*)(0x18 + ((nint)i)) * Scalar;
		*(double*)(0x20 + ((nint)i)) = *(double*)(0x20 + ((nint)i)) * Scalar;
		*(double*)(0x28 + ((nint)i)) = *(double*)(0x28 + ((nint)i)) * Scalar;
		*(double*)(0x30 + ((nint)i)) = *(double*)(0x30 + ((nint)i)) * Scalar;
		*(double*)(0x38 + ((nint)i)) = *(double*)(0x38 + ((nint)i)) * Scalar;
		*(double*)(0x40 + ((nint)i)) = *(double*)(0x40 + ((nint)i)) * Scalar;
	}

	/// <summary>
	/// Index is 1-based: 1, 2 and 3 map to byte offsets 0, 8 and 16. For example, Index 2 writes Y.
	/// Outside 1..3, RaiseOutOfRange(0) is called.
	/// </summary>
	internal static unsafe void SetXYZCoord(gp_XYZ* i, int Index, double Xi)
	{
		if (Index < 1 || 3 < Index) {
			RaiseOutOfRange(0);
		}
		*(double*)(8 * (Index - 1) + ((nint)i)) = Xi;
	}

	internal static unsafe double* Mat2dValue(gp_Mat2d* i, int Row, int Col)
	{
		double* result = Mat2dCell(i, Row, Col);
		return result;
	}

	/// <summary>
	/// XYSum and AddedXY both fill t with the component sums and return t; i and Other are only
	/// read. For example, (1, 2) plus (3, 4) sets t to (4, 6).
	/// </summary>
	internal static unsafe gp_XY* XYSum(gp_XY* i, gp_XY* t, gp_XY* Other)
	{
		AddedXY(i, t, Other);
		gp_XY* result = t;
		return result;
	}

	internal static unsafe gp_XY* AddedXY(gp_XY* i, gp_XY* t, gp_XY* Other)
	{
		ConstructXY(t, *(double*)i + XYXCoord(Other), *(double*)(0x8 + ((nint)i)) + XYYCoord(Other));
		gp_XY* result = t;
		return result;
	}

	/// <summary>
	/// Scales both components of i into t; for example, (1.5, -2) with Scalar 2 sets t to (3, -4).
	/// </summary>
	internal static unsafe gp_XY* MultipliedXY(gp_XY* i, gp_XY* t, double Scalar)
	{
		ConstructXY(t, *(double*)i * Scalar, *(double*)(0x8 + ((nint)i)) * Scalar);
		gp_XY* result = t;
		return result;
	}

	/// <summary>
	/// The argument roles are swapped relative to MultipliedXY: Coord1 is the source and i receives
	/// the result. For example, Coord1 (1, -2) with Scalar 3 sets i to (3, -6).
	/// </summary>
	internal static unsafe gp_XY* SetMultipliedXY(gp_XY* i, double Scalar, gp_XY* Coord1)
	{
		MultipliedXY(Coord1, i, Scalar);
		gp_XY* result = i;
		return result;
	}

	/// <summary>
	/// Delegates to MultipliedTrsf2d with the same three arguments and returns t as the result.
	/// </summary>
	internal static unsafe gp_Trsf2d* Trsf2dProduct(gp_Trsf2d* i, gp_Trsf2d* t, gp_Trsf2d* T)
	{
		MultipliedTrsf2d(i, t, T);
		gp_Trsf2d* result = t;
		return result;
	}

	/// <summary>
	/// The gp_Pnt2d is read as a gp_XY, so its X and Y are the same fields that XYXCoord and
	/// XYYCoord read.
	/// </summary>
	internal static unsafe double Pnt2dXCoord(gp_Pnt2d* i)
	{
		double result = XYXCoord((gp_XY*)i);
		return result;
	}

	internal static unsafe double Pnt2dYCoord(gp_Pnt2d* i)
	{
		double result = XYYCoord((gp_XY*)i);
		return result;
	}

	/// <summary>
	/// Builds a 2D transform from a 3D one by keeping the parts that do not involve Z. The scale
	/// factor goes to offset 0, the form to offset 8, the translation's X and Y to offset 48, and
	/// the upper-left 2x2 block of the 3x3 vectorial part to the matrix at offset 16. The third row
	/// and column and the Z translation are dropped.
	/// </summary>
	internal static unsafe gp_Trsf2d* ConstructTrsf2dFromTrsf(gp_Trsf2d* i, gp_Trsf* T)
	{
		*(double*)i = TrsfScaleFactor(T);
		*(int*)(8 + ((nint)i)) = (int)TrsfForm(T);
		// The 2D matrix is initialised by ConstructMat2d before its four cells are overwritten, so no cell is
		// left uninitialised.
		ConstructMat2d((gp_Mat2d*)(16 + ((nint)i)));
		// TrsfTranslationPart is called once per coordinate; both calls give the gp_XYZ 88 bytes
		// into T.
		ConstructXY((gp_XY*)(48 + ((nint)i)), XYZCoordX(TrsfTranslationPart(T)), XYZCoordY(TrsfTranslationPart(T)));
		gp_Mat* matrix = TrsfVectorialPart(T);
		*Mat2dValue((gp_Mat2d*)(16 + ((nint)i)), 1, 1) = *MatValue(matrix, 1, 1);
		*Mat2dValue((gp_Mat2d*)(16 + ((nint)i)), 1, 2) = *MatValue(matrix, 1, 2);
		*Mat2dValue((gp_Mat2d*)(16 + ((nint)i)), 2, 1) = *MatValue(matrix, 2, 1);
		*Mat2dValue((gp_Mat2d*)(16 + ((nint)i)), 2, 2) = *MatValue(matrix, 2, 2);
		return i;
	}

	/// <summary>
	/// Reads the vector as a gp_XYZ and sets its three components, then returns i.
	/// </summary>
	internal static unsafe gp_Vec* ConstructVec(gp_Vec* i, double Xv, double Yv, double Zv)
	{
		ConstructXYZ((gp_XYZ*)i, Xv, Yv, Zv);
		return i;
	}

	/// <summary>
	/// The test reads the scale factor at offset 0, and only a value below 0.0 counts; zero is not
	/// negative.
	/// </summary>
	internal static unsafe uint TrsfIsNegative(gp_Trsf* i)
	{
		uint result = (*(double*)i < 0.0) ? 1u : 0u;
		return result;
	}

	internal static unsafe gp_XYZ* TrsfTranslationPart(gp_Trsf* i)
	{
		gp_XYZ* result = (gp_XYZ*)(88 + ((nint)i));
		return result;
	}

	internal static unsafe gp_TrsfForm TrsfForm(gp_Trsf* i)
	{
		gp_TrsfForm result = (gp_TrsfForm)(*(int*)(8 + ((nint)i)));
		return result;
	}

	internal static unsafe double TrsfScaleFactor(gp_Trsf* i)
	{
		double result = *(double*)i;
		return result;
	}

	/// <summary>
	/// The test is inclusive: two points exactly LinearTolerance apart count as equal.
	/// </summary>
	internal static unsafe uint PntIsEqual(gp_Pnt* i, gp_Pnt* Other, double LinearTolerance)
	{
		uint result = (PntDistance(i, Other) <= LinearTolerance) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// Adds the absolute value of theDiff to the three doubles at 0x18, 0x20 and 0x28, so a
	/// negative argument enlarges the box exactly as a positive one does. The first three doubles
	/// are left alone.
	/// </summary>
	internal static unsafe void EnlargeB3d(Bnd_B3d* i, double theDiff)
	{
		double diff = Abs(theDiff);
		*(double*)(0x18 + ((nint)i)) = *(double*)(0x18 + ((nint)i)) + diff;
		*(double*)(0x20 + ((nint)i)) = *(double*)(0x20 + ((nint)i)) + diff;
		*(double*)(0x28 + ((nint)i)) = *(double*)(0x28 + ((nint)i)) + diff;
	}

	/// <summary>
	/// The construction chain runs from this method to ConstructBaseContainerHandle and then to
	/// ConstructIObjectHandle, recasting at each step.
	/// </summary>
	internal static unsafe Handle_DataModel_IAperturesList* ConstructIAperturesListHandle(Handle_DataModel_IAperturesList* i, DataModel_IAperturesList* anItem)
	{
		ConstructBaseContainerHandle((Handle_DataModel_BaseContainer*)i, (DataModel_BaseContainer*)anItem);
		return i;
	}

	/// <summary>
	/// A new box starts void: the values ClearB2d writes make B2dIsVoid report 1 until a half-size
	/// is set.
	/// </summary>
	internal static unsafe Bnd_B2d* ConstructB2d(Bnd_B2d* i)
	{
		ClearB2d(i);
		return i;
	}

	/// <summary>
	/// Sets the centre to +1e30 and the half-sizes to -1e30. B2dIsVoid reads this negative half-size as
	/// an empty box.
	/// </summary>
	internal static unsafe void ClearB2d(Bnd_B2d* i)
	{
		*(double*)i = 1e+30;
		*(double*)(8 + ((nint)i)) = 1e+30;
		*(double*)(16 + ((nint)i)) = -1e+30;
		*(double*)(24 + ((nint)i)) = -1e+30;
	}

	/// <summary>
	/// Only the X half-size at offset 16 is tested, and against -1e-05 rather than 0. A box with a
	/// slightly negative half-size from rounding therefore still counts as non-void.
	/// </summary>
	internal static unsafe uint B2dIsVoid(Bnd_B2d* i)
	{
		uint result = (*(double*)(16 + ((nint)i)) < -1e-05) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// The minimum corner is the centre minus the half-size on each axis. For example, centre (2,
	/// 3) with half-size (1, 0.5) gives (1, 2.5), and B2dCornerMax gives (3, 3.5).
	/// </summary>
	internal static unsafe gp_XY* B2dCornerMin(Bnd_B2d* i, gp_XY* t)
	{
		ConstructXY(t, *(double*)i - *(double*)(16 + ((nint)i)), *(double*)(0x8 + ((nint)i)) - *(double*)(0x18 + ((nint)i)));
		gp_XY* result = t;
		return result;
	}

	internal static unsafe gp_XY* B2dCornerMax(Bnd_B2d* i, gp_XY* t)
	{
		ConstructXY(t, *(double*)i + *(double*)(16 + ((nint)i)), *(double*)(0x8 + ((nint)i)) + *(double*)(0x18 + ((nint)i)));
		gp_XY* result = t;
		return result;
	}

	/// <summary>
	/// Writes only the half-sizes at offsets 0x10 and 0x18. The centre is unchanged, so on a
	/// cleared box it stays at 1e+30.
	/// </summary>
	internal static unsafe void SetB2dHSize(Bnd_B2d* i, gp_XY* theHSize)
	{
		*(double*)(0x10 + ((nint)i)) = XYXCoord(theHSize);
		*(double*)(0x18 + ((nint)i)) = XYYCoord(theHSize);
	}

	/// <summary>
	/// Grows both half-sizes by |theDiff|. On a cleared box, -1e+30 plus any amount far below 1e+30
	/// is still under -1e-05, so the box stays void.
	/// </summary>
	internal static unsafe void EnlargeB2d(Bnd_B2d* i, double theDiff)
	{
		double diff = Abs(theDiff);
		*(double*)(0x10 + ((nint)i)) = *(double*)(0x10 + ((nint)i)) + diff;
		*(double*)(0x18 + ((nint)i)) = *(double*)(0x18 + ((nint)i)) + diff;
	}

	/// <summary>
	/// The matrix is zeroed and then made the identity with SetMatScale(1.0). The translation at
	/// offset 72 is constructed and then set to (0, 0, 0), the int at offset 96 is set to 0, and
	/// the double at offset 104 is set to 1.0.
	/// </summary>
	internal static unsafe gp_GTrsf* ConstructGTrsf(gp_GTrsf* i)
	{
		InitMatZero((gp_Mat*)i);
		ConstructXYZ((gp_XYZ*)(72 + ((nint)i)));
		*(int*)(96 + ((nint)i)) = 0;
		SetMatScale((gp_Mat*)i, 1.0);
		SetXYZCoord((gp_XYZ*)(72 + ((nint)i)), 0.0, 0.0, 0.0);
		*(double*)(104 + ((nint)i)) = 1.0;
		return i;
	}

	/// <summary>
	/// The map, shape-list map, wedge, shell, NurbsConvert and allocator-handle teardowns below
	/// each forward to a single clear call or base destructor, with the pointer recast.
	/// </summary>
	internal static unsafe void DestroyShapeMap(TopTools_MapOfShape* i)
	{
		ClearShapeMap(i);
	}

	internal static unsafe void DestroyShapeListMap(TopTools_DataMapOfShapeListOfShape* i)
	{
		ClearShapeListMap(i);
	}

	internal static unsafe void DestroyWedge(BRepPrim_Wedge* i)
	{
		DestroyGWedge((BRepPrim_GWedge*)i);
	}

	internal static unsafe void DestroyShell(TopoDS_Shell* i)
	{
		DestroyShape((TopoDS_Shape*)i);
	}

	internal static unsafe void DestroyNurbsConvert(BRepBuilderAPI_NurbsConvert* i)
	{
		DestroyModifyShape((BRepBuilderAPI_ModifyShape*)i);
	}

	internal static unsafe void ReleaseIncAllocatorHandle(Handle_NCollection_IncAllocator* i)
	{
		DestroyBaseAllocatorHandle((Handle_NCollection_BaseAllocator*)i);
	}

	/// <summary>
	/// The resize check has to come before the bucket index is computed, because HashCode depends
	/// on the current bucket count from MapNbBuckets. An index taken before a resize would point into the
	/// old array.
	/// </summary>
	internal static unsafe uint BindIntegerToIntegerMapEntry(IntegerToIntegerMap* i, int* theKey, int* theItem)
	{
		if (MapResizable((NCollection_BaseMap*)(12 + ((nint)i))) != 0u) {
			ResizeIntegerToIntegerMap(i, MapExtent((NCollection_BaseMap*)(12 + ((nint)i))));
		}
		// The bucket array pointer is read only after any resize, so it refers to the current
		// array.
		IntegerToIntegerMap.DataMapNode** buckets = (IntegerToIntegerMap.DataMapNode**)*(int*)(12 + ((nint)i));
		// The same bucket index is used for the chain walk and for the insert, so the new node
		// lands in the bucket that later lookups search.
		int bucket = HashCode(*theKey, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i))));
		IntegerToIntegerMap.DataMapNode* node = (IntegerToIntegerMap.DataMapNode*)*(int*)((nint)buckets + bucket * 4);
		while (node != null) {
			// An existing key keeps its node: only the item is overwritten, 0 is returned and MapIncrement
			// is not called, so a duplicate insert leaves the size unchanged.
			if (IsEqual(*IntegerToIntegerMapNodeKey(node), *theKey) != 0u) {
				*IntegerNodeItem((IntegerNode*)node) = *theItem;
				return 0u;
			}
			node = (IntegerToIntegerMap.DataMapNode*)*(int*)ListNodeNextPointer((NCollection_ListNode*)node);
		}
		// The node is 12 bytes, taken from the allocator handle 4 bytes into the map. It holds the
		// list-node part before offset 4, the item at 4 and the key at 8, matching
		// ConstructIntegerNode and ConstructIntegerToIntegerMapNode.
		IntegerToIntegerMap.DataMapNode* memory = (IntegerToIntegerMap.DataMapNode*)AllocateIntegerToIntegerMapNode(12u, (Handle_NCollection_BaseAllocator*)(4 + ((nint)i)));
		IntegerToIntegerMap.DataMapNode* newNode;
		if (memory != null) {
			// The new node is linked in front of the old bucket head, passed as theNext, so
			// inserting needs no walk to the end of the chain.
			newNode = ConstructIntegerToIntegerMapNode(memory, theKey, theItem, (NCollection_ListNode*)*(int*)((nint)buckets + bucket * 4));
		} else {
			newNode = null;
		}
		*(int*)((nint)buckets + bucket * 4) = (int)newNode;
		// MapIncrement runs only on the new-key path, after the bucket head has been written.
		MapIncrement((NCollection_BaseMap*)(12 + ((nint)i)));
		return 1u;
	}

	internal static unsafe int IntegerToIntegerMapExtent(IntegerToIntegerMap* i)
	{
		int result = MapExtent((NCollection_BaseMap*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// Builds the shared node part first, the link plus the item at offset 4, and then stores the
	/// key at offset 8, the slot IntegerToIntegerMapNodeKey reads.
	/// </summary>
	internal static unsafe IntegerToIntegerMap.DataMapNode* ConstructIntegerToIntegerMapNode(IntegerToIntegerMap.DataMapNode* i, int* theKey, int* theItem, NCollection_ListNode* theNext)
	{
		ConstructIntegerNode((IntegerNode*)i, theItem, theNext);
		*(int*)(8 + ((nint)i)) = *theKey;
		return i;
	}

	internal static unsafe int* IntegerToIntegerMapNodeKey(IntegerToIntegerMap.DataMapNode* i)
	{
		int* result = (int*)(8 + ((nint)i));
		return result;
	}

	/// <summary>
	/// Map iterators keep their base-map iterator 4 bytes in. More and Next forward to it here, and
	/// likewise for the other two map types.
	/// </summary>
	internal static unsafe uint IntegerToIntegerMapIteratorMore(IntegerToIntegerMap.Iterator* i)
	{
		uint result = BaseMapIteratorHasMore((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe void IntegerToIntegerMapIteratorNext(IntegerToIntegerMap.Iterator* i)
	{
		BaseMapIteratorAdvance((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
	}

	internal static unsafe void DestroyIntegerToIntegerMapIterator(IntegerToIntegerMap.Iterator* i)
	{
		DestroyIntegerCollectionIterator((IntegerCollection.Iterator*)i);
	}

	/// <summary>
	/// Links theNext first and then copies the item value to offset 4; theItem is only read.
	/// </summary>
	internal static unsafe IntegerNode* ConstructIntegerNode(IntegerNode* i, int* theItem, NCollection_ListNode* theNext)
	{
		ConstructListNode((NCollection_ListNode*)i, theNext);
		*(int*)(4 + ((nint)i)) = *theItem;
		return i;
	}

	/// <summary>
	/// Compares addresses, not contents: two distinct objects holding equal data are not equal
	/// here.
	/// </summary>
	internal static unsafe uint IsEqual(void* One, void* Two)
	{
		uint result = ((nint)One == (nint)Two) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// Reads the first 4 bytes of the handle as the object pointer, with no null check.
	/// </summary>
	internal static unsafe Standard_Transient* TransientHandleObjectPointer(Handle_Standard_Transient* i)
	{
		Standard_Transient* result = (Standard_Transient*)*(int*)i;
		return result;
	}

	internal static unsafe Handle_Standard_Type* AssignStandardTypeHandleFrom(Handle_Standard_Type* i, Handle_Standard_Type* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)i, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		Handle_Standard_Type* result = i;
		return result;
	}

	/// <summary>
	/// Returns bit 0 of the int at offset 64 of the segment, as 1 or 0.
	/// </summary>
	internal static unsafe uint crb(PhGeom_Segment3D* i)
	{
		uint result = (uint)(*(int*)(((nint)i) + 64) & 1);
		return result;
	}

	internal static void InitConfusionTolerance6()
	{
		ConfusionTolerance6 = CorePrecisionConfusion();
	}

	internal static void InitSquareConfusionTolerance6()
	{
		SquareConfusionTolerance6 = CorePrecisionConfusion() * CorePrecisionConfusion();
	}

	/// <summary>
	/// TypeAndType and the ancestor iterator are both released through this cast to a type handle.
	/// </summary>
	internal static unsafe void DestroyTypeAndType(TypeAndType* i)
	{
		DestroyStandardTypeHandle((Handle_Standard_Type*)i);
	}

	internal static unsafe void DestroyAncestorIterator(Standard_AncestorIterator* i)
	{
		DestroyStandardTypeHandle((Handle_Standard_Type*)i);
	}

	/// <summary>
	/// The tolerance on the absolute difference is inclusive: 2.0 and 2.5 with tolerance 0.5 give
	/// 0.5 &lt;= 0.5, so the result is 1.
	/// </summary>
	internal static uint areEqual(double v1, double v2, double tolerance)
	{
		uint result = (fabs(v1 - v2) <= tolerance) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// This follows the same rules as the int/int map: resize before hashing, overwrite and return
	/// 0 for a key that is already present, otherwise push a 12-byte node at the bucket head and
	/// return 1. Here the item is a type handle, assigned through AssignStandardTypeHandleFrom.
	/// </summary>
	internal static unsafe uint BindIntegerToTypeMapEntry(IntegerToTypeMap* i, int* theKey, Handle_Standard_Type* theItem)
	{
		if (MapResizable((NCollection_BaseMap*)(12 + ((nint)i))) != 0u) {
			ResizeIntegerToTypeMap(i, MapExtent((NCollection_BaseMap*)(12 + ((nint)i))));
		}
		IntegerToTypeMap.DataMapNode** buckets = (IntegerToTypeMap.DataMapNode**)*(int*)(12 + ((nint)i));
		int bucket = HashCode(*theKey, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i))));
		IntegerToTypeMap.DataMapNode* node = (IntegerToTypeMap.DataMapNode*)*(int*)((nint)buckets + bucket * 4);
		while (node != null) {
			if (IsEqual(*IntegerToTypeMapNodeKey(node), *theKey) != 0u) {
				// The existing node's handle is reassigned to theItem rather than replaced by a
				// new node, so the map's count stays the same.
				AssignStandardTypeHandleFrom(TypeNodeChangeValue((TypeNode*)node), theItem);
				return 0u;
			}
			node = (IntegerToTypeMap.DataMapNode*)*(int*)ListNodeNextPointer((NCollection_ListNode*)node);
		}
		// The node is again 12 bytes: the list-node part, the type handle at offset 4 and the int
		// key at offset 8.
		IntegerToTypeMap.DataMapNode* memory = (IntegerToTypeMap.DataMapNode*)AllocateIntegerToTypeMapNode(12u, (Handle_NCollection_BaseAllocator*)(4 + ((nint)i)));
		IntegerToTypeMap.DataMapNode* newNode;
		if (memory != null) {
			newNode = ConstructIntegerToTypeMapNode(memory, theKey, theItem, (NCollection_ListNode*)*(int*)((nint)buckets + bucket * 4));
		} else {
			newNode = null;
		}
		*(int*)((nint)buckets + bucket * 4) = (int)newNode;
		MapIncrement((NCollection_BaseMap*)(12 + ((nint)i)));
		return 1u;
	}

	internal static unsafe int IntegerToTypeMapExtent(IntegerToTypeMap* i)
	{
		int result = MapExtent((NCollection_BaseMap*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// Keys are pointers, but hashing and comparison both use the key pointer's value read as a
	/// 4-byte int, so two keys match when those int values are equal.
	/// </summary>
	internal static unsafe uint BindPointerToObjectTypeMapEntry(PointerToObjectTypeMap* i, void** theKey, GALDELIO.Core.IContracts.ObjectType* theItem)
	{
		if (MapResizable((NCollection_BaseMap*)(12 + ((nint)i))) != 0u) {
			ResizePointerToObjectTypeMap(i, MapExtent((NCollection_BaseMap*)(12 + ((nint)i))));
		}
		PointerToObjectTypeMap.DataMapNode** buckets = (PointerToObjectTypeMap.DataMapNode**)*(int*)(12 + ((nint)i));
		int bucket = HashCode(*(int*)theKey, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i))));
		PointerToObjectTypeMap.DataMapNode* node = (PointerToObjectTypeMap.DataMapNode*)*(int*)((nint)buckets + bucket * 4);
		while (node != null) {
			if (IsEqual(*(int*)PointerToObjectTypeMapNodeKey(node), *(int*)theKey) != 0u) {
				*(int*)ObjectTypeNodeChangeValue((ObjectTypeNode*)node) = *(int*)theItem;
				return 0u;
			}
			node = (PointerToObjectTypeMap.DataMapNode*)*(int*)ListNodeNextPointer((NCollection_ListNode*)node);
		}
		PointerToObjectTypeMap.DataMapNode* memory = (PointerToObjectTypeMap.DataMapNode*)AllocatePointerToObjectTypeMapNode(12u, (Handle_NCollection_BaseAllocator*)(4 + ((nint)i)));
		PointerToObjectTypeMap.DataMapNode* newNode;
		if (memory != null) {
			newNode = ConstructPointerToObjectTypeMapNode(memory, theKey, theItem, (NCollection_ListNode*)*(int*)((nint)buckets + bucket * 4));
		} else {
			newNode = null;
		}
		*(int*)((nint)buckets + bucket * 4) = (int)newNode;
		MapIncrement((NCollection_BaseMap*)(12 + ((nint)i)));
		return 1u;
	}

	internal static unsafe int PointerToObjectTypeMapExtent(PointerToObjectTypeMap* i)
	{
		int result = MapExtent((NCollection_BaseMap*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// The int key sits 8 bytes into the node, after the list link and the type handle at offset 4.
	/// </summary>
	internal static unsafe int* IntegerToTypeMapNodeKey(IntegerToTypeMap.DataMapNode* i)
	{
		int* result = (int*)(8 + ((nint)i));
		return result;
	}

	/// <summary>
	/// Value and ChangeValue give the same address, that of the handle at offset 4, so writing
	/// through either changes the stored handle.
	/// </summary>
	internal static unsafe Handle_Standard_Type* TypeNodeValue(TypeNode* i)
	{
		Handle_Standard_Type* result = (Handle_Standard_Type*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe Handle_Standard_Type* TypeNodeChangeValue(TypeNode* i)
	{
		Handle_Standard_Type* result = (Handle_Standard_Type*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe uint IntegerToTypeMapIteratorMore(IntegerToTypeMap.Iterator* i)
	{
		uint result = BaseMapIteratorHasMore((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe void IntegerToTypeMapIteratorNext(IntegerToTypeMap.Iterator* i)
	{
		BaseMapIteratorAdvance((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
	}

	/// <summary>
	/// Builds the link and the object-type value at offset 4 first, then stores the key pointer as
	/// a 4-byte int at offset 8, the slot PointerToObjectTypeMapNodeKey returns.
	/// </summary>
	internal static unsafe PointerToObjectTypeMap.DataMapNode* ConstructPointerToObjectTypeMapNode(PointerToObjectTypeMap.DataMapNode* i, void** theKey, GALDELIO.Core.IContracts.ObjectType* theItem, NCollection_ListNode* theNext)
	{
		ConstructObjectTypeNode((ObjectTypeNode*)i, theItem, theNext);
		*(int*)(8 + ((nint)i)) = *(int*)theKey;
		return i;
	}

	internal static unsafe void** PointerToObjectTypeMapNodeKey(PointerToObjectTypeMap.DataMapNode* i)
	{
		void** result = (void**)(8 + ((nint)i));
		return result;
	}

	internal static unsafe GALDELIO.Core.IContracts.ObjectType* ObjectTypeNodeValue(ObjectTypeNode* i)
	{
		GALDELIO.Core.IContracts.ObjectType* result = (GALDELIO.Core.IContracts.ObjectType*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe GALDELIO.Core.IContracts.ObjectType* ObjectTypeNodeChangeValue(ObjectTypeNode* i)
	{
		GALDELIO.Core.IContracts.ObjectType* result = (GALDELIO.Core.IContracts.ObjectType*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe uint PointerToObjectTypeMapIteratorMore(PointerToObjectTypeMap.Iterator* i)
	{
		uint result = BaseMapIteratorHasMore((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe void PointerToObjectTypeMapIteratorNext(PointerToObjectTypeMap.Iterator* i)
	{
		BaseMapIteratorAdvance((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
	}

	/// <summary>
	/// Releases the type handle at offset 4; the node's memory is not freed here.
	/// </summary>
	internal static unsafe void DestroyTypeNode(TypeNode* i)
	{
		DestroyStandardTypeHandle((Handle_Standard_Type*)(4 + ((nint)i)));
	}

	internal static unsafe void DestroyIntegerToTypeMapIterator(IntegerToTypeMap.Iterator* i)
	{
		DestroyTypeCollectionIterator((TypeCollection.Iterator*)i);
	}

	internal static unsafe void DestroyPointerToObjectTypeMapIterator(PointerToObjectTypeMap.Iterator* i)
	{
		DestroyObjectTypeCollectionIterator((ObjectTypeCollection.Iterator*)i);
	}

	internal static unsafe ObjectTypeNode* ConstructObjectTypeNode(ObjectTypeNode* i, GALDELIO.Core.IContracts.ObjectType* theItem, NCollection_ListNode* theNext)
	{
		ConstructListNode((NCollection_ListNode*)i, theNext);
		*(int*)(4 + ((nint)i)) = *(int*)theItem;
		return i;
	}

	/// <summary>
	/// Releases the node's type handle first, then frees the node with delete only when bit 0 of t
	/// is set. Unlike the curve-handle deleters, this free takes no size.
	/// </summary>
	internal static unsafe void* DeleteIntegerToTypeMapNode(IntegerToTypeMap.DataMapNode* i, uint t)
	{
		DestroyIntegerToTypeMapNode(i);
		if ((t & 1u) != 0u) {
			delete((void*)i);
		}
		void* result = (void*)i;
		return result;
	}

	internal static unsafe void DestroyIntegerToTypeMapNode(IntegerToTypeMap.DataMapNode* i)
	{
		DestroyTypeNode((TypeNode*)i);
	}

	internal static unsafe void DestroyAttObjectHandle(Handle_DataModel_AttObject* i)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)i);
	}

	internal static unsafe void DestroyAsciiStringAttributeHandle(Handle_TDataStd_AsciiString* i)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)i);
	}

	internal static unsafe void DestroyIntPackedMapHandle(Handle_TDataStd_IntPackedMap* i)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)i);
	}

	internal static unsafe void DestroyAttLocationHandle(Handle_DataModel_AttLocation* i)
	{
		DestroyAttributeHandle((Handle_TDF_Attribute*)i);
	}

	/// <summary>
	/// Both overloads forward to InitILayerHandle with the work-plane handle recast to an ILayer
	/// handle, and both return i.
	/// </summary>
	internal static unsafe Handle_DataModel_IWorkPlane* ConstructIWorkPlaneHandle(Handle_DataModel_IWorkPlane* i)
	{
		InitILayerHandle((Handle_DataModel_ILayer*)i);
		return i;
	}

	[SpecialName]
	internal static unsafe Handle_DataModel_IWorkPlane* ConstructIWorkPlaneHandle(Handle_DataModel_IWorkPlane* i, Handle_DataModel_IWorkPlane* aHandle)
	{
		InitILayerHandle((Handle_DataModel_ILayer*)i, (Handle_DataModel_ILayer*)aHandle);
		return i;
	}
}
