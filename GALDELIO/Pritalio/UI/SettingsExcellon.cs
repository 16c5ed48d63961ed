/*
 * Two diameters for Excellon import live in a settings object shown in a property grid, and they
 * are kept in step with stored preferences under the "Excellon" section. ReadSettings replaces a
 * diameter only when its stored entry exists, so a missing entry keeps the constructor value.
 * WriteSettings stores both values every time.
 */
using GALDELIO.Core.UI.Common;
using System.ComponentModel;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;


namespace GALDELIO.Pritalio.UI
{
    internal class SettingsExcellon : SettingsObjectBase
    {
        private double m_FiducialDiameter;
        private double m_PinHoleDiameter;

        #region Public Contructor
        public SettingsExcellon(SettingsPanelController theTreePanelControll) : base(theTreePanelControll)
        {
            // These starting values, 1.0 and 3.0, are what the grid shows until ReadSettings finds
            // stored entries that replace them.
            m_FiducialDiameter = 1.0;
            m_PinHoleDiameter = 3.0;
        }
        #endregion

        /// <summary>
        /// The attributes control how the property appears in the grid: the localized name,
        /// category and description keys, a double converter and a large-length measure type.
        /// </summary>
        [LocalizedDisplayName("PR_FIDUCIAL_DIAMETER_NAME", "SettingsExcellon")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedCategory("CAT_IMPORT", "SettingsExcellon")]
        [LocalizedDescription("PR_FIDUCIAL_DIAMETER_DESCR", "SettingsExcellon")]
        [MeasureType(MeasureType.LengthLarge)]
        public double FiducialDiameter
        {
            get { return m_FiducialDiameter; }
            set { m_FiducialDiameter = value; }

        }

        [LocalizedDisplayName("PR_PIN_HOLE_DIAMETER_NAME", "SettingsExcellon")]
        [MeasureType(MeasureType.LengthLarge)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedCategory("CAT_IMPORT", "SettingsExcellon")]
        [LocalizedDescription("PR_PIN_HOLE_DIAMETER_DESCR", "SettingsExcellon")]
        public double PinHoleDiameter
        {
            get { return m_PinHoleDiameter; }
            set { m_PinHoleDiameter = value; }
        }

        public override void ReadSettings(PreferencesController thePreferencesController)
        {
            // A null controller leaves both diameters as they are, with no error.
            if (thePreferencesController != null)
            {
                // The presence check comes before GetDoubleValue, so an absent entry keeps the
                // current value instead of replacing it.
                if (thePreferencesController.IsValueFound("Excellon", (int)Parameter.FiducialDiameterExcellon))
                {
                    FiducialDiameter = thePreferencesController.GetDoubleValue("Excellon", (int)Parameter.FiducialDiameterExcellon);
                }
                if (thePreferencesController.IsValueFound("Excellon", (int)Parameter.PinHoleDiameterExcellon))
                {
                    PinHoleDiameter = thePreferencesController.GetDoubleValue("Excellon", (int)Parameter.PinHoleDiameterExcellon);
                }
            }
        }

        public override void WriteSettings(PreferencesController thePreferencesController)
        {
            if (thePreferencesController != null)
            {
                // Both entries are written whether or not they existed when read, so a later
                // ReadSettings finds both.
                thePreferencesController.SetValue("Excellon", (int)Parameter.FiducialDiameterExcellon, FiducialDiameter);
                thePreferencesController.SetValue("Excellon", (int)Parameter.PinHoleDiameterExcellon, PinHoleDiameter);
            }
        }
    }
}
