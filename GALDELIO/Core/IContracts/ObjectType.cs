using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of ObjectType.
    /// </summary>
    [ComVisible(false)]
    public enum ObjectType
    {
        #region Public Fields
        /// <summary>
        /// Numbers are set explicitly and may be stored or compared, so new kinds get the next free
        /// value and existing ones keep theirs.
        /// </summary>
        Undefined = 0,
        GeomObject = 1,
        LayerObject = 2,
        GroupObject = 3,
        ToolObject = 4,
        ToolpathObject = 5,
        Toolpath3DObject = 6,
        AlgoObject = 7,
        BRepObject = 8,
        SelectionObject = 9,
        ApertureList = 10,
        ApertureObject = 11,
        TextObject = 12,
        NestObject = 13,
        PoseObject = 14,
        PhaseObject = 15,
        FiducialObject = 16,   
	Geom25DObject = 17,
	AxisObject = 18,
    FixtureObject = 19, 
    SlotObject = 20,
    Workplane = 21,
    RESULT_MODEL_OBJ = 22,
        // Kinds the data view (026) shows as attribute nodes.
        InputPoint = 23, OutputPoint = 24, Line = 25, StartLine = 26, StopLine = 27,

        // Names under which the UI layers (025, 029, 034) name the same kinds.
        OT_UNKNOWN = Undefined,
        Geom = GeomObject, Geometry = GeomObject,
        Layer = LayerObject, LAYER = LayerObject, OT_LAYER = LayerObject, TYPE_LAYER = LayerObject, eLayer = LayerObject,
        OBJECT_LAYER = LayerObject,
        Group = GroupObject, GROUP = GroupObject,
        Tool = ToolObject, TOOL = ToolObject, OBJECT_TOOL = ToolObject, T_TOOL = ToolObject,
        Toolpath = ToolpathObject, ToolPath = ToolpathObject, TOOLPATH = ToolpathObject, OT_TOOLPATH = ToolpathObject,
        eToolpath = ToolpathObject,
        Toolpath3D = Toolpath3DObject, OBJECT_TOOL_PATH_3D = Toolpath3DObject,
        Algorithm = AlgoObject, ALGO = AlgoObject, OT_ALGO = AlgoObject,
        BRep = BRepObject, Brep = BRepObject, OT_BREP = BRepObject, Ot_BRep = BRepObject,
        APERTURE_LIST = ApertureList, Aperturelist = ApertureList, OT_APERTURE_LIST = ApertureList,
        Aperture = ApertureObject, APERTURE = ApertureObject, OT_APERTURE = ApertureObject, T_APERTURE = ApertureObject,
        eAperture = ApertureObject,
        Text = TextObject,
        T_NEST = NestObject,
        Phase = PhaseObject, PHASE = PhaseObject, OT_PHASE = PhaseObject, T_PHASE = PhaseObject,
        Fiducial = FiducialObject, FIDUCIAL = FiducialObject, OT_FIDUCIAL = FiducialObject,
        Geom25 = Geom25DObject, OT_GEOM25 = Geom25DObject,
        Fixture = FixtureObject,

        // Names under which the UI layer (025) names the same kinds.
        VirtualTool = ToolObject,
        ModelSolid = BRepObject,
        Solid = BRepObject,
        Layerdata = LayerObject,
        PLOTS = ToolpathObject,
        // Names under which the 2D base layer's selection filter, alignment, rule check, layer and milling operations (029) name the same kinds.
        _AreaFill = GeomObject,
        Shape = GeomObject,
        Laminate = TextObject,
        MachineLayer = ToolpathObject,
        Pad = GeomObject,
        Track = GeomObject,
        Path = GeomObject,
        OccObject = BRepObject,
        // The document's whole structure, under which the load hands the views every object: no kind of object, the
        // kernel lists all objects for a negative type.
        MasterStructure = -1,
        // Kinds the UI layer (025) names that had no value.
        CUSTOM_TRACE = StopLine + 1,
        CONTOUR,
        PATTERN,
        GRAPHICOBJECT,
        BITMAPFILTER,
        ERRORLOGOUTPUT,
        OUTLINE,
        OT_CANVAS,
        OT_AIR_COORD_SYSTEM,
        OT_UV_COORD_SYSTEM,
        OT_TEST_CUT,
        OT_AIRY,
        OT_CUTLAYER_GROUP,
        OT_ARTWORK_LAYER_GROUP,
        OT_IMAGE,
        conductiveStructure,
        drill,
        technologyLayer,
        pad,
        symbol,
        mark,
        board,
        // Kinds the 2D base UI layer (029) names that had no value.
        CurveGroup,
        BoardOutline,
        Ink,
        PropertyContainer,
        Model3D,
        BRepGroup,
        ToolpathSet,
        Additional,
        // the object list's geometry containers: the groups that hold geometry, as an import's file group
        GeomContainer = GroupObject,
        DataView = Additional + 2,
        eRasterData,
        eParameterValue,
        eSecondaryAperture,
        ePrimaryAperture,
        VirtualAlaz,
        TG,
        Plot_Data,
        Phases,
        PanelContent,
        OutlineObject,
        Operation,
        Measurement,
        LayerGroup,
        Importer,
        GroupApertureElt,
        Drillhole,
        DocumentPanel,
        Document,
        Data,
        Cutting,
        ApertureTable,
        Alaz,
        // Names under which the 2D base UI layer (029) names kinds above.
        PhaseCategory = PhaseObject,
        // the data view's root of the phases (registered under this name, read under Phase)
        Header = PhaseObject,
        NormalObject = GeomObject,
        ApertureListElt = ApertureObject,
        LayerData = LayerObject,
        // A toolpath group is the algorithm object that holds an algorithm's toolpaths (the milling
        // operations read the groups as algorithm objects, the break-out tab editor the routed contours).
        ToolpathGroup = AlgoObject,
        Contour = AlgoObject,
        // Names under which the geometry operations (029) name the kinds the document holds.
        OBJECT_DEFTEXT = TextObject,
        Any = Undefined,
        Polyline = GeomObject,
        POLYGON = GeomObject,
        POLYGON_COLLECTION = GeomObject,
        ePolygon = GeomObject,
        eTrace = GeomObject,
        Feature_Trace = GeomObject,
        Flash = GeomObject,
        FLASH = GeomObject,
        Curve = GeomObject,
        PadPolyline = GeomObject,
        EditPathItem = GeomObject,
        Surface = GeomObject,
        Drilling = GeomObject,
        // Names under which the import operations (029) name kinds above: the groups an import
        // creates and reimports, the tools a toolpath import brings.
        MTGroup = GroupObject,
        AssignmentList = GroupObject,
        Application = ToolObject,
        // Name under which the import preview (029) names the toolpaths it checks.
        ToolpathModel = ToolpathObject,
        // Kinds the geometry operations (029) name that had no value.
        Dip = Alaz + 1,
        SOAP_ARC,
        SOAP_CIRCLE,
        SOAP_ELLIPSE,
        PARTITION,
        // The illuminate vector optimisation's groups, which 029's automatic names name; no other toolpath group is of this kind.
        eToolpathGroup,
        // The tools a document uses (034).
        OT_Used_Tool_Class = ToolObject,
        // Names that the product UI layer (034) uses.
        Component = PhaseObject,
        Polygon = GeomObject,
        DesignPrimitive = GeomObject,
        ToolpathBase = ToolpathObject,
        Isolation = ToolpathObject,
        TrackLine = GeomObject,
        TrackOval = GeomObject,
        TrackRectangle = GeomObject,
        Outline = OUTLINE,
        Material = BRepObject
        #endregion
    }
}
