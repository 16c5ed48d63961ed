using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The machine's dimensions and positions, read and written with the machine settings.
    /// </summary>
    public class Settings_Dimensions
    {
        public Rect3D SoftFrame_mm { get; set; } = new Rect3D();

        /// <summary>
        /// The soft frame under the element name of older settings files.
        /// </summary>
        public Rect3D XmlBackwardSoftFrame_mm
        {
            get { return SoftFrame_mm; }
            set { SoftFrame_mm = value; }
        }

        public Point3D HomePosition_NoVacuumTable_mm { get; set; } = new Point3D();

        public Point3D HomePosition_WithVacuumTable_mm { get; set; } = new Point3D();

        public Point3D PausePosition_mm { get; set; } = new Point3D();

        /// <summary>
        /// Both areas start with every bound at -1, so the machine settings' WorkingArea_mm falls
        /// back to the soft frame until real values are set.
        /// </summary>
        public Rect2D WorkingArea_NoVacuumTable_mm { get; set; } = new Rect2D(-1, -1, -1, -1);

        public Rect2D WorkingArea_WithVacuumTable_mm { get; set; } = new Rect2D(-1, -1, -1, -1);

        public Rect2D WorkingArea_RelativeCoords_mm { get; set; }

        public double MaxZ2_mm { get; set; }

        public double SinterPlateThickness_mm { get; set; }

        public double UnderlayPlateThickness_mm { get; set; }

        public double VacuumTableBaseThickness_mm { get; set; }
    }
}
