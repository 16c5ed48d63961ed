/*
 * Shows machine preferences in a property grid and copies some of them between the grid and the
 * machine's settings object. readSettings pulls table, plate, material and lens values out of
 * those settings. writeSettings pushes them back and, when the relevant geometry changed, also
 * resets the camera focus distance and the defined surface level. Every property setter stores its
 * backing field and then calls updateView, which sets the browsable and read-only flags of several
 * entries from the machine's options and refreshes the grid. Some setters link two entries:
 * mounting the vacuum table clears the MKHP plate flag, and turning on TPC or TMC switches the
 * other one off.
 */
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;


namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Handles the preference settings of the machine
    /// </summary>
    internal partial class SettingsMachine : SettingsObjectBase
    {
		/// <summary>
		/// Only does anything when the whole chain from the Pritalio controller down to
		/// PritalioSettings exists; otherwise the grid keeps its current values, such as the
		/// constructor defaults. Most values go through property setters, so updateView runs
		/// several times while loading before the explicit call at the end.
		/// </summary>
		protected override void readSettings(PreferencesController thePreferencesController)
		{
            // Uses the Pritalio-specific controller property, while updateView's first lookup
            // casts the generic MachineController instead.
            MachineLogicController thePritalio = UILogicController.InstanceRP.MachineControllerPritalio;

            if (thePritalio != null && thePritalio.Pritalio != null && 
                thePritalio.Pritalio.SettingsForPrefController != null && 
                thePritalio.Pritalio.SettingsForPrefController.PritalioSettings != null)
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings = thePritalio.Pritalio.SettingsForPrefController.PritalioSettings;
                

                // Written to the field, not the property, so loading neither raises the removal
                // dialog nor forces IsMKHPPlateMount to false; the MKHP flag is loaded a few lines
                // later with its stored value.
                this.myIsVacuumTableMount = theSettings.IsVacuumTableMounted;
                // The height is read from the XmlBackward field, and writeSettings stores it back
                // into that same field.
                this.VacuumTableHeight = theSettings.XmlBackwardVacuumTableHeight_mm;
                this.UnderlayPlateThickness = theSettings.Dimensions.UnderlayPlateThickness_mm;

                // Material is optional; when it is null the MKHP flag, MKHP height and fixture
                // thickness keep what the grid already held, for example the constructor values
                // false, 6 and 0.
                if (theSettings.Material != null)
                {
                    this.IsMKHPPlateMount = theSettings.Material.IsMKHPPlateMounted;
                    this.MKHPPlateHeight = theSettings.Material.MKHPPlateHeight_mm;
                    this.FixturePlate25DThickness = theSettings.Material.Fixture25DPlateThickness_mm;
                }

                // Loaded through the property; writeSettings later compares this value with the
                // stored lens type to decide on recalibration.
                this.LensType = theSettings.Camera.LensType;
                
                this.updateView();
            }
		}

		/// <summary>
		/// Uses the same null-chain guard as readSettings. Every comparison with the stored
		/// settings runs before any assignment, because once the grid values are copied in, all of
		/// them would compare equal and neither the focus reset nor the surface-level reset would
		/// fire.
		/// </summary>
		protected override void writeSettings(PreferencesController thePreferencesController)
		{
            MachineLogicController thePritalio = UILogicController.InstanceRP.MachineControllerPritalio;

            if (thePritalio != null && thePritalio.Pritalio != null && thePritalio.Pritalio.SettingsForPrefController != null && thePritalio.Pritalio.SettingsForPrefController.PritalioSettings != null)
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings = thePritalio.Pritalio.SettingsForPrefController.PritalioSettings;

                // A change of the vacuum mount state marks the camera's focus distance to the
                // surface as -1.
                if (IsVacuumTableMount != theSettings.IsVacuumTableMounted)
                {
                    theSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
                }

                // Any change in mount state, table height or underlay thickness, or, when Material
                // exists, in the three material values, clears IsSurfaceLevelDefined on the shared
                // process data. Example: the stored underlay thickness is 2 and the grid holds 3,
                // so the flag goes false even if nothing else differs.
                if (IsVacuumTableMount != theSettings.IsVacuumTableMounted ||
                    VacuumTableHeight != theSettings.XmlBackwardVacuumTableHeight_mm ||
                    UnderlayPlateThickness != theSettings.Dimensions.UnderlayPlateThickness_mm ||
                    (theSettings.Material != null &&
                     (FixturePlate25DThickness != theSettings.Material.Fixture25DPlateThickness_mm ||
                      MKHPPlateHeight != theSettings.Material.MKHPPlateHeight_mm ||
                      IsMKHPPlateMount != theSettings.Material.IsMKHPPlateMounted)))
                {
                    UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;
                }

                // Grid values overwrite the settings whether or not they changed; the material
                // values are written only when Material is present.
                theSettings.IsVacuumTableMounted = IsVacuumTableMount;
                theSettings.XmlBackwardVacuumTableHeight_mm = VacuumTableHeight;
                theSettings.Dimensions.UnderlayPlateThickness_mm = UnderlayPlateThickness;

                if (theSettings.Material != null)
                {
                    theSettings.Material.IsMKHPPlateMounted = IsMKHPPlateMount;
                    theSettings.Material.MKHPPlateHeight_mm = MKHPPlateHeight;
                    theSettings.Material.Fixture25DPlateThickness_mm = FixturePlate25DThickness;
                }

                // Only a lens type change leads to recalibration and a save here. The new lens
                // type is stored before UpdateCalibrationFactor is called, and SaveSettings is
                // called only inside this branch.
                if (theSettings.Camera.LensType != this.LensType)
                {
                    theSettings.Camera.LensType = this.LensType;
                    thePritalio.Pritalio.Camera.UpdateCalibrationFactor();
                    theSettings.SaveSettings();
                }
            }
		}

        
                        /// <summary>
                        /// Backing field that readSettings writes directly to skip the dialog and
                        /// MKHP reset in the IsVacuumTableMount setter.
                        /// </summary>
                        private bool myIsVacuumTableMount;
        
                private double myUnderlayPlateThickness;
        
                /// <summary>
                /// Starts at CameraLensType.Default and is replaced by the stored lens type in
                /// readSettings.
                /// </summary>
                private CameraLensType myLensType;
        
                private double myFixturePlate25DThickness;
        
               private bool myIsMKHPPlateMount;
        
                private double myMKHPPlateHeight;

        /// <summary>
        /// Backing fields for the other grid entries. Except for the vacuum table height,
        /// readSettings and writeSettings do not touch them, so they hold only what the grid sets
        /// or their type defaults.
        /// </summary>
        private double myVacuumTableHeight;
        private bool myIsVacuumCleanerMonitored;
        private double mySinterPlateThickness;
        private CameraType myCamType;
        private double myEndMillOffset;
        private double myFreeDriveHeight;
        private double myRfEndMillOffset;
        private bool myPerformToolFineAdjustment;
        private double myToleranceFineAdjustment;
        private bool myUseManualAdjustmentForMicroCutter;
        private double myVacuumCleanerFollowUpTime;
        private Point2D myLaserOffset;
        private double myLaserFocusHeight;
        private double myLaserFocusRadius;
        private bool myTPCEnabled;
        /// <summary>
        /// TPCEnabled's setter clears this field directly, and ToolMountingCheckEnabled's setter
        /// clears myTPCEnabled, so after either setter runs the two are not both true.
        /// </summary>
        private bool m_ToolMountingCheckEnabled;
        private bool myLostStepCheckEnabled;
        private bool myLostStepCheckIIEnabled;
        private bool myContourDustBuster;
        private bool myKeepToolDuringOpticalAlignment;
        /// <summary>
        /// Assigned once by the static constructor and read by MachineConfigGroup.
        /// </summary>
        private static string MachineConfigPrefix;

		/// <summary>
		/// Sets starting values for the six values that readSettings loads. They are in the same
		/// units as the _mm settings fields that replace them. Every other field keeps its type
		/// default.
		/// </summary>
		public SettingsMachine(SettingsPanelController theTreePanelControll)
			:
			base(theTreePanelControll)
		{
			// Defaults hold until readSettings copies the machine values in.
			this.myIsMKHPPlateMount = false;
            this.myMKHPPlateHeight = 6;

            this.myIsVacuumTableMount = false;
            this.myVacuumTableHeight = 15;
            this.myUnderlayPlateThickness = 2;

            this.myFixturePlate25DThickness = 0;

            this.myLensType = CameraLensType.Default;
		}

        /// <summary>
        /// Declared outside the Public Properties region but works like the others: it stores the
        /// value, then calls updateView.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_VACUUM_TABLE_HEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_VACUUM_TABLE_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Distance)]
        public double VacuumTableHeight
        {
            get { return this.myVacuumTableHeight; }
            set
            {
                this.myVacuumTableHeight = value;
                // Recomputes the visibility flags and refreshes the grid; every property setter in
                // this class ends this way.
                this.updateView();
            }
        }
        #region Public Properties

        /// <summary>
        /// Is the vacuum cleaner system monitored in respect of exhausting airflow
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_VACUUM_CLEANER_MONITOR_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_VACUUM_CLEANER_MONITOR_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool IsVacuumCleanerMonitored
        {
            // updateView makes this entry read-only unless the current job is a 3D job.
            get { return myIsVacuumCleanerMonitored; }
            set
            {
                myIsVacuumCleanerMonitored = value;
                updateView();
            }
        }

        /// <summary>
        /// Is the suction base mounted on the 2.5D suction plate
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_VACUUM_TABLE_MOUNT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_VACUUM_TABLE_MOUNT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool IsVacuumTableMount
        {
            get { return myIsVacuumTableMount; }
            set
            {
                // Clearing the mount asks the user a yes/no question, and Yes turns on
                // IsMKHPPlateMount. The question comes up on every false assignment, even when the
                // value was already false.
                if (!value)
                {
                    if (DialogResult.Yes == CProMessageBox.ShowDialog(GALDELIO.Core.Utility.TranslationController.tr("SE_REMOVE_VACUUM_SUCTION_BASE", this), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        IsMKHPPlateMount = true;
                    }
                }

                // Stored before the MKHP reset below, so the updateView call inside the
                // IsMKHPPlateMount setter already sees the new mount state.
                myIsVacuumTableMount = value;

                // Setting true always forces IsMKHPPlateMount to false. updateView then makes this
                // entry read-only while it is true.
                if (true == value)
                {
                    IsMKHPPlateMount = false;
                }

                updateView();
            }
        }

        /// <summary>
        /// Entered as a distance through DoubleTypeConverter; no code in this class reads it from
        /// or writes it to the machine settings.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [MeasureType(MeasureType.Distance)]
        [LocalizedDisplayName("PR_SINTER_PLATE_HEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_SINTER_PLATE_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double SinterPlateThickness
        {
            get { return mySinterPlateThickness; }
            set
            {
                mySinterPlateThickness = value;
                updateView();
            }
        }

        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [MeasureType(MeasureType.Distance)]
        [LocalizedDisplayName("PR_UNDERLAY_PLATE_THICKNESS_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_UNDERLAY_PLATE_THICKNESS_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double UnderlayPlateThickness
        {
            // Loaded from and written back to Dimensions.UnderlayPlateThickness_mm, and a change
            // clears the surface-level flag in writeSettings.
            get { return myUnderlayPlateThickness; }
            set
            {
                myUnderlayPlateThickness = value;
                updateView();
            }
        }

        /// <summary>
        /// updateView hides this entry together with LensType when the camera option is
        /// NotAvailable or the settings report HasCamera as True.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_CAM_TYPE_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_CAM_TYPE_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public CameraType CamType
        {
            get { return myCamType; }
            set
            {
                myCamType = value;
                updateView();
            }
        }
        
        /// <summary>
        /// The only grid value whose change makes writeSettings recalibrate the camera and save the
        /// settings.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_LENS_TYPE_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LENS_TYPE_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public CameraLensType LensType        
        {
            get { return myLensType; }
            set
            {
                myLensType = value;
                updateView();
            }
        }

        /// <summary>
        /// Kept in Material; a change clears the surface-level flag only when Material is present.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [MeasureType(MeasureType.Distance)]
        [LocalizedDisplayName("PR_25D_FIXTURE_PLATE_THICKNESS_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_25D_FIXTURE_PLATE_THICKNESS_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double FixturePlate25DThickness
        {
            get { return myFixturePlate25DThickness; }
            set
            {
                myFixturePlate25DThickness = value;
                updateView();
            }
        }

        /// <summary>
        /// The IsVacuumTableMount setter also changes this property; setting it here leaves the
        /// vacuum flag untouched.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_MKHP_PLATE_MOUNT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_MKHP_PLATE_MOUNT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool IsMKHPPlateMount
        {
            get { return myIsMKHPPlateMount; }
            set
            {
                myIsMKHPPlateMount = value;
                updateView();
            }
        }

        /// <summary>
        /// Default of 6 until readSettings loads Material.MKHPPlateHeight_mm.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [MeasureType(MeasureType.Distance)]
        [LocalizedDisplayName("PR_MKHP_PLATE_HEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_MKHP_PLATE_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double MKHPPlateHeight
        {
            get { return myMKHPPlateHeight; }
            set
            {
                myMKHPPlateHeight = value;
                updateView();
            }
        }

        /// <summary>
        /// updateView makes this entry browsable, unless its camera branch has already returned.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_ENDMILL_OFFSET_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_ENDMILL_OFFSET_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [MeasureType(MeasureType.Distance)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double EndMillOffset
        {
            get { return myEndMillOffset; }
            set
            {
                myEndMillOffset = value;
                updateView();
            }
        }

        /// <summary>
        /// Entered as a distance; no code in this class reads or writes its machine settings value.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_FREEDRIVEHEIGHT_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_FREEDRIVEHEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Distance)]
        public double FreeDriveHeight
        {
            get { return myFreeDriveHeight; }
            set
            {
                myFreeDriveHeight = value;
                updateView();
            }
        }

        /// <summary>
        /// Browsable only when updateView finds a tool sensor on the milling depth adjuster.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_RF_ENDMILL_OFFSET_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_RF_ENDMILL_OFFSET_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Distance)]
        public double RfEndMillOffset
        {
            get { return myRfEndMillOffset; }
            set
            {
                myRfEndMillOffset = value;
                updateView();
            }
        }

        /// <summary>
        /// Shown or hidden with the same tool sensor flag as RfEndMillOffset.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_FINE_ADJUSTMENT", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_FINE_ADJUSTMENT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public bool PerformToolFineAdjustment
        {
            get { return myPerformToolFineAdjustment; }
            set
            {
                myPerformToolFineAdjustment = value;
                updateView();
            }
        }

        /// <summary>
        /// Also tied to the tool sensor flag; entered as a distance through DoubleTypeConverter.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_TOLERANCE_FINE_ADJUSTMENT", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_TOLERANCE_FINE_ADJUSTMENT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Distance)]
        public double ToleranceFineAdjustment
        {
            get { return myToleranceFineAdjustment; }
            set
            {
                myToleranceFineAdjustment = value;
                updateView();
            }
        }

        /// <summary>
        /// Plain boolean entry with no converter attribute, so the grid uses its default bool
        /// display.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_MANUALADJUSTMENTFORMICROCUTTER_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_MANUALADJUSTMENTFORMICROCUTTER_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public bool UseManualAdjustmentForMicroCutter
        {
            get { return myUseManualAdjustmentForMicroCutter; }
            set
            {
                myUseManualAdjustmentForMicroCutter = value;
                updateView();
            }
        }
        

        /// <summary>
        /// Marked as MeasureType.Time rather than Distance; backed by myVacuumCleanerFollowUpTime.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_VACUUM_FOLLOW_UP_TIME_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_VACUUM_FOLLOW_UP_TIME_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [MeasureType(MeasureType.Time)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        public double VacuumSystemFollowUpTime
        {
            get { return myVacuumCleanerFollowUpTime; }
            set
            {
                myVacuumCleanerFollowUpTime = value;
                updateView();
            }
        }
        

        /// <summary>
        /// updateView sets this entry's read-only flag from the laser availability result.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_LASER_OFFSET", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LASER_OFFSET_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public Point2D LaserOffset
        {
            get { return myLaserOffset; }
            set
            {
                myLaserOffset = value;
                updateView();
            }
        }

        /// <summary>
        /// Browsable only when the default laser option is Available.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDisplayName("PR_LASER_FOCUS_HEIGHT", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LASER_FOCUS_HEIGHT_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public double LaserFocusHeight
        {
            get { return myLaserFocusHeight; }
            set
            {
                myLaserFocusHeight = value;
                updateView();
            }
        }

        /// <summary>
        /// Shown or hidden together with LaserFocusHeight.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_LASER_FOCUS_RADIUS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LASER_FOCUS_RADIUS_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public double LaserFocusRadius
        {
            get { return myLaserFocusRadius; }
            set
            {
                myLaserFocusRadius = value;
                updateView();
            }
        }

        

        /// <summary>
        /// This entry and ToolMountingCheckEnabled are made browsable in service mode or on any
        /// machine type other than PritalioX101_TDS.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_TPC", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_TPC_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public bool TPCEnabled
        {
            get { return myTPCEnabled; }
            set
            {
                myTPCEnabled = value;
                // Turning TPC on clears the tool mounting check field directly instead of through
                // its property, so the two setters do not call each other and updateView runs
                // once. Turning it off leaves the other check unchanged.
                if (true == myTPCEnabled)
                {
                    m_ToolMountingCheckEnabled = false;
                }
                
                updateView();
            }
        }

        /// <summary>
        /// Hidden for PritalioX101_TDS outside service mode; in every other case updateView leaves
        /// its flag as it was.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_LOST_STEP_CHECK", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LOST_STEP_CHECK_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public bool LostStepCheckEnabled
        {
            get { return myLostStepCheckEnabled; }
            set
            {
                myLostStepCheckEnabled = value;
                updateView();
            }
        }
        

        /// <summary>
        /// Follows the same visibility rule as LostStepCheckEnabled.
        /// </summary>
        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_LOST_STEP_CHECKII", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_LOST_STEP_CHECKII_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public bool LostStepCheckIIEnabled
        {
            get { return myLostStepCheckIIEnabled; }
            set
            {
                myLostStepCheckIIEnabled = value;
                updateView();
            }
        }


        [LocalizedCategory("CAT_MACHINE_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]        
        [LocalizedDisplayName("PR_TMC", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_TMC_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]
        public bool ToolMountingCheckEnabled
        {
            get { return m_ToolMountingCheckEnabled; }
            set
            {
                m_ToolMountingCheckEnabled = value;

                // Mirror of the TPCEnabled rule: turning this check on clears myTPCEnabled without
                // going through that setter.
                if (true == m_ToolMountingCheckEnabled)
                {
                    myTPCEnabled = false;
                }

                updateView();

            }
        }


        /// <summary>
        /// Builds a group name from the static prefix and an integer preference value. Any value of
        /// 0 or below becomes 1: a stored 3 gives MachineConfig3, and 0 or -2 gives MachineConfig1.
        /// </summary>
        public static string MachineConfigGroup
        {
            get
            {
                PreferencesController lPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;
                int lConfig = lPreferences.GetIntegerValue(null, 1000);
                if (lConfig <= 0) lConfig = 1;
                return MachineConfigPrefix + lConfig.ToString();
            }
        }

        /// <summary>
        /// Listed under the process settings category instead of machine settings, as is
        /// KeepToolDuringOpticalAlignment.
        /// </summary>
        [LocalizedCategory("CAT_PROCESS_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_CONTOUR_DUST_BUSTER_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_CONTOUR_DUST_BUSTER_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]  
        public bool ContourDustBuster
        {
            get { return myContourDustBuster; }
            set
            {
                myContourDustBuster = value;
                updateView();
            }
        }

        [LocalizedCategory("CAT_PROCESS_SETTINGS", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_KEEP_TOOL_DURING_OPT_ALIGN_NAME", "GALDELIO.Pritalio.UI.SettingsMachine")]
        [LocalizedDescription("PR_KEEP_TOOL_DURING_OPT_ALIGN_DESCR", "GALDELIO.Pritalio.UI.SettingsMachine")]  
        public bool KeepToolDuringOpticalAlignment
        {
            // Plain getter; the setter stores the value and refreshes the view like the others.
            get { return myKeepToolDuringOpticalAlignment; }
            set
            {
                myKeepToolDuringOpticalAlignment = value;
                updateView();
            }
        }

        
        #endregion

        /// <summary>
        /// The runtime runs this before any static member is first used, so MachineConfigGroup
        /// always reads the prefix after it is set.
        /// </summary>
        static SettingsMachine()
        {
            MachineConfigPrefix = "MachineConfig";
        }
        

        #region Private

        /// <summary>
        /// Sets the browsable and read-only flags of the grid entries from the machine's current
        /// options and then refreshes. Entries are looked up by the resource key in their
        /// LocalizedDisplayName, so a renamed key must be changed here as well. A flag this method
        /// does not set in a given run keeps its value from the previous run.
        /// </summary>
        private void updateView()
        {
            // Stays false when there is no machine controller or its settings have no
            // ToolDepthSensor; only otherwise is the tool controller asked.
            bool lHasToolSensor = false;
            MachineLogicController lMachineController = (MachineLogicController)UILogicController.InstanceRP.MachineController;
            if (lMachineController != null)
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings lSettings = lMachineController.Pritalio.SettingsForPrefController.PritalioSettings;
                if (lSettings.ToolDepthSensor != null)
                {
                    lHasToolSensor = lMachineController.Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor;
                }
            }

            // The vacuum mount entry becomes read-only as soon as the table is mounted.
            GetPropertyAttribute("PR_VACUUM_TABLE_MOUNT_NAME").IsReadOnly = IsVacuumTableMount;
            GetPropertyAttribute("PR_VACUUM_CLEANER_MONITOR_NAME").IsReadOnly = !GALDELIO.CPro2DBase.UI.MachineProcessDatas.Is3DJob;

            MachineLogicController lPritalioController = UILogicController.InstanceRP.MachineControllerPritalio;
            // The laser counts as available only if the Pritalio controller and its machine exist
            // and the default laser option is Available.
            bool lLaserAvailable = lPritalioController != null && lPritalioController.Pritalio != null
                && lPritalioController.Pritalio.DefaultLaserAvailability == State.OptionState.Available;
            GetPropertyAttribute("PR_LASER_OFFSET").IsReadOnly = lLaserAvailable;
            GetPropertyAttribute("PR_LASER_FOCUS_HEIGHT").IsBrowsable = lLaserAvailable;
            GetPropertyAttribute("PR_LASER_FOCUS_RADIUS").IsBrowsable = lLaserAvailable;
            // The three tool sensor entries share one flag, so all are shown or all are hidden.
            GetPropertyAttribute("PR_RF_ENDMILL_OFFSET_NAME").IsBrowsable = lHasToolSensor;
            GetPropertyAttribute("PR_FINE_ADJUSTMENT").IsBrowsable = lHasToolSensor;
            GetPropertyAttribute("PR_TOLERANCE_FINE_ADJUSTMENT").IsBrowsable = lHasToolSensor;

            if (lPritalioController != null && lPritalioController.Pritalio != null)
            {
                // With no camera option, or with HasCamera reported as True, both camera entries
                // are hidden and the method refreshes and returns here. The TPC/TMC, lost step and
                // end mill offset flags below then keep their previous values.
                if (lPritalioController.Pritalio.DefaultCameraAvailability == State.OptionState.NotAvailable
                    || (lPritalioController.Pritalio.SettingsForPrefController != null
                        && lPritalioController.Pritalio.SettingsForPrefController.PritalioSettings != null
                        && lPritalioController.Pritalio.SettingsForPrefController.PritalioSettings.Camera.HasCamera == State.TripleState.True))
                {
                    GetPropertyAttribute("PR_CAM_TYPE_NAME").IsBrowsable = false;
                    GetPropertyAttribute("PR_LENS_TYPE_NAME").IsBrowsable = false;
                    refresh();
                    return;
                }
            }

            // Neither branch touches the other pair. In service mode or on any type other than
            // PritalioX101_TDS, the TPC and TMC entries are shown. Otherwise only the two lost
            // step checks are hidden.
            if ((lMachineController != null && lMachineController.Pritalio.ApplicationMode == ApplicationMode.Service)
                || lPritalioController == null || lPritalioController.MachineType != PritalioTypes.PritalioX101_TDS)
            {
                GetPropertyAttribute("PR_TPC").IsBrowsable = true;
                GetPropertyAttribute("PR_TMC").IsBrowsable = true;
            }
            else
            {
                GetPropertyAttribute("PR_LOST_STEP_CHECK").IsBrowsable = false;
                GetPropertyAttribute("PR_LOST_STEP_CHECKII").IsBrowsable = false;
            }

            // Reached only when the camera branch did not return early.
            GetPropertyAttribute("PR_ENDMILL_OFFSET_NAME").IsBrowsable = true;

            // Applies all the flag changes above to the grid.
            refresh();
        }

        #endregion
    }
}
