using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    public abstract class MachineSettings
    {
        protected Settings_Dimensions m_Dimensions = new Settings_Dimensions();

        public Settings_Dimensions Dimensions
        {
            get { return m_Dimensions; }
            set { m_Dimensions = value; }
        }

        protected Settings_Calibration m_Calibration = new Settings_Calibration();

        public Settings_Calibration Calibration
        {
            get { return m_Calibration; }
            set { m_Calibration = value; }
        }

        protected Settings_Material m_Material = new Settings_Material();

        public Settings_Material Material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        protected Settings_Camera m_Camera = new Settings_Camera();

        public Settings_Camera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        protected Settings_Timing m_Timing = new Settings_Timing();

        public Settings_Timing Timing
        {
            get { return m_Timing; }
            set { m_Timing = value; }
        }

        /// <summary>
        /// Time the vacuum cleaner has run since its filter was last changed, and the time after which the
        /// machine reports that it has to be changed (s; not positive: no limit).
        /// </summary>
        public int CurrentVacuumTime_s { get; set; }

        public int MaxVacuumTime_s { get; set; }

        public Settings_FiducialsNT FiducialSettings { get; set; } = new Settings_FiducialsNT();

        public bool IsVacuumTableMounted { get; set; }

        /// <summary>
        /// The working area of the mounted table; an area with no positive bounds gives way to
        /// the soft frame.
        /// </summary>
        public Rect2D WorkingArea_mm
        {
            get
            {
                Rect2D returnResult = IsVacuumTableMounted ? m_Dimensions.WorkingArea_WithVacuumTable_mm : m_Dimensions.WorkingArea_NoVacuumTable_mm;
                Rect3D softFrame = m_Dimensions.SoftFrame_mm;
                if (softFrame != null && returnResult != null && returnResult.XMax <= 0 && returnResult.YMax <= 0)
                {
                    returnResult = new Rect2D(softFrame.XMin, softFrame.XMax, softFrame.YMin, softFrame.YMax);
                }

                return returnResult;
            }
        }

        /// <summary>
        /// The home position of the mounted table.
        /// </summary>
        public Point3D HomePosition_mm
        {
            get { return IsVacuumTableMounted ? m_Dimensions.HomePosition_WithVacuumTable_mm : m_Dimensions.HomePosition_NoVacuumTable_mm; }
        }

        /// <summary>
        /// Puts every part of the base settings back to its defaults.
        /// </summary>
        protected void Clear()
        {
            m_Dimensions = new Settings_Dimensions();
            m_Calibration = new Settings_Calibration();
            m_Material = new Settings_Material();
            m_Camera = new Settings_Camera();
            m_Timing = new Settings_Timing();
            FiducialSettings = new Settings_FiducialsNT();
        }

        public abstract Settings_LifeTimeData BaseLifeTime { get; }
        public abstract Result SaveSettings();
    }
}
