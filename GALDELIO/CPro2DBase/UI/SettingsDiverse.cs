/*
 * Extends the base settings class with five values (two curve tolerances, a fiducial diameter, a
 * data-view flag and a display limit), each kept in a private field behind a plain property.
 * Attributes on each property give its localized category, name and description, and for some a
 * type converter and a distance measure type. readSettings fills the fields from a
 * PreferencesController keyed by a CPCommon key plus SETTINGS_ID, and WriteSettings stores them
 * under the same keys. Both methods handle their own values first and then pass the same
 * controller to the base class.
 */
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public class SettingsDiverse : GALDELIO.Core.UI.SettingsDiverse
    {
        /// <summary>
        /// Second half of every key this class reads and writes. Changing it leaves earlier stored
        /// values unfound, so the field defaults would apply again.
        /// </summary>
        internal const int SETTINGS_ID = 58;

        /// <summary>
        /// Field initializers are the defaults; each stays in effect until readSettings finds a
        /// stored value for its key, e.g. EditPrecision stays 0.001 when its key is absent.
        /// </summary>
        private double myCurveCombineTol = 0.1;
        private double myEditPrecision = 1E-3;
        private double myFiducialDiameter = 1.5;
        private bool myShowGeomInDataView;
        private int myMaxDisplayedMoving = 500;

        public SettingsDiverse(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
        }

        /// <summary>
        /// Tagged as a distance measure; the setter stores any value unchecked, including zero or
        /// negative.
        /// </summary>
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedCategory("CAT_TOLERANCES", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_CURVE_COMBINE_NAME", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDescription("PR_CURVE_COMBINE_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [MeasureType(MeasureType.Distance)]
        public double CurveCombineTolerance
        {
            get 
            {
                return myCurveCombineTol;
            }
            set 
            {
                myCurveCombineTol = value; 
            }
        }

        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedCategory("CAT_TOLERANCES", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_ACCURACY_FOR_CURVE_MODIFICATIONS_NAME", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDescription("PR_ACCURACY_FOR_CURVE_MODIFICATIONS_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [MeasureType(MeasureType.Distance)]
        public double EditPrecision
        {
            get 
            { 
                return myEditPrecision; 
            }
            set 
            { 
                myEditPrecision = value; 
            }
        }

        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedCategory("CAT_FIDUCIAL", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_DIAMETER_NAME", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDescription("PR_DIAMETER_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [MeasureType(MeasureType.Distance)]
        public double FiducialDiameter
        {
            get 
            { 
                return myFiducialDiameter; 
            }
            set 
            { 
                myFiducialDiameter = value; 
            }
        }

        /// <summary>
        /// Uses the localized boolean converter so the true/false value is shown through the
        /// localization layer.
        /// </summary>
        [TypeConverter(typeof(Core.Utility.Localization.LocalizedBooleanConverter))]
        [LocalizedCategory("CAT_COMMON", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_SHOW_CONDUCTOR_OBJECTS_NAME", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDescription("PR_SHOW_CONDUCTOR_OBJECTS_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        public bool ShowGeomInDataView
        {
            get 
            {
                return myShowGeomInDataView;
            }
            set 
            { 
                myShowGeomInDataView = value; 
            }
        }

        /// <summary>
        /// Unlike the other properties it has no type converter or measure type, and the setter
        /// applies no range check.
        /// </summary>
        [LocalizedCategory("CAT_COMMON", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDisplayName("PR_MAX_DISPLAYED_MOVING_NAME", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        [LocalizedDescription("PR_MAX_DISPLAYED_MOVING_DESCR", "GALDELIO.CPro2DBase.UI.SettingsDiverse")]
        public int MaxDisplayedMoving
        {
            get
            {
                return myMaxDisplayedMoving;
            }

            set
            {
                myMaxDisplayedMoving = value;
            }
        }

        /// <summary>
        /// Loads each stored value that exists and leaves the rest at their current values, then
        /// lets the base class load its own settings.
        /// </summary>
        protected override void readSettings(PreferencesController thePreferencesController)
        {
            // With no controller none of this class's fields change, but the base class still gets
            // the null controller.
            if (thePreferencesController == null)
            {
                base.readSettings(thePreferencesController);
                return;
            }
            // Each key is checked with IsValueFound before reading, so a missing key keeps the
            // current field value.
            if (thePreferencesController.IsValueFound(CPCommon.SETTINGS_CURVE_COMBINE_TOL, SETTINGS_ID))
            {
                myCurveCombineTol = thePreferencesController.GetDoubleValue(CPCommon.SETTINGS_CURVE_COMBINE_TOL, SETTINGS_ID);
            }

            if (thePreferencesController.IsValueFound(CPCommon.SETTINGS_EDIT_PRECISION, SETTINGS_ID))
            {
                myEditPrecision = thePreferencesController.GetDoubleValue(CPCommon.SETTINGS_EDIT_PRECISION, SETTINGS_ID);
            }
            if (thePreferencesController.IsValueFound(CPCommon.SETTINGS_FIDUCIAL_DIAMETER, SETTINGS_ID))
            {
                myFiducialDiameter = thePreferencesController.GetDoubleValue(CPCommon.SETTINGS_FIDUCIAL_DIAMETER, SETTINGS_ID);
            }
            // Goes through the property setters here rather than the fields; the setters only
            // assign, so the result is the same.
            if (thePreferencesController.IsValueFound(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA, SETTINGS_ID))
            {
                ShowGeomInDataView = thePreferencesController.GetBoolValue(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA, SETTINGS_ID);
            }

            if (thePreferencesController.IsValueFound(CPCommon.SETTINGS_MAX_DISPLAYED_MOVING, SETTINGS_ID))
            {
                MaxDisplayedMoving = thePreferencesController.GetIntegerValue(CPCommon.SETTINGS_MAX_DISPLAYED_MOVING, SETTINGS_ID);
            }

            // Runs after this class's values are loaded, so the base class reads last.
            base.readSettings(thePreferencesController);
        }

        /// <summary>
        /// Stores all five values whether or not they changed, under the same keys readSettings
        /// looks up, so a later read gets them back.
        /// </summary>
        public override void WriteSettings(PreferencesController thePreferencesController)
        {
            // A null controller skips this class's values but is still passed on to the base
            // class.
            if (thePreferencesController != null)
            {
                thePreferencesController.SetValue(CPCommon.SETTINGS_CURVE_COMBINE_TOL, SETTINGS_ID, myCurveCombineTol);
                thePreferencesController.SetValue(CPCommon.SETTINGS_EDIT_PRECISION, SETTINGS_ID, myEditPrecision);
                thePreferencesController.SetValue(CPCommon.SETTINGS_FIDUCIAL_DIAMETER, SETTINGS_ID, myFiducialDiameter);
                thePreferencesController.SetValue(CPCommon.SETTINGS_SHOW_GEOM_IN_DATA, SETTINGS_ID, ShowGeomInDataView);
                thePreferencesController.SetValue(CPCommon.SETTINGS_MAX_DISPLAYED_MOVING, SETTINGS_ID, MaxDisplayedMoving);
            }
            base.WriteSettings(thePreferencesController);
        }
    }
}
