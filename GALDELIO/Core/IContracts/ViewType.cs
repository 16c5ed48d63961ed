using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ViewType.
    /// </summary>
    [ComVisible(false)]
    public enum ViewType
    {
        /// <summary>
        /// Values come from declaration order; add new kinds after UserView20 so existing numbers
        /// stay the same.
        /// </summary>
        Undefined,
        DataView,
        GeometricalView,
        ToolpathView,
        ProcessingView,
        PropertyView,
        MessageView,
        LayerView,
		View2D,
		View3D,
		ViewScene,
        UserView1,
        UserView2,
        UserView3,
        UserView4,
        UserView5,
        UserView6,
        UserView7,
        UserView8,
        UserView9,
        UserView10,
        UserView11,
        UserView12,
        UserView13,
        UserView14,
        UserView15,
        UserView16,
        UserView17,
        UserView18,
        UserView19,
        UserView20,

        // Names under which the OCC layer's property and display code names the views it updates.
        None = Undefined,
        ViewGeom = GeometricalView,
        eD3 = View3D,
        PCB = UserView20 + 1,
        ModelView,
        ViewISO,
        ViewGraphic,
        eOCC_AXO,
        eOCC_TEXT_PROPERTIES,
        View3DOr2DAnd3DProperty,

        // Names under which the UI common views (026) name the same views; Unknown and View_All are the wildcard.
        Unknown = Undefined, View_All = Undefined, Propertyview = PropertyView, VT_MESSAGEPOPUP = MessageView, View_Pcb = PCB, View_Pcb3D = View3D,
        // View kinds the UI common views name that had no value.
        VT_MESSAGE_TEMP = View3DOr2DAnd3DProperty + 1, VT_MESSAGE_TEMP_SELECTED, Board, ContourMode, DrillMode, ElementMode, EtchMode, EtchModeLayout,
        Layout, Machine, RoughMode,

        // Names under which the UI layers (025, 029, 034) name the same views; All is the wildcard as View_All is.
        UNDEFINED = Undefined, UNKNOWN = Undefined, VT_UNKNOWN = Undefined, UndefinedView = Undefined, NONE = Undefined,
        All = Undefined, ALL = Undefined, VT_ALL = Undefined,
        DATA_VIEW = DataView,
        GeometricView = GeometricalView, Geometry = GeometricalView, FrameGeometry = GeometricalView,
        Toolpath = ToolpathView, ToolPath = ToolpathView, FrameToolpath = ToolpathView,
        Processing = ProcessingView,
        Property = PropertyView, FrameProperty = PropertyView, VT_PROPERTYVIEW = PropertyView,
        Message = MessageView, FrameMessage = MessageView,
        Layer = LayerView, Layers = LayerView, LayersView = LayerView, LAYER_VIEW = LayerView, VT_LAYER = LayerView,
        ViewTypeLayers = LayerView, VIEWTYPE_LAYER = LayerView,
        TwoD = View2D, TwoDView = View2D, TwoDimensionView = View2D, View2d = View2D, VIEW2D = View2D, VIEW_2D = View2D,
        VIEWTYPE_2D = View2D, VT_VIEW2D = View2D, ViewType2D = View2D, RV_2D = View2D,
        ThreeDView = View3D, ThreeDimensionView = View3D, View3d = View3D, VIEW_3D = View3D, VT_VIEW3D = View3D,
        ViewType3D = View3D, V3DView = View3D, RV_3D = View3D, Frame3D = View3D,
        Scene = ViewScene, SCENE_VIEW = ViewScene,

        // Names under which the 2D base layer's selection, layer, phase, aperture and user-level code (029) names views.
        BOARD_VIEW = View2D,
        View2dBase = LayerView,
        PCBDiagramm = View2D,
        OUTLINE_VIEW = GeometricalView,
        Explorer = DataView,
        MaskViewC = LayerView,
        Part3D = View3D,
        Document = Undefined,
        DataModel = Undefined,
        Mach2D = ProcessingView,
        LAYOUT = Layout,
        MACHINING = Machine,
        Process = Machine,
        // The 2D toolpath view the 029 user levels name, numbered apart from the kinds appended below.
        CPDBase2DToolpath = 1000,
        // Names under which the operations (025) name the same views.
        VIEW = View2D,
        GraphicView = View2D,
        ViewTypeGraphics = View2D,
        TransformViewType = View2D,
        Mode3dViewType = View3D,
        Geometry3D = View3D,
        DisplayViewType_3DView = View3D,
        DisplayViewType_GALDELIO3DView = View3D,
        FiatVisibilityView = LayerView,
        TreeView = DataView,
        // Views the UI layer (025) names that had no value.
        OperationStack = RoughMode + 1,
        Tool,
        VT_PIP,
        ViewSimulationResults,
        IllustrationView,
        OrdersView,
        ANALYSISVIEW,
        // Views the 2D base UI layer (029) names that had no value.
        View2DMachine,
        TranslationVector,
        ProcessingRegions,
        FaultMonitor,
        Camera,
        Machine3DView,
        // The object and the toolpath data lists are the data views of the geometry (processing
        // regions) and of the toolpaths (translation vectors).
        ObjectData = ProcessingRegions,
        DataList = TranslationVector,
        Custom = Machine3DView + 3,
        SurfaceQualityView,
        Parameter,
        Operation,
        MachineProcessView,
        GeometryList,
        Attributes,
        // Names under which the 2D base UI layer (029) names views above.
        VIEWTYPE_2DVIEW = View2D,
        Geom2DView = View2D,
        e2DOperating = View2D,
        cam = View2D,
        e3DOperating = View3D,
        MachView = Machine,
        Mach = Machine,
        Machine_GDS = Machine,
        FaultMonitorView = FaultMonitor,
        UntransformableView = View2DMachine,
        // Names under which the geometry operations (029) name the 2D view.
        Primitives = View2D,
        TABVIEW_2D = View2D,
        TABLIST_OBJECTS = DataView,
        View2DPosSysFree = View2D,
        View2DPosSysModel = View2D,
        VT_2DVIEW = View2D,
        Job2d = View2D,
        DocumentView_OCC = View2D,
        Planar = View2D,
        BaseView = View2D,
        eGerber = View2D,
        eProduction = View2D,
        LayoutView = View2D,
        VIEWTYPE_ARTWORK = View2D,
        OccView3d = View3D,
        BaseView3D = View3D,
        Tree = DataView,
        // Views the geometry operations (029) name as the receivers of modified objects, and the Boolean dialog's popups.
        CompositeView = View2D,
        PreviewCAM = View2D,
        DIRTY = View2D,
        REDRAW = View2D,
        Boolean = View2D,
        // Names under which the import operations (029) name the 2D and toolpath views.
        OperationGraphics = View2D,
        Viewer2D = View2D,
        ViewerCAM = ToolpathView,
        // The product's processing view is its positioning view (the 2D base frame lays it out as Processing).
        PositioningViewFrame = ProcessingView,
        // Views the product UI layer (034) names that had no value.
        ToolInfo = Attributes + 1,
        // Names under which the product machine logic (034) names the views it opens around processing.
        MachProcessingViewLock = ProcessingView,
        MachNCPViewLock = ToolpathView,
        MachAdministration = Machine,
        TableView = View2DMachine,
        TableImage = Camera,
        ConsoleTerminalLock = MessageView,

        // Names that the product UI layer (034) uses.
        Machining2D = Machine,
        Processed = ProcessingView,
        User = View2D
    }
}
