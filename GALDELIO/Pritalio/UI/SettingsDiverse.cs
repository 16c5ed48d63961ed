/*
 * Extends the 2D base page's miscellaneous settings with read-topography grid spacing, spike
 * defaults, circular-arc approximation and three toolpath length limits, all shown as editable
 * properties. Each property carries component-model attributes that choose its converter and unit
 * kind and look up its localized category, name and description under this class's full name. The
 * values live in private fields. readSettings fills them from a PreferencesController after the
 * base class has loaded its own values, and WriteSettings stores them back under the same numeric
 * keys. MaxRemainingSize is the only property whose setter changes what it is given.
 */
using System;
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Derives from the base page of the same name, so the base settings and the ones added here
    /// are loaded and saved together through the two overridden methods.
    /// </summary>
    class SettingsDiverse : GALDELIO.CPro2DBase.UI.SettingsDiverse
    {
        /// <summary>
        /// Backing fields for the properties below; the constructor sets none of them, so the
        /// doubles start at zero and the flag at false until readSettings finds stored values.
        /// </summary>
        double myReadTopography_GridDistanceX_mm;
        double myReadTopography_GridDistanceY_mm;

        double myDefaultSpikeWidth;
        double myDefaultSpikeAngle;
        Boolean myIsCircularArcApprox;

        double myMaxJoinablePinLength;
        double myMaxRemainingSize;
        double myMaxCuttingLinkLength;

        /// <summary>
        /// Passes the panel controller straight to the base constructor and initialises nothing of
        /// its own.
        /// </summary>
        public SettingsDiverse(SettingsPanelController theTreePanelControll)
            : base(theTreePanelControll)
        {
        }

        #region Properties
        /// <summary>
        /// Re-exposes the base class's FiducialDiameter under this page's category and localized
        /// texts; it keeps no field or preference key here, so loading and saving it is left to the
        /// base methods.
        /// </summary>
        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_FIDUCIAL", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_DIAMETER_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_DIAMETER_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double FiducialDiameter
        {
            // the 2D base page's fiducial diameter, which the fiducial operations read
            get { return base.FiducialDiameter; }
            set { base.FiducialDiameter = value; }
        }

        /// <summary>
        /// The two grid distances use Length as their measure type and are stored as given, with no
        /// range check.
        /// </summary>
        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_READ_TOPOGRAPHY", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_READ_TOPOGRAPHY_GRID_DISTANCE_X_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_READ_TOPOGRAPHY_GRID_DISTANCE_X_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double ReadTopography_GridDistanceX_mm
        {
            get { return myReadTopography_GridDistanceX_mm; }
            set { myReadTopography_GridDistanceX_mm = value; }
        }

        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_READ_TOPOGRAPHY", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_READ_TOPOGRAPHY_GRID_DISTANCE_Y_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_READ_TOPOGRAPHY_GRID_DISTANCE_Y_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double ReadTopography_GridDistanceY_mm
        {
            get { return myReadTopography_GridDistanceY_mm; }
            set { myReadTopography_GridDistanceY_mm = value; }
        }

        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_RDEFAULTE_SPIKE_WIDTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_DEFAULTE_SPIKE_WIDTH_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double DefaultSpikeWidth
        {
            get { return myDefaultSpikeWidth; }
            set { myDefaultSpikeWidth = value; }
        }

        /// <summary>
        /// Marked with MeasureType.Angle rather than Length, so its value is typed as an angle,
        /// unlike its sibling DefaultSpikeWidth.
        /// </summary>
        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Angle),
        LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_RDEFAULTE_SPIKE_ANGLE_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_DEFAULTE_SPIKE_ANGLE_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double DefaultSpikeAngle
        {
            get { return myDefaultSpikeAngle; }
            set { myDefaultSpikeAngle = value; }
        }

        /// <summary>
        /// The only flag on the page, so it uses LocalizedBooleanConverter and has no MeasureType
        /// attribute.
        /// </summary>
        [TypeConverter(typeof(LocalizedBooleanConverter)),
        LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_CIRCULAR_ARC_APPROXIMATION_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_CIRCULAR_ARC_APPROXIMATION_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public Boolean IsCircularArcApprox
        {
            get { return myIsCircularArcApprox; }
            set { myIsCircularArcApprox = value; }
        }

        /// <summary>
        /// This setter and the one for MaxCuttingLinkLength accept any double unchanged, including
        /// zero and negative values.
        /// </summary>
        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_MAX_JOINABLE_PIN_LENGTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_MAX_JOINABLE_PIN_LENGTH_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double MaxJoinablePinLength
        {
            get { return myMaxJoinablePinLength; }
            set { myMaxJoinablePinLength = value; }
        }

        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_MAXIMUM_SIZE_PART_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_MAXIMUM_SIZE_PART", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double MaxRemainingSize
        {
            get { return myMaxRemainingSize; }
            set
            {
                // Caps the value at 1000: setting 1500 stores 1000, while 1000 or anything below
                // it, zero and negatives included, is stored as given. Because readSettings
                // assigns through this setter, a stored preference above 1000 is clamped on load,
                // and WriteSettings then saves the clamped value.
                value = (value > 1000) ? 1000 : value;
                myMaxRemainingSize = value;
            }
        }

        [TypeConverter(typeof(DoubleTypeConverter)),
        MeasureType(MeasureType.Length),
        LocalizedCategory("CAT_TOOLPATH_GENERATION", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDescription("PR_MAX_CUTTING_LINK_LENGTH_DESCR", "GALDELIO.Pritalio.UI.SettingsDiverse"),
        LocalizedDisplayName("PR_MAX_CUTTING_LINK_LENGTH_NAME", "GALDELIO.Pritalio.UI.SettingsDiverse")]
        public double MaxCuttingLinkLength
        {
            get { return myMaxCuttingLinkLength; }
            set { myMaxCuttingLinkLength = value; }
        }
        #endregion Properties

        /// <summary>
        /// Loads the base settings first, then reads each key of this page only when the controller
        /// is non-null and reports that the value was found. A missing key leaves the current field
        /// value untouched, which is zero or false on a fresh object.
        /// </summary>
        protected override void readSettings(PreferencesController thePreferencesController)
        {
            base.readSettings(thePreferencesController);

            // The two grid distances are assigned to their fields directly, while the other six
            // keys go through the property setters. Only MaxRemainingSize's cap makes that
            // difference visible.
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2019))  myReadTopography_GridDistanceX_mm = thePreferencesController.GetDoubleValue(null, 2019);
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2020))  myReadTopography_GridDistanceY_mm = thePreferencesController.GetDoubleValue(null, 2020);
            // Key 1038 is the only one read with GetBoolValue; every other key on this page is
            // read as a double.
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 1038))  IsCircularArcApprox = thePreferencesController.GetBoolValue(null, 1038);
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2008))  MaxJoinablePinLength = thePreferencesController.GetDoubleValue(null, 2008);
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2009))  MaxCuttingLinkLength = thePreferencesController.GetDoubleValue(null, 2009);
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2010))  MaxRemainingSize = thePreferencesController.GetDoubleValue(null, 2010);
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2011))  DefaultSpikeWidth = thePreferencesController.GetDoubleValue(null, 2011);
            if ((null != thePreferencesController) && thePreferencesController.IsValueFound(null, 2012))  DefaultSpikeAngle = thePreferencesController.GetDoubleValue(null, 2012);
        }

        /// <summary>
        /// Saves the base settings first, then writes all eight values of this page whether or not
        /// readSettings ever found them, so values still at their default of zero or false are
        /// stored as well. With a null controller the base call still runs, but every write below
        /// is skipped.
        /// </summary>
        public override void WriteSettings(PreferencesController thePreferencesController)
        {
            base.WriteSettings(thePreferencesController);

            // These keys must stay identical to the ones readSettings looks up, otherwise a saved
            // value would not be found on the next load and the field would keep its default.
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 1038, IsCircularArcApprox);
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2008, MaxJoinablePinLength);
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2009, MaxCuttingLinkLength);
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2010, MaxRemainingSize);
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2011, DefaultSpikeWidth);
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2012, DefaultSpikeAngle);
            // The grid distances are written straight from their fields, mirroring how
            // readSettings assigns them.
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2019, myReadTopography_GridDistanceX_mm);
            if (null != thePreferencesController) thePreferencesController.SetValue(null, 2020, myReadTopography_GridDistanceY_mm);
        }
    }
}
