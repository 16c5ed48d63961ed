namespace GALDELIO.Core.OCC.Common
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class WorkPlaneModel
    {
        /// <summary>
        /// Gets the object (layer, object or text) a workplane is attached to; -1 when none.
        /// </summary>
        public int GetObjectOfWorkplane(int theWorkplaneID)
        {
            NativeObject workplane = getObject(theWorkplaneID, ObjectType.Workplane);
            return workplane == null ? -1 : workplane.GetLink("Object");
        }
    }
}
