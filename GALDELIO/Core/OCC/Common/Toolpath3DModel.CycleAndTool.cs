namespace GALDELIO.Core.OCC.Common
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class Toolpath3DModel
    {
        private const string KeyCycleType = "CycleType";

        /// <summary>
        /// Gets the algorithm object that made a 3D toolpath; -1 when none.
        /// </summary>
        public int GetAlgorithm(int theID)
        {
            NativeObject toolpath = getObject(theID, ObjectType.Toolpath3DObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkAlgo);
        }

        /// <summary>
        /// Gets the cycle type (CT_NotUsed, CT_Production, ...) of a 3D toolpath.
        /// </summary>
        public int GetCycleType(int theID)
        {
            return getValue(getObject(theID, ObjectType.Toolpath3DObject), KeyCycleType, CT_NotUsed);
        }

        /// <summary>
        /// Gets the tool of a 3D toolpath; -1 when none.
        /// </summary>
        public int GetTool(int theID)
        {
            NativeObject toolpath = getObject(theID, ObjectType.Toolpath3DObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkTool);
        }
    }
}
