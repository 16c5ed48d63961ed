/*
 * Shows the machine's mounting setup (vacuum table, underlay plate, MKHP plate, 2.5D fixture
 * plate) and camera lens type as localized properties, and copies them to and from the settings
 * object reached through UILogicController.InstanceRP.MachineController. ReadSettings fills the
 * properties from that object. WriteSettings compares the edited values with the stored ones
 * before copying them back. Every property setter stores its value and calls updateView, so
 * read-only and visibility flags follow each edit. The vacuum-table setter also keeps the MKHP
 * flag in step and may ask the user a question.
 */
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using System.Drawing.Design;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Shows all settings that are m/k3 model dependend in the settings panel
	/// </summary>
	internal partial class SettingsMachine : SettingsObjectBase
	{
		#region Ctors
		/// <summary>
		///  cTor
		/// </summary>
		public SettingsMachine(SettingsPanelController theTreePanelControll)
			:
			base(theTreePanelControll)
		{
			// Defaults are written to the backing fields, not the properties, so no setter runs
			// during construction: the vacuum setter would show the MKHP dialog for false, and
			// each setter would call updateView.
			this.myIsMKHPPlateMount = false;
            this.myMKHPPlateHeight = 6;

            this.myIsVacuumTableMount = false;
            this.myVacuumTableHeight = 15;
            this.myUnderlayPlateThickness = 2;

            this.myFixturePlate25DThickness = 0;

            this.myLensType = CameraLensType.Type0;
		}

		#endregion

		#region ReadSettings()
		/// <summary>
		/// Does nothing unless every link from the machine controller to PritalioSettings is
		/// non-null, so the panel then keeps its earlier values.
		/// </summary>
		public override void ReadSettings(PreferencesController thePreferencesController)
		{
            MachineLogicController thePritalio = UILogicController.InstanceRP.MachineController;

            if (thePritalio != null && thePritalio.Pritalio != null && 
                thePritalio.Pritalio.SettingsForPrefController != null && 
                thePritalio.Pritalio.SettingsForPrefController.PritalioSettings != null)
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings = thePritalio.Pritalio.SettingsForPrefController.PritalioSettings;
                

                // The field is set directly to skip the setter, which would ask the MKHP question
                // on false or clear the MKHP flag on true; the MKHP flag is read from
                // MaterialSettings below instead.
                this.myIsVacuumTableMount = theSettings.IsVacuumTableMounted;
                this.VacuumTableHeight = theSettings.VacuumTableHeight_mm;
                this.UnderlayPlateThickness = theSettings.UnderlayPlateThickness_mm;

                // Without MaterialSettings the MKHP and fixture values keep what they held before.
                if (theSettings.MaterialSettings != null)
                {
                    this.IsMKHPPlateMount = theSettings.MaterialSettings.IsMKHPPlateMounted;
                    this.MKHPPlateHeight = theSettings.MaterialSettings.MKHPPlateHeight_mm;
                    this.FixturePlate25DThickness = theSettings.MaterialSettings.Fixture25DPlateThickness_mm;
                }

                this.LensType = theSettings.Camera.LensType;
                
                // The setters above already refresh the view, but the vacuum flag was set through
                // its field, so this final call applies the read-only state that depends on it.
                this.updateView();
            }
		}
		#endregion

		#region WriteSettings()
		/// <summary>
		/// Uses the same null-chain guard as ReadSettings. All comparisons run before the values
		/// are copied back, because after the copy the stored values equal the edited ones and no
		/// change could be detected.
		/// </summary>
		public override void WriteSettings(PreferencesController thePreferencesController)
		{
            MachineLogicController thePritalio = UILogicController.InstanceRP.MachineController;

            if (thePritalio != null && thePritalio.Pritalio != null && thePritalio.Pritalio.SettingsForPrefController != null && thePritalio.Pritalio.SettingsForPrefController.PritalioSettings != null)
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings = thePritalio.Pritalio.SettingsForPrefController.PritalioSettings;

                // Only a change of the vacuum-mount state sets the camera focus distance to
                // surface to -1; height and thickness changes leave it alone.
                if (IsVacuumTableMount != theSettings.IsVacuumTableMounted)
                {
                    theSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                }

                // Any changed mounting value marks the process surface level as undefined. For
                // example, a stored vacuum table height of 15 edited to 16 clears the flag. The
                // three MaterialSettings values count only when MaterialSettings exists. Doubles
                // are compared exactly, so any difference counts.
                if (IsVacuumTableMount != theSettings.IsVacuumTableMounted ||
                    VacuumTableHeight != theSettings.VacuumTableHeight_mm ||
                    UnderlayPlateThickness != theSettings.UnderlayPlateThickness_mm ||
                    (theSettings.MaterialSettings != null &&
                     (FixturePlate25DThickness != theSettings.MaterialSettings.Fixture25DPlateThickness_mm ||
                      MKHPPlateHeight != theSettings.MaterialSettings.MKHPPlateHeight_mm ||
                      IsMKHPPlateMount != theSettings.MaterialSettings.IsMKHPPlateMounted)))
                {
                    UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;
                }

                theSettings.IsVacuumTableMounted = IsVacuumTableMount;
                theSettings.VacuumTableHeight_mm = VacuumTableHeight;
                theSettings.UnderlayPlateThickness_mm = UnderlayPlateThickness;

                if (theSettings.MaterialSettings != null)
                {
                    theSettings.MaterialSettings.IsMKHPPlateMounted = IsMKHPPlateMount;
                    theSettings.MaterialSettings.MKHPPlateHeight_mm = MKHPPlateHeight;
                    theSettings.MaterialSettings.Fixture25DPlateThickness_mm = FixturePlate25DThickness;
                }

                // SaveSettings is called here only when the lens type differs. The other values
                // are written into the settings object but are not saved by this method.
                if (theSettings.Camera.LensType != this.LensType)
                {
                    theSettings.Camera.LensType = this.LensType;
                    thePritalio.Pritalio.Camera.UpdateLensType();
                    theSettings.SaveSettings();
                }
            }
		}
		#endregion

        #region update view
        /// <summary>
        /// Aktualisiert Schreibschutz und Sichtbarkeit der Eigenschaften
        /// </summary>
        private void updateView()
        {
            // The underlay plate thickness is locked while the vacuum table is mounted. The 2.5D
            // fixture thickness is editable only for a 3D job.
            this.GetPropertyAttribute("UnderlayPlateThickness").IsReadOnly = this.IsVacuumTableMount;            
            this.GetPropertyAttribute("FixturePlate25DThickness").IsReadOnly = !MachineProcessDatas.Is3DJob;

            // LensType is hidden when the default camera availability is Unknown, or when the
            // settings report HasCamera Off. It is shown in every other case, including when the
            // machine controller or its Pritalio is null.
            MachineLogicController thePritalio = UILogicController.InstanceRP.MachineController;
            if (thePritalio != null && thePritalio.Pritalio != null && 
                (thePritalio.Pritalio.DefaultCameraAvailability == OptionState.Unknown ||
                 (thePritalio.Pritalio.SettingsForPrefController != null &&
                  thePritalio.Pritalio.SettingsForPrefController.PritalioSettings != null &&
                  thePritalio.Pritalio.SettingsForPrefController.PritalioSettings.Camera.HasCamera == TripleState.Off)))
            { 
                this.GetPropertyAttribute("LensType").IsBrowsable = false;
            }
            else
            {
                this.GetPropertyAttribute("LensType").IsBrowsable = true;
            }

            this.refresh();
        }
        #endregion

        #region Localization
        #region IsVacuumTableMount
        /// <summary>
        /// Backing field for IsVacuumTableMount; ReadSettings and the constructor write it directly
        /// to bypass the setter's side effects.
        /// </summary>
        private bool myIsVacuumTableMount;
		[LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_VACUUM_TABLE_MOUNT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_VACUUM_TABLE_MOUNT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool IsVacuumTableMount
        {
            get { return this.myIsVacuumTableMount; }
            set 
            {
                // The question is asked on every assignment of false, even when the value is
                // already false. Answering Yes sets the MKHP flag before the vacuum flag changes.
                if (value == false)
                {
                   if (System.Windows.Forms.DialogResult.Yes == CProMessageBox.ShowDialog(TranslationController.tr("MSG_MKHP_IS_MOUNTED", this), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                   {
                       IsMKHPPlateMount = true;
                   }
                }

                this.myIsVacuumTableMount = value;

                // Mounting the vacuum table clears the MKHP flag, so this setter never leaves both
                // flags true.
                if (value)
                {
                    this.IsMKHPPlateMount = false;
                }

                this.updateView();
            }
        }
        #endregion

        #region VacuumTableHeight
        /// <summary>
        /// Holds the value of VacuumTableHeight_mm; defaults to 15 until ReadSettings runs.
        /// </summary>
        private double myVacuumTableHeight;
		[LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_VACUUM_TABLE_HEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_VACUUM_TABLE_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.L)]
        public double VacuumTableHeight
        {
            get { return this.myVacuumTableHeight; }
            set 
            {
                this.myVacuumTableHeight = value;
                this.updateView();
            }
        }
        #endregion

        #region UnderlayPlateThickness
        /// <summary>
        /// Holds the value of UnderlayPlateThickness_mm; defaults to 2. updateView makes it
        /// read-only while the vacuum table is mounted.
        /// </summary>
        private double myUnderlayPlateThickness;
		[LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_UNDERLAY_PLATE_THICKNESS_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_UNDERLAY_PLATE_THICKNESS_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.L)]
        public double UnderlayPlateThickness
        {
            get { return this.myUnderlayPlateThickness; }
            set 
            {
                this.myUnderlayPlateThickness = value;
                this.updateView();
            }
        }
        #endregion

        #region LensType
        /// <summary>
        /// Copied to and from Camera.LensType; in WriteSettings a change also triggers
        /// Camera.UpdateLensType and a save. Whether the property is shown is decided in
        /// updateView.
        /// </summary>
        private CameraLensType myLensType;
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_LENS_TYPE_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LENS_TYPE_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public CameraLensType LensType
        {
            get { return this.myLensType; }
            set
            {
                this.myLensType = value;
                this.updateView();
            }
        }
        #endregion

        #region FixturePlate25DThickness
        /// <summary>
        /// Holds the value of MaterialSettings.Fixture25DPlateThickness_mm; defaults to 0 and is
        /// editable only for 3D jobs.
        /// </summary>
        private double myFixturePlate25DThickness;
		[LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_25D_FIXTURE_PLATE_THICKNESS_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_25D_FIXTURE_PLATE_THICKNESS_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.L)]
        public double FixturePlate25DThickness
        {
            get { return this.myFixturePlate25DThickness; }
            set 
            {
                this.myFixturePlate25DThickness = value;
                this.updateView();
            }
        }
        #endregion

       #region IsMKHPPlateMount
        /// <summary>
        /// Set by the user, by ReadSettings from MaterialSettings, or by the vacuum-table setter,
        /// which clears it on mount and may set it on unmount.
        /// </summary>
        private bool myIsMKHPPlateMount;
		[LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_MKHP_PLATE_MOUNT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_MKHP_PLATE_MOUNT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool IsMKHPPlateMount
        {
            get { return this.myIsMKHPPlateMount; }
            set
            {
                this.myIsMKHPPlateMount = value;
                this.updateView();                
            }
        }
        #endregion

        #region MKHPPlateHeight
        /// <summary>
        /// Holds the value of MaterialSettings.MKHPPlateHeight_mm; defaults to 6 until ReadSettings
        /// runs.
        /// </summary>
        private double myMKHPPlateHeight;
		[LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_MKHP_PLATE_HEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_MKHP_PLATE_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.L)]
        public double MKHPPlateHeight
        {
            get { return this.myMKHPPlateHeight; }
            set
            {
                this.myMKHPPlateHeight = value;
                this.updateView();
            }
        }
        #endregion
        #endregion
    }
}
