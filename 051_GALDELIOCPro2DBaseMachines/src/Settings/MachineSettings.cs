using GALDELIO.Core.Client.IContracts.Enumerations;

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

        public Settings_FiducialsNT FiducialSettings { get; set; } = new Settings_FiducialsNT();

        public abstract Settings_LifeTimeData BaseLifeTime { get; }
        public abstract Result SaveSettings();
    }
}
