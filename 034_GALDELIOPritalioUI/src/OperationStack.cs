using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.Machines;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Manages all available operations.
	/// </summary>
	internal sealed class OperationStack : GALDELIO.CPro2DBase.UI.OperationStack
	{
		/// <summary>
		/// Creates a new instance of the type <see cref="OperationStack"/>.
		/// </summary>
		public OperationStack() : base()
		{
			// The import operation is looked up by the ID under which the 2D base stack builds it.
			OperationImport import = this.createOperation((int)GALDELIO.Core.UI.OperationID.ImportTopography) as OperationImport;
			import.ImportCompleted += new EventHandler(onImportCompleted);
		}

        /// <summary>
        /// Returns the localization key of an operation.
        /// </summary>
        /// <param name="id">The operation id.</param>
        /// <returns>The localization key of the operation.</returns>
        public override string OperationLocalizationKey(int id)
        {
            // Each case returns at once, so the order of cases does not matter, but an ID may
            // appear only once or the switch will not compile.
            switch (id)
            {
                case 41: return "operation_measure_device_laser";
                #region import

                case 1022: return "operation_import_excellon_files";
                case 1040: return "operation_import_gerber_files_oc_10_drillfile";
                case 1041: return "operation_import_standard_centronic_drill_files";
                case 1043: return "operation_import_generic_odb++_extracting";
                case 1064: return "operation_import_centronic_opus_version_6";
                case 1065: return "operation_import_next_xsel_system";
                case 1066: return "operation_import_multidrill_files";
                case 1067: return "operation_import_generic_drill_file_with_nc_code";
                case 1152: return "operation_import_generic_excellon_file";
                case 1153: return "operation_import_generic_csv_file";

                #endregion
                #region process

                case 1017: return "operation_end_studio";
                case 1044: return "operation_generate_etching_penning_transformer_toolpath";
                case 1045: return "operation_generate_etching_protostar_toolpath";
                case 1047: return "operation_generate_drilling_toolpath";
                case 1048: return "operation_generate_drilling_denesting_toolpath";
                case 1049: return "operation_optimize_toolpath";
                case 1120: return "operation_generate_cutting_toolpath";
                case 1121: return "operation_generate_optimized_cutting_toolpath";
                case 1124: return "operation_generate_laser_contour_toolpath";
                case 1129: return "operation_generate_optimized_laser_drilling_toolpath";

                #endregion
                #region camera
                case 1051: return "operation_camera_text_recognition";
                #endregion
                #region technology fit
                case 1133: return "operation_generate_technology_fit_milling_toolpath";
                #endregion
                #region cad operations

                case 1053: return "operation_technology_map";

                #endregion
                #region isolation

                case 1130: return "operation_generate_path_isolation_toolpath";
                #endregion
                #region Laser
                case 1158: return "operation_generate_laser_drilling";
                case 1159: return "operation_generate_penning_laser_drilling";
                case 1160: return "operation_generate_laser_funneling";
                case 1161: return "operation_generate_laser_blind_vias";
                case 1162: return "operation_generate_laser_back_drilling";
                case 1163: return "operation_generate_laser_drilling_with_conical_tools";
                case 1164: return "operation_generate_laser_drilling_with_conical_tools_with_back_drilling";

                #endregion
                // These keys do not follow the "operation_" naming, so their translation entries
                // must use exactly these strings, including case and the "+" and "-" characters.
                case 1001: return "File";
                case 1002: return "Edit";
                case 1061: return "Lot-jobs";
                case 1062: return "Process-Default";
                case 1063: return "Setup";
                case 1076: return "Isolation+Drill";
                case 1077: return "Trubing_Dimension_Easy";
                // The keys from here on are only the ID after "operation_", so a translation entry
                // named the same way has to exist for each of them.
                case 22: return "operation_22";
                case 1052: return "operation_1052";
                case 1123: return "operation_1123";
                case 1128: return "operation_1128";
                case 1134: return "operation_1134";
                case 1141: return "operation_1141";
                case 1143: return "operation_1143";
                case 1147: return "operation_1147";
                case 1148: return "operation_1148";
                case 1149: return "operation_1149";
                case 1150: return "operation_1150";
                case 1173: return "operation_1173";
                case 1200: return "operation_1200";
            }

            // IDs not listed here fall back to the base class, so an ID added to both keeps the
            // key given here.
            return base.OperationLocalizationKey(id);
        }

        /// <summary>
        /// Returns the name of an operation.
        /// </summary>
        /// <param name="theID"> The operation id.</param>
        /// <returns>The name of the operation.</returns>
        public override string OperationName(int theID)
        {
			// The name is always the translation of the key from OperationLocalizationKey, so the
			// key and the name change together.
			return TranslationController.tr(OperationLocalizationKey(theID), this);
        }

        #region implementation
        /// <summary>
        /// Activates the 2D view after an import.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void onImportCompleted(object sender, EventArgs e)
        {
            //Skip activation only if the machine is connected and used tools already exist.
            if (!UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected
                || UILogicController.Document.GetObjects(ObjectType.OT_Used_Tool_Class).Count == 0)
            {
                ((FormMainFrame)UILogicController.MainFrame).ViewFrame2D.Activate();
            }
        }

        #endregion
        #region implementation

        /// <summary>
        /// Returns the default ToolType of an operation.
        /// </summary>
        /// <returns>Returns the type of the tool.</returns>
        protected override ToolType getDefaultToolType()
        {
            // Operations that set no tool type of their own fall back to the Excellon drill type.
            return ToolType.TT_EXCELLON_DRILL;
        }

        /// <summary>
        /// The id of all ViewTypes, that are printable.
        /// </summary>
        /// <returns>Array with IDs of printable ViewTypes.</returns>
        protected override ViewType[] getPrintableViewTypes()
        {
            // Only the 2D and 3D views are offered for printing; any other view type is left out.
            ViewType[] result = new ViewType[2];
            result[0] = ViewType.VT_VIEW2D;
            result[1] = ViewType.VT_VIEW3D;

            return result;
        }

        #region the depth-mode switch's power-on waiting dialog
        /// <summary>No operation of this program shows the power-on waiting dialog: there is nothing to hand the value to.</summary>
        internal void SetVariable(MachineLogicController.Operations theOperation, object theValue) { }

        /// <summary>No operation of this program shows the power-on waiting dialog: nothing runs.</summary>
        internal ExecutionStatus Execute(MachineLogicController.Operations theOperation) { return ExecutionStatus.NotExecuting; }
        #endregion

        #region Operations of the machine UI
        /// <summary>
        /// Creates the machine UI's own settings dialog, machine connection, tool library, machining operations
        /// and wizards for the ids they carry; every other id comes from the base.
        /// </summary>
        protected override IOperationController createOperation(int id)
        {
            switch (id)
            {
                case (int)GALDELIO.Core.UI.OperationID.Options:
                    return new OperationSettings();
                case (int)OperationID.ToolMagazinAsignment:
                    return new OperationToolMagazin();
                case (int)OperationID.ProcessAll:
                    return new OperationProcessPhase();
                case (int)OperationID.ProcessToolpath:
                    return new OperationProcessToolpath();
                case (int)OperationID.ProcessFollowing:
                    return new OperationProcessFollowing();
                case (int)OperationID.ProcessStop:
                    return new OperationProcessStop();
                case (int)OperationID.CameraHeadOffset:
                    return new OperationCameraHeadOffset();
                case (int)OperationID2DBase.SelectCameraType:
                    return new OperationSelectCameraType();
                case (int)OperationID.MachineConnect:
                    return new OperationConnection();
                case (int)OperationID.MaterialPlacement:
                    return new OperationMaterialPlacement();
                case (int)GALDELIO.Core.UI.OperationID.ToolLibrary:
                    return new OperationPritalioTools(UILogicController.InstanceRP.ToolLibrary, getDefaultToolType(),
                        new GALDELIO.CPro2DBase.OCC.Algo.ToolModelExt(UILogicController.Document as GALDELIO.Core.OCC.Common.OccDocument), ViewType.View3d);
                case (int)OperationID.TechDialog:
                    return new OperationTechDialog();
                case (int)OperationID.InsulateMillDrill:
                    return new OperationInsulate();
                case (int)OperationID.ContourRouting:
                    return new OperationContourRouting();
                case (int)OperationID.EditBreakOutTabs:
                    return new OperationEditBreakOutTabs();
                case (int)OperationID.ComputeDrillToolpath:
                    return new OperationDrilling();
                case (int)OperationID.ComputePocketToolpath:
                    return new OperationPocketToolpath();
                case (int)OperationID.Milling25DToolpath:
                    return new OperationMilling25DToolpath();
                case (int)OperationID.Dispense:
                    return new OperationDispense();
                case (int)OperationID.DispenseToolpath:
                    return new OperationDispenseToolpath();
                case (int)OperationID.EquipmentConfigurationWizard:
                    return new Wizard.OperationECWizard();
                case (int)OperationID.ProcessPlanningWizard:
                    return new Wizard.OperationPPWizard();
                case (int)OperationID.BoardProductionWizard:
                    return new Wizard.OperationBPWizard();
                case (int)OperationID.DispensePreparationWizard:
                    return new Wizard.OperationDPWizard();
                case (int)OperationID.DispenseProcessWizard:
                    return new Wizard.OperationDispenseWizard();
                case (int)OperationID.LSCWizard:
                    return new Wizard.OperationLSCWizard();
                case (int)OperationID2DBase.MaintenanceWizard:
                    return new Wizard.OperationMaintenanceWizard();
                default:
                    return base.createOperation(id);
            }
        }
        #endregion
    }
        #endregion
}
