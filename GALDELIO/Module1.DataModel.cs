using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	internal static unsafe Handle_DataModel_IToolpath3D* ckv(Handle_DataModel_IToolpath3D* i, Handle_DataModel_IToolpath3D* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)i, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		Handle_DataModel_IToolpath3D* result = i;
		return result;
	}

	internal static unsafe void ckw(BRepMesh_DataMapOfIntegerPnt* i)
	{
		dyi(i);
	}

	/// <summary>
	/// Points come from the curve itself when cks is positive. Otherwise they come from the first
	/// sub-curve's start and the last sub-curve's end. In that second case they are written only
	/// when biq on the list at offset 12 returns zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool getStartAndEndPoints(Handle_PhGeom_Curve3D* theCurve, gp_Pnt* theStartPnt, gp_Pnt* theEndPnt)
	{
		bool result = false;
		if (IsNullTransientHandle((Handle_Standard_Transient*)theCurve) == 0u) {
			if (cks(avy(theCurve)) > 0) {
				ckr(theStartPnt, ckt(avy(theCurve)));
				ckr(theEndPnt, cku(avy(theCurve)));
			} else {
				ay* curves = axy(avy(theCurve));
				if (biq((NCollection_BaseList*)(12 + ((nint)curves))) == 0u) {
					ckr(theStartPnt, ckt(avy(ckx(curves))));
					ckr(theEndPnt, cku(avy(cky(curves))));
					result = true;
				}
			}
		}
		return result;
	}

	internal static unsafe TDF_Attribute* ckz(Handle_TDF_Attribute* i)
	{
		TDF_Attribute* result = (TDF_Attribute*)AccessTransientObject((Handle_Standard_Transient*)i);
		return result;
	}

	internal static unsafe Handle_DataModel_BaseContainer* ConstructBaseContainerHandle(Handle_DataModel_BaseContainer* i, DataModel_BaseContainer* anItem)
	{
		ConstructIObjectHandle((Handle_DataModel_IObject*)i, (DataModel_IObject*)anItem);
		return i;
	}

	internal static unsafe Handle_PhGeom_Curve* aso(Handle_PhGeom_Curve* i)
	{
		ConstructTransientHandle((Handle_Standard_Transient*)i);
		return i;
	}

	internal static unsafe Handle_PhGeom_Curve* aso(Handle_PhGeom_Curve* i, PhGeom_Curve* anItem)
	{
		ConstructTransientHandle((Handle_Standard_Transient*)i, (Standard_Transient*)anItem);
		return i;
	}

	internal static unsafe Handle_PhGeom_Curve* cla(Handle_PhGeom_Curve* i, Handle_PhGeom_Curve* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)i, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		Handle_PhGeom_Curve* result = i;
		return result;
	}

	internal static unsafe PhGeom_Element* clb(PhGeom_Element* i)
	{
		PhGeom_Element* result = (PhGeom_Element*)*(int*)(44 + ((nint)i));
		return result;
	}

	internal static unsafe PhGeom_Element* clc(PhGeom_ElemIterator* i)
	{
		PhGeom_Element* result = (PhGeom_Element*)*(int*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe void cld(gp_Pnt* i, double Xp, double Yp, double Zp)
	{
		bik((gp_XYZ*)i, Xp, Yp, Zp);
	}

	internal static unsafe gp_XY* cle(PhGeom_Curve* i)
	{
		gp_XY* result = bju((PhGeom_Element*)*(int*)(12 + ((nint)i)), 0);
		return result;
	}

	/// <summary>
	/// The end point is index 1 of the element linked at offset 44 from the first element, not of
	/// the first element itself.
	/// </summary>
	internal static unsafe gp_XY* clf(PhGeom_Curve* i)
	{
		gp_XY* result = bju(clb((PhGeom_Element*)*(int*)(12 + ((nint)i))), 1);
		return result;
	}

	internal static unsafe PhGeom_Element* clg(PhGeom_Curve* i)
	{
		PhGeom_Element* result = (PhGeom_Element*)*(int*)(12 + ((nint)i));
		return result;
	}

	/// <summary>
	/// clh and cli return the same list address at offset 20.
	/// </summary>
	internal static unsafe cm* clh(PhGeom_Curve* i)
	{
		cm* result = (cm*)(20 + ((nint)i));
		return result;
	}

	internal static unsafe cm* cli(PhGeom_Curve* i)
	{
		cm* result = (cm*)(20 + ((nint)i));
		return result;
	}

	internal static unsafe int clj(PhGeom_Curve* i)
	{
		int result = *(int*)(16 + ((nint)i));
		return result;
	}

	internal static unsafe Handle_PhGeom_Curve* clk(PhGeom_Curve* i, Handle_PhGeom_Curve* crv)
	{
		Handle_PhGeom_Curve* result = cmb((cm*)(20 + ((nint)i)), crv);
		return result;
	}

	/// <summary>
	/// The mask -249 is ~0xF8, so only bits 3 to 7 of the int at offset 80 are replaced and the
	/// other flags are kept. theType is cut to 5 bits first, so type 5 is stored as 0x28 and a
	/// value of 32 or more wraps.
	/// </summary>
	internal static unsafe void cll(PhGeom_Curve* i, PhGeom_Curve.CurveType theType)
	{
		*(int*)(80 + ((nint)i)) = *(int*)(80 + ((nint)i)) & -249 | ((int)theType & 31) << 3;
	}

	internal static unsafe Handle_DataModel_ILayer* asd(Handle_DataModel_ILayer* i, DataModel_ILayer* anItem)
	{
		ConstructIObjectHandle((Handle_DataModel_IObject*)i, (DataModel_IObject*)anItem);
		return i;
	}

	internal static unsafe DataModel_AttCurve* clm(Handle_DataModel_AttCurve* i)
	{
		DataModel_AttCurve* result = (DataModel_AttCurve*)AccessTransientObject((Handle_Standard_Transient*)i);
		return result;
	}

	internal static unsafe void cln(Handle_DataModel_AttCurve* i)
	{
		aro((Handle_TDF_Attribute*)i);
	}

	internal static void clo()
	{
		aii = atc();
	}

	internal static void clp()
	{
		ain = atc() * atc();
	}

	internal static unsafe int clq(PhGeom_Curve3D* i)
	{
		// Bits 4 to 11 of the int at offset 56 come back as a signed 8-bit value: the left shift
		// by 20 puts bit 11 in the sign position, and the arithmetic right shift by 24
		// sign-extends it. For example, a raw 0x0F80 gives 0xF8, so the result is -8.
		int result = *(int*)(56 + ((nint)i)) << 20 >> 24;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool getStarAndEndPoints(Handle_PhGeom_Curve3D* theCurve, gp_Pnt* theStartPnt, gp_Pnt* theEndPnt)
	{
		bool result = false;
		if (IsNullTransientHandle((Handle_Standard_Transient*)theCurve) == 0u) {
			if (cks(avy(theCurve)) > 0) {
				ckr(theStartPnt, ckt(avy(theCurve)));
				ckr(theEndPnt, cku(avy(theCurve)));
			} else {
				ay* curves = axy(avy(theCurve));
				if (biq((NCollection_BaseList*)(12 + ((nint)curves))) == 0u) {
					ckr(theStartPnt, ckt(avy(ckx(curves))));
					ckr(theEndPnt, cku(avy(cky(curves))));
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// This is the 2D counterpart: XY points from the PhGeom elements are lifted into gp_Pnt with Z
	/// fixed at 0.0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool getStarAndEndPoints(Handle_PhGeom_Curve* theCurve, gp_Pnt* theStartPnt, gp_Pnt* theEndPnt)
	{
		bool result = false;
		if (IsNullTransientHandle((Handle_Standard_Transient*)theCurve) == 0u) {
			if (clj(bjr(theCurve)) > 0) {
				gp_XY* startPoint = cle(bjr(theCurve));
				cld(theStartPnt, axl(startPoint), axm(startPoint), 0.0);
				gp_XY* endPoint = clf(bjr(theCurve));
				cld(theEndPnt, axl(endPoint), axm(endPoint), 0.0);
			} else {
				cm* curves = cli(bjr(theCurve));
				if (biq((NCollection_BaseList*)(12 + ((nint)curves))) == 0u) {
					gp_XY* startPoint = cle(bjr(clz(curves)));
					cld(theStartPnt, axl(startPoint), axm(startPoint), 0.0);
					gp_XY* endPoint = clf(bjr(cma(curves)));
					cld(theEndPnt, axl(endPoint), axm(endPoint), 0.0);
					result = true;
				}
			}
		}
		return result;
	}

	internal static unsafe void clv(cp* i)
	{
		cmx((cn.Iterator*)i);
	}

	internal static unsafe int clx(cm* i)
	{
		int result = BaseListExtent((NCollection_BaseList*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// The 12-byte iterator is placed in memory from cnl, using the allocator that cng returns for
	/// the list. A failed allocation gives null, and a null list gives an iterator over null
	/// instead of the address 12 bytes in.
	/// </summary>
	internal static unsafe cn.Iterator* cmg(cm* i)
	{
		cp* iterator;
		cp* memory = (cp*)cnl(12u, cng((cn*)i));
		if (memory != null) {
			cm* list;
			if (i != null) {
				list = (cm*)(12 + ((nint)i));
			} else {
				list = null;
			}
			iterator = cms(memory, (NCollection_BaseList*)list);
		} else {
			iterator = null;
		}
		cn.Iterator* result = (cn.Iterator*)iterator;
		return result;
	}

	internal static unsafe int cmj(ay* i)
	{
		int result = BaseListExtent((NCollection_BaseList*)(12 + ((nint)i)));
		return result;
	}

	internal static unsafe az.Iterator* cmp(ay* i)
	{
		bb* iterator;
		bb* memory = (bb*)cnk(12u, cnj((az*)i));
		if (memory != null) {
			ay* list;
			if (i != null) {
				list = (ay*)(12 + ((nint)i));
			} else {
				list = null;
			}
			iterator = azk(memory, (NCollection_BaseList*)list);
		} else {
			iterator = null;
		}
		az.Iterator* result = (az.Iterator*)iterator;
		return result;
	}

	/// <summary>
	/// Returns 1 only when a node in K's bucket holds the same pointer as K. Equality is identity
	/// through IsEqual, not value comparison. The lookup is skipped and 0 returned when MapIsEmpty reports
	/// nonzero.
	/// </summary>
	internal static unsafe uint cmr(dt* i, DataModel_ObjectWithSubPart* K)
	{
		uint result = 0u;
		if (MapIsEmpty((NCollection_BaseMap*)(12 + ((nint)i))) == 0u) {
			dt.MapNode** buckets = (dt.MapNode**)*(int*)(12 + ((nint)i));
			dt.MapNode* node = (dt.MapNode*)*(int*)((nint)buckets + HashCode(K, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i)))) * 4);
			while (node != null) {
				if (IsEqual(cfl(node), K) != 0u) {
					result = 1u;
					break;
				}
				node = (dt.MapNode*)*(int*)avx((NCollection_ListNode*)node);
			}
		}
		return result;
	}

	internal static unsafe uint cmt(cp* i)
	{
		uint result = (*(int*)(4 + ((nint)i)) != 0) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// The current node is saved at offset 8 before advancing, so after the call the previous node
	/// stays reachable while offset 4 holds its successor. A zero at offset 4 is what cmt reports
	/// as the end.
	/// </summary>
	internal static unsafe void cmu(cp* i)
	{
		*(int*)(8 + ((nint)i)) = *(int*)(4 + ((nint)i));
		*(int*)(4 + ((nint)i)) = *(int*)avx((NCollection_ListNode*)*(int*)(4 + ((nint)i)));
	}

	internal static unsafe Handle_PhGeom_Curve* cmv(cp* i)
	{
		Handle_PhGeom_Curve* result = cno((co*)*(int*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe Handle_PhGeom_Curve* cmw(cp* i)
	{
		Handle_PhGeom_Curve* result = cnp((co*)*(int*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe Handle_PhGeom_Curve* cno(co* i)
	{
		Handle_PhGeom_Curve* result = (Handle_PhGeom_Curve*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe Handle_PhGeom_Curve* cnp(co* i)
	{
		Handle_PhGeom_Curve* result = (Handle_PhGeom_Curve*)(4 + ((nint)i));
		return result;
	}

	/// <summary>
	/// Bit 0 of t decides whether the 4-byte handle storage is freed after the handle is released
	/// with avb. Without that bit only the release happens.
	/// </summary>
	internal static unsafe void* cnt(Handle_PhGeom_Curve* i, uint t)
	{
		avb(i);
		if ((t & 1u) != 0u) {
			DeleteSizedMemory((void*)i, 4u);
		}
		void* result = (void*)i;
		return result;
	}

	internal static unsafe void* cnu(Handle_PhGeom_Curve3D* i, uint t)
	{
		aya(i);
		if ((t & 1u) != 0u) {
			DeleteSizedMemory((void*)i, 4u);
		}
		void* result = (void*)i;
		return result;
	}

	internal static unsafe Handle_NCollection_IncAllocator* cnv(Handle_NCollection_IncAllocator* i, NCollection_IncAllocator* anItem)
	{
		arq((Handle_NCollection_BaseAllocator*)i, (NCollection_BaseAllocator*)anItem);
		return i;
	}

	internal static unsafe void cnw(TopoDS_Shape* i)
	{
		*(int*)(8 + ((nint)i)) = (int)dzj((TopAbs_Orientation)(*(int*)(8 + ((nint)i))));
	}

	internal static void cnx()
	{
		akj = atc();
	}

	internal static void cny()
	{
		ako = atc() * atc();
	}

	internal static unsafe double* cnz(gp_Mat* i, int Row, int Col)
	{
		double* result = coc(i, Row, Col);
		return result;
	}

	/// <summary>
	/// Zeroes all nine doubles of the 3x3 matrix, 72 bytes stored row by row.
	/// </summary>
	internal static unsafe gp_Mat* bii(gp_Mat* i)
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
	/// Offsets 0, 0x20 and 0x40 are the diagonal cells (1,1), (2,2) and (3,3). S = 1.0 gives the
	/// identity.
	/// </summary>
	internal static unsafe void coa(gp_Mat* i, double S)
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

	internal static unsafe void cod(gp_Mat* i, double Scalar)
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
	/// Outside 1..3, cvy(0) is called.
	/// </summary>
	internal static unsafe void bik(gp_XYZ* i, int Index, double Xi)
	{
		if (Index < 1 || 3 < Index) {
			cvy(0);
		}
		*(double*)(8 * (Index - 1) + ((nint)i)) = Xi;
	}

	internal static unsafe double* coe(gp_Mat2d* i, int Row, int Col)
	{
		double* result = cof(i, Row, Col);
		return result;
	}

	internal static unsafe gp_XY* cog(gp_XY* i, gp_XY* t, gp_XY* Other)
	{
		coh(i, t, Other);
		gp_XY* result = t;
		return result;
	}

	internal static unsafe gp_XY* coh(gp_XY* i, gp_XY* t, gp_XY* Other)
	{
		axh(t, *(double*)i + axl(Other), *(double*)(0x8 + ((nint)i)) + axm(Other));
		gp_XY* result = t;
		return result;
	}

	internal static unsafe gp_XY* coi(gp_XY* i, gp_XY* t, double Scalar)
	{
		axh(t, *(double*)i * Scalar, *(double*)(0x8 + ((nint)i)) * Scalar);
		gp_XY* result = t;
		return result;
	}

	/// <summary>
	/// Writes Coord1 * Scalar into i, and Coord1 itself is not changed.
	/// </summary>
	internal static unsafe gp_XY* awx(gp_XY* i, double Scalar, gp_XY* Coord1)
	{
		coi(Coord1, i, Scalar);
		gp_XY* result = i;
		return result;
	}

	internal static unsafe gp_Trsf2d* coj(gp_Trsf2d* i, gp_Trsf2d* t, gp_Trsf2d* T)
	{
		com(i, t, T);
		gp_Trsf2d* result = t;
		return result;
	}

	internal static unsafe double cok(gp_Pnt2d* i)
	{
		double result = axl((gp_XY*)i);
		return result;
	}

	internal static unsafe double col(gp_Pnt2d* i)
	{
		double result = axm((gp_XY*)i);
		return result;
	}

	/// <summary>
	/// Builds a 2D transform from a 3D one, using the layout scale at 0, form at 8, 2x2 matrix at
	/// 16 and translation at 48. Only the upper-left 2x2 block and the X and Y of the translation
	/// are copied, so any Z part and the third row and column are dropped.
	/// </summary>
	internal static unsafe gp_Trsf2d* axv(gp_Trsf2d* i, gp_Trsf* T)
	{
		*(double*)i = coq(T);
		*(int*)(8 + ((nint)i)) = (int)cop(T);
		// The 2D matrix is initialised by axe before its four cells are overwritten, so no cell is
		// left uninitialised.
		axe((gp_Mat2d*)(16 + ((nint)i)));
		axh((gp_XY*)(48 + ((nint)i)), awh(coo(T)), awi(coo(T)));
		gp_Mat* matrix = bjk(T);
		*coe((gp_Mat2d*)(16 + ((nint)i)), 1, 1) = *cnz(matrix, 1, 1);
		*coe((gp_Mat2d*)(16 + ((nint)i)), 1, 2) = *cnz(matrix, 1, 2);
		*coe((gp_Mat2d*)(16 + ((nint)i)), 2, 1) = *cnz(matrix, 2, 1);
		*coe((gp_Mat2d*)(16 + ((nint)i)), 2, 2) = *cnz(matrix, 2, 2);
		return i;
	}

	internal static unsafe gp_Vec* bcn(gp_Vec* i, double Xv, double Yv, double Zv)
	{
		asy((gp_XYZ*)i, Xv, Yv, Zv);
		return i;
	}

	/// <summary>
	/// Returns 1 when the scale factor stored at offset 0 is negative.
	/// </summary>
	internal static unsafe uint con(gp_Trsf* i)
	{
		uint result = (*(double*)i < 0.0) ? 1u : 0u;
		return result;
	}

	internal static unsafe gp_XYZ* coo(gp_Trsf* i)
	{
		gp_XYZ* result = (gp_XYZ*)(88 + ((nint)i));
		return result;
	}

	internal static unsafe gp_TrsfForm cop(gp_Trsf* i)
	{
		gp_TrsfForm result = (gp_TrsfForm)(*(int*)(8 + ((nint)i)));
		return result;
	}

	internal static unsafe double coq(gp_Trsf* i)
	{
		double result = *(double*)i;
		return result;
	}

	/// <summary>
	/// The tolerance is inclusive: a distance exactly equal to LinearTolerance counts as equal.
	/// </summary>
	internal static unsafe uint cor(gp_Pnt* i, gp_Pnt* Other, double LinearTolerance)
	{
		uint result = (bcz(i, Other) <= LinearTolerance) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// The absolute value is used, so a negative diff also enlarges the half-sizes at 0x18 to 0x28
	/// and never shrinks the box. The centre is unchanged.
	/// </summary>
	internal static unsafe void cot(Bnd_B3d* i, double theDiff)
	{
		double diff = Abs(theDiff);
		*(double*)(0x18 + ((nint)i)) = *(double*)(0x18 + ((nint)i)) + diff;
		*(double*)(0x20 + ((nint)i)) = *(double*)(0x20 + ((nint)i)) + diff;
		*(double*)(0x28 + ((nint)i)) = *(double*)(0x28 + ((nint)i)) + diff;
	}

	internal static unsafe Handle_DataModel_IAperturesList* aus(Handle_DataModel_IAperturesList* i, DataModel_IAperturesList* anItem)
	{
		ConstructBaseContainerHandle((Handle_DataModel_BaseContainer*)i, (DataModel_BaseContainer*)anItem);
		return i;
	}

	internal static unsafe Bnd_B2d* cox(Bnd_B2d* i)
	{
		coy(i);
		return i;
	}

	/// <summary>
	/// Sets the centre to +1e30 and the half-sizes to -1e30. coz reads this negative half-size as
	/// an empty box.
	/// </summary>
	internal static unsafe void coy(Bnd_B2d* i)
	{
		*(double*)i = 1e+30;
		*(double*)(8 + ((nint)i)) = 1e+30;
		*(double*)(16 + ((nint)i)) = -1e+30;
		*(double*)(24 + ((nint)i)) = -1e+30;
	}

	/// <summary>
	/// Only the X half-size is tested. Anything below -1e-05 counts as empty, so a box with a zero
	/// half-size is still non-empty.
	/// </summary>
	internal static unsafe uint coz(Bnd_B2d* i)
	{
		uint result = (*(double*)(16 + ((nint)i)) < -1e-05) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// Minimum corner = centre - half-size. For example, centre (5,2) with half-size (1,1) gives
	/// (4,1).
	/// </summary>
	internal static unsafe gp_XY* cpb(Bnd_B2d* i, gp_XY* t)
	{
		axh(t, *(double*)i - *(double*)(16 + ((nint)i)), *(double*)(0x8 + ((nint)i)) - *(double*)(0x18 + ((nint)i)));
		gp_XY* result = t;
		return result;
	}

	/// <summary>
	/// Maximum corner = centre + half-size. With the same box this gives (6,3).
	/// </summary>
	internal static unsafe gp_XY* cpc(Bnd_B2d* i, gp_XY* t)
	{
		axh(t, *(double*)i + *(double*)(16 + ((nint)i)), *(double*)(0x8 + ((nint)i)) + *(double*)(0x18 + ((nint)i)));
		gp_XY* result = t;
		return result;
	}

	internal static unsafe void cpd(Bnd_B2d* i, gp_XY* theHSize)
	{
		*(double*)(0x10 + ((nint)i)) = axl(theHSize);
		*(double*)(0x18 + ((nint)i)) = axm(theHSize);
	}

	/// <summary>
	/// The absolute value is used, so the box grows by |theDiff| on each side in X and Y.
	/// </summary>
	internal static unsafe void cpe(Bnd_B2d* i, double theDiff)
	{
		double diff = Abs(theDiff);
		*(double*)(0x10 + ((nint)i)) = *(double*)(0x10 + ((nint)i)) + diff;
		*(double*)(0x18 + ((nint)i)) = *(double*)(0x18 + ((nint)i)) + diff;
	}

	/// <summary>
	/// Leaves an identity general transform: the matrix is zeroed and then set to the identity, the
	/// translation is zeroed, the int at 96 is 0 and the scale at 104 is 1.0.
	/// </summary>
	internal static unsafe gp_GTrsf* cpf(gp_GTrsf* i)
	{
		bii((gp_Mat*)i);
		asy((gp_XYZ*)(72 + ((nint)i)));
		*(int*)(96 + ((nint)i)) = 0;
		coa((gp_Mat*)i, 1.0);
		bik((gp_XYZ*)(72 + ((nint)i)), 0.0, 0.0, 0.0);
		*(double*)(104 + ((nint)i)) = 1.0;
		return i;
	}

	internal static unsafe void cph(TopTools_MapOfShape* i)
	{
		dzk(i);
	}

	internal static unsafe void cpi(TopTools_DataMapOfShapeListOfShape* i)
	{
		dzm(i);
	}

	internal static unsafe void cpu(BRepPrim_Wedge* i)
	{
		cpv((BRepPrim_GWedge*)i);
	}

	internal static unsafe void cpw(TopoDS_Shell* i)
	{
		aye((TopoDS_Shape*)i);
	}

	internal static unsafe void cpx(BRepBuilderAPI_NurbsConvert* i)
	{
		bof((BRepBuilderAPI_ModifyShape*)i);
	}

	internal static unsafe void cqa(Handle_NCollection_IncAllocator* i)
	{
		ars((Handle_NCollection_BaseAllocator*)i);
	}

	/// <summary>
	/// The resize check has to come before the bucket index is computed, because HashCode depends
	/// on the current bucket count from MapNbBuckets. An index taken before a resize would point into the
	/// old array.
	/// </summary>
	internal static unsafe uint cqd(fy* i, int* theKey, int* theItem)
	{
		if (MapResizable((NCollection_BaseMap*)(12 + ((nint)i))) != 0u) {
			cqj(i, MapExtent((NCollection_BaseMap*)(12 + ((nint)i))));
		}
		fy.DataMapNode** buckets = (fy.DataMapNode**)*(int*)(12 + ((nint)i));
		int bucket = HashCode(*theKey, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i))));
		fy.DataMapNode* node = (fy.DataMapNode*)*(int*)((nint)buckets + bucket * 4);
		while (node != null) {
			// An existing key keeps its node: only the item is overwritten, 0 is returned and MapIncrement
			// is not called, so a duplicate insert leaves the size unchanged.
			if (IsEqual(*cqo(node), *theKey) != 0u) {
				*ckg((fu*)node) = *theItem;
				return 0u;
			}
			node = (fy.DataMapNode*)*(int*)avx((NCollection_ListNode*)node);
		}
		// A new node is pushed onto the head of its bucket chain, with the old head passed in as
		// its next link. It comes from the map's own allocator at offset 4.
		fy.DataMapNode* memory = (fy.DataMapNode*)cqp(12u, (Handle_NCollection_BaseAllocator*)(4 + ((nint)i)));
		fy.DataMapNode* newNode;
		if (memory != null) {
			newNode = cqn(memory, theKey, theItem, (NCollection_ListNode*)*(int*)((nint)buckets + bucket * 4));
		} else {
			newNode = null;
		}
		*(int*)((nint)buckets + bucket * 4) = (int)newNode;
		// MapIncrement runs only on the new-key path, after the bucket head has been written.
		MapIncrement((NCollection_BaseMap*)(12 + ((nint)i)));
		return 1u;
	}

	internal static unsafe int cqg(fy* i)
	{
		int result = MapExtent((NCollection_BaseMap*)(12 + ((nint)i)));
		return result;
	}

	internal static unsafe fy.DataMapNode* cqn(fy.DataMapNode* i, int* theKey, int* theItem, NCollection_ListNode* theNext)
	{
		cqz((fu*)i, theItem, theNext);
		*(int*)(8 + ((nint)i)) = *theKey;
		return i;
	}

	internal static unsafe int* cqo(fy.DataMapNode* i)
	{
		int* result = (int*)(8 + ((nint)i));
		return result;
	}

	internal static unsafe uint cqr(fy.Iterator* i)
	{
		uint result = BaseMapIteratorHasMore((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe void cqs(fy.Iterator* i)
	{
		bxk((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
	}

	internal static unsafe void cqx(fy.Iterator* i)
	{
		cjv((ft.Iterator*)i);
	}

	internal static unsafe fu* cqz(fu* i, int* theItem, NCollection_ListNode* theNext)
	{
		bhs((NCollection_ListNode*)i, theNext);
		*(int*)(4 + ((nint)i)) = *theItem;
		return i;
	}

	/// <summary>
	/// Compares addresses only. Two distinct objects with equal contents are unequal here.
	/// </summary>
	internal static unsafe uint IsEqual(void* One, void* Two)
	{
		uint result = ((nint)One == (nint)Two) ? 1u : 0u;
		return result;
	}

	internal static unsafe Standard_Transient* egi(Handle_Standard_Transient* i)
	{
		Standard_Transient* result = (Standard_Transient*)*(int*)i;
		return result;
	}

	internal static unsafe Handle_Standard_Type* cra(Handle_Standard_Type* i, Handle_Standard_Type* aHandle)
	{
		AssignTransientObject((Handle_Standard_Transient*)i, TransientHandleRawAccess((Handle_Standard_Transient*)aHandle));
		Handle_Standard_Type* result = i;
		return result;
	}

	/// <summary>
	/// Only bit 0 of the int at offset 64 is returned.
	/// </summary>
	internal static unsafe uint crb(PhGeom_Segment3D* i)
	{
		uint result = (uint)(*(int*)(((nint)i) + 64) & 1);
		return result;
	}

	internal static void crc()
	{
		amn = atc();
	}

	internal static void crd()
	{
		amv = atc() * atc();
	}

	internal static unsafe void crg(TypeAndType* i)
	{
		avs((Handle_Standard_Type*)i);
	}

	internal static unsafe void crj(Standard_AncestorIterator* i)
	{
		avs((Handle_Standard_Type*)i);
	}

	/// <summary>
	/// The tolerance is inclusive here as well, so with tolerance 0 only exactly equal values
	/// match.
	/// </summary>
	internal static uint areEqual(double v1, double v2, double tolerance)
	{
		uint result = (fabs(v1 - v2) <= tolerance) ? 1u : 0u;
		return result;
	}

	/// <summary>
	/// This follows the same rules as the int/int map: resize before hashing, overwrite and return
	/// 0 for a key that is already present, otherwise push a 12-byte node at the bucket head and
	/// return 1. Here the item is a type handle, assigned through cra.
	/// </summary>
	internal static unsafe uint crm(gk* i, int* theKey, Handle_Standard_Type* theItem)
	{
		if (MapResizable((NCollection_BaseMap*)(12 + ((nint)i))) != 0u) {
			csh(i, MapExtent((NCollection_BaseMap*)(12 + ((nint)i))));
		}
		gk.DataMapNode** buckets = (gk.DataMapNode**)*(int*)(12 + ((nint)i));
		int bucket = HashCode(*theKey, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i))));
		gk.DataMapNode* node = (gk.DataMapNode*)*(int*)((nint)buckets + bucket * 4);
		while (node != null) {
			if (IsEqual(*css(node), *theKey) != 0u) {
				cra(csu((go*)node), theItem);
				return 0u;
			}
			node = (gk.DataMapNode*)*(int*)avx((NCollection_ListNode*)node);
		}
		gk.DataMapNode* memory = (gk.DataMapNode*)csv(12u, (Handle_NCollection_BaseAllocator*)(4 + ((nint)i)));
		gk.DataMapNode* newNode;
		if (memory != null) {
			newNode = csr(memory, theKey, theItem, (NCollection_ListNode*)*(int*)((nint)buckets + bucket * 4));
		} else {
			newNode = null;
		}
		*(int*)((nint)buckets + bucket * 4) = (int)newNode;
		MapIncrement((NCollection_BaseMap*)(12 + ((nint)i)));
		return 1u;
	}

	internal static unsafe int crq(gk* i)
	{
		int result = MapExtent((NCollection_BaseMap*)(12 + ((nint)i)));
		return result;
	}

	/// <summary>
	/// The key is a pointer, but only its low 32 bits are hashed and compared. Like all offsets in
	/// this file, that assumes 4-byte pointers, with bucket slots 4 bytes apart.
	/// </summary>
	internal static unsafe uint crw(gm* i, void** theKey, GALDELIO.Core.IContracts.ObjectType* theItem)
	{
		if (MapResizable((NCollection_BaseMap*)(12 + ((nint)i))) != 0u) {
			csm(i, MapExtent((NCollection_BaseMap*)(12 + ((nint)i))));
		}
		gm.DataMapNode** buckets = (gm.DataMapNode**)*(int*)(12 + ((nint)i));
		int bucket = HashCode(*(int*)theKey, MapNbBuckets((NCollection_BaseMap*)(12 + ((nint)i))));
		gm.DataMapNode* node = (gm.DataMapNode*)*(int*)((nint)buckets + bucket * 4);
		while (node != null) {
			if (IsEqual(*(int*)cte(node), *(int*)theKey) != 0u) {
				*(int*)ctg((gp*)node) = *(int*)theItem;
				return 0u;
			}
			node = (gm.DataMapNode*)*(int*)avx((NCollection_ListNode*)node);
		}
		gm.DataMapNode* memory = (gm.DataMapNode*)cth(12u, (Handle_NCollection_BaseAllocator*)(4 + ((nint)i)));
		gm.DataMapNode* newNode;
		if (memory != null) {
			newNode = ctd(memory, theKey, theItem, (NCollection_ListNode*)*(int*)((nint)buckets + bucket * 4));
		} else {
			newNode = null;
		}
		*(int*)((nint)buckets + bucket * 4) = (int)newNode;
		MapIncrement((NCollection_BaseMap*)(12 + ((nint)i)));
		return 1u;
	}

	internal static unsafe int csa(gm* i)
	{
		int result = MapExtent((NCollection_BaseMap*)(12 + ((nint)i)));
		return result;
	}

	internal static unsafe int* css(gk.DataMapNode* i)
	{
		int* result = (int*)(8 + ((nint)i));
		return result;
	}

	internal static unsafe Handle_Standard_Type* cst(go* i)
	{
		Handle_Standard_Type* result = (Handle_Standard_Type*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe Handle_Standard_Type* csu(go* i)
	{
		Handle_Standard_Type* result = (Handle_Standard_Type*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe uint csx(gk.Iterator* i)
	{
		uint result = BaseMapIteratorHasMore((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe void csy(gk.Iterator* i)
	{
		bxk((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
	}

	internal static unsafe gm.DataMapNode* ctd(gm.DataMapNode* i, void** theKey, GALDELIO.Core.IContracts.ObjectType* theItem, NCollection_ListNode* theNext)
	{
		cua((gp*)i, theItem, theNext);
		*(int*)(8 + ((nint)i)) = *(int*)theKey;
		return i;
	}

	internal static unsafe void** cte(gm.DataMapNode* i)
	{
		void** result = (void**)(8 + ((nint)i));
		return result;
	}

	internal static unsafe GALDELIO.Core.IContracts.ObjectType* ctf(gp* i)
	{
		GALDELIO.Core.IContracts.ObjectType* result = (GALDELIO.Core.IContracts.ObjectType*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe GALDELIO.Core.IContracts.ObjectType* ctg(gp* i)
	{
		GALDELIO.Core.IContracts.ObjectType* result = (GALDELIO.Core.IContracts.ObjectType*)(4 + ((nint)i));
		return result;
	}

	internal static unsafe uint ctj(gm.Iterator* i)
	{
		uint result = BaseMapIteratorHasMore((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
		return result;
	}

	internal static unsafe void ctk(gm.Iterator* i)
	{
		bxk((NCollection_BaseMap.Iterator*)(4 + ((nint)i)));
	}

	internal static unsafe void ctp(go* i)
	{
		avs((Handle_Standard_Type*)(4 + ((nint)i)));
	}

	internal static unsafe void ctu(gk.Iterator* i)
	{
		ctc((gl.Iterator*)i);
	}

	internal static unsafe void ctv(gm.Iterator* i)
	{
		cto((gn.Iterator*)i);
	}

	internal static unsafe gp* cua(gp* i, GALDELIO.Core.IContracts.ObjectType* theItem, NCollection_ListNode* theNext)
	{
		bhs((NCollection_ListNode*)i, theNext);
		*(int*)(4 + ((nint)i)) = *(int*)theItem;
		return i;
	}

	/// <summary>
	/// The handle inside the node is released first. The node itself is deleted only when bit 0 of
	/// t is set.
	/// </summary>
	internal static unsafe void* cuc(gk.DataMapNode* i, uint t)
	{
		cud(i);
		if ((t & 1u) != 0u) {
			delete((void*)i);
		}
		void* result = (void*)i;
		return result;
	}

	internal static unsafe void cud(gk.DataMapNode* i)
	{
		ctp((go*)i);
	}

	internal static unsafe void cug(Handle_DataModel_AttObject* i)
	{
		aro((Handle_TDF_Attribute*)i);
	}

	internal static unsafe void cuh(Handle_TDataStd_AsciiString* i)
	{
		aro((Handle_TDF_Attribute*)i);
	}

	internal static unsafe void cui(Handle_TDataStd_IntPackedMap* i)
	{
		aro((Handle_TDF_Attribute*)i);
	}

	internal static unsafe void cuk(Handle_DataModel_AttLocation* i)
	{
		aro((Handle_TDF_Attribute*)i);
	}

	internal static unsafe Handle_DataModel_IWorkPlane* cul(Handle_DataModel_IWorkPlane* i)
	{
		asd((Handle_DataModel_ILayer*)i);
		return i;
	}

	[SpecialName]
	internal static unsafe Handle_DataModel_IWorkPlane* cul(Handle_DataModel_IWorkPlane* i, Handle_DataModel_IWorkPlane* aHandle)
	{
		asd((Handle_DataModel_ILayer*)i, (Handle_DataModel_ILayer*)aHandle);
		return i;
	}
}
