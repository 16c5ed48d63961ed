// Stands in for the native OpenCascade classes and the maker's native C++ kernel classes that the
// C++/CLI parts (022, 027, 032) name. They are opaque: the code only holds pointers to them; the
// functions of Occ and Module1 in this folder work on them through a managed handle table.
#pragma warning disable 0169

public struct AISObject_CirclePath { private int _; }
public struct AISObject_DisplayContext { private int _; }
public struct AISObject_PartOfToolpath { private int _; }
public struct AISObject_PreviewModel { private int _; }
public struct AISObject_PrimitiveContext { private int _; }
public enum AISObject_PrimitiveType { APT_Point2d, APT_Line2d, APT_Edge2d, APT_WideEdge2d, APT_Arc2d, APT_WideArc2d, APT_Circle2d, APT_FilledCircle2d, APT_Rectangle2d, APT_FilledRectangle2d, APT_Point3d, APT_Line3d, APT_Edge3d, APT_Wire3d, APT_Circle3d, APT_Rectangle3d, APT_Box3d, APT_Cylinder3d }
public struct AISObject_SurfaceContext { private int _; }
public struct AISObject_TriangulatedScreenDrawer { private int _; }
public struct AISSelect_PrimitiveFilter { private int _; }
public struct AISSelect_SelectionContext { private int _; public enum SelectMode { Subshape } }
public struct BRepBuilderAPI_ModifyShape { private int _; }
public struct BRepBuilderAPI_NurbsConvert { private int _; }
public struct BRepMesh_DataMapOfIntegerPnt { private int _; }
public struct BRepPrim_GWedge { private int _; }
public struct BRepPrim_Wedge { private int _; }
public struct BinMDF_ADriverTable { private int _; }
public struct BinMDF_TypeADriverMap { private int _; }
public struct BinMDF_TypeIdMap { private int _; }
public struct Bnd_B2d { private int _; }
public struct Bnd_B2f { private int _; }
public struct Bnd_B3d { private int _; }
public struct Bnd_B3f { private int _; }
public struct CDF_Application { private int _; }
public struct CDF_Session { private int _; }
public struct CDM_Application { private int _; }
public struct CDM_COutMessageDriver { private int _; }
public struct CDM_ListOfReferences { private int _; }
public struct CDM_MessageDriver { private int _; }
public struct ColorCookie { private int _; public struct Iterator { private int _; } public struct MemBlock { private int _; } }
public struct DataMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct DataMapBase { private int _; public struct Iterator { private int _; } }
public struct DataModel_AttCurve { private int _; }
public struct DataModel_AttCurve3D { private int _; }
public struct DataModel_AttCurve3dDriver { private int _; }
public struct DataModel_AttCurveDriver { private int _; }
public struct DataModel_AttObject { private int _; }
public struct DataModel_BackRefListIterator { private int _; }
public struct DataModel_BaseContainer { private int _; public struct Iterator { private int _; } }
public struct DataModel_Document { private int _; }
public struct DataModel_DocumentRetrievalDriver { private int _; }
public struct DataModel_DocumentStorageDriver { private int _; }
public enum DataModel_DrivingMode { }
public struct DataModel_IAlgo { private int _; public struct ErrorWithParam { private int _; } public enum Status { eOK=0, eNoPolygons=1, eInvalidInputParameters=2, eNavigationProblem=3, eAlgorithmError=4, Done=0, NoSourceObjects=1, InvalidInputParameters=2, AlgorithmFailed=3, InternalError=4 } }
public struct DataModel_IAlgoContainer { private int _; }
public struct DataModel_IAperture { private int _; }
public struct DataModel_IAperturesContainer { private int _; }
public struct DataModel_IAperturesList { private int _; }
public struct DataModel_IDataModel { private int _; }
public struct DataModel_IFiducial { private int _; }
public struct DataModel_IGeom25Container { private int _; }
public struct DataModel_IGroup { private int _; }
public struct DataModel_IGroupsContainer { private int _; }
public struct DataModel_ILayer { private int _; }
public struct DataModel_IMachineEntity { private int _; }
public struct DataModel_IMachineEntityContainer { private int _; }
public struct DataModel_INest { private int _; }
public struct DataModel_INestsContainer { private int _; }
public unsafe struct DataModel_IObject { private int _; public static DataModel_IObject* CastToIObject(DataModel_ITool* theTool) { return (DataModel_IObject*)theTool; } public static sbyte* GetName(DataModel_IObject* theObject) { return null; } public static int GetID(DataModel_IObject* theObject) { return -1; } }
public struct DataModel_IParameter { private int _; }
public struct DataModel_IParametersContainer { private int _; }
public struct DataModel_IPhase { private int _; }
public struct DataModel_IPhaseContainer { private int _; }
public struct DataModel_IPose { private int _; }
public struct DataModel_IPoseContainer { private int _; }
public struct DataModel_IPreferencesContainer { private int _; }
public struct DataModel_IProgressable { private int _; }
public struct DataModel_IScanField { private int _; }
public struct DataModel_ISelection { private int _; public struct Iterator { private int _; } }
public struct DataModel_ISelectionsContainer { private int _; }
public struct DataModel_IShapesContainer { private int _; }
public struct DataModel_ITextContainer { private int _; }
public struct DataModel_ITextObject { private int _; }
public struct DataModel_ITool { private int _; }
public struct DataModel_IToolpath { private int _; }
public struct DataModel_IToolpathContainer { private int _; }
public struct DataModel_IToolsContainer { private int _; }
public struct DataModel_IWorkPlane { private int _; }
public struct DataModel_Location { private int _; }
public struct DataModel_MapOfObjectWithSubPart { private int _; }
public struct DataModel_MessageDriver { private int _; }
public struct DataModel_ObjectReference { private int _; }
public struct DataModel_ObjectWithSubPart { private int _; }
public struct DataModel_Polymorph { private int _; }
public enum DataModel_ShapeType { DataModel_ShapeType_GENERIC_CONTOUR, DataModel_ShapeType_CIRCLE, DataModel_ShapeType_SQUARE, DataModel_ShapeType_RECTANGLE, DataModel_ShapeType_OVAL, DataModel_ShapeType_POLYGON, DataModel_ShapeType_OCTAGON, DataModel_ShapeType_ROUNDRECTANGLE, DataModel_ShapeType_BEVELRECTANGLE, DataModel_ShapeType_SEGMENT, DataModel_ShapeType_LINE, DataModel_ShapeType_FIDUCIAL, penimp_Obj_Userdefined, penimp_Obj_Circle, penimp_Obj_Square, penimp_Obj_Rectangle, penimp_Obj_Oval, penimp_Obj_Regularpolygon, penimp_Obj_Octagon, penimp_Obj_Roundrectangle, penimp_Obj_Bevelrectangle, penimp_Obj_Segment, penimp_Obj_Fiducial }
public struct DataModel_UnmanagedProgressable { private int _; }
public struct DrawCookie { private int _; }
public struct DrawerHolder { private int _; }
public struct GcRootString { private int _; }
public struct Handle_AISObject_CirclePath { private int _; }
public struct Handle_AISObject_PartOfToolpath { private int _; }
public struct Handle_AISObject_TriangulatedScreenDrawer { private int _; }
public struct Handle_AISSelect_PrimitiveFilter { private int _; }
public struct Handle_Aspect_Window { private int _; }
public struct Handle_BinMDF_ADriver { private int _; }
public struct Handle_BinMDF_ADriverTable { private int _; }
public struct Handle_CDF_Application { private int _; }
public struct Handle_CDF_Session { private int _; }
public struct Handle_CDM_Application { private int _; }
public struct Handle_CDM_Document { private int _; }
public struct Handle_CDM_MessageDriver { private int _; }
public struct Handle_CDM_MetaData { private int _; }
public struct Handle_DataModel_AttCurve { private int _; }
public struct Handle_DataModel_AttCurve3D { private int _; }
public struct Handle_DataModel_AttCurve3dDriver { private int _; }
public struct Handle_DataModel_AttCurveDriver { private int _; }
public struct Handle_DataModel_AttLocation { private int _; }
public struct Handle_DataModel_AttObject { private int _; }
public struct Handle_DataModel_BaseContainer { private int _; }
public struct Handle_DataModel_Document { private int _; }
public struct Handle_DataModel_DocumentRetrievalDriver { private int _; }
public struct Handle_DataModel_DocumentStorageDriver { private int _; }
public struct Handle_DataModel_IAlgo { private int _; }
public struct Handle_DataModel_IAlgoContainer { private int _; }
public struct Handle_DataModel_IAperturesContainer { private int _; }
public struct Handle_DataModel_IAperturesList { private int _; }
public struct Handle_DataModel_IDataModel { private int _; }
public struct Handle_DataModel_IFiducial { private int _; }
public struct Handle_DataModel_IFiducialContainer { private int _; }
public struct Handle_DataModel_IGeom25 { private int _; }
public struct Handle_DataModel_IGeom25Container { private int _; }
public struct Handle_DataModel_IGroup { private int _; }
public struct Handle_DataModel_IGroupable { private int _; }
public struct Handle_DataModel_IGroupsContainer { private int _; }
public struct Handle_DataModel_ILayer { private int _; }
public struct Handle_DataModel_IMachineEntity { private int _; }
public struct Handle_DataModel_IMachineEntityContainer { private int _; }
public struct Handle_DataModel_INest { private int _; }
public struct Handle_DataModel_INestable { private int _; }
public struct Handle_DataModel_INestsContainer { private int _; }
public struct Handle_DataModel_IObject { private int _; }
public struct Handle_DataModel_IParameter { private int _; }
public struct Handle_DataModel_IParametersContainer { private int _; }
public struct Handle_DataModel_IPhase { private int _; }
public struct Handle_DataModel_IPhaseContainer { private int _; }
public struct Handle_DataModel_IPose { private int _; }
public struct Handle_DataModel_IPoseContainer { private int _; }
public struct Handle_DataModel_IPreferencesContainer { private int _; }
public struct Handle_DataModel_IProgressable { private int _; }
public struct Handle_DataModel_IScanField { private int _; }
public struct Handle_DataModel_ISelection { private int _; }
public struct Handle_DataModel_ISelectionsContainer { private int _; }
public struct Handle_DataModel_IShapesContainer { private int _; }
public struct Handle_DataModel_ITextContainer { private int _; }
public struct Handle_DataModel_ITextObject { private int _; }
public struct Handle_DataModel_IToolpath { private int _; }
public struct Handle_DataModel_IToolpath3D { private int _; }
public struct Handle_DataModel_IToolpathContainer { private int _; }
public struct Handle_DataModel_IToolsContainer { private int _; }
public struct Handle_DataModel_IWorkPlane { private int _; }
public struct Handle_DataModel_MessageDriver { private int _; }
public struct Handle_DataModel_UnmanagedProgressable { private int _; }
public struct Handle_Graphic3d_StructureManager { private int _; }
public struct Handle_MMgt_TShared { private int _; }
public struct Handle_MessageUPrinter { private int _; }
public struct Handle_Message_Messenger { private int _; }
public struct Handle_Message_Printer { private int _; }
public struct Handle_Message_PrinterOStream { private int _; }
public struct Handle_Message_ProgressIndicator { private int _; }
public struct Handle_Mill2D_BaseAlgo { private int _; }
public struct Handle_Mill2D_ContourRouting { private int _; }
public struct Handle_Mill2D_ConvertToToolpath { private int _; }
public struct Handle_Mill2D_DispenseAlgo { private int _; }
public struct Handle_Mill2D_DrillsAlgo { private int _; }
public struct Handle_Mill2D_InsulationAlgo { private int _; }
public struct Handle_Mill2D_InsulationBaseAlgo { private int _; }
public struct Handle_Mill2D_PLContourRouting { private int _; }
public struct Handle_Mill2D_PLDrillsAlgo { private int _; }
public struct Handle_Mill2D_ProtoLaserAlgo { private int _; }
public struct Handle_Mill2D_ZLevelAlgo { private int _; }
public struct Handle_NCollection_BaseAllocator { private int _; }
public struct Handle_NCollection_IncAllocator { private int _; }
public struct Handle_NIS_Drawer { private int _; }
public struct Handle_NIS_InteractiveContext { private int _; }
public struct Handle_NIS_InteractiveObject { private int _; }
public struct Handle_NIS_Point { private int _; }
public struct Handle_NIS_PolygonSelector { private int _; }
public struct Handle_NIS_SelectFilter { private int _; }
public struct Handle_NIS_Triangulated { private int _; }
public struct Handle_NIS_TriangulatedDrawer { private int _; }
public struct Handle_NIS_View { private int _; }
public struct Handle_NativeSelectFilter { private int _; }
public struct Handle_PenFormatData_Aperture { private int _; }
public struct Handle_PenFormatData_HSequenceOfExtendedString { private int _; }
public struct Handle_PenFormatData_IProgressable { private int _; }
public struct Handle_PenFormatData_Layer { private int _; }
public struct Handle_PenFormatData_Object { private int _; }
public struct Handle_PhGeom_Curve { private int _; }
public struct Handle_PhGeom_Curve3D { private int _; }
public struct Handle_Poly_PolyCurve2d { private int _; }
public struct Handle_Poly_Triangulation { private int _; }
public struct Handle_Resource_Manager { private int _; }
public struct Handle_Standard_Failure { private int _; }
public struct Handle_Standard_Transient { private int _; }
public struct Handle_Standard_Type { private int _; }
public struct Handle_StdAppNative { private int _; }
public struct Handle_TColStd_HArray1OfInteger { private int _; }
public struct Handle_TColStd_HArray1OfReal { private int _; }
public struct Handle_TColStd_HArray2OfReal { private int _; }
public struct Handle_TColgp_HSequenceOfXYZ { private int _; }
public struct Handle_TDF_Attribute { private int _; }
public struct Handle_TDF_Data { private int _; }
public struct Handle_TDF_Delta { private int _; }
public struct Handle_TDataStd_AsciiString { private int _; }
public struct Handle_TDataStd_IntPackedMap { private int _; }
public struct Handle_TDataStd_IntegerArray { private int _; }
public struct Handle_TDataStd_RealArray { private int _; }
public struct Handle_TDataStd_UAttribute { private int _; }
public struct Handle_TDocStd_Application { private int _; }
public struct Handle_TDocStd_Document { private int _; }
public struct Handle_TopLoc_SListNodeOfSListOfItemLocation { private int _; }
public struct Handle_TopoDS_TCompound { private int _; }
public struct Handle_TopoDS_TShape { private int _; }
public struct Handle_V3d_OrthographicView { private int _; }
public struct Handle_V3d_View { private int _; }
public struct Handle_V3d_Viewer { private int _; }
public struct Handle_Viewer_View { private int _; }
public struct Handle_Viewer_Viewer { private int _; }
public struct Handle_Visual3d_ViewManager { private int _; }
public struct Handle_WNT_Window { private int _; }
public struct IntegerNode { private int _; }
public struct IntegerToObjectListMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct IntegerToStringMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct IntegerToTransientMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct ItemCollection { private int _; public struct Iterator { private int _; } }
public struct ItemCollectionIterator { private int _; }
public struct LanguageSupport { private int _; }
public struct MMgt_TShared { private int _; }
public struct MachData_LayerVector { private int _; }
public struct MachData_Location { private int _; }
public struct MachData_Placement { private int _; }
public struct MachData_SelectionContext { private int _; public struct ObjectWithIndexAndSubPart { private int _; } }
public struct MachData_Transformation { private int _; }
public struct MapOfInteger { private int _; }
public struct MessageUPrinter { private int _; }
public struct Message_Messenger { private int _; }
public struct Message_Printer { private int _; }
public struct Message_PrinterOStream { private int _; }
public struct Message_ProgressIndicator { private int _; }
public struct Mill2D_BaseAlgo { private int _; }
public struct Mill2D_ContourRouting { private int _; }
public struct Mill2D_ConvertToToolpath { private int _; }
public struct Mill2D_DispenseAlgo { private int _; }
public struct Mill2D_DrillsAlgo { private int _; }
public struct Mill2D_ElemOffset { private int _; }
public struct Mill2D_InsulationAlgo { private int _; }
public struct Mill2D_InsulationBaseAlgo { private int _; public enum RuboutType {  } }
public struct Mill2D_Measurement { private int _; }
public struct Mill2D_PLContourRouting { private int _; }
public struct Mill2D_PLDrillsAlgo { private int _; }
public struct Mill2D_ProtoLaserAlgo { private int _; }
public struct Mill2D_Tool { private int _; }
public struct Mill2D_ZLevelAlgo { private int _; }
public unsafe struct ModelNative { private int _; public bool IsNull() { fixed (ModelNative* self = &this) return *(void**)self == null; } }
public struct NCollection_BaseAllocator { private int _; }
public struct NCollection_BaseList { private int _; public struct Iterator { private int _; } }
public struct NCollection_BaseMap { private int _; public struct Iterator { private int _; } }
public struct NCollection_BaseSequence { private int _; public struct Iterator { private int _; } }
public struct NCollection_BaseVector { private int _; public struct Iterator { private int _; } public struct MemBlock { private int _; } }
public struct NCollection_IncAllocator { private int _; }
public struct NCollection_ListNode { private int _; }
public struct NCollection_SeqNode { private int _; }
public struct NIS_Drawer { private int _; public enum DrawType {  } }
public struct NIS_InteractiveContext { private int _; public enum SelectionMode { Mode_Normal } }
public struct NIS_InteractiveObject { private int _; }
public struct NIS_Point { private int _; }
public struct NIS_PolygonSelector { private int _; }
public struct NIS_SelectFilter { private int _; }
public struct NIS_Triangulated { private int _; public enum PolygonType {  } }
public struct NIS_TriangulatedDrawer { private int _; }
public struct NIS_View { private int _; }
public struct NativeSelectFilter { private int _; }
public struct OSD_MAllocHook { private int _; public struct Callback { private int _; } }
public struct ObjectList { private int _; }
public struct ObjectListNode { private int _; }
public struct ObjectMap { private int _; public struct Iterator { private int _; } public struct MapNode { private int _; } }
public struct ObjectMapBase { private int _; public struct Iterator { private int _; } }
public struct ObjectReferenceNode { private int _; }
public struct ObjectWithSubPartCollection { private int _; public struct Iterator { private int _; } }
public struct ObjectWithSubPartMap { private int _; public struct Iterator { private int _; } public struct MapNode { private int _; } }
public struct ObjectWithSubPartNode { private int _; }
public enum PCDM_ReaderStatus { PCDM_RS_OK, PCDM_RS_UnknownFileDriver }
public struct PenFormatData_Aperture { private int _; }
public enum PenFormatData_ApertureType { PenFormatData_ApertureType_NONE, PenFormatData_ApertureType_CIRCLE, PenFormatData_ApertureType_RECTANGLE, PenFormatData_ApertureType_OVAL, PenFormatData_ApertureType_REGULAR_POLYGON, PenFormatData_ApertureType_CUSTOM, PenFormatData_ApertureType_OCTAGON, PenFormatData_ApertureType_ROUND_RECT, PenFormatData_ApertureType_RECTANGLE_VAR, PenFormatData_ApertureType_LINE, PenFormatData_ApertureType_THERMAL, penimp_Invalid, penimp_Circle, penimp_Square, penimp_Rectangle, penimp_Oval, penimp_Regularpolygon, penimp_Userdefined, penimp_Octagon, penimp_Roundrectangle, penimp_Bevelrectangle, penimp_Segment }
public enum PenFormatData_ApertureUse { PenFormatData_ApertureUse_NONE, PenFormatData_ApertureUse_FLASH, PenFormatData_ApertureUse_DRAW, PenFormatData_ApertureUse_FLASH_AND_DRAW, penimp_None, penimp_Flash, penimp_Draw, penimp_Flash_and_Draw }
public enum PenFormatData_DimensionUnit { }
public struct PenFormatData_HSequenceOfExtendedString { private int _; }
public struct PenFormatData_IProgressable { private int _; }
public struct PenFormatData_Layer { private int _; }
public enum PenFormatData_MirrorDirection { }
public struct PenFormatData_Model { private int _; }
public struct PenFormatData_Object { private int _; }
public struct PenFormatData_Reader { private int _; }
public enum PenFormatData_TextAlignment { }
public struct PenFormatData_TextContourBuilder { private int _; }
public struct PhGeom_Arc { private int _; }
public struct PhGeom_Curve { private int _; public enum CurveType {  } public struct Location { private int _; } }
public struct PhGeom_Curve3D { private int _; }
public struct PhGeom_CurveElement { private int _; }
public struct PhGeom_ElemIterator { private int _; public enum Sense { Forward } }
public struct PhGeom_Element { private int _; }
public struct PhGeom_Seg3DIterator { private int _; public enum Sense {  } }
public struct PhGeom_Segment3D { private int _; }
public struct Quantity_Color { private double r, g, b; private int _; }
public enum Quantity_TypeOfColor { Quantity_TOC_RGB, Quantity_TOC_HLS }
public struct SelectedObjectsCollection { private int _; public struct Iterator { private int _; } }
public struct SelectedObjectsMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct SelectionStamp { private int _; }
public struct ShapeEnumIterator { private int _; }
public struct ShapeEnumList { private int _; public struct Iterator { private int _; } }
public struct ShapeEnumNode { private int _; }
public struct ShapeListNode { private int _; }
public struct Standard_AncestorIterator { private int _; }
public struct Standard_Failure { private int _; }
public struct Standard_Transient { private int _; }
public struct Standard_Type { private int _; }
public struct StdAppNative { private int _; }
public struct StringCollection { private int _; public struct Iterator { private int _; } }
public struct StringKeyMap { private int _; public struct Iterator { private int _; } }
public struct StringKeyMapBase { private int _; public struct Iterator { private int _; } }
public struct TColStd_Array1OfReal { private int _; }
public struct TColStd_DataMapOfIntegerReal { private int _; }
public struct TColStd_HArray1OfReal { private int _; }
public struct TColStd_ListIteratorOfListOfInteger { private int _; }
public struct TColStd_ListIteratorOfListOfTransient { private int _; }
public struct TColStd_ListOfInteger { private int _; }
public struct TColStd_ListOfTransient { private int _; }
public struct TColStd_MapIteratorOfPackedMapOfInteger { private int _; }
public struct TColStd_PackedMapOfInteger { private int _; }
public struct TColStd_SequenceOfExtendedString { private int _; }
public struct TCollection_AsciiString { private int _; }
public struct TCollection_BaseSequence { private int _; }
public struct TCollection_BasicMap { private int _; }
public struct TCollection_BasicMapIterator { private int _; }
public struct TCollection_ExtendedString { private int _; }
public struct TDF_Attribute { private int _; }
public struct TDF_ChildIterator { private int _; }
public struct TDF_DeltaList { private int _; }
public struct TDataStd_AsciiString { private int _; }
public struct TDocStd_Application { private int _; }
public struct ToolListIterator { private int _; }
public struct ToolListNode { private int _; }
public struct ToolpathListIterator { private int _; }
public struct ToolpathListNode { private int _; }
public enum TopAbs_Orientation { TopAbs_FORWARD, TopAbs_REVERSED, TopAbs_INTERNAL, TopAbs_EXTERNAL }
public enum TopAbs_ShapeEnum { TopAbs_COMPOUND, TopAbs_COMPSOLID, TopAbs_SOLID, TopAbs_SHELL, TopAbs_FACE, TopAbs_WIRE, TopAbs_EDGE, TopAbs_VERTEX, TopAbs_SHAPE }
public struct TopLoc_Location { private int _; }
public struct TopLoc_SListOfItemLocation { private int _; }
public struct TopTools_DataMapOfShapeListOfShape { private int _; }
public struct TopTools_MapOfShape { private int _; }
public struct TopoDS_Compound { private int _; }
public struct TopoDS_HShape { private int _; }
public struct TopoDS_ListIteratorOfListOfShape { private int _; }
public struct TopoDS_ListOfShape { private int _; }
public struct TopoDS_Shape { private int _; }
public struct TopoDS_Shell { private int _; }
public struct TopoDS_TCompound { private int _; }
public struct TopoDS_TShape { private int _; }
public struct TransientCollection { private int _; public struct Iterator { private int _; } }
public struct TransientNode { private int _; }
public struct TypeAndType { private int _; }
public struct V3d_OrthographicView { private int _; }
public enum V3d_TypeOfOrientation { V3d_Xpos, V3d_Ypos, V3d_Zpos, V3d_Xneg, V3d_Yneg, V3d_Zneg, V3d_XposYpos, V3d_XposZpos, V3d_YposZpos, V3d_XnegYneg, V3d_XnegYpos, V3d_XnegZneg, V3d_XnegZpos, V3d_YnegZneg, V3d_YnegZpos, V3d_XposYneg, V3d_XposZneg, V3d_YposZneg, V3d_XposYposZpos, V3d_XposYnegZpos, V3d_XposYposZneg, V3d_XnegYposZpos, V3d_XposYnegZneg, V3d_XnegYposZneg, V3d_XnegYnegZpos, V3d_XnegYnegZneg }
public struct V3d_View { private int _; }
public struct V3d_Viewer { private int _; }
public struct Viewer_View { private int _; }
public struct Visual3d_ViewManager { private int _; }
public struct Visual3d_ViewMapping { private int _; }
public struct WNT_Window { private int _; }
public struct ViewListIterator { private int _; }
public struct ViewCollection { private int _; public struct Iterator { private int _; } }
public struct ViewListNode { private int _; }
public struct ErrorWithParamVector { private int _; public struct Iterator { private int _; } public struct MemBlock { private int _; } }
public struct CurveListIterator { private int _; }
public struct PointListIterator { private int _; }
public struct ErrorWithParamCollection { private int _; public struct Iterator { private int _; } }
public struct CurveList { private int _; }
public struct CurveCollection { private int _; public struct Iterator { private int _; } }
public struct OffsetTree { private int _; public struct Selector { private int _; } public struct TreeNode { private int _; } }
public struct CurveElementTree { private int _; public struct Selector { private int _; } public struct TreeNode { private int _; } }
public struct PointList { private int _; }
public struct PointCollection { private int _; public struct Iterator { private int _; } }
public struct IntegerVector { private int _; public struct Iterator { private int _; } public struct MemBlock { private int _; } }
public struct CurveListNode { private int _; }
public struct PointListNode { private int _; }
public struct ContainerListIterator { private int _; }
public struct ContainerListNode { private int _; }
public struct XYList { private int _; }
public struct XYZVector { private int _; public struct Iterator { private int _; } public struct MemBlock { private int _; } }
public struct DisplayObjectHandle { private int _; }
public struct IntegerCollection { private int _; public struct Iterator { private int _; } }
public struct XYZList { private int _; }
public struct XYZCollection { private int _; public struct Iterator { private int _; } }
public struct XYZListNode { private int _; }
public struct XYZListIterator { private int _; }
public struct RealCollection { private int _; public struct Iterator { private int _; } }
public struct IntegerListIterator { private int _; }
public struct XYCollection { private int _; public struct Iterator { private int _; } }
public struct dj { private int _; }
public struct XYListNode { private int _; }
public struct Curve3DList { private int _; }
public struct XYListIterator { private int _; }
public struct Curve3DCollection { private int _; public struct Iterator { private int _; } }
public struct dn { private int _; public struct Iterator { private int _; } }
public struct dp { private int _; }
public struct StringToLayerMap { private int _; public struct DataMapNode { private int _; } }
public struct du { private int _; }
public struct MillToolInfo { private int _; }
public struct dx { private int _; }
public struct Curve3DListNode { private int _; }
public struct Curve3DListIterator { private int _; }
public struct LayerNode { private int _; }
public struct er { private int _; }
public struct es { private int _; }
public struct et { private int _; }
public struct eu { private int _; public struct Iterator { private int _; } }
public struct ev { private int _; public struct Iterator { private int _; } }
public struct ew { private int _; }
public struct ex { private int _; public struct Iterator { private int _; } }
public struct ey { private int _; public struct Iterator { private int _; } }
public struct ez { private int _; public struct Iterator { private int _; } }
public struct StringNode { private int _; }
public struct CurveMap { private int _; public struct Iterator { private int _; } }
public struct CurveMapItemCollection { private int _; public struct Iterator { private int _; } }
public struct IntegerToIntegerMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct SelectionListNode { private int _; }
public struct LocationListNode { private int _; }
public struct ObjectListIterator { private int _; }
public struct ObjectCollection { private int _; public struct Iterator { private int _; } }
public struct ObjectNode { private int _; }
public struct IntegerToContextMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct IntegerToTypeMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct StringIndexedMap { private int _; public struct IndexedMapNode { private int _; } public struct Iterator { private int _; } }
public struct TypeCollection { private int _; public struct Iterator { private int _; } }
public struct ContextCollection { private int _; public struct Iterator { private int _; } }
public struct PointerToObjectTypeMap { private int _; public struct DataMapNode { private int _; } public struct Iterator { private int _; } }
public struct ContextNode { private int _; }
public struct ObjectTypeCollection { private int _; public struct Iterator { private int _; } }
public struct TypeNode { private int _; }
public struct ObjectTypeNode { private int _; }
public struct gp_Ax22d { private int _; }
public struct gp_Circ2d { private int _; }
public struct gp_Dir { private int _; }
public struct gp_Dir2d { private int _; }
public struct gp_GTrsf { private int _; }
public struct gp_Mat { private int _; }
public struct gp_Mat2d { private int _; }
public struct gp_Pnt { private int _; }
public struct gp_Pnt2d { private int _; }
public struct gp_Trsf { private int _; }
public struct gp_Trsf2d { private int _; }
public enum gp_TrsfForm { gp_Identity, gp_Rotation, gp_Translation, gp_PntMirror, gp_Ax1Mirror, gp_Ax2Mirror, gp_Scale, gp_CompoundTrsf, gp_Other }
public struct gp_Vec { private int _; }
public struct gp_Vec2d { private int _; }
public struct gp_XY { private double x, y; }
public struct gp_XYZ { private double x, y, z; public double GetX() { return x; } public double GetY() { return y; } public double GetZ() { return z; } public void SetCoord(double theX, double theY, double theZ) { x = theX; y = theY; z = theZ; } }
