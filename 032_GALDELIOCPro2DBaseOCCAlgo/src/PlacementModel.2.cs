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

        /// @brief Appends the placed centres and diameters of a toolpath's fiducials. The fiducial
        /// geometry is the kernel's; the stand-in kernel holds none, so nothing is appended and
        /// the call reports false.
        public bool GetTransformedCenterAndDiameter(int theToolpathID, bool theIsMirroredPhase, System.Collections.Generic.IList<ExtendedFiducialDescription> theFiducials)
        {
            return false;
        }

        /// @brief Moves a fiducial description to its placed location. The placement transform is
        /// the kernel's; the stand-in kernel places nothing, so the description keeps its location
        /// and is kept.
        public bool AlignFiducial(ExtendedFiducialDescription theFiducial, bool theIsMirroredPhase)
        {
            return theFiducial != null;
        }
    }
}
