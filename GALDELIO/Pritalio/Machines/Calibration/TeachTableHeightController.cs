/*
 * Runs the table-height teaching step of machine setup through a dialog. The constructor creates
 * the dialog and subscribes to its events, and startStep shows it, parks the axes when connected,
 * and fills it via updateView. Setting a height, either from the typed value or from the current
 * Z, stores it, may ask whether to reset adjuster offsets, recomputes the dependent heights, saves
 * the settings, marks the step succeeded and closes the dialog. Every close, by any route, reports
 * the step as done, and as Aborted if no height was set.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
namespace GALDELIO.Pritalio.Machines.Calibration
{
    public class TeachTableHeightController : GALDELIO.Pritalio.Machines.Calibration.SetUpStepController
    {
        public TeachTableHeightController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            m_Dialog = new GALDELIO.Pritalio.Machines.UI.TeachTableHeightDialog();
            // All user actions reach this controller only through these five event subscriptions.
            m_Dialog.SetCurrentZPosAsTableHeightCalled += Dialog_SetCurrentZPosAsTableHeightCalled;
            m_Dialog.SetTableHeightFromCurrentValueCalled += Dialog_SetTableHeightFromCurrentValueCalled;
            m_Dialog.FormClosing += Dialog_FormClosing;
            m_Dialog.MoveToSpecifiedHeight += Dialog_MoveToSpecifiedHeight;
            m_Dialog.SetVacuumTableCalled += m_Dialog_SetVacuumTableCalled;
        }

        private GALDELIO.Pritalio.Machines.UI.TeachTableHeightDialog m_Dialog;

        #region Methods

        /// <summary>
        /// Nothing is running to stop, so this reports success unconditionally.
        /// </summary>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
        }

        #endregion

        #region Properties

        public override SetUpSteps StepOfController
        {
            get
            {
                return GALDELIO.Pritalio.Machines.Calibration.SetUpSteps.TeachTableHeight;
            }
        }

        #endregion

        #region Events

        private void m_Dialog_SetVacuumTableCalled(object sender, EventArgs e)
        {
            // Only changes the in-memory settings; nothing in this class saves it unless a table
            // height is set afterwards, when calculateDependantValues calls SaveSettings.
            Pritalio.PritalioSettings.Dimensions.VacuumTableBaseThickness_mm = m_Dialog.VacuumTableThickness_mm;
        }

        private void Dialog_MoveToSpecifiedHeight(object theSender, EventArgs theArgs)
        {
            // Moves Z to the typed value as a test, without writing it to the settings.
            Pritalio.ZAxis.MoveAbsZ(m_Dialog.TableHeightInput_mm);
        }

        private void Dialog_FormClosing(object theSender, FormClosingEventArgs theArgs)
        {
            // FormClosing also fires after setTableHeight closes the dialog, when the result is
            // already Succeeded; Unknown therefore means the user closed it without setting a
            // height.
            if (m_LastExecutionResult == ExecutionResult.Unknown)
            {
                m_LastExecutionResult = ExecutionResult.Aborted;
            }

            fireStepDone();
        }

        private void Dialog_SetTableHeightFromCurrentValueCalled(object theSender, EventArgs theArgs)
        {
            setTableHeight(m_Dialog.TableHeightInput_mm);
        }

        private void Dialog_SetCurrentZPosAsTableHeightCalled(object theSender, EventArgs theArgs)
        {
            // Uses the live Z position instead of the typed value.
            setTableHeight(Pritalio.Movement.CurrentPosition_mm.Z);
        }

        #endregion

        #region Private Methods

        private void setTableHeight(double theHeight)
        {
            // If this guard returns, the dialog stays open and the step result is unchanged.
            if ((Pritalio == null) || (Pritalio.PritalioSettings == null))
                return;

            // Must be stored first, because calculateDependantValues reads the height back from
            // the settings.
            Pritalio.PritalioSettings.TableHeightLevel_mm = theHeight;

            // Defaults to No, so when no offsets differ there is no prompt and no reset.
            DialogResult result = DialogResult.No;
            Settings defaultSettings = new Settings();
            SettingsReaderWriter.GetDefaultSettings(Pritalio, ref defaultSettings);

            bool adjusterSettingsChanged = false;

            // Settings without an adjuster config (never taught, or no default settings file) have no
            // offsets that could have changed.
            if (Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp
                && (Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null) && (defaultSettings.MillingWidthAdjusterConfig != null))
            {
                // Uses a 0.001 mm tolerance; for example, an offset of 0.3 against a default of
                // 0.3005 differs by 0.0005 and counts as unchanged.
                adjusterSettingsChanged = Math.Abs(Pritalio.PritalioSettings.MillingWidthAdjusterConfig.OffsetUpwardMovingWhenClosingClamp_mm - defaultSettings.MillingWidthAdjusterConfig.OffsetUpwardMovingWhenClosingClamp_mm) >= 0.001
                    || Math.Abs(Pritalio.PritalioSettings.MillingWidthAdjusterConfig.AdditionalOffsetDrillingTools_mm - defaultSettings.MillingWidthAdjusterConfig.AdditionalOffsetDrillingTools_mm) >= 0.001;
            }

            if (adjusterSettingsChanged)
            {
                // Answering No still saves the new height and closes the dialog; only the offset
                // reset is skipped.
                result = MessageBox.Show(m_Dialog, Environment.NewLine + "Some additional settings related to the tool adjustment will be reset when saving the table height." + Environment.NewLine + "Do you wish to continue?", "Saving settings", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            calculateDependantValues(result == DialogResult.Yes);

            m_LastExecutionResult = ExecutionResult.Succeeded;
            m_Dialog.Close();
        }

        private void calculateDependantValues(bool additionalResetOfRelatedValues)
        {
            if ((Pritalio == null) || (Pritalio.PritalioSettings == null))
                return;

            double padHeight = Pritalio.PritalioSettings.TableHeightLevel_mm;
            // The magazine change height sits 1 mm below the table, or 11 mm above it on H103;
            // with a table at 20 mm that gives 19 or 31.
            double toolMagazineOffset = -1;

            if (Pritalio.MachineType == PritalioTypes.H103)
                toolMagazineOffset = 11;

            Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm = padHeight + toolMagazineOffset;
            // Read before the S43 branch below rewrites ZMax, so on S43 this keeps the previous
            // ZMax.
            Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm = Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax;

            if ((Pritalio.ToolController != null)
                && (Pritalio.ToolController.MillingDepthAdjuster != null)
                && Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp)
            {
                // A missing adjuster config is created here so the drop and block heights have
                // somewhere to go.
                if (Pritalio.PritalioSettings.MillingWidthAdjusterConfig == null)
                    Pritalio.PritalioSettings.MillingWidthAdjusterConfig = new PritalioSettings_AdjusterRamp();

                // With a table at 20 mm, the drop height becomes -7.5 and the block height -2.
                Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight = padHeight - 27.5;
                Pritalio.PritalioSettings.MillingWidthAdjusterConfig.BlockHeight = padHeight - 22;

                if (additionalResetOfRelatedValues)
                {
                    // Only reached when the user confirmed the reset, which requires that default
                    // settings with an adjuster config were found in setTableHeight.
                    Settings defaultSettings = new Settings();
                    SettingsReaderWriter.GetDefaultSettings(Pritalio, ref defaultSettings);

                    Pritalio.PritalioSettings.MillingWidthAdjusterConfig.OffsetUpwardMovingWhenClosingClamp_mm = defaultSettings.MillingWidthAdjusterConfig.OffsetUpwardMovingWhenClosingClamp_mm;
                    Pritalio.PritalioSettings.MillingWidthAdjusterConfig.AdditionalOffsetDrillingTools_mm = defaultSettings.MillingWidthAdjusterConfig.AdditionalOffsetDrillingTools_mm;
                }
            }

            // This branch checks the connected device type, not MachineType as the other branches
            // do.
            if (Pritalio.DeviceInfo.ConnectedType == PritalioTypes.S43)
            {
                // With a table at 20 mm, the soft-frame Z maximum becomes 20.5.
                Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax = padHeight + 0.5;
            }

            // Saves everything changed so far, including any vacuum table thickness set earlier in
            // the dialog.
            Pritalio.PritalioSettings.SaveSettings();
        }

        private void updateView()
        {
            if ((Pritalio == null) || (Pritalio.PritalioSettings == null))
                return;

            if (Pritalio.PritalioSettings.Dimensions.SoftFrame_mm != null)
            {
                // The height input is limited to the soft-frame Z range; when there is no soft
                // frame, the dialog keeps its previous limits.
                m_Dialog.TableHeightRangeMax_mm = Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax;
                m_Dialog.TableHeightRangeMin_mm = Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMin;
            }

            // These stay 0 in the text when the machine has no adjuster ramp or no adjuster
            // config.
            double MaximalDropHeight = 0;
            double blockHeight = 0;

            if ((Pritalio.ToolController != null)
                && (Pritalio.ToolController.MillingDepthAdjuster != null)
                && Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp
                && (Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null))
            {
                MaximalDropHeight = Pritalio.PritalioSettings.MillingWidthAdjusterConfig.DropHeight;
                blockHeight = Pritalio.PritalioSettings.MillingWidthAdjusterConfig.BlockHeight;
            }

            m_Dialog.VacuumTableThickness_mm = Pritalio.PritalioSettings.Dimensions.VacuumTableBaseThickness_mm;
            // The thickness field is offered only on S103 machines.
            m_Dialog.ShowVacuumTableThickness_mm = Pritalio.MachineType == PritalioTypes.S103;
            m_Dialog.TableHeightInput_mm = Pritalio.PritalioSettings.TableHeightLevel_mm;
            // Lays out the first sentence, the second on the next line, then a blank line and the
            // parameter summary.
            m_Dialog.SetText(string.Format("{1}{0}{2}{0}{0}{3}", new object[]
            {
                System.Environment.NewLine,
                "The table height is the reference level for all Z positions.",
                "The parameters are:",
                string.Format("Table height: {0} mm, pen up height: {1} mm, pen down height: {2} mm, tool magazine change height: {3} mm, maximal drop height: {4} mm, adjusting block: {5} mm.", new object[]
                {
                    Pritalio.PritalioSettings.TableHeightLevel_mm,
                    Pritalio.PritalioSettings.PenUpHeight_mm,
                    Pritalio.PritalioSettings.PenDownHub_mm,
                    Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm,
                    MaximalDropHeight,
                    blockHeight
                })
            }));
            // m_Mode comes from the base class and is passed through unchanged.
            m_Dialog.SetMode(m_Mode);
        }

        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// The Cpro start path does nothing for this step.
        /// </summary>
        protected override void startStepCpro(Form theParentForm)
        {
        }

        protected override void startStep(Form theParentForm)
        {
            // The dialog is shown before any motion; the axes move only when the machine is
            // connected.
            Show(theParentForm);

            if (Pritalio != null)
            {
                if (Pritalio.IsConnected)
                {
                    // Z goes to 0 first, and only then does X/Y travel to 70, 70.
                    Pritalio.ZAxis.MoveAbsZ(0);
                    Pritalio.Movement.MoveAbs(70, 70);
                }
            }

            // Refreshes the dialog after the start moves.
            updateView();
        }

        protected override Form StepDialog
        {
            get { return m_Dialog; }
        }

        /// <summary>
        /// Fills the dialog with the current settings before it is displayed.
        /// </summary>
        protected override void executePreShowSteps()
        {
            updateView();
        }

        #endregion Protected Methods
    }
}
