/*
 * Holds two length settings for Excellon import, a fiducial diameter and a pin-hole diameter, and
 * shows them in a settings panel. The constructor sets their defaults. readSettings replaces a
 * value only when the preferences controller reports one stored under its key. writeSettings
 * stores both values back under the same key and number pairs.
 */
using System;
using System.ComponentModel;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public class SettingsExcellon : SettingsObjectBase
    {
        private double myFiducialDiameter;
        private double myPinHoleDiameter;

        public SettingsExcellon(SettingsPanelController theTreePanelControll) : base(theTreePanelControll)
        {
            // Defaults until ReadSettings finds a stored value.
            myFiducialDiameter = 1.0;
            myPinHoleDiameter = 3.0;
        }

        /// <summary>
        /// These attributes give the panel a localized name, description and category, read from
        /// resource keys under this class's name. They also mark the value as a length converted
        /// through DoubleTypeConverter. PinHoleDiameter uses the same set of attributes.
        /// </summary>
        [LocalizedDisplayName("PR_FIDUCIAL_DIAMETER_NAME", "GALDELIO.CPro2DBase.UI.SettingsExcellon"),
         LocalizedDescription("PR_FIDUCIAL_DIAMETER_DESCR", "GALDELIO.CPro2DBase.UI.SettingsExcellon"),
         MeasureType(MeasureType.Length),
         LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsExcellon"),
         TypeConverter(typeof(DoubleTypeConverter))]
        public Double FiducialDiameter
        {
            get { return myFiducialDiameter; }
            // There is no range check, so zero or negative diameters are stored as given.
            set { myFiducialDiameter = value; }
        }

        [LocalizedDisplayName("PR_PIN_HOLE_DIAMETER_NAME", "GALDELIO.CPro2DBase.UI.SettingsExcellon"),
         LocalizedDescription("PR_PIN_HOLE_DIAMETER_DESCR", "GALDELIO.CPro2DBase.UI.SettingsExcellon"),
         MeasureType(MeasureType.Length),
         LocalizedCategory("CAT_IMPORT", "GALDELIO.CPro2DBase.UI.SettingsExcellon"),
         TypeConverter(typeof(DoubleTypeConverter))]
        public Double PinHoleDiameter
        {
            get { return myPinHoleDiameter; }
            set { myPinHoleDiameter = value; }
        }

        /// <summary>
        /// Each value is replaced only when its key is found, so a missing entry keeps the
        /// constructor default. A null controller leaves both values unchanged.
        /// </summary>
        protected override void  readSettings(PreferencesController thePreferencesController)
        {
 	        if(thePreferencesController != null)
            {
                if (thePreferencesController.IsValueFound("SettingsFile_Excellon_FiducialDiameter", 1058))
                    FiducialDiameter = thePreferencesController.GetDoubleValue("SettingsFile_Excellon_FiducialDiameter", 1058);
                if (thePreferencesController.IsValueFound("SettingsFile_Excellon_PinHoleDiameter", 1059))
                    PinHoleDiameter = thePreferencesController.GetDoubleValue("SettingsFile_Excellon_PinHoleDiameter", 1059);
            }
        }

        protected override void  writeSettings(PreferencesController thePreferencesController)
        {
 	         if(thePreferencesController != null)
                {
                    // Both values are written unconditionally, so a later readSettings call finds
                    // each of them and overrides the defaults.
                    thePreferencesController.SetValue("SettingsFile_Excellon_FiducialDiameter", 1058, FiducialDiameter);
                    thePreferencesController.SetValue("SettingsFile_Excellon_PinHoleDiameter", 1059, PinHoleDiameter);
                }
        }
    }
}
