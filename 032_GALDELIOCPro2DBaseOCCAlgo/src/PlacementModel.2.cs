namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class PlacementModel
    {
        /// @brief Creates the native placement data of a document's phases.
        public unsafe PlacementModel(GALDELIO.Core.OCC.Common.OccDocument theDocument)
            : base(theDocument)
        {
            this.myData = NativeMethods.MachData_Placement_Create();
        }
    }
}
