// Stands in for the native functions of the OpenCascade libraries and of the maker's native kernel
// that the C++/CLI parts (022, 027, 032) call as members of Module1. Nothing here computes geometry:
// each function hands back the plainest value its callers handle (nothing, zero, or the object it was given).
namespace Fr.RalreTix.GALDELIO.Qcad.Interop
{
internal unsafe partial class Module1
{
    internal static void _app_exit_callback() { }
    internal static void _cexit() { }
    internal static delegate*<void>* _encode_pointer(void* p0) { return default; }
    internal static void _exit_callback() { }
    internal static void _initialize_default_appdomain() { }
    internal static void AddModuleUninitializerHandler(System.EventHandler p0) { }
    internal static void AtExitLockDestruct() { }
    internal static int AtExitLockGet() { return default; }
    internal static void AtExitLockSet(object p0) { }
    internal static void DataModel_ISelection_Iterator_Init(DataModel_ISelection.Iterator* p0, Handle_DataModel_ISelection* p1) { }
    internal static double fabs(double p0) { return default; }
    internal static void Handle_Standard_Transient_Assign(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void Handle_Standard_Transient_BeginScope(Handle_Standard_Transient* p0) { }
    internal static void Handle_Standard_Transient_EndScope(Handle_Standard_Transient* p0) { }
    internal static bool HasNative() { return default; }
    internal static bool HasPerProcess() { return default; }
    internal static void InitializeModule(LanguageSupport* p0) { }
    internal static void ItemCollection_Iterator_Dtor(ItemCollection.Iterator* p0) { }
    internal static void* NativeOperatorNew(uint p0) { return default; }
    internal static void OperatorDelete(Handle_DataModel_UnmanagedProgressable* p0, uint p1) { }
    internal static void TCollection_AsciiString_Destroy(TCollection_AsciiString* p0) { }
    internal static void TCollection_BasicMapIterator_Ctor(TCollection_BasicMapIterator* p0) { }
    internal static void TColStd_MapIteratorOfPackedMapOfInteger_Dtor(TColStd_MapIteratorOfPackedMapOfInteger* p0) { }
    internal static TCollection_AsciiString* TDataStd_AsciiString_Get(TDataStd_AsciiString* p0) { return default; }
    internal static void TopLoc_SListOfItemLocation_Ctor(TopLoc_SListOfItemLocation* p0, TopLoc_SListOfItemLocation* p1) { }
    internal static void TopLoc_SListOfItemLocation_Dtor(TopLoc_SListOfItemLocation* p0) { }
    internal static void UninitializeDefaultDomain() { }
}
}
namespace GALDELIO.CPro2DBase.OCC.Algo
{
internal static unsafe partial class NativeMethods
{
    // The machine view's display context keeps how many view transformations are assigned to it.
    internal static void MachData_UpdatePhaseSelectability(AISObject_DisplayContext* p0, int p1) { }
    internal static void MachData_DisplayContext_ClearTransformations(AISObject_DisplayContext* p0, bool p1) { var context = GALDELIO.Core.OCC.UnmanagedCommon.NativeDisplayContext.Find(p0); if (context != null) context.Transformations = 0; }
    internal static void MachData_DisplayContext_AddTransformation(AISObject_DisplayContext* p0, MachData_Transformation* p1, bool p2) { var context = GALDELIO.Core.OCC.UnmanagedCommon.NativeDisplayContext.Find(p0); if (context != null && p1 != null) context.Transformations++; }
    internal static bool MachData_DisplayContext_ContainsTransformations(AISObject_DisplayContext* p0) { var context = GALDELIO.Core.OCC.UnmanagedCommon.NativeDisplayContext.Find(p0); return context != null && context.Transformations > 0; }
    internal static void DeleteMeasurement(System.IntPtr p0) { }
    internal static MachData_Placement* MachData_Placement_Create() { return default; }
    internal static void* MachData_Placement_Delete(MachData_Placement* p0, int p1) { return default; }
    internal static int MachData_Placement_SetMultiplication(MachData_Placement* p0, int p1, int p2, double p3, int p4, double p5) { return default; }
    internal static void MachData_Placement_SetPhaseMirroringAxis(MachData_Placement* p0, double p1, double p2, double p3, double p4) { }
    internal static int MachData_Placement_SetRotation(MachData_Placement* p0, int p1, double p2, double p3, double p4) { return default; }
    internal static int MachData_Placement_SetTranslation(MachData_Placement* p0, int p1, double p2, double p3) { return default; }
    internal static void MachData_Placement_Synchronize(MachData_Placement* p0) { }
}
}
namespace GALDELIO.CPro2DBase.OCC.Algo
{
internal static unsafe partial class UnsafeNativeMethods
{
    internal static void clearData() { }
    internal static void delete(MachData_Transformation* p0) { }
    internal static void dispose(bool p0) { }
    internal static int LoadPartOfModel(System.IntPtr p0, System.IntPtr p1, System.IntPtr p2, GALDELIO.Core.OCC.Common.ProgressableCallback p3) { return default; }
    internal static void MachData_ViewTransformation_Add2DRotation(MachData_Transformation* p0, double p1, double p2, double p3, double p4, double p5, double p6, double p7) { }
    internal static void MachData_ViewTransformation_Add2DTranslation(MachData_Transformation* p0, double p1, double p2, double p3) { }
    internal static void MachData_ViewTransformation_Clear(MachData_Transformation* p0) { }
}
}
internal unsafe partial class Module1
{
    internal static void ConstructPnt(gp_Pnt* p0, float p1, double p2, double p3) { }
    internal static void InitSharedHandle(Handle_MMgt_TShared* p0, MMgt_TShared* p1) { }
    internal static void InitSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void DiscardSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void LinkListNode(NCollection_ListNode* p0, NCollection_ListNode* p1) { }
    internal static int* ListNodeNextSlot(int p0) { return default; }
    internal static int ListExtent(NCollection_BaseList* p0) { return default; }
    internal static uint VectorIteratorHasMore(NCollection_BaseVector.Iterator* p0) { return default; }
    internal static void VectorIteratorAdvance(NCollection_BaseVector.Iterator* p0) { }
    internal static XYZVector.MemBlock* VectorIteratorBlock(NCollection_BaseVector.Iterator* p0) { return default; }
    internal static int VectorSize(NCollection_BaseVector* p0) { return default; }
    internal static void InitSelectFilterHandle(Handle_NIS_SelectFilter* p0, Handle_NIS_SelectFilter* p1) { }
    internal static double Abs(double p0) { return default; }
    internal static void ReleaseInteractiveObjectHandle(Handle_NIS_InteractiveObject* p0) { }
    internal static void AddSelect(NIS_InteractiveContext* p0, Handle_NIS_InteractiveObject* p1, uint p2) { }
    internal static void AddSelectPoint(NIS_PolygonSelector* p0, int p1, int p2) { }
    internal static void AdvanceDataMapBaseIterator(DataMapBase.Iterator* p0) { }
    internal static void AdvanceMapIterator(NCollection_BaseMap.Iterator* p0) { }
    internal static void AdvanceObjectMapBaseIterator(ObjectMapBase.Iterator* p0) { }
    internal static void AdvanceShapeEnumListIterator(ShapeEnumList.Iterator* p0) { }
    internal static void AdvanceStringMapIterator(StringKeyMapBase.Iterator* p0) { }
    internal static NIS_InteractiveObject* InteractiveObjectFromHandle(Handle_NIS_InteractiveObject* p0) { return default; }
    internal static gp_XYZ* VectorXYZAt(NCollection_BaseVector* p0, int p1) { return default; }
    internal static void DestroyItemLocationList(TopLoc_SListOfItemLocation* p0) { }
    internal static void DestroyViewCollectionIterator(ViewCollection.Iterator* p0) { }
    internal static void* XYZCollectionAllocator(XYZCollection* p0) { return default; }
    internal static void DestroyXYZCollectionIterator(XYZCollection.Iterator* p0) { }
    internal static void* AISObject_CirclePath_Type_() { return default; }
    internal static void* AISObject_PartOfToolpath_Type_() { return default; }
    internal static void DestroyRealCollectionIterator(RealCollection.Iterator* p0) { }
    internal static void alk(NIS_View* p0, Handle_NIS_InteractiveObject* p1) { }
    internal static DataMap.DataMapNode* AllocateDataMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static ShapeEnumIterator* AllocateIterator(uint p0, void* p1) { return default; }
    internal static IntegerToObjectListMap.DataMapNode* AllocateObjectListMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static ObjectMap.MapNode* AllocateObjectMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static ObjectWithSubPartMap.MapNode* AllocateObjectWithSubPartMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static IntegerToTransientMap.DataMapNode* AllocateTransientMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static IntegerListIterator* ConstructIntegerListIterator(IntegerListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyIntegerCollectionIterator(IntegerCollection.Iterator* p0) { }
    internal static void* IntegerCollectionAllocator(IntegerCollection* p0) { return default; }
    internal static void* XYCollectionAllocator(XYCollection* p0) { return default; }
    internal static void* AllocateIntegerListIterator(uint p0, void* p1) { return default; }
    internal static XYZListIterator* ConstructXYZListIterator(XYZListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void* AllocateXYZListIterator(uint p0, void* p1) { return default; }
    internal static void DestroyXYCollectionIterator(XYCollection.Iterator* p0) { }
    internal static XYListIterator* ConstructXYListIterator(XYListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void* AllocateXYListIterator(uint p0, void* p1) { return default; }
    internal static void AppendSelected(NIS_InteractiveContext* p0, Handle_NIS_InteractiveObject* p1, uint p2) { }
    internal static void AppendShapeListItems(TopoDS_ListOfShape* p0, TopoDS_ListOfShape* p1) { }
    internal static void ConstructTransientHandle(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void ConstructTransientHandle(Handle_Standard_Transient* p0) { }
    internal static void ReleaseTransientHandle(Handle_Standard_Transient* p0) { }
    internal static uint IsNullTransientHandle(Handle_Standard_Transient* p0) { return default; }
    internal static void* TransientHandleRawAccess(Handle_Standard_Transient* p0) { return default; }
    internal static StdAppNative* AccessTransientObject(Handle_Standard_Transient* p0) { return default; }
    internal static void DeleteSizedMemory(void* p0, uint p1) { }
    internal static void ConstructSharedHandle(Handle_MMgt_TShared* p0, MMgt_TShared* p1) { }
    internal static void ConstructSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void DestroySharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void DestroyAttributeHandle(Handle_TDF_Attribute* p0) { }
    internal static void ConstructBaseAllocatorHandle(Handle_NCollection_BaseAllocator* p0, NCollection_BaseAllocator* p1) { }
    internal static void DestroyBaseAllocatorHandle(Handle_NCollection_BaseAllocator* p0) { }
    internal static void ConstructIObjectHandle(Handle_DataModel_IObject* p0, Handle_DataModel_IObject* p1) { }
    internal static void ConstructIObjectHandle(Handle_DataModel_IObject* p0) { }
    internal static void DestroyIObjectHandle(Handle_DataModel_IObject* p0) { }
    internal static void ConstructIGroupableHandle(Handle_DataModel_IGroupable* p0, Handle_DataModel_IGroupable* p1) { }
    internal static void ConstructIGroupableHandle(Handle_DataModel_IGroupable* p0) { }
    internal static void DestroyIGroupableHandle(Handle_DataModel_IGroupable* p0) { }
    internal static void InitILayerHandle(Handle_DataModel_ILayer* p0, Handle_DataModel_ILayer* p1) { }
    internal static void InitILayerHandle(Handle_DataModel_ILayer* p0) { }
    internal static void DestroyINestableHandle(Handle_DataModel_INestable* p0) { }
    internal static void ConstructBaseContainerHandle(Handle_DataModel_BaseContainer* p0, Handle_DataModel_BaseContainer* p1) { }
    internal static void ConstructBaseContainerHandle(Handle_DataModel_BaseContainer* p0) { }
    internal static void DestroyBaseContainerHandle(Handle_DataModel_BaseContainer* p0) { }
    internal static TopLoc_SListOfItemLocation* AssignItemLocations(TopLoc_SListOfItemLocation* p0, TopLoc_SListOfItemLocation* p1) { return p0; }
    internal static void AssignSharedHandle(Handle_MMgt_TShared* p0, MMgt_TShared* p1) { }
    internal static void AssignTransient(Handle_Standard_Transient* p0, void* p1) { }
    internal static void ConstructIToolHandle(Handle_DataModel_ITool* p0, Handle_DataModel_ITool* p1) { }
    internal static void ConstructXYZ(gp_XYZ* p0, double p1, double p2, double p3) { }
    internal static void ConstructXYZ(gp_XYZ* p0) { }
    internal static void DestroyILayerHandle(Handle_DataModel_ILayer* p0) { }
    internal static void AttachContextView(AISObject_PrimitiveContext* p0, Handle_NIS_View* p1) { }
    internal static void AttachView(AISObject_SurfaceContext* p0, Handle_NIS_View* p1) { }
    internal static void AttachView(NIS_InteractiveContext* p0, Handle_NIS_View* p1) { }
    internal static void DestroyTDocStdDocumentHandle(Handle_TDocStd_Document* p0) { }
    internal static void ConstructMessagePrinterHandle(Handle_Message_Printer* p0, Handle_Message_Printer* p1) { }
    internal static void DeleteUnmanagedProgressableHandle(Handle_DataModel_UnmanagedProgressable* p0, uint p1) { }
    internal static void ConstructIApertureHandle(Handle_DataModel_IAperture* p0, Handle_DataModel_IAperture* p1) { }
    internal static void AutoSelectPolygon(NIS_PolygonSelector* p0, uint p1, uint p2, uint p3) { }
    internal static void DestroyPhGeomCurveHandle(Handle_PhGeom_Curve* p0) { }
    internal static void DestroyIApertureHandle(Handle_DataModel_IAperture* p0) { }
    internal static void DestroyStandardTypeHandle(Handle_Standard_Type* p0) { }
    internal static int* ListNodeNextPointer(int p0) { return default; }
    internal static int* ListNodeNextPointer(NCollection_ListNode* p0) { return default; }
    internal static void* AccessPhGeomCurve3D(Handle_PhGeom_Curve3D* p0) { return default; }
    internal static void* AccessPhGeomCurve3D(void* p0) { return p0; }
    internal static void* XYZCoordX(gp_XYZ* p0) { return default; }
    internal static void* XYZCoordY(gp_XYZ* p0) { return default; }
    internal static void ConstructMat2d(gp_Mat2d* p0) { }
    internal static void ConstructXY(gp_XY* p0, double p1, double p2) { }
    internal static void ConstructXY(gp_XY* p0, void* p1, void* p2) { }
    internal static void InitTransientHandle(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void InitTransientHandle(Handle_Standard_Transient* p0, void* p1) { }
    internal static void MakeTransientHandle(Handle_Standard_Transient* p0, Handle_Standard_Transient* p1) { }
    internal static void MakeTransientHandle(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void MakeTransientHandle(Handle_Standard_Transient* p0) { }
    internal static double XYXCoord(gp_XY* p0) { return default; }
    internal static void DiscardTransientHandle(Handle_Standard_Transient* p0) { }
    internal static double XYYCoord(gp_XY* p0) { return default; }
    internal static uint HandleIsNull(Handle_Standard_Transient* p0) { return default; }
    internal static void* AllocateStorage(uint p0) { return default; }
    internal static void* TransientHandlePointer(Handle_Standard_Transient* p0) { return default; }
    internal static DataModel_IAperturesContainer* AlgoTransientObjectFromHandle(Handle_Standard_Transient* p0) { return default; }
    internal static void MakeSharedHandle(Handle_MMgt_TShared* p0, Handle_MMgt_TShared* p1) { }
    internal static void MakeSharedHandle(Handle_MMgt_TShared* p0, MMgt_TShared* p1) { }
    internal static void MakeSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void DisposeSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static double* VectorDoubleAt(NCollection_BaseVector* p0, int p1) { return default; }
    internal static sbyte* AsciiStringToCString(TCollection_AsciiString* p0) { return default; }
    internal static void ReleaseAttributeHandle(Handle_TDF_Attribute* p0) { }
    internal static Curve3DList* Curve3DSubCurves(void* p0) { return default; }
    internal static void DiscardBaseAllocatorHandle(Handle_NCollection_BaseAllocator* p0) { }
    internal static void ReleaseTransientObject(Standard_Transient* p0) { }
    internal static void DestroyPhGeomCurve3DHandle(Handle_PhGeom_Curve3D* p0) { }
    internal static void InitIObjectHandle(Handle_DataModel_IObject* p0) { }
    internal static int* ListNodeNextField(int p0) { return default; }
    internal static NCollection_ListNode** ListNodeNextField(NCollection_ListNode* p0) { return default; }
    internal static void DestroyShape(TopoDS_Shape* p0) { }
    internal static void ClearPackedMapData(TColStd_PackedMapOfInteger* p0) { }
    internal static void DisposeIObjectHandle(Handle_DataModel_IObject* p0) { }
    internal static void ClearAsciiStringText(TCollection_AsciiString* p0) { }
    internal static void ReleaseBaseContainerHandle(Handle_DataModel_BaseContainer* p0) { }
    internal static void InitIGroupableHandle(Handle_DataModel_IGroupable* p0) { }
    internal static void DisposeIGroupableHandle(Handle_DataModel_IGroupable* p0) { }
    internal static void FreeSizedMemory(void* p0, uint p1) { }
    internal static void DestroySharedObject(MMgt_TShared* p0) { }
    internal static int PartOfToolpathId(AISObject_PartOfToolpath* p0) { return default; }
    internal static void InitBaseAllocatorHandle(Handle_NCollection_BaseAllocator* p0, NCollection_BaseAllocator* p1) { }
    internal static void CopyBaseAllocatorHandle(Handle_NCollection_BaseAllocator* p0, Handle_NCollection_BaseAllocator* p1) { }
    internal static int TransientIsKind(Standard_Transient* p0, void* p1) { return default; }
    internal static void ConstructBasicMap(TCollection_BasicMap* p0, int p1, uint p2) { }
    internal static Standard_Transient* IObjectFromHandle(Handle_DataModel_IObject* p0) { return default; }
    internal static void DestroyPrimitiveContext(AISObject_PrimitiveContext* p0) { }
    internal static uint BaseVectorIteratorMore(NCollection_BaseVector.Iterator* p0) { return default; }
    internal static void BaseVectorIteratorNext(NCollection_BaseVector.Iterator* p0) { }
    internal static IntegerVector.MemBlock* BaseVectorIteratorBlock(NCollection_BaseVector.Iterator* p0) { return default; }
    internal static void AlgoSetRemoveExisting(DataModel_IAlgo* p0, uint p1) { }
    internal static void BaseContainerHandleConstructor(Handle_DataModel_BaseContainer* p0) { }
    internal static void BaseContainerHandleDestructor(Handle_DataModel_BaseContainer* p0) { }
    internal static void* BaseListFirst(NCollection_BaseList* p0) { return default; }
    internal static int BaseMapExtent(NCollection_BaseMap* p0) { return default; }
    internal static void BaseMapIncrement(NCollection_BaseMap* p0) { }
    internal static uint BaseMapIteratorMore(NCollection_BaseMap.Iterator* p0) { return default; }
    internal static void BaseMapIteratorNext(NCollection_BaseMap.Iterator* p0) { }
    internal static int BaseMapNbBuckets(NCollection_BaseMap* p0) { return default; }
    internal static uint BaseMapResizable(NCollection_BaseMap* p0) { return default; }
    internal static uint MapIteratorHasMore(NCollection_BaseMap.Iterator* p0) { return default; }
    internal static void MapIteratorAdvance(NCollection_BaseMap.Iterator* p0) { }
    internal static int MapBucketCount(NCollection_BaseMap* p0) { return default; }
    internal static int MapSize(NCollection_BaseMap* p0) { return default; }
    internal static uint MapNeedsResize(NCollection_BaseMap* p0) { return default; }
    internal static void MapIncreaseSize(NCollection_BaseMap* p0) { }
    internal static int BaseListSize(NCollection_BaseList* p0) { return default; }
    internal static void ReleaseIAlgoHandle(Handle_DataModel_IAlgo* p0) { }
    internal static void SetupXY(gp_XY* p0, double p1, double p2) { }
    internal static void SetupXY(gp_XY* p0) { }
    internal static double XYCoordX(gp_XY* p0) { return default; }
    internal static double XYCoordY(gp_XY* p0) { return default; }
    internal static void CopyPhGeomCurveHandle(Handle_PhGeom_Curve* p0, Handle_PhGeom_Curve* p1) { }
    internal static PhGeom_Curve* PhGeomCurveFromHandle(Handle_PhGeom_Curve* p0) { return default; }
    internal static void ReleaseBaseAlgoHandle(Handle_Mill2D_BaseAlgo* p0) { }
    internal static double PntDistance(gp_Pnt* p0, gp_Pnt* p1) { return default; }
    internal static DataModel_IAlgo* InsulationAlgoFromHandle(Handle_Mill2D_InsulationAlgo* p0) { return default; }
    internal static void ReleaseOrthographicViewHandle(Handle_V3d_OrthographicView* p0) { }
    internal static void DestroyErrorWithParamCollectionIterator(ErrorWithParamCollection.Iterator* p0) { }
    internal static CurveListIterator* ConstructCurveListIterator(CurveListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyCurveCollectionIterator(CurveCollection.Iterator* p0) { }
    internal static PointListIterator* ConstructPointListIterator(PointListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyPointCollectionIterator(PointCollection.Iterator* p0) { }
    internal static void* CurveCollectionAllocator(CurveCollection* p0) { return default; }
    internal static void* PointCollectionAllocator(PointCollection* p0) { return default; }
    internal static CurveListIterator* AllocateCurveListIterator(uint p0, void* p1) { return default; }
    internal static PointListIterator* AllocatePointListIterator(uint p0, void* p1) { return default; }
    internal static void DestroyTDocStdApplicationHandle(Handle_TDocStd_Application* p0) { }
    internal static void ConstructListNode(NCollection_ListNode* p0, NCollection_ListNode* p1) { }
    internal static double XYZCoordZ(gp_XYZ* p0) { return default; }
    internal static void SetXYZCoord(gp_XYZ* p0, double p1, double p2, double p3) { }
    internal static void BindViewer(NIS_InteractiveContext* p0, Handle_NIS_View* p1) { }
    internal static void ReleasePenFormatObjectHandle(Handle_PenFormatData_Object* p0) { }
    internal static uint BaseListIsEmpty(NCollection_BaseList* p0) { return default; }
    internal static gp_Mat* TrsfVectorialPart(gp_Trsf* p0) { return default; }
    internal static PhGeom_Curve* AccessPhGeomCurve(Handle_PhGeom_Curve* p0) { return default; }
    internal static PhGeom_Curve* AccessPhGeomCurve(void* p0) { return default; }
    internal static gp_XY* ElementPoint(PhGeom_Element* p0, int p1) { return default; }
    internal static void ReleaseExtendedString(TCollection_ExtendedString* p0) { }
    internal static void XYTimesScalar(gp_XY* p0, gp_XY* p1, double p2) { }
    internal static void DestroyModifyShape(BRepBuilderAPI_ModifyShape* p0) { }
    internal static void SetErFirstField(er* p0, uint p1) { }
    internal static int BaseListExtent(NCollection_BaseList* p0) { return default; }
    internal static void DestroyPolyCurve2dHandle(Handle_Poly_PolyCurve2d* p0) { }
    internal static void MultipliedXYInto(gp_XY* p0, gp_XY* p1, gp_XY* p2) { }
    internal static void DestroyModelNative(ModelNative* p0) { }
    internal static int BaseVectorLength(NCollection_BaseVector* p0) { return default; }
    internal static int* BaseVectorIntAt(NCollection_BaseVector* p0, int p1) { return default; }
    internal static void BaseMapIteratorAdvance(NCollection_BaseMap.Iterator* p0) { }
    internal static void Trsf2dTimes(gp_Trsf2d* p0, gp_Trsf2d* p1, gp_Trsf2d* p2) { }
    internal static et* ConstructEtIterator(et* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyEyIterator(ey.Iterator* p0) { }
    internal static eu* ConstructEuIterator(eu* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyExIterator(ex.Iterator* p0) { }
    internal static void DestroyObjectWithSubPartCollectionIterator(ObjectWithSubPartCollection.Iterator* p0) { }
    internal static void DestroyEzIterator(ez.Iterator* p0) { }
    internal static void ConstructPenFormatObjectHandle(Handle_PenFormatData_Object* p0, PenFormatData_Object* p1) { }
    internal static void ConstructPenFormatObjectHandle(Handle_PenFormatData_Object* p0) { }
    internal static void* ExAllocator(ex* p0) { return default; }
    internal static void* EyAllocator(ey* p0) { return default; }
    internal static et* AllocateEtIterator(uint p0, void* p1) { return default; }
    internal static eu* AllocateEuIterator(uint p0, void* p1) { return default; }
    internal static void AssignUnmanagedProgressableHandle(Handle_DataModel_UnmanagedProgressable* p0, Handle_DataModel_UnmanagedProgressable* p1) { }
    internal static void DestroyDnIterator(dn.Iterator* p0) { }
    internal static void DestroyStringCollectionIterator(StringCollection.Iterator* p0) { }
    internal static int ObjectWithSubPartMapKeyAsInt(ObjectWithSubPartMap.MapNode* p0) { return default; }
    internal static TCollection_ExtendedString* StringNodeKey(StringNode* p0) { return default; }
    internal static int LayerMapNodeKey(StringToLayerMap.DataMapNode* p0) { return default; }
    internal static Handle_PenFormatData_Layer* LayerNodeValue(LayerNode* p0) { return default; }
    internal static int* IntegerNodeItem(IntegerNode* p0) { return default; }
    internal static void CopyPnt(gp_Pnt* p0, void* p1) { }
    internal static int Curve3DPointCount(void* p0) { return default; }
    internal static void* Curve3DStartPoint(void* p0) { return p0; }
    internal static void* Curve3DEndPoint(void* p0) { return p0; }
    internal static void* Curve3DListFirst(Curve3DList* p0) { return default; }
    internal static void* Curve3DListLast(Curve3DList* p0) { return default; }
    internal static void ClearContext(AISObject_PrimitiveContext* p0) { }
    internal static void ClearContext(NIS_InteractiveContext* p0) { }
    internal static void ClearExtendedStringData(TCollection_ExtendedString* p0) { }
    internal static void ClearObjectMapData(ObjectMap* p0) { }
    internal static void ClearSelected(NIS_InteractiveContext* p0) { }
    internal static void ClearShapeListItems(TopoDS_ListOfShape* p0) { }
    internal static void ClearSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void ClearTransientHandle(Handle_Standard_Transient* p0) { }
    internal static void* CurveListFirst(CurveList* p0) { return default; }
    internal static void* CurveListLast(CurveList* p0) { return default; }
    internal static Handle_PhGeom_Curve* AppendCurveListCurve(CurveList* p0, Handle_PhGeom_Curve* p1) { return default; }
    internal static void ReleaseStructureManagerHandle(Handle_Graphic3d_StructureManager* p0) { }
    internal static double* MatCell(gp_Mat* p0, int p1, int p2) { return default; }
    internal static double* Mat2dCell(gp_Mat2d* p0, int p1, int p2) { return default; }
    internal static void MultipliedTrsf2d(gp_Trsf2d* p0, gp_Trsf2d* p1, gp_Trsf2d* p2) { }
    internal static IntegerToObjectListMap.DataMapNode* ConstructObjectListMapNode(IntegerToObjectListMap.DataMapNode* p0, int* p1, ObjectList* p2, NCollection_ListNode* p3) { return p0; }
    internal static void ConstructObjectWithSubPartNode(ObjectWithSubPartNode* p0, DataModel_ObjectWithSubPart* p1, NCollection_ListNode* p2) { }
    internal static IntegerToTransientMap.DataMapNode* ConstructTransientMapNode(IntegerToTransientMap.DataMapNode* p0, int* p1, Handle_Standard_Transient* p2, NCollection_ListNode* p3) { return p0; }
    internal static int ConvertLengthToPixels(V3d_View* p0, double p1) { return default; }
    internal static Quantity_Color* CopyColor(Quantity_Color* p0, Quantity_Color* p1) { return p0; }
    internal static void DestroyMeasurement(Mill2D_Measurement* p0) { }
    internal static ObjectListIterator* ConstructObjectListIterator(ObjectListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyGWedge(BRepPrim_GWedge* p0) { }
    internal static void DestroyObjectCollectionIterator(ObjectCollection.Iterator* p0) { }
    internal static void* ObjectCollectionAllocator(ObjectCollection* p0) { return default; }
    internal static ObjectListIterator* AllocateObjectListIterator(uint p0, void* p1) { return default; }
    internal static void ResizeIntegerToIntegerMap(IntegerToIntegerMap* p0, int p1) { }
    internal static IntegerToIntegerMap.DataMapNode* AllocateIntegerToIntegerMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static void DestroyPlacement(MachData_Placement* p0) { }
    internal static int CreateContextTemporary(AISObject_PrimitiveContext* p0, AISObject_PrimitiveType p1, int p2) { return default; }
    internal static Handle_NIS_PolygonSelector* CreatePolygonSelector(NIS_InteractiveContext* p0, AISObject_DisplayContext* p1) { return default; }
    internal static Curve3DListIterator* ConstructCurve3DListIterator(Curve3DListIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static void DestroyCurve3DCollectionIterator(Curve3DCollection.Iterator* p0) { }
    internal static void* Curve3DCollectionAllocator(Curve3DCollection* p0) { return default; }
    internal static void ResizeIntegerToTypeMap(IntegerToTypeMap* p0, int p1) { }
    internal static Curve3DListIterator* AllocateCurve3DListIterator(uint p0, void* p1) { return default; }
    internal static void ResizePointerToObjectTypeMap(PointerToObjectTypeMap* p0, int p1) { }
    internal static void DestroyCurveMapItemCollectionIterator(CurveMapItemCollection.Iterator* p0) { }
    internal static IntegerToTypeMap.DataMapNode* ConstructIntegerToTypeMapNode(IntegerToTypeMap.DataMapNode* p0, int* p1, Handle_Standard_Type* p2, NCollection_ListNode* p3) { return p0; }
    internal static IntegerToTypeMap.DataMapNode* AllocateIntegerToTypeMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static void DestroyTypeCollectionIterator(TypeCollection.Iterator* p0) { }
    internal static PointerToObjectTypeMap.DataMapNode* AllocatePointerToObjectTypeMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static void DestroyObjectTypeCollectionIterator(ObjectTypeCollection.Iterator* p0) { }
    internal static void DestroyPreviewModel(AISObject_PreviewModel* p0) { }
    internal static gp_XYZ* Curve3DPoint(int p0, int p1) { return default; }
    internal static gp_XYZ* Curve3DPoint(void* p0, int p1) { return default; }
    internal static void* Curve3DPointsEnd(int p0) { return default; }
    internal static void DestroyContextCollectionIterator(ContextCollection.Iterator* p0) { }
    internal static void AssignTransientObject(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void AssignTransientObject(Handle_Standard_Transient* p0, void* p1) { }
    internal static void ResizeLayerMap(StringToLayerMap* p0, int p1) { }
    internal static void ResizeContextMap(IntegerToContextMap* p0, int p1) { }
    internal static void RaiseOutOfRange(int p0) { }
    internal static StringToLayerMap.DataMapNode* ConstructLayerMapNode(StringToLayerMap.DataMapNode* p0, TCollection_ExtendedString* p1, Handle_PenFormatData_Layer* p2, StringToLayerMap.DataMapNode* p3) { return p0; }
    internal static StringToLayerMap.DataMapNode* AllocateLayerMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static IntegerToContextMap.DataMapNode* ConstructContextMapNode(IntegerToContextMap.DataMapNode* p0, int* p1, Handle_NIS_InteractiveContext* p2, IntegerToContextMap.DataMapNode* p3) { return p0; }
    internal static IntegerToContextMap.DataMapNode* AllocateContextMapNode(uint p0, Handle_NCollection_BaseAllocator* p1) { return default; }
    internal static void DestroyLayerMapNode(StringToLayerMap.DataMapNode* p0) { }
    internal static void* AllocateStandardMemory(uint p0) { return default; }
    internal static void ConstructBaseSequence(TCollection_BaseSequence* p0) { }
    internal static Handle_PhGeom_Curve* AttCurveSetCurve(DataModel_AttCurve* p0, int p1, Handle_PhGeom_Curve* p2, Handle_NCollection_BaseAllocator* p3) { return default; }
    internal static void AssignTransientPointer(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void AssignTransientPointer(Handle_Standard_Transient* p0, void* p1) { }
    internal static void DisposeTransientHandle(Handle_Standard_Transient* p0) { }
    internal static void DestroyTransientObject(Standard_Transient* p0) { }
    internal static void DestroyPackedMapIterator(TColStd_MapIteratorOfPackedMapOfInteger* p0) { }
    internal static void* DataModel_IGeomObject_Type_() { return default; }
    internal static void* DataModel_IToolpath_Type_() { return default; }
    internal static void DataModelHandleDestructor(Handle_DataModel_IDataModel* p0) { }
    internal static void StartSelectionIterator(DataModel_ISelection.Iterator* p0, Handle_DataModel_ISelection* p1) { }
    internal static void* AllocateBytes(uint p0) { return default; }
    internal static Handle_NCollection_BaseAllocator* CommonBaseAllocator() { return default; }
    internal static void ConstructBasicMapIterator(TCollection_BasicMapIterator* p0) { }
    internal static uint IsKindOfType(Standard_Transient* p0, void* p1) { return default; }
    internal static void ClearPackedIntegerMap(TColStd_PackedMapOfInteger* p0) { }
    internal static void delete(AISObject_DisplayContext* p0) { GALDELIO.Core.OCC.UnmanagedCommon.NativeDisplayContext.Delete(p0); }
    internal static void delete(AISObject_PrimitiveContext* p0) { }
    internal static void delete(AISObject_SurfaceContext* p0) { }
    internal static void delete(AISSelect_SelectionContext* p0) { GALDELIO.Core.OCC.UnmanagedCommon.NativeDisplayContext.Delete(p0); }
    internal static void delete(DataMap.DataMapNode* p0) { }
    internal static void delete(DraveLor.CLPKFGrabberCallbacks* p0) { }
    internal static void delete(ModelNative* p0) { }
    internal static void delete(TopoDS_HShape* p0) { }
    internal static void delete(void* p0) { }
    internal static void DeleteHandle(Handle_AISObject_TriangulatedScreenDrawer* p0, uint p1) { }
    internal static void DeleteHandle(Handle_NIS_InteractiveContext* p0, uint p1) { }
    internal static void DeleteHandle(Handle_NIS_Triangulated* p0, uint p1) { }
    internal static void DeleteLastPoint(NIS_PolygonSelector* p0) { }
    internal static void* DeleteNisViewHandle(Handle_NIS_View* p0, uint p1) { return default; }
    internal static void DeltaListDestroy(TDF_DeltaList* p0) { }
    internal static void DestroyDisplayContext(AISObject_DisplayContext* p0) { }
    internal static void DestroySelectionContext(AISSelect_SelectionContext* p0) { }
    internal static void DestroySurfaceContext(AISObject_SurfaceContext* p0) { }
    internal static void DetachContextView(AISObject_PrimitiveContext* p0, Handle_NIS_View* p1) { }
    internal static void DetachView(AISObject_SurfaceContext* p0, Handle_NIS_View* p1) { }
    internal static int DetectObjects(AISObject_DisplayContext* p0, Handle_NIS_View* p1, int p2, int p3) { return default; }
    internal static int* BaseVectorExpand(NCollection_BaseVector* p0, int p1) { return default; }
    internal static void ClearIntegerRealMap(TColStd_DataMapOfIntegerReal* p0) { }
    internal static int DisplayContextPrimitive(AISObject_PrimitiveContext* p0, AISObject_PrimitiveType p1, double* p2, int p3, Quantity_Color* p4, int p5, double p6) { return default; }
    internal static void DisplayContextTemporary(AISObject_PrimitiveContext* p0, int p1, double* p2, int p3, Quantity_Color* p4, double p5, int p6) { }
    internal static int DisplayCurve(AISObject_SurfaceContext* p0, TopoDS_Shape* p1, Quantity_Color* p2, double p3, int p4, uint p5) { return default; }
    internal static int DisplayObjectCurve(AISObject_SurfaceContext* p0, ModelNative* p1, int p2, Quantity_Color* p3, double p4, int p5) { return default; }
    internal static int DisplayObjectSurface(AISObject_SurfaceContext* p0, ModelNative* p1, int p2, Quantity_Color* p3, Quantity_Color* p4, double p5) { return default; }
    internal static int DisplaySurface(AISObject_SurfaceContext* p0, Handle_Poly_Triangulation* p1, Quantity_Color* p2, Quantity_Color* p3, double p4) { return default; }
    internal static int DisplaySurface(AISObject_SurfaceContext* p0, TopoDS_Shape* p1, Quantity_Color* p2, Quantity_Color* p3, double p4) { return default; }
    internal static void CirclePoint(gp_Pnt2d* p0, double p1, gp_Ax22d* p2, double p3) { }
    internal static void InitAsciiString(TCollection_AsciiString* p0, sbyte* p1) { }
    internal static void InitAsciiString(TCollection_AsciiString* p0, TCollection_AsciiString* p1) { }
    internal static void InitExtendedString(TCollection_ExtendedString* p0, TCollection_ExtendedString* p1) { }
    internal static void InsulationAlgoSetPrimaryTool(DataModel_IAlgo* p0, Handle_DataModel_ITool* p1) { }
    internal static void InsulationAlgoSetAvailableTools(DataModel_IAlgo* p0, Handle_DataModel_ISelection* p1) { }
    internal static void InsulationAlgoSetSourceObjects(DataModel_IAlgo* p0, Handle_DataModel_ISelection* p1) { }
    internal static void InsulationAlgoSetRuboutObjects(DataModel_IAlgo* p0, Handle_DataModel_ISelection* p1) { }
    internal static void InsulationAlgoSetPrimaryWidth(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetPadsWidth(DataModel_IAlgo* p0, double p1) { }
    internal static void SetColorValues(Quantity_Color* p0, double p1, double p2, double p3, Quantity_TypeOfColor p4) { ((double*)p0)[0] = p1; ((double*)p0)[1] = p2; ((double*)p0)[2] = p3; }
    internal static void InsulationAlgoSetSpikeAngle(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetSpikeWidth(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetTolerance(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetCombineTolerance(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetCopperThickness(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetMaxCuttingLinkLength(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetRuboutType(DataModel_IAlgo* p0, Mill2D_InsulationBaseAlgo.RuboutType p1) { }
    internal static void InsulationAlgoSetInnerInsulation(DataModel_IAlgo* p0, uint p1) { }
    internal static void InsulationAlgoSetEnforceInsulation(DataModel_IAlgo* p0, uint p1) { }
    internal static void InsulationAlgoSetIndependentZLevels(DataModel_IAlgo* p0, uint p1) { }
    internal static void InsulationAlgoSetMaxJoinablePinLength(DataModel_IAlgo* p0, double p1) { }
    internal static void InsulationAlgoSetOptimizedInsulation(DataModel_IAlgo* p0, uint p1) { }
    internal static void InsulationAlgoSetRfApplication(DataModel_IAlgo* p0, uint p1) { }
    internal static void InsulationAlgoSetPreCutTool(DataModel_IAlgo* p0, Handle_DataModel_ITool* p1) { }
    internal static void InsulationAlgoSetOverlapNbLaserTracks(DataModel_IAlgo* p0, int p1) { }
    internal static PCDM_ReaderStatus DocStdApplicationOpen(TDocStd_Application* p0, TCollection_ExtendedString* p1, Handle_TDocStd_Document* p2) { return default; }
    internal static void AsciiStringCopyConstructor(TCollection_AsciiString* p0, TCollection_AsciiString* p1) { }
    internal static void ExtendedStringCopyConstructor(TCollection_ExtendedString* p0, TCollection_ExtendedString* p1) { }
    internal static double DotProduct(gp_XYZ* p0, gp_XYZ* p1) { return default; }
    internal static uint dpd(TCollection_AsciiString* p0, TCollection_AsciiString* p1) { return default; }
    internal static void ClearIntegerList(TColStd_ListOfInteger* p0) { }
    internal static uint TypeIdMapIsBound(BinMDF_TypeIdMap* p0, Handle_Standard_Type* p1) { return default; }
    internal static int* TypeIdMapFind(BinMDF_TypeIdMap* p0, Handle_Standard_Type* p1) { return default; }
    internal static void ClearExtendedStringSequence(TColStd_SequenceOfExtendedString* p0) { }
    internal static TCollection_ExtendedString* ExtendedStringSequenceValue(TColStd_SequenceOfExtendedString* p0, int p1) { return default; }
    internal static void drh(TCollection_ExtendedString* p0, TCollection_ExtendedString* p1) { }
    internal static void DestroyElement(PhGeom_Element* p0) { }
    internal static uint ADriverMapIsBound(BinMDF_TypeADriverMap* p0, Handle_Standard_Type* p1) { return default; }
    internal static Handle_BinMDF_ADriver* ADriverMapFind(BinMDF_TypeADriverMap* p0, Handle_Standard_Type* p1) { return default; }
    internal static uint ExtendedStringIsEqual(TCollection_ExtendedString* p0, TCollection_ExtendedString* p1) { return default; }
    internal static int ExtendedStringHashCode(TCollection_ExtendedString* p0, int p1) { return default; }
    internal static Quantity_Color* SetColorFrom(Quantity_Color* p0, Quantity_Color* p1) { return p0; }
    internal static TCollection_AsciiString* IObjectName(DataModel_IObject* p0) { return default; }
    internal static void AddToPackedMap(TColStd_PackedMapOfInteger* p0, int p1) { }
    internal static void ClearTransientList(TColStd_ListOfTransient* p0) { }
    internal static void ClearIntegerPntMap(BRepMesh_DataMapOfIntegerPnt* p0) { }
    internal static int ReversedOrientation(TopAbs_Orientation p0) { return default; }
    internal static void ClearShapeMap(TopTools_MapOfShape* p0) { }
    internal static void ClearShapeListMap(TopTools_DataMapOfShapeListOfShape* p0) { }
    internal static void SetMAllocCallback(OSD_MAllocHook.Callback* p0) { }
    internal static void SetMAllocCallback(void* p0) { }
    internal static OSD_MAllocHook.Callback* MAllocCollector() { return default; }
    internal static void ClearMAllocCollector(OSD_MAllocHook.Callback* p0) { }
    internal static void SwitchMemoryStatistics(int p0) { }
    internal static void SaveMemoryStatistics() { }
    internal static double ColorBlue(Quantity_Color* p0) { return ((double*)p0)[2]; }
    internal static double ColorGreen(Quantity_Color* p0) { return ((double*)p0)[1]; }
    internal static double ColorRed(Quantity_Color* p0) { return ((double*)p0)[0]; }
    internal static void Erase(AISObject_SurfaceContext* p0, int p1, int p2) { }
    internal static void EraseAll(AISObject_SurfaceContext* p0) { }
    internal static void EraseContextTemporary(AISObject_PrimitiveContext* p0, int p1) { }
    internal static void ExtendedStringAssign(TCollection_ExtendedString* p0, TCollection_ExtendedString* p1) { }
    internal static void ExtendedStringDestructor(TCollection_ExtendedString* p0) { }
    internal static double fabs(double p0) { return default; }
    internal static void FitAll(V3d_View* p0, double p1, uint p2, uint p3) { }
    internal static void FitAll3d(V3d_View* p0, double p1) { }
    internal static int GetDetectedObject(AISObject_DisplayContext* p0, int p1) { return default; }
    internal static Handle_NIS_InteractiveObject* GetInteractiveObject(NIS_InteractiveContext* p0, int p1) { return default; }
    internal static void* GetListAllocator(ShapeEnumList* p0) { return default; }
    internal static int GetListSize(NCollection_BaseList* p0) { return default; }
    internal static int* GetNextNode(NCollection_ListNode* p0) { return default; }
    internal static NIS_View* GetNisView(Handle_NIS_View* p0) { return p0 == null ? null : *(NIS_View**)p0; }
    internal static double GetPrecision() { return default; }
    internal static Handle_DataModel_DocumentRetrievalDriver* GetRetrievalDriver() { return default; }
    internal static double GetScale(V3d_View* p0) { return default; }
    internal static void* GetTransientAccess(Handle_Standard_Transient* p0) { return default; }
    internal static DataModel_IMachineEntity* GetTransientObject(Handle_Standard_Transient* p0) { return default; }
    internal static V3d_View* GetViewPtr(Handle_NIS_View* p0) { return default; }
    internal static void GroupableHandleConstructor(Handle_DataModel_IGroupable* p0) { }
    internal static void IncAllocator_PrintAlive() { }
    internal static void IncAllocator_SetDebugFlag(uint p0) { }
    internal static DataMap.DataMapNode* InitDataMapNode(DataMap.DataMapNode* p0, int* p1, TopoDS_ListOfShape* p2, NCollection_ListNode* p3) { return p0; }
    internal static void InitListNode(NCollection_ListNode* p0, NCollection_ListNode* p1) { }
    internal static void InitObjectWithSubPartNode(ObjectWithSubPartNode* p0, DataModel_ObjectWithSubPart* p1, NCollection_ListNode* p2) { }
    internal static void InitShape(TopoDS_Shape* p0) { }
    internal static ShapeEnumIterator* InitShapeEnumIterator(ShapeEnumIterator* p0, NCollection_BaseList* p1) { return p0; }
    internal static uint IsEqual(int p0, DataModel_ObjectWithSubPart* p1) { return default; }
    internal static uint IsEqual(int p0, TCollection_ExtendedString* p1) { return default; }
    internal static int IsSelected(NIS_InteractiveContext* p0, Handle_NIS_InteractiveObject* p1) { return default; }
    internal static int* ListNodeNext(NCollection_ListNode* p0) { return default; }
    internal static void ListOfShapeDestructor(TopoDS_ListOfShape* p0) { }
    internal static void ListOfShapeOperatorDelete(void* p0) { }
    internal static int MapContains(TColStd_PackedMapOfInteger* p0, int p1) { return default; }
    internal static Handle_Standard_Type* MessageUPrinter_Type_() { return default; }
    internal static void MoveSelectPoint(NIS_PolygonSelector* p0, int p1, int p2) { }
    internal static void MustBeResized(V3d_View* p0) { }
    internal static Handle_Standard_Type* NativeSelectFilter_Type_() { return default; }
    internal static void ObjectHandleConstructor(Handle_DataModel_IObject* p0, DataModel_IObject* p1) { }
    internal static void ObjectHandleConstructor(Handle_DataModel_IObject* p0) { }
    internal static void ObjectHandleDestructor(Handle_DataModel_IObject* p0) { }
    internal static void ObjectListAppendList(ObjectList* p0, void* p1) { }
    internal static void ObjectListClear(ObjectList* p0, Handle_NCollection_BaseAllocator* p1) { }
    internal static void ObjectListDestructor(ObjectList* p0) { }
    internal static ObjectList* ObjectListMapChangeFind(IntegerToObjectListMap* p0, int* p1) { return default; }
    internal static void ObjectListMapReSize(IntegerToObjectListMap* p0, int p1) { }
    internal static void ObjectWithSubPartCollectionIteratorDestructor(ObjectWithSubPartCollection.Iterator* p0) { }
    internal static void ObjectWithSubPartMapDestructor(ObjectWithSubPartMap* p0) { }
    internal static void ObjectWithSubPartMapReSize(ObjectWithSubPartMap* p0, int p1) { }
    internal static void OperatorDeleteSized(void* p0, uint p1) { }
    internal static void Pan(V3d_View* p0, int p1, int p2) { }
    internal static void penimportfilter(PenFormatData_Model* p0, double p1) { }
    internal static double pow(double p0, double p1) { return default; }
    internal static void ProgressIndicatorHandleConstructor(Handle_Message_ProgressIndicator* p0, Message_ProgressIndicator* p1) { }
    internal static void Redraw(V3d_View* p0, int p1, int p2, int p3, int p4) { }
    internal static void Redraw(V3d_View* p0) { }
    internal static void ReferencesListDestroy(CDM_ListOfReferences* p0) { }
    internal static void ReleaseBaseViewer(Handle_Viewer_Viewer* p0) { }
    internal static void ReleaseDrawerBase(NIS_Drawer* p0) { }
    internal static void ReleaseItemLocations(TopLoc_SListOfItemLocation* p0) { }
    internal static void ReleaseShapeBase(TopoDS_Shape* p0) { }
    internal static void ReleaseSharedHandle(Handle_MMgt_TShared* p0) { }
    internal static void ReleaseStructureManager(Handle_Graphic3d_StructureManager* p0) { }
    internal static void ReleaseTShapeBase(TopoDS_TShape* p0) { }
    internal static void RemoveContextTemporary(AISObject_PrimitiveContext* p0, int p1) { }
    internal static void RemoveObject(NIS_InteractiveContext* p0, Handle_NIS_InteractiveObject* p1, uint p2) { }
    internal static void Reset(V3d_View* p0, uint p1) { }
    internal static void ResetViewInteractiveObject(V3d_View* p0) { }
    internal static void ResizeDataMap(DataMap* p0, int p1) { }
    internal static void ResizeObjectMap(ObjectMap* p0, int p1) { }
    internal static void RetrievalDriverSetResource(DataModel_DocumentRetrievalDriver* p0, char* p1, char* p2) { }
    internal static void RetrievalDriverSetResource(DataModel_DocumentRetrievalDriver* p0, void* p1, void* p2) { }
    internal static void SelectedObjectsCollectionIteratorDestructor(SelectedObjectsCollection.Iterator* p0) { }
    internal static void SetAt(V3d_View* p0, double p1, double p2, double p3) { }
    internal static void SetCenter(V3d_View* p0, double p1, double p2) { }
    internal static void SetCenter(V3d_View* p0, int p1, int p2) { }
    internal static void SetContextHasBndBox(AISObject_PrimitiveContext* p0, uint p1) { }
    internal static void SetContextSelectable(AISObject_PrimitiveContext* p0, int p1, uint p2) { }
    internal static void SetContextZRange(AISObject_PrimitiveContext* p0, double p1, double p2) { }
    internal static void SetCoord(gp_XYZ* p0, double p1, double p2, double p3) { }
    internal static void SetEye(V3d_View* p0, double p1, double p2, double p3) { }
    internal static uint SetImmediateUpdate(Viewer_View* p0, uint p1) { return default; }
    internal static void SetProj(V3d_View* p0, double p1, double p2, double p3) { }
    internal static void SetProj(V3d_View* p0, V3d_TypeOfOrientation p1) { }
    internal static void SetScale(V3d_View* p0, double p1) { }
    internal static void SetTopFlag(V3d_View* p0, uint p1) { }
    internal static void SetTransparency(NIS_InteractiveObject* p0, double p1) { }
    internal static void SetUp(V3d_View* p0, double p1, double p2, double p3) { }
    internal static void SetXCoord(gp_XYZ* p0, double p1) { }
    internal static void SetYCoord(gp_XYZ* p0, double p1) { }
    internal static void SetZCoord(gp_XYZ* p0, double p1) { }
    internal static void SetZSize(V3d_View* p0, double p1) { }
    internal static void SharedHandleConstructor(Handle_MMgt_TShared* p0) { }
    internal static void SharedHandleDestructor(Handle_MMgt_TShared* p0) { }
    internal static double sqrt(double p0) { return default; }
    internal static void* StandardAllocate(uint p0) { return default; }
    internal static void StartRotation(V3d_View* p0, int p1, int p2, double p3) { }
    internal static Handle_Standard_Type* StdAppNative_Type_() { return default; }
    internal static void StringCollectionIteratorDestructor(StringCollection.Iterator* p0) { }
    internal static void SyncProjection(V3d_View* p0, V3d_View* p1) { }
    internal static void ToolHandleDestructor(Handle_DataModel_ITool* p0) { }
    internal static void ToolpathHandleDestructor(Handle_DataModel_IToolpath* p0) { }
    internal static void TransientCollectionIteratorDestructor(TransientCollection.Iterator* p0) { }
    internal static void TransientDestructor(Standard_Transient* p0) { }
    internal static void* TransientHandleAccess(Handle_Standard_Transient* p0) { return default; }
    internal static void TransientHandleAssign(Handle_Standard_Transient* p0, Handle_Standard_Transient* p1) { }
    internal static void TransientHandleAssignItem(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void TransientHandleAssignItem(Handle_Standard_Transient* p0, void* p1) { }
    internal static void TransientHandleConstructor(Handle_Standard_Transient* p0) { }
    internal static DataModel_IParameter* TransientHandleControlAccess(Handle_Standard_Transient* p0) { return default; }
    internal static void TransientHandleDestructor(Handle_Standard_Transient* p0) { }
    internal static uint TransientHandleIsNull(Handle_Standard_Transient* p0) { return default; }
    internal static void TransientMapReSize(IntegerToTransientMap* p0, int p1) { }
    internal static void UpdateContext(AISObject_PrimitiveContext* p0, uint p1) { }
    internal static void WindowFit(V3d_View* p0, int p1, int p2, int p3, int p4) { }
    internal static void XYConstructor(gp_XY* p0, double p1, double p2) { }
    internal static void SetupTransientHandle(Handle_Standard_Transient* p0, Standard_Transient* p1) { }
    internal static void SetupTransientHandle(Handle_Standard_Transient* p0) { }
    internal static void FreeTransientHandle(Handle_Standard_Transient* p0) { }
    internal static void ZFitAll(V3d_View* p0, double p1) { }
    internal static int IsNullHandle(Handle_Standard_Transient* p0) { return default; }
    internal static void* TransientHandleAddress(Handle_Standard_Transient* p0) { return default; }
    internal static NCollection_IncAllocator* ViewTransientObjectFromHandle(Handle_Standard_Transient* p0) { return default; }
    internal static void FreeHandleStorage(Handle_NIS_PolygonSelector* p0, uint p1) { }
    internal static void FreeHandleStorage(Handle_NIS_SelectFilter* p0, uint p1) { }
    internal static void ConstructInteractiveObjectHandle(Handle_NIS_InteractiveObject* p0, NIS_InteractiveObject* p1) { }
    internal static void AssignXYZCoord(gp_XYZ* p0, double p1, double p2, double p3) { }
    internal static int XYZIntX(gp_XYZ* p0) { return default; }
    internal static int XYZIntY(gp_XYZ* p0) { return default; }
    internal static int XYZIntZ(gp_XYZ* p0) { return default; }
    internal static void XYZCrossed(gp_XYZ* p0, gp_XYZ* p1, gp_XYZ* p2) { }
}
