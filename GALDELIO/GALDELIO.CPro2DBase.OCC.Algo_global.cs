/*
 * Native objects (curves, vectors, maps, handles, 2D geometry and pen-format apertures, layers and
 * models) are read and written through raw pointers at fixed byte offsets, so every accessor
 * depends on the native layout matching these offsets exactly. Handle helpers follow one pattern:
 * the stored object pointer is pulled out through the base transient handle, then cast to the
 * concrete type. The 2D math helpers build on one another: a gp_XY holds x at offset 0 and y at
 * offset 8, a gp_Mat2d holds four doubles, and gp_Trsf2d combines a scale, a matrix and a
 * translation. The InitPrecision pairs must run before any comparison that reads the matching
 * Precision fields.
 */
#pragma warning disable 1591

using global::System;

internal partial class Module1
{
    /// <summary>
    /// Reads the point count stored as an int 16 bytes into the curve; isInvalidCurve relies on
    /// this value.
    /// </summary>
    internal static unsafe int CurveNbPoints(global::PhGeom_Curve* e)
    {
        var return_value = *(int*) ((byte*) e + 16);
        return return_value;
    }
    
    /// <summary>
    /// Returns the address of the allocator handle embedded 8 bytes into the curve, not a copy, so
    /// writes through it change the curve.
    /// </summary>
    internal static unsafe global::Handle_NCollection_BaseAllocator* CurveAllocator(global::PhGeom_Curve* e)
    {
        var return_value = (global::Handle_NCollection_BaseAllocator*) ((byte*) e + 8);
        return return_value;
    }
    
    /// <summary>
    /// Each numbered InitPrecision/InitPrecisionSquare pair fills its own static fields from the
    /// same AlgoPrecisionConfusion value; IsPositive reads Precision1, so InitPrecision1 has to run
    /// before it for the tolerance to take effect.
    /// </summary>
    internal static void InitPrecision1()
    {
        Precision1 = AlgoPrecisionConfusion();
    }
    
    /// <summary>
    /// The squared tolerance is computed once so that squared-distance tests can skip a square
    /// root; with a tolerance of 1e-7 this gives 1e-14.
    /// </summary>
    internal static void InitPrecisionSquare1()
    {
        PrecisionSquare1 = AlgoPrecisionConfusion() * AlgoPrecisionConfusion();
    }
    
    /// <summary>
    /// The comparison is strict: a value equal to Precision1 returns 0, and only values above it
    /// return 1, so tiny positives within tolerance count as not positive.
    /// </summary>
    internal static uint IsPositive(double theVal)
    {
        var return_value = (uint)(theVal > Precision1 ? 1 : 0);
        return return_value;
    }
    
    /// <summary>
    /// Both handle destructors below reinterpret the typed handle as the shared base handle and
    /// release it there, because the typed handle adds no state of its own.
    /// </summary>
    internal static unsafe void DestroyIntegerArrayHandle(global::Handle_TColStd_HArray1OfInteger* e)
    {
        DisposeSharedHandle((global::Handle_MMgt_TShared*) (e));
    }
    
    internal static unsafe void DestroyXyzSequenceHandle(global::Handle_TColgp_HSequenceOfXYZ* e)
    {
        DisposeSharedHandle((global::Handle_MMgt_TShared*) (e));
    }
    
    /// <summary>
    /// The integer vector's base vector sits 12 bytes into the object, so every vector call below
    /// offsets by 12 before delegating to the base-vector routines.
    /// </summary>
    internal static unsafe int VectorLength(global::IntegerVector* e)
    {
        var return_value = BaseVectorLength((global::NCollection_BaseVector*) ((byte*) e + 12));
        return return_value;
    }
    
    /// <summary>
    /// Appending reserves a new slot in the base vector, passing the int stored 20 bytes into the
    /// vector as the second argument, then copies the caller's value into that slot and returns the
    /// slot's address so the caller can still change it.
    /// </summary>
    internal static unsafe int* VectorAppend(global::IntegerVector* e, int* theValue)
    {
        // The slot is written only after BaseVectorExpand returns, so the reserved memory must be
        // valid before the dereference; the returned pointer is an int slot because elements are 4
        // bytes.
        int* return_value = (int*) BaseVectorExpand((global::NCollection_BaseVector*) ((byte*) e + 12), *(int*) ((byte*) e + 20));
        *return_value = *theValue;
        return return_value;
    }
    
    /// <summary>
    /// Returns a writable pointer to the element at theIndex through the base vector's indexed
    /// lookup, so callers can change the element in place.
    /// </summary>
    internal static unsafe int* VectorChangeValue(global::IntegerVector* e, int theIndex)
    {
        var return_value = (int*) BaseVectorIntAt((global::NCollection_BaseVector*) ((byte*) e + 12), theIndex);
        return return_value;
    }
    
    /// <summary>
    /// The base iterator is embedded 4 bytes into the typed iterator; More and Next both forward to
    /// it at that offset.
    /// </summary>
    internal static unsafe uint VectorIteratorMore(global::IntegerVector.Iterator* e)
    {
        var return_value = BaseVectorIteratorMore((global::NCollection_BaseVector.Iterator*) ((byte*) e + 4));
        return return_value;
    }
    
    internal static unsafe void VectorIteratorNext(global::IntegerVector.Iterator* e)
    {
        BaseVectorIteratorNext((global::NCollection_BaseVector.Iterator*) ((byte*) e + 4));
    }
    
    /// <summary>
    /// An element is located in two steps: the base iterator yields the current memory block, and
    /// the int stored 16 bytes into the typed iterator is used as the index inside that block.
    /// </summary>
    internal static unsafe int* VectorIteratorChangeValue(global::IntegerVector.Iterator* e)
    {
        // The block pointer is cast to the typed MemBlock so MemBlockValue can read its data
        // pointer at offset 20.
        int* return_value = MemBlockValue((global::IntegerVector.MemBlock*) BaseVectorIteratorBlock((global::NCollection_BaseVector.Iterator*) ((byte*) e + 4)), *(int*) ((byte*) e + 16));
        return return_value;
    }
    
    internal static unsafe int* VectorIteratorValue(global::IntegerVector.Iterator* e)
    {
        int* return_value = MemBlockChangeValue((global::IntegerVector.MemBlock*) BaseVectorIteratorBlock((global::NCollection_BaseVector.Iterator*) ((byte*) e + 4)), *(int*) ((byte*) e + 16));
        return return_value;
    }
    
    internal static unsafe void VectorIteratorInitBase(global::IntegerVector.Iterator* e)
    {
        DestroyIntegerCollectionIterator((global::IntegerCollection.Iterator*) (e));
    }
    
    /// <summary>
    /// Both MemBlock accessors compute the same address: the block's data pointer (stored at offset
    /// 20) plus theIndex times 4, the size of an int; for theIndex 3 the result lies 12 bytes past
    /// the start of the data.
    /// </summary>
    internal static unsafe int* MemBlockValue(global::IntegerVector.MemBlock* e, int theIndex)
    {
        // No bounds check is made, so theIndex must lie within the block's allocated element
        // count.
        var return_value = (int*) (*(byte**) ((byte*) e + 20) + theIndex * 4);
        return return_value;
    }
    
    internal static unsafe int* MemBlockChangeValue(global::IntegerVector.MemBlock* e, int theIndex)
    {
        var return_value = (int*) (*(byte**) ((byte*) e + 20) + theIndex * 4);
        return return_value;
    }
    
    /// <summary>
    /// Construction chains downward: an apertures-list handle is set up as a base-container handle,
    /// which is set up as an IObject handle, and the same address is returned for chaining.
    /// </summary>
    internal static unsafe global::Handle_DataModel_BaseContainer* NewBaseContainerHandle(global::Handle_DataModel_BaseContainer* e)
    {
        InitIObjectHandle((global::Handle_DataModel_IObject*) (e));
        return e;
    }
    
    internal static unsafe global::Handle_DataModel_IAperturesList* NewAperturesListHandle(global::Handle_DataModel_IAperturesList* e)
    {
        NewBaseContainerHandle((global::Handle_DataModel_BaseContainer*) (e));
        return e;
    }
    
    /// <summary>
    /// Assignment reads the raw object pointer out of the source handle and stores it into the
    /// target through AssignTransientPointer; the target is returned so calls can be chained.
    /// </summary>
    internal static unsafe global::Handle_DataModel_IAperturesList* AssignAperturesListHandle(global::Handle_DataModel_IAperturesList* e, global::Handle_DataModel_IAperturesList* aHandle)
    {
        AssignTransientPointer((global::Handle_Standard_Transient*) (e), TransientHandlePointer((global::Handle_Standard_Transient*) (aHandle)));
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// The handle's object pointer is fetched through the base transient handle and cast to the
    /// container type; the cast assumes the handle really refers to that type.
    /// </summary>
    internal static unsafe global::DataModel_IAperturesContainer* AperturesContainerOf(global::Handle_DataModel_IAperturesContainer* e)
    {
        var return_value = (global::DataModel_IAperturesContainer*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// Second precision pair, filled the same way as the first but into separate static fields.
    /// </summary>
    internal static void InitPrecision2()
    {
        Precision2 = AlgoPrecisionConfusion();
    }
    
    internal static void InitPrecisionSquare2()
    {
        PrecisionSquare2 = AlgoPrecisionConfusion() * AlgoPrecisionConfusion();
    }
    
    /// <summary>
    /// A thin wrapper over XYDot; for (1,2) and (3,4) it returns 1*3 + 2*4 = 11.
    /// </summary>
    internal static unsafe double DotProduct(global::gp_XY* e, global::gp_XY* Other)
    {
        var return_value = XYDot(e, Other);
        return return_value;
    }
    
    /// <summary>
    /// The product is written into i, the caller-supplied result storage, and i is returned so the
    /// result can be used directly.
    /// </summary>
    internal static unsafe global::gp_XY* XYMultiplied(global::gp_XY* e, global::gp_XY* i, global::gp_XY* Right)
    {
        MultipliedXYInto(e, i, Right);
        var return_value = i;
        return return_value;
    }
    
    /// <summary>
    /// The four doubles at offsets 0, 8, 16 and 24 form a 2x2 matrix read by XYMultiply as rows
    /// (m0, m8) and (m16, m24); the constructor zeroes all four.
    /// </summary>
    internal static unsafe global::gp_Mat2d* NewMat2d(global::gp_Mat2d* e)
    {
        *(double*) ((byte*) e + 24) = 0.0;
        *(double*) ((byte*) e + 16) = 0.0;
        *(double*) ((byte*) e + 8) = 0.0;
        *(double*) (e) = 0.0;
        
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// Identity puts 1.0 in the diagonal slots 0 and 24 and 0.0 in the off-diagonal slots 8 and 16.
    /// </summary>
    internal static unsafe void Mat2dSetIdentity(global::gp_Mat2d* e)
    {
        *(double*) ((byte*) e + 24) = 1.0;
        *(double*) (e) = 1.0;
        *(double*) ((byte*) e + 16) = 0.0;
        *(double*) ((byte*) e + 8) = 0.0;
    }
    
    /// <summary>
    /// Fills a standard rotation matrix (cos, -sin; sin, cos) in the slot order used by XYMultiply;
    /// for Ang = pi/2 the diagonal becomes about 0, slot 8 becomes -1 and slot 16 becomes 1, which
    /// turns (1,0) into (0,1).
    /// </summary>
    internal static unsafe void Mat2dSetRotation(global::gp_Mat2d* e, double Ang)
    {
        double @as = global::System.Math.Sin(Ang); 
        double t = global::System.Math.Cos(Ang); 
        *(double*) ((byte*) e + 24) = t;
        *(double*) (e) = t;
        *(double*) ((byte*) e + 8) = -(@as);
        *(double*) ((byte*) e + 16) = @as;
    }
    
    /// <summary>
    /// The gp_XY setters write x at offset 0 and y at offset 8, the same layout every other XY
    /// helper reads.
    /// </summary>
    internal static unsafe void XYSetCoord(global::gp_XY* e, double X, double Y)
    {
        *(double*) (e) = X;
        *(double*) ((byte*) e + 8) = Y;
    }
    
    internal static unsafe void XYSetX(global::gp_XY* e, double X)
    {
        *(double*) (e) = X;
    }
    
    internal static unsafe void XYSetY(global::gp_XY* e, double Y)
    {
        *(double*) ((byte*) e + 8) = Y;
    }
    
    /// <summary>
    /// Returns x*x + y*y without a square root; for (3,4) the result is 25.
    /// </summary>
    internal static unsafe double XYSquareModulus(global::gp_XY* e)
    {
        var return_value = *(double*) (e) * *(double*) (e) + *(double*) ((byte*) e + 8) * *(double*) ((byte*) e + 8); 
        return return_value;
    }
    
    /// <summary>
    /// Adds Other into e component by component; e is changed in place.
    /// </summary>
    internal static unsafe void XYAdd(global::gp_XY* e, global::gp_XY* Other)
    {
        *(double*) (e) = *(double*) (e) + *(double*) (Other);
        *(double*) ((byte*) e + 8) = *(double*) ((byte*) e + 8) + *(double*) ((byte*) Other + 8);
    }
    
    /// <summary>
    /// Returns the scalar 2D cross product x1*y2 - y1*x2, whose sign gives orientation: (1,0) with
    /// (0,1) gives 1, and swapping the arguments gives -1.
    /// </summary>
    internal static unsafe double XYCrossed(global::gp_XY* e, global::gp_XY* Right)
    {
        var return_value = *(double*) (e) * *(double*) ((byte*) Right + 8) - *(double*) ((byte*) e + 8) * *(double*) (Right); 
        return return_value;
    }
    
    /// <summary>
    /// Returns x1*x2 + y1*y2; zero means the vectors are perpendicular.
    /// </summary>
    internal static unsafe double XYDot(global::gp_XY* e, global::gp_XY* Other)
    {
        var return_value = *(double*) (e) * *(double*) (Other) + *(double*) ((byte*) e + 8) * *(double*) ((byte*) Other + 8); 
        return return_value;
    }
    
    /// <summary>
    /// Scales both coordinates in place; a Scalar of -1 has the same effect as XYReverse.
    /// </summary>
    internal static unsafe void XYMultiply(global::gp_XY* e, double Scalar)
    {
        *(double*) (e) = *(double*) (e) * Scalar;
        *(double*) ((byte*) e + 8) = *(double*) ((byte*) e + 8) * Scalar;
    }
    
    /// <summary>
    /// Applies the 2x2 matrix to e in place: new x = m0*x + m8*y and new y = m16*x + m24*y.
    /// </summary>
    internal static unsafe void XYMultiply(global::gp_XY* e, global::gp_Mat2d* Matrix)
    {
        // The new x is kept in t until y has been computed, because the y formula still needs the
        // old x; writing x first would corrupt y.
        double t = *(double*) (Matrix) * *(double*) (e) + *(double*) ((byte*) Matrix + 8) * *(double*) ((byte*) e + 8); 
        *(double*) ((byte*) e + 8) = *(double*) ((byte*) Matrix + 16) * *(double*) (e) + *(double*) ((byte*) Matrix + 24) * *(double*) ((byte*) e + 8); 
        *(double*) (e) = t;
    }
    
    /// <summary>
    /// Negates both coordinates in place, turning (2,-3) into (-2,3).
    /// </summary>
    internal static unsafe void XYReverse(global::gp_XY* e)
    {
        *(double*) (e) = -(*(double*) (e));
        *(double*) ((byte*) e + 8) = -(*(double*) ((byte*) e + 8));
    }
    
    /// <summary>
    /// XYTimesScalar receives Coord1 as the source and e as the destination; e is returned so the
    /// scaled value can be used inline.
    /// </summary>
    internal static unsafe global::gp_XY* ScaledXY(global::gp_XY* e, double Scalar, global::gp_XY* Coord1)
    {
        XYTimesScalar(Coord1, e, Scalar);
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// The transform layout is a scale double at offset 0, an int at offset 8, the matrix at offset
    /// 16 (four doubles through offset 47) and the translation XY at offset 48.
    /// </summary>
    internal static unsafe global::gp_Trsf2d* NewTrsf2d(global::gp_Trsf2d* e)
    {
        // The embedded matrix and XY are constructed first, then overwritten with identity and
        // zero so that the transform starts as a no-op with scale 1.
        NewMat2d((global::gp_Mat2d*) ((byte*) e + 16));
        SetupXY((global::gp_XY*) ((byte*) e + 48));
        *(int*) ((byte*) e + 8) = 0;
        *(double*) (e) = 1.0;
        // After this call the matrix is the identity, so Trsf2dTransforms returns any point
        // unchanged until the transform is modified.
        Mat2dSetIdentity((global::gp_Mat2d*) ((byte*) e + 16));
        XYSetCoord((global::gp_XY*) ((byte*) e + 48), 0.0, 0.0);
        
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// A point is transformed in the order matrix, then scale, then translation; with the identity
    /// matrix, scale 2 and translation (1,1), the point (3,4) becomes (6,8) and then (7,9).
    /// </summary>
    internal static unsafe void Trsf2dTransforms(global::gp_Trsf2d* e, global::gp_XY* Coord)
    {
        XYMultiply(Coord, (global::gp_Mat2d*) ((byte*) e + 16));
        // The scale multiply is skipped when the scale is exactly 1.0, which avoids needless
        // arithmetic in the common unscaled case.
        if (*(double*) (e) != 1.0)
        {
            XYMultiply(Coord, *(double*) (e));
        }
        
        // The translation is added last, so it is not scaled or rotated.
        XYAdd(Coord, (global::gp_XY*) ((byte*) e + 48));
    }
    
    /// <summary>
    /// Directions, vectors and points all keep their coordinates in a gp_XY at offset 0, so their
    /// accessors cast the object pointer directly to gp_XY.
    /// </summary>
    internal static unsafe double Dir2dX(global::gp_Dir2d* e)
    {
        double return_value = XYCoordX((global::gp_XY*) (e));
        return return_value;
    }
    
    internal static unsafe double Dir2dY(global::gp_Dir2d* e)
    {
        double return_value = XYCoordY((global::gp_XY*) (e));
        return return_value;
    }
    
    /// <summary>
    /// Returns the direction's own storage as a gp_XY; changing it through this pointer changes the
    /// direction.
    /// </summary>
    internal static unsafe global::gp_XY* Dir2dXY(global::gp_Dir2d* e)
    {
        var return_value = (global::gp_XY*) (e);
        return return_value;
    }
    
    internal static unsafe double Dir2dCrossed(global::gp_Dir2d* e, global::gp_Dir2d* Right)
    {
        double return_value = XYCrossed((global::gp_XY*) (e), (global::gp_XY*) (Right));
        return return_value;
    }
    
    /// <summary>
    /// The coordinates are written straight into the embedded gp_XY at offset 0 through SetupXY,
    /// and the same address is returned.
    /// </summary>
    internal static unsafe global::gp_Vec2d* NewVec2d(global::gp_Vec2d* e, double Xv, double Yv)
    {
        SetupXY((global::gp_XY*) (e), Xv, Yv);
        var return_value = e;
        return return_value;
    }
    
    internal static unsafe global::gp_XY* Vec2dXY(global::gp_Vec2d* e)
    {
        var return_value = (global::gp_XY*) (e);
        return return_value;
    }
    
    /// <summary>
    /// Point construction uses the same SetupXY path as vectors, since both share the gp_XY layout.
    /// </summary>
    internal static unsafe global::gp_Pnt2d* NewPnt2d(global::gp_Pnt2d* e, double Xp, double Yp)
    {
        SetupXY((global::gp_XY*) (e), Xp, Yp);
        var return_value = e;
        return return_value;
    }
    
    internal static unsafe double Pnt2dX(global::gp_Pnt2d* e)
    {
        double return_value = XYCoordX((global::gp_XY*) (e));
        return return_value;
    }
    
    internal static unsafe double Pnt2dY(global::gp_Pnt2d* e)
    {
        double return_value = XYCoordY((global::gp_XY*) (e));
        return return_value;
    }
    
    /// <summary>
    /// A map counts as empty when the int stored 20 bytes into it is zero; the result is 1 for
    /// empty and 0 otherwise.
    /// </summary>
    internal static unsafe uint BasicMapIsEmpty(global::TCollection_BasicMap* e)
    {
        var return_value = (uint)(*(int*) ((byte*) e + 20) == 0 ? 1 : 0);
        return return_value;
    }
    
    /// <summary>
    /// The packed integer map is treated as a basic map at the same address, so it uses the same
    /// count field.
    /// </summary>
    internal static unsafe int PackedMapIsEmpty(global::TColStd_PackedMapOfInteger* e)
    {
        var return_value = (int) (BasicMapIsEmpty((global::TCollection_BasicMap*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// Casts the object held by the handle to the apertures-list type via the shared
    /// transient-object lookup.
    /// </summary>
    internal static unsafe global::DataModel_IAperturesList* AperturesListOf(global::Handle_DataModel_IAperturesList* e)
    {
        var return_value = (global::DataModel_IAperturesList*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// Third precision pair, set in the same way as the others.
    /// </summary>
    internal static void InitPrecision3()
    {
        Precision3 = AlgoPrecisionConfusion();
    }
    
    internal static void InitPrecisionSquare3()
    {
        PrecisionSquare3 = AlgoPrecisionConfusion() * AlgoPrecisionConfusion();
    }
    
    /// <summary>
    /// The tool info record is embedded 12 bytes into the tool, and its address is returned so it
    /// can be read or changed in place.
    /// </summary>
    internal static unsafe global::MillToolInfo* ToolInfo(global::Mill2D_Tool* e)
    {
        var return_value = (global::MillToolInfo*) ((byte*) e + 12);
        return return_value;
    }
    
    /// <summary>
    /// Reads the double stored 168 bytes into the tool.
    /// </summary>
    internal static unsafe double ToolParameter(global::Mill2D_Tool* e)
    {
        var return_value = *(double*) ((byte*) e + 168);
        return return_value;
    }
    
    /// <summary>
    /// Returns the address of the allocator handle embedded 84 bytes into the shapes container.
    /// </summary>
    internal static unsafe global::Handle_NCollection_BaseAllocator* ShapesContainerAllocator(global::DataModel_IShapesContainer* e)
    {
        var return_value = (global::Handle_NCollection_BaseAllocator*) ((byte*) e + 84);
        return return_value;
    }
    
    /// <summary>
    /// Casts the object held by the handle to the shapes-container type through the
    /// transient-object lookup.
    /// </summary>
    internal static unsafe global::DataModel_IShapesContainer* ShapesContainerOf(global::Handle_DataModel_IShapesContainer* e)
    {
        var return_value = (global::DataModel_IShapesContainer*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// Destruction here consists of clearing the map, which releases its contents.
    /// </summary>
    internal static unsafe void DestroyIntegerRealMap(global::TColStd_DataMapOfIntegerReal* e)
    {
        ClearIntegerRealMap(e);
    }
    
    /// <summary>
    /// The radius is the double at offset 48, stored just after the axis placement that starts at
    /// offset 0.
    /// </summary>
    internal static unsafe double Circ2dRadius(global::gp_Circ2d* e)
    {
        var return_value = *(double*) ((byte*) e + 48);
        return return_value;
    }
    
    /// <summary>
    /// The placement is the start of the circle object, so the circle pointer is reinterpreted as
    /// the axis pointer.
    /// </summary>
    internal static unsafe global::gp_Ax22d* Circ2dPosition(global::gp_Circ2d* e)
    {
        var return_value = (global::gp_Ax22d*) ((e));
        return return_value;
    }
    
    /// <summary>
    /// The point is computed into e from the circle's placement and radius at parameter U, then e
    /// is returned.
    /// </summary>
    internal static unsafe global::gp_Pnt2d* CircleValue(global::gp_Pnt2d* e, double U, global::gp_Circ2d* C)
    {
        CirclePoint(e, U, Circ2dPosition(C), Circ2dRadius(C));
        
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// Releases the handle through the base-container release, because the shapes-container handle
    /// adds no state of its own.
    /// </summary>
    internal static unsafe void DestroyShapesContainerHandle(global::Handle_DataModel_IShapesContainer* e)
    {
        ReleaseBaseContainerHandle((global::Handle_DataModel_BaseContainer*) (e));
    }
    
    /// <summary>
    /// Translates a data-model shape type into an aperture type; any value without a match,
    /// including 0 and values above 12, gives UNKNOWN.
    /// </summary>
    internal static global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType getApertureType(global::DataModel_ShapeType theType)
    {
        global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.UNKNOWN;
        // Subtracting 1 shifts the shape numbering so that shape value 1 lands on case 0 (CIRCLE);
        // shape value 3 lands on case 2 and yields RECTANGLE, and 12 yields COMPLEX.
        switch (theType - 1)
        {
            case (global::DataModel_ShapeType)(0):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.CIRCLE;
                break;
            
            case (global::DataModel_ShapeType)(1):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.SQUARE;
                break;
            
            case (global::DataModel_ShapeType)(2):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.RECTANGLE;
                break;
            
            case (global::DataModel_ShapeType)(3):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.OVAL;
                break;
            
            case (global::DataModel_ShapeType)(4):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.REGULARPOLYGON;
                break;
            
            case (global::DataModel_ShapeType)(5):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.OCTAGON;
                break;
            
            case (global::DataModel_ShapeType)(6):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.ROUNDRECTANGLE;
                break;
            
            case (global::DataModel_ShapeType)(7):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.BEVELRECTANGLE;
                break;
            
            case (global::DataModel_ShapeType)(8):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.CUSTOM;
                break;
            
            case (global::DataModel_ShapeType)(9):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.FIDUCIAL;
                break;
            
            case (global::DataModel_ShapeType)(10):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.SEGMENT;
                break;
            
            case (global::DataModel_ShapeType)(11):
                
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.COMPLEX;
                break;
            
            // Reached for shape value 0 or any value past the last case, so callers have to handle
            // UNKNOWN.
            default:
                retVal00 = global::GALDELIO.CPro2DBase.OCC.Algo.ApertureType.UNKNOWN;
                break;
        }
        
        var return_value = retVal00;
        return return_value;
    }
    
    /// <summary>
    /// Compares the stored object pointers, so two handles count as different only when they refer
    /// to different objects; equal content in distinct objects still counts as different.
    /// </summary>
    internal static unsafe int HandlesDiffer(global::Handle_Standard_Transient* e, global::Handle_Standard_Transient* right)
    {
        var return_value = (int)(*(global::Standard_Transient**)e != *(global::Standard_Transient**)right ? 1 : 0);
        return return_value;
    }
    
    /// <summary>
    /// Casts the object held by the handle to the attribute type through the transient-object
    /// lookup.
    /// </summary>
    internal static unsafe global::TDF_Attribute* AttributeOf(global::Handle_TDF_Attribute* e)
    {
        var return_value = (global::TDF_Attribute*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// Elements form a singly linked list: the next element's pointer is stored 40 bytes into each
    /// element, and a null value ends the walk.
    /// </summary>
    internal static unsafe global::PhGeom_Element* NextElement(global::PhGeom_Element* e)
    {
        var return_value = *(global::PhGeom_Element**) ((byte*) e + 40);
        return return_value;
    }
    
    /// <summary>
    /// The iterator keeps its current element pointer 4 bytes into itself.
    /// </summary>
    internal static unsafe global::PhGeom_Element* CurrentElement(global::PhGeom_ElemIterator* e)
    {
        var return_value = *(global::PhGeom_Element**) ((byte*) e + 4);
        return return_value;
    }
    
    /// <summary>
    /// The composed transform is written into i, and i is returned so the result can be chained.
    /// </summary>
    internal static unsafe global::gp_Trsf2d* Trsf2dMultiplied(global::gp_Trsf2d* e, global::gp_Trsf2d* i, global::gp_Trsf2d* T)
    {
        Trsf2dTimes(e, i, T);
        var return_value = i;
        return return_value;
    }
    
    /// <summary>
    /// Both element accessors return the same address, the list embedded 20 bytes into the curve,
    /// so changes made through either pointer affect the curve.
    /// </summary>
    internal static unsafe global::CurveList* CurveElements(global::PhGeom_Curve* e)
    {
        var return_value = (global::CurveList*) ((byte*) e + 20);
        return return_value;
    }
    
    internal static unsafe global::CurveList* ChangeCurveElements(global::PhGeom_Curve* e)
    {
        var return_value = (global::CurveList*) ((byte*) e + 20);
        return return_value;
    }
    
    /// <summary>
    /// Fourth precision pair, set the same way as the others.
    /// </summary>
    internal static void InitPrecision4()
    {
        Precision4 = AlgoPrecisionConfusion();
    }
    
    internal static void InitPrecisionSquare4()
    {
        PrecisionSquare4 = AlgoPrecisionConfusion() * AlgoPrecisionConfusion();
    }
    
    /// <summary>
    /// Casts the object held by the handle to the curve-attribute type through the transient-object
    /// lookup.
    /// </summary>
    internal static unsafe global::DataModel_AttCurve* AttCurveOf(global::Handle_DataModel_AttCurve* e)
    {
        var return_value = (global::DataModel_AttCurve*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// The curve-attribute handle is released through the generic attribute-handle release.
    /// </summary>
    internal static unsafe void DestroyAttCurveHandle(global::Handle_DataModel_AttCurve* e)
    {
        ReleaseAttributeHandle((global::Handle_TDF_Attribute*) (e));
    }
    
    internal static unsafe global::DataModel_ITextObject* TextObjectOf(global::Handle_DataModel_ITextObject* e)
    {
        var return_value = (global::DataModel_ITextObject*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// The plain real array is embedded 8 bytes into the handled array; the returned pointer refers
    /// to that storage, not a copy.
    /// </summary>
    internal static unsafe global::TColStd_Array1OfReal* RealArrayOf(global::TColStd_HArray1OfReal* e)
    {
        var return_value = (global::TColStd_Array1OfReal*) ((byte*) e + 8);
        return return_value;
    }
    
    /// <summary>
    /// The type handle is released through the generic transient-handle path.
    /// </summary>
    internal static unsafe void DestroyTypeHandle(global::Handle_Standard_Type* e)
    {
        DiscardTransientHandle((global::Handle_Standard_Transient*) (e));
    }
    
    internal static unsafe void DestroyObjectWithSubPartMapIterator(global::ObjectWithSubPartMap.Iterator* e)
    {
        DestroyObjectWithSubPartCollectionIterator((global::ObjectWithSubPartCollection.Iterator*) (e));
    }
    
    internal static unsafe void DestroyTextObjectHandle(global::Handle_DataModel_ITextObject* e)
    {
        DisposeIGroupableHandle((global::Handle_DataModel_IGroupable*) (e));
    }
    
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool isInvalidCurve(global::Handle_PhGeom_Curve* theCurve, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool theFilledArea)
    {
        // A filled area needs at least three points to enclose anything, an unfilled shape at
        // least one; with two points the curve is invalid when filled (2 < 3) but valid otherwise.
        int minPoints = theFilledArea ? 3 : 1;
        var return_value = CurveNbPoints(PhGeomCurveFromHandle(theCurve)) < minPoints;
        return return_value;
    }
    
    internal static unsafe void DestroyGroupHandle(global::Handle_DataModel_IGroup* e)
    {
        DisposeIGroupableHandle((global::Handle_DataModel_IGroupable*) (e));
    }
    
    /// <summary>
    /// The base map iterator sits 4 bytes into the typed iterator; More and Next forward to it
    /// there.
    /// </summary>
    internal static unsafe uint MapIteratorMore(global::ObjectWithSubPartMap.Iterator* e)
    {
        var return_value = MapIteratorHasMore((global::NCollection_BaseMap.Iterator*) ((byte*) e + 4));
        return return_value;
    }
    
    internal static unsafe void MapIteratorNext(global::ObjectWithSubPartMap.Iterator* e)
    {
        MapIteratorAdvance((global::NCollection_BaseMap.Iterator*) ((byte*) e + 4));
    }
    
    /// <summary>
    /// The key is stored inline 4 bytes into the map node, and its address is returned.
    /// </summary>
    internal static unsafe global::DataModel_ObjectWithSubPart* MapNodeKey(global::ObjectWithSubPartNode* e)
    {
        var return_value = (global::DataModel_ObjectWithSubPart*) ((byte*) e + 4);
        return return_value;
    }
    
    /// <summary>
    /// Returns the largest finite double, useful as the start value when searching for a minimum.
    /// </summary>
    internal static double RealLast()
    {
        var return_value = global::System.Double.MaxValue; 
        return return_value;
    }
    
    /// <summary>
    /// Equality compares object identity through the stored pointers, the opposite of
    /// HandlesDiffer, and returns 1 or 0.
    /// </summary>
    internal static unsafe int HandlesEqual(global::Handle_Standard_Transient* e, global::Handle_Standard_Transient* right)
    {
        var return_value = (int) (*(global::Standard_Transient**) (e) == *(global::Standard_Transient**) (right) ? 1 : 0);
        return return_value;
    }
    
    /// <summary>
    /// The size argument is not used: the given address is returned unchanged, so the caller must
    /// supply memory large enough for the object.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* anAddress)
    {
        void* e = anAddress;
        return e;
    }
    
    /// <summary>
    /// Both overloads initialise the string at e from the source, one from a C string and one from
    /// another string object.
    /// </summary>
    internal static unsafe void AssignAsciiString(global::TCollection_AsciiString* e, sbyte* fromwhere)
    {
        InitAsciiString(e, fromwhere);
    }
    
    internal static unsafe void AssignAsciiString(global::TCollection_AsciiString* e, global::TCollection_AsciiString* fromwhere)
    {
        InitAsciiString(e, fromwhere);
    }
    
    /// <summary>
    /// The shared object is destroyed through the base transient destructor at the same address.
    /// </summary>
    internal static unsafe void DestroyShared(global::MMgt_TShared* e)
    {
        DestroyTransientObject((global::Standard_Transient*) (e));
    }
    
    /// <summary>
    /// The element count is the size of the map embedded at offset 28 + 12 = 40 within the
    /// container.
    /// </summary>
    internal static unsafe int BaseContainerExtent(global::DataModel_BaseContainer* e)
    {
        // The two added parts give the map's offset, so the map must start 40 bytes into the
        // container for this to hold.
        var return_value = MapSize((global::NCollection_BaseMap*) ((byte*) e + 28 + 12));
        return return_value;
    }
    
    /// <summary>
    /// Copies fromwhere into e through InitExtendedString; the aperture and layer name setters use
    /// this path.
    /// </summary>
    internal static unsafe void AssignExtendedString(global::TCollection_ExtendedString* e, global::TCollection_ExtendedString* fromwhere)
    {
        InitExtendedString(e, fromwhere);
    }
    
    /// <summary>
    /// The model's messenger handle is assigned by pointer: the source's object pointer is read and
    /// stored into e.
    /// </summary>
    internal static unsafe global::Handle_Message_Messenger* AssignMessengerHandle(global::Handle_Message_Messenger* e, global::Handle_Message_Messenger* aHandle)
    {
        AssignTransientPointer((global::Handle_Standard_Transient*) (e), TransientHandlePointer((global::Handle_Standard_Transient*) (aHandle)));
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// The data model keeps its messenger handle 108 bytes into itself; the returned handle is
    /// live, not a copy.
    /// </summary>
    internal static unsafe global::Handle_Message_Messenger* DataModelMessenger(global::DataModel_IDataModel* e)
    {
        var return_value = (global::Handle_Message_Messenger*) ((byte*) e + 108);
        return return_value;
    }
    
    /// <summary>
    /// Fifth precision pair, set the same way as the others.
    /// </summary>
    internal static void InitPrecision5()
    {
        Precision5 = AlgoPrecisionConfusion();
    }
    
    internal static void InitPrecisionSquare5()
    {
        PrecisionSquare5 = AlgoPrecisionConfusion() * AlgoPrecisionConfusion();
    }
    
    /// <summary>
    /// The reader's string field lives 36 bytes into the reader; the returned C string refers into
    /// that string's storage.
    /// </summary>
    internal static unsafe sbyte* ReaderString(global::PenFormatData_Reader* e)
    {
        var return_value = AsciiStringToCString((global::TCollection_AsciiString*) ((byte*) e + 36));
        return return_value;
    }
    
    /// <summary>
    /// The pen object is destroyed through the base transient destructor.
    /// </summary>
    internal static unsafe void DestroyPenObject(global::PenFormatData_Object* e)
    {
        DestroyTransientObject((global::Standard_Transient*) (e));
    }
    
    /// <summary>
    /// The single-argument form sets up an empty handle, while the two-argument form binds it to
    /// anItem; both return e.
    /// </summary>
    internal static unsafe global::Handle_PenFormatData_Object* NewPenObjectHandle(global::Handle_PenFormatData_Object* e)
    {
        MakeTransientHandle((global::Handle_Standard_Transient*) (e));
        return e;
    }
    
    internal static unsafe global::Handle_PenFormatData_Object* NewPenObjectHandle(global::Handle_PenFormatData_Object* e, global::PenFormatData_Object* anItem)
    {
        MakeTransientHandle((global::Handle_Standard_Transient*) (e), (global::Standard_Transient*) (anItem));
        return e;
    }
    
    internal static unsafe global::Handle_PenFormatData_Object* AssignPenObjectHandle(global::Handle_PenFormatData_Object* e, global::Handle_PenFormatData_Object* aHandle)
    {
        AssignTransientPointer((global::Handle_Standard_Transient*) (e), TransientHandlePointer((global::Handle_Standard_Transient*) (aHandle)));
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// Two pen-object handles are equal only when they hold the same object pointer; the int result
    /// is passed through as 1 or 0.
    /// </summary>
    internal static unsafe uint IsEqual(global::Handle_PenFormatData_Object* theObject1, global::Handle_PenFormatData_Object* theObject2)
    {
        var return_value = (uint) (HandlesEqual((global::Handle_Standard_Transient*) (theObject1), (global::Handle_Standard_Transient*) (theObject2)));
        return return_value;
    }
    
    /// <summary>
    /// Aperture handles are constructed as pen-object handles at the same address, because they add
    /// no state of their own.
    /// </summary>
    internal static unsafe global::Handle_PenFormatData_Aperture* NewApertureHandle(global::Handle_PenFormatData_Aperture* e)
    {
        NewPenObjectHandle((global::Handle_PenFormatData_Object*) (e));
        return e;
    }
    
    internal static unsafe global::Handle_PenFormatData_Aperture* NewApertureHandle(global::Handle_PenFormatData_Aperture* e, global::PenFormatData_Aperture* anItem)
    {
        NewPenObjectHandle((global::Handle_PenFormatData_Object*) (e), (global::PenFormatData_Object*) (anItem));
        return e;
    }
    
    /// <summary>
    /// One overload copies the pointer from another handle; the next binds a raw aperture directly,
    /// so both update e in place.
    /// </summary>
    internal static unsafe global::Handle_PenFormatData_Aperture* AssignApertureHandle(global::Handle_PenFormatData_Aperture* e, global::Handle_PenFormatData_Aperture* aHandle)
    {
        AssignTransientPointer((global::Handle_Standard_Transient*) (e), TransientHandlePointer((global::Handle_Standard_Transient*) (aHandle)));
        var return_value = e;
        return return_value;
    }
    
    internal static unsafe global::Handle_PenFormatData_Aperture* AssignApertureHandle(global::Handle_PenFormatData_Aperture* e, global::PenFormatData_Aperture* anItem)
    {
        AssignTransientPointer((global::Handle_Standard_Transient*) (e), (global::Standard_Transient*) (anItem));
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// Casts the object held by the handle to an aperture through the transient-object lookup.
    /// </summary>
    internal static unsafe global::PenFormatData_Aperture* ApertureOf(global::Handle_PenFormatData_Aperture* e)
    {
        var return_value = (global::PenFormatData_Aperture*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// The aperture layout used by the accessors below is: curve handle at offset 12, name at 20,
    /// parameter doubles from 32, angle at 56, parameter count at 64, type at 68, use at 72, forced
    /// flag at 76, tool flag at 80 and id at 84.
    /// </summary>
    internal static unsafe global::PenFormatData_ApertureType GetPenApertureType(global::PenFormatData_Aperture* e)
    {
        var return_value = (global::PenFormatData_ApertureType) (*(int*) ((byte*) e + 68));
        return return_value;
    }
    
    internal static unsafe void SetPenApertureType(global::PenFormatData_Aperture* e, global::PenFormatData_ApertureType theType)
    {
        *(int*) ((byte*) e + 68) = (int) theType;
    }
    
    /// <summary>
    /// Returns the aperture's embedded name, so callers read or change it in place.
    /// </summary>
    internal static unsafe global::TCollection_ExtendedString* ApertureName(global::PenFormatData_Aperture* e)
    {
        var return_value = (global::TCollection_ExtendedString*) ((byte*) e + 20);
        return return_value;
    }
    
    internal static unsafe void SetApertureName(global::PenFormatData_Aperture* e, global::TCollection_ExtendedString* theName)
    {
        AssignExtendedString((global::TCollection_ExtendedString*) ((byte*) e + 20), theName);
    }
    
    /// <summary>
    /// Reads the stored parameter count; it is not checked against ind in ApertureParam.
    /// </summary>
    internal static unsafe int ApertureParamCount(global::PenFormatData_Aperture* e)
    {
        var return_value = *(int*) ((byte*) e + 64);
        return return_value;
    }
    
    /// <summary>
    /// Parameter ind is read from offset 32 + ind*8, so index 0 is at 32, 1 at 40 and 2 at 48;
    /// index 3 would reach offset 56, the same bytes that ApertureAngle reads.
    /// </summary>
    internal static unsafe double ApertureParam(global::PenFormatData_Aperture* e, int ind)
    {
        var return_value = *(double*) ((byte*) e + 32 + ind * 8);
        return return_value;
    }
    
    internal static unsafe global::Handle_PhGeom_Curve* ApertureCurve(global::PenFormatData_Aperture* e)
    {
        var return_value = (global::Handle_PhGeom_Curve*) ((byte*) e + 12);
        return return_value;
    }
    
    /// <summary>
    /// The curve handle is replaced through CopyPhGeomCurveHandle, which writes into the aperture's
    /// own handle at offset 12.
    /// </summary>
    internal static unsafe void SetApertureCurve(global::PenFormatData_Aperture* e, global::Handle_PhGeom_Curve* theC)
    {
        CopyPhGeomCurveHandle((global::Handle_PhGeom_Curve*) ((byte*) e + 12), theC);
    }
    
    /// <summary>
    /// Returns the tool flag's stored int as is, so any non-zero value counts as true.
    /// </summary>
    internal static unsafe uint ApertureIsTool(global::PenFormatData_Aperture* e)
    {
        var return_value = (uint)(*(int*) ((byte*) e + 80));
        return return_value;
    }
    
    /// <summary>
    /// The use and its forced flag are always written together, so a use change also resets the
    /// flag to isForced.
    /// </summary>
    internal static unsafe void SetApertureUse(global::PenFormatData_Aperture* e, global::PenFormatData_ApertureUse theUse, uint isForced)
    {
        *(int*) ((byte*) e + 72) = (int) theUse;
        *(int*) ((byte*) e + 76) = (int) isForced;
    }
    
    /// <summary>
    /// Reads back the use written by SetApertureUse; the forced flag is not returned.
    /// </summary>
    internal static unsafe global::PenFormatData_ApertureUse ApertureUse(global::PenFormatData_Aperture* e)
    {
        var return_value = (global::PenFormatData_ApertureUse) (*(int*) ((byte*) e + 72));
        return return_value;
    }
    
    internal static unsafe void SetApertureIsTool(global::PenFormatData_Aperture* e, uint IsTool)
    {
        *(int*) ((byte*) e + 80) = (int) IsTool;
    }
    
    /// <summary>
    /// The rotation angle is kept as a raw double and is neither normalised nor checked.
    /// </summary>
    internal static unsafe double ApertureAngle(global::PenFormatData_Aperture* e)
    {
        var return_value = *(double*) ((byte*) e + 56);
        return return_value;
    }
    
    internal static unsafe void SetApertureAngle(global::PenFormatData_Aperture* e, double theA)
    {
        *(double*) ((byte*) e + 56) = theA;
    }
    
    /// <summary>
    /// The id is an int at offset 84 and is not checked for uniqueness here.
    /// </summary>
    internal static unsafe int ApertureId(global::PenFormatData_Aperture* e)
    {
        var return_value = *(int*) ((byte*) e + 84);
        return return_value;
    }
    
    internal static unsafe void SetApertureId(global::PenFormatData_Aperture* e, int theID)
    {
        *(int*) ((byte*) e + 84) = theID;
    }
    
    /// <summary>
    /// The aperture handle is released through the pen-object handle release.
    /// </summary>
    internal static unsafe void DestroyApertureHandle(global::Handle_PenFormatData_Aperture* e)
    {
        ReleasePenFormatObjectHandle((global::Handle_PenFormatData_Object*) (e));
    }
    
    /// <summary>
    /// Casts the object held by the handle to the group type through the transient-object lookup.
    /// </summary>
    internal static unsafe global::DataModel_IGroup* GroupOf(global::Handle_DataModel_IGroup* e)
    {
        var return_value = (global::DataModel_IGroup*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    internal static unsafe global::DataModel_IGroupsContainer* GroupsContainerOf(global::Handle_DataModel_IGroupsContainer* e)
    {
        var return_value = (global::DataModel_IGroupsContainer*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// The result is bit 5 of the int stored at offset 20, as 0 or 1.
    /// </summary>
    internal static unsafe uint LayerFlag(global::PenFormatData_Layer* e)
    {
        // Shifting right by 5 and masking with 1 isolates that bit: a stored value of 0x20 or 0x60
        // gives 1, while 0x1F gives 0.
        var return_value = (uint)((uint)(*(int*) ((byte*) e + 20)) >> 5 & 1);
        return return_value;
    }
    
    /// <summary>
    /// The layer name is embedded 12 bytes into the layer and is replaced by copying theName into
    /// it.
    /// </summary>
    internal static unsafe void SetLayerName(global::PenFormatData_Layer* e, global::TCollection_ExtendedString* theName)
    {
        AssignExtendedString((global::TCollection_ExtendedString*) ((byte*) e + 12), theName);
    }
    
    /// <summary>
    /// Casts the object held by the handle to the layer type through the transient-object lookup.
    /// </summary>
    internal static unsafe global::PenFormatData_Layer* LayerOf(global::Handle_PenFormatData_Layer* e)
    {
        var return_value = (global::PenFormatData_Layer*) (AlgoTransientObjectFromHandle((global::Handle_Standard_Transient*) (e)));
        return return_value;
    }
    
    /// <summary>
    /// A direct wrapper around AllocateBytes; the caller owns the returned block.
    /// </summary>
    internal static unsafe void* Allocate(uint theSize)
    {
        void* return_value = AllocateBytes(theSize);
        return return_value;
    }
    
    /// <summary>
    /// The messenger handle is stored 224 bytes into the model; the getter below returns the same
    /// address that this setter assigns into.
    /// </summary>
    internal static unsafe void SetModelMessenger(global::PenFormatData_Model* e, global::Handle_Message_Messenger* theMessenger)
    {
        AssignMessengerHandle((global::Handle_Message_Messenger*) ((byte*) e + 224), theMessenger);
    }
    
    internal static unsafe global::Handle_Message_Messenger* ModelMessenger(global::PenFormatData_Model* e)
    {
        var return_value = (global::Handle_Message_Messenger*) ((byte*) e + 224);
        return return_value;
    }
    
    /// <summary>
    /// The unit is stored as an int at offset 44 and is cast to the enum without a range check.
    /// </summary>
    internal static unsafe global::PenFormatData_DimensionUnit ModelUnit(global::PenFormatData_Model* e)
    {
        var return_value = (global::PenFormatData_DimensionUnit) (*(int*) ((byte*) e + 44));
        return return_value;
    }
    
    internal static unsafe global::dp* ModelFieldA(global::PenFormatData_Model* e)
    {
        var return_value = (global::dp*) ((byte*) e + 56);
        return return_value;
    }
    
    /// <summary>
    /// Returns the address of the string-to-layer map embedded 144 bytes into the model.
    /// </summary>
    internal static unsafe global::StringToLayerMap* ModelFieldB(global::PenFormatData_Model* e)
    {
        var return_value = (global::StringToLayerMap*) ((byte*) e + 144);
        return return_value;
    }
    
    internal static unsafe global::dx* ModelFieldC(global::PenFormatData_Model* e)
    {
        var return_value = (global::dx*) ((byte*) e + 100);
        return return_value;
    }
    
    internal static unsafe void DestroyObjectIterator(global::dj* e)
    {
        DestroyDnIterator((global::dn.Iterator*) (e));
    }
    
    /// <summary>
    /// A new node starts with both 4-byte fields at offsets 0 and 4 set to zero; SeqNodeNext reads
    /// the pointer at offset 0.
    /// </summary>
    internal static unsafe global::NCollection_SeqNode* NewSeqNode(global::NCollection_SeqNode* e)
    {
        *(int*) (e) = 0;
        *(int*) ((byte*) e + 4) = 0;
        
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// Reads the node pointer stored at the node's offset 0; a zero value ends the walk.
    /// </summary>
    internal static unsafe global::NCollection_SeqNode* SeqNodeNext(global::NCollection_SeqNode* e)
    {
        var return_value = *(global::NCollection_SeqNode**) (e);
        return return_value;
    }
    
    /// <summary>
    /// A non-zero isStart positions the iterator at the node pointer stored at offset 0 of the
    /// sequence; zero uses the one at offset 4.
    /// </summary>
    internal static unsafe global::NCollection_BaseSequence.Iterator* InitSequenceIterator(global::NCollection_BaseSequence.Iterator* e, global::NCollection_BaseSequence* theSeq, uint isStart)
    {
        *(global::NCollection_SeqNode**) (e) = isStart != 0 ? *(global::NCollection_SeqNode**) (theSeq) : *(global::NCollection_SeqNode**) ((byte*) theSeq + 4);
        return e;
    }
    
    /// <summary>
    /// All five int fields of a new sequence are zeroed, leaving both node pointers that
    /// InitSequenceIterator reads set to null.
    /// </summary>
    internal static unsafe global::NCollection_BaseSequence* NewBaseSequence(global::NCollection_BaseSequence* e)
    {
        *(int*) (e) = 0;
        *(int*) ((byte*) e + 4) = 0;
        *(int*) ((byte*) e + 8) = 0;
        *(int*) ((byte*) e + 12) = 0;
        *(int*) ((byte*) e + 16) = 0;
        
        var return_value = e;
        return return_value;
    }
    
    /// <summary>
    /// The three overloads set up the handle empty, from another handle, or from a raw sequence
    /// object; each returns e.
    /// </summary>
    internal static unsafe global::Handle_PenFormatData_HSequenceOfExtendedString* NewStringSequenceHandle(global::Handle_PenFormatData_HSequenceOfExtendedString* e)
    {
        MakeSharedHandle((global::Handle_MMgt_TShared*) (e));
        return e;
    }
    
    internal static unsafe global::Handle_PenFormatData_HSequenceOfExtendedString* NewStringSequenceHandle(global::Handle_PenFormatData_HSequenceOfExtendedString* e, global::Handle_PenFormatData_HSequenceOfExtendedString* aHandle)
    {
        MakeSharedHandle((global::Handle_MMgt_TShared*) (e), (global::Handle_MMgt_TShared*) (aHandle));
        return e;
    }
    
    /// <summary>
    /// The shared base sits 32 bytes into the sequence object, so a non-null pointer is moved by 32
    /// before binding.
    /// </summary>
    internal static unsafe global::Handle_PenFormatData_HSequenceOfExtendedString* NewStringSequenceHandle(global::Handle_PenFormatData_HSequenceOfExtendedString* e, global::PenFormatData_HSequenceOfExtendedString* anItem)
    {
        // The null test keeps a null item null; without it, null plus 32 would become a non-null
        // address that the handle would treat as an object.
        MakeSharedHandle((global::Handle_MMgt_TShared*) (e), (global::MMgt_TShared*) ((anItem != null ? (byte*) anItem + 32 : null)));
        return e;
    }
    
    /// <summary>
    /// Assignment applies the same 32-byte move to reach the shared base, and maps null to null in
    /// the same way.
    /// </summary>
    internal static unsafe global::Handle_PenFormatData_HSequenceOfExtendedString* AssignStringSequenceHandle(global::Handle_PenFormatData_HSequenceOfExtendedString* e, global::PenFormatData_HSequenceOfExtendedString* anItem)
    {
        AssignTransientPointer((global::Handle_Standard_Transient*) (e), (global::Standard_Transient*) ((anItem != null ? (byte*) anItem + 32 : null)));
        var return_value = e;
        return return_value;
    }
}
