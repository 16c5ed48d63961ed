namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The search parameters of each kind of fiducial the camera looks for.
    /// </summary>
    public class Settings_FiducialsNT
    {
        public Settings_FiducialsNT_ParameterSet FiducialParameters { get; set; } = new Settings_FiducialsNT_ParameterSet();

        public Settings_FiducialsNT_ParameterSet ToolholderFiducialParameters { get; set; } = new Settings_FiducialsNT_ParameterSet();

        public Settings_FiducialsNT_ParameterSet ToolshaftFiducialParameters { get; set; } = new Settings_FiducialsNT_ParameterSet();

        public Settings_FiducialsNT_ParameterSet GlasmasterFiducialParameters { get; set; } = new Settings_FiducialsNT_ParameterSet();
    }
}
