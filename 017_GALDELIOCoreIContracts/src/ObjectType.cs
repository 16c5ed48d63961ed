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
    RESULT_MODEL_OBJ = 22
        #endregion
    }
}
