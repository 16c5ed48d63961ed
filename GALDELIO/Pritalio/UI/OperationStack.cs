using System;
using System.Collections.Generic;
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
			// The import the menu starts, as the 2D base stack builds it.
			OperationImport import = this.GetOperation((int)GALDELIO.Core.UI.OperationID.Import) as OperationImport;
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
                // Each key is only the ID after "operation_", so a translation entry named the same
                // way has to exist for each of them.
                case (int)GALDELIO.Core.UI.OperationID.Options: return "operation_22";
                case (int)OperationID.Placement: return "operation_1052";
                case (int)OperationID.ServiceArea: return "operation_1123";
                case (int)OperationID.MeasureDispenserOffset: return "operation_1128";
                case (int)OperationID.DefineArea: return "operation_1134";
                case (int)OperationID.CopyToLayer: return "operation_1141";
                case (int)OperationID.Fiducials: return "operation_1143";
                case (int)OperationID.MoveToolpathUp: return "operation_1147";
                case (int)OperationID.MoveToolpathDown: return "operation_1148";
                case (int)OperationID.MaterialProperties: return "operation_1149";
                case (int)OperationID.MaterialPlacement: return "operation_1150";
                case (int)OperationID2DBase.SelectCameraType: return "operation_1173";
                case (int)OperationID2DBase.LostStepCheckWizard: return "operation_1200";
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
        /// The ids of the 2D base, followed by the machine UI's own ids (repeats are not removed).
        /// </summary>
        public override IEnumerable<int> GetAllOperationIDs()
        {
            List<int> anOperationIds = new List<int>(base.GetAllOperationIDs());
            foreach (OperationID anId in Enum.GetValues(typeof(OperationID)))
            {
                anOperationIds.Add((int)anId);
            }
            return anOperationIds;
        }

        /// <summary>
        /// Creates the machine UI's own settings dialog, machine connection, tool library, machining operations,
        /// machine set-up operations and wizards for the ids they carry; every other id comes from the base.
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
                case (int)OperationID.ConvertToToolpath:
                    return new OperationConvertToToolpath();
                case (int)OperationID.ConvertPathToToolpath:
                    return new OperationConvertPathToToolpath();
                case (int)OperationID.Fiducials:
                    return new OperationFiducials();
                case (int)OperationID.ReadTopography:
                    return new OperationReadTopography();
                case (int)OperationID.DrillReferenceHoles:
                    return new OperationDrillReferenceHoles();
                case (int)OperationID.MeasureMillingWidth:
                    return new OperationMeasureMillingWidth();
                case (int)OperationID.TeachToolHolder:
                    return new OperationTeachToolHolder();
                case (int)OperationID.Placement:
                    return new OperationPlacement();
                case (int)OperationID.MaterialPlacement:
                    return new OperationMaterialPlacement();
                case (int)OperationID.DefineArea:
                    return new OperationDefineArea();
                case (int)OperationID.ServiceArea:
                    return new OperationServiceArea();
                case (int)OperationID.ServiceMachining:
                    return new OperationServiceMachining();
                case (int)OperationID.MeasureDispenserOffset:
                    return new OperationMeasureDispenserOffset();
                default:
                    return base.createOperation(id);
            }
        }
        #endregion
    }
        #endregion
}
