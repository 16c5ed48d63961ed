namespace GALDELIO.CPro2DBase.OCC.Algo 
{
    /// <summary>
    /// Groups of toolpaths.
    /// </summary>
    public enum ToolpathGroup
    {
        /// <summary>
        /// Numbers 1 to 12 are explicit and listed out of order. Keep each number when reordering
        /// or adding members.
        /// </summary>
        UserConversion = 11,
        FrameGenerator = 10,
        Insulation = 1,
        ContourRouting = 2,
        Dispense = 9,
        MarkingDrills = 8,
        Fiducials = 7,
        Drills = 6,
        Welding = 5,
        Stencil = 4,
        Pockets = 3,
        Unknown = 12,
        // Names under which the 2D base UI layer (029) names toolpath groups, and the groups it names that had no value.
        eMarkingDrills = MarkingDrills,
        eRoutRemove = Unknown + 1,
        eDrillRemove,
        eV_Cut,
        eDepthSlot,
        eMilling3D,
        eElectrolyser,
        eSpecialTools,
        ePrecision,
        ePanelization,
        eMultiTool,
        // Groups the Pritalio drilling operation (034) tells apart: user drilling and the cuts made with it.
        UserDrilling,
        Cut
    }
}
