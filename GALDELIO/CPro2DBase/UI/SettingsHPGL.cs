using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI

{
    /// <summary>
    /// This class holds the configuration of importing hpgl.
    /// It holds the default datatype to be imported and the resolution, which is
    /// the multiplicator of hpgl coordinates to get nanometer.
    /// </summary>
    public partial class SettingsHPGL : SettingsObjectBase

    {
        private const string PR_DATA_TYPE_NAME = "PR_DATA_TYPE_NAME";
        private const string PR_RESOLUTION_NAME = "PR_RESOLUTION_NAME";
        private const string PR_RESOLUTION_UNIT_NAME = "PR_RESOLUTION_UNIT_NAME";

        private DataTypeHPGL myDataType;
        private double myResolution;
        private LengthUnits myUnit;

        public SettingsHPGL(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
            // One HPGL plotter unit is 0.025 mm, used until a stored value is read.
            myResolution = 0.025;
            myUnit = LengthUnits.Millimeters;
        }

        #region ----------  settings object methods  ----------
        protected override void readSettings(PreferencesController thePreferencesController)
        {

            PreferencesController pref = thePreferencesController;
            if (pref == null)
                return;
            UILogicController uilc = UILogicController.Instance as UILogicController;

            if (pref.IsValueFound(PR_DATA_TYPE_NAME, 1061) == true)
                this.DefaultDataType = (DataTypeHPGL)pref.GetIntegerValue(PR_DATA_TYPE_NAME, 1061);
#if DEV
            else
                this.DefaultDataType = (DataTypeHPGL)uilc.GetDefaultParameterValue(DEF_PAR_DATA_TYPE);
#endif
            if (pref.IsValueFound(PR_RESOLUTION_NAME, 1062) == true)
                this.Resolution = pref.GetDoubleValue(PR_RESOLUTION_NAME, 1062);
#if DEV
            else
                this.Resolution = (double)uilc.GetDefaultParameterValue(DEF_PAR_RESOLUTION);
#endif
            if (pref.IsValueFound(PR_RESOLUTION_UNIT_NAME, 1063) == true)
                this.ResolutionUnit = (LengthUnits)pref.GetIntegerValue(PR_RESOLUTION_UNIT_NAME, 1063);
#if DEV
            else
                this.ResolutionUnit = (LengthUnits)uilc.GetDefaultParameterValue(DEF_PAR_RESOLUTION_UNIT);
#endif
        }

        protected override void writeSettings(PreferencesController thePreferencesController)

        {
            PreferencesController pref = thePreferencesController;
            if (pref == null)
                return;

            pref.SetValue(PR_DATA_TYPE_NAME, 1061, (int)this.DefaultDataType);
            pref.SetValue(PR_RESOLUTION_NAME, 1062, this.Resolution);
            pref.SetValue(PR_RESOLUTION_UNIT_NAME, 1063, (int)this.ResolutionUnit);
        }
        #endregion

        /// <summary>
        /// Get or set the data type to be imported, whether Tables or Traces.
        /// </summary>
        [LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        [LocalizedDescription("PR_IMPORT_AS_DESCR", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        [LocalizedDisplayName("PR_IMPORT_AS_NAME", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        public DataTypeHPGL DefaultDataType
        {
            get { return (myDataType); }
            set { this.myDataType = value; }
        }

        /// <summary>
        /// The multiplicator of hpgl coordinates to get nanometer.
        /// </summary>
        [LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        [LocalizedDescription("PR_SCALE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        [LocalizedDisplayName("PR_SCALE_NAME", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        public double Resolution
        {
            get { return (myResolution); }
            set { this.myResolution = value; }
        }

        /// <summary>
        /// The unit of the Resolution, which is in fact a length.
        /// </summary>
        [LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        [LocalizedDescription("PR_UNIT_DESCR", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        [LocalizedDisplayName("PR_UNIT_NAME", "GALDELIO.CPro2DBase.UI.SettingsHPGL")]
        public LengthUnits ResolutionUnit
        {
            get { return (myUnit); }
            set { this.myUnit = value; }
        }
    }
}
