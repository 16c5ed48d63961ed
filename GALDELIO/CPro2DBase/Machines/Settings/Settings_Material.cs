namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The settings of the material to be processed, read and written with the machine settings.
    /// </summary>
    public class Settings_Material
    {
        public double MaterialThickness_mm { get; set; }

        /// <summary>
        /// The copper thickness above ground; -1 means not specified.
        /// </summary>
        public double SurfaceThickness_mm { get; set; } = -1;

        public bool SurfaceThickness_mmSpecified
        {
            get { return SurfaceThickness_mm > -0.000001; }
        }

        public double CopperThickness
        {
            get { return SurfaceThickness_mm; }
        }

        public bool ShouldSerializeSurfaceThickness_mm()
        {
            return SurfaceThickness_mmSpecified;
        }

        /// <summary>
        /// The inserted material type; empty while none is configured.
        /// </summary>
        public string Material_InsertedType { get; set; } = string.Empty;

        public bool IsDefined
        {
            get { return !string.IsNullOrEmpty(Material_InsertedType); }
        }

        public bool ShouldSerializeMaterial_InsertedType()
        {
            return IsDefined;
        }

        public double Material_SurfaceLevel_mm { get; set; }

        public bool Material_IsPCB { get; set; } = true;

        public bool IsMKHPPlateMounted { get; set; }

        public double MKHPPlateHeight_mm { get; set; } = 6.00;

        public bool IsPure25DMode { get; set; }

        public double Fixture25DPlateThickness_mm { get; set; }

        /// <summary>
        /// The distance from the material to the camera in the 2.5D mode; -1 until calibrated.
        /// </summary>
        public double Offset25DMaterialToCamera_mm { get; set; } = -1;

        /// <summary>Thickness of the sheet laid on the material while the 2.5D camera offset is taught.</summary>
        public double Offset25DTeaching_SheetThickness_mm { get; set; }
    }
}
