/*
 * Runs the set-up step that teaches the tool depth sensor through a TeachToolSensorDialog and
 * stores the resulting Z offsets in the Pritalio settings. Every button in the dialog arrives as
 * one ActionCalled event, and m_Dialog_ActionCalled dispatches it by action. MoveIntoSensor runs
 * the milling depth adjuster's teaching and records the Z position in mTempOffset_mm.
 * MathTheOffset then reads Z again and turns the difference into an offset for the loaded tool's
 * shape, so it relies on a teaching run having come first. The Add actions fold user offsets into
 * the calibrated ones, Stress logs repeated teaching positions to a CSV file, and closing the
 * dialog restores the copper thickness and saves the settings.
 */
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.IO;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Set-up step controller that owns one dialog at a time and rebuilds it whenever the previous
    /// one has been disposed. It keeps teaching results in fields between dialog actions.
    /// </summary>
    public class TeachToolSensorController : SetUpStepController
    {
        public TeachToolSensorController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            // The teaching options object is created once per controller and handed to every
            // dialog that updateView fills.
            m_Parameters = new TeachSensorParameters();
        }

        #region fields

        /// <summary>
        /// Created lazily in startStep or executePreShowSteps. It is replaced when disposed, and
        /// the replacement gets its handlers attached again.
        /// </summary>
        private TeachToolSensorDialog m_Dialog;
        private TeachSensorParameters m_Parameters;

        /// <summary>
        /// mTempOffset_mm is the Z position read right after teaching and mTempZ2pos_mm the
        /// position read when the offset is calculated. mTempCopperThickness_mm is the surface
        /// thickness that was in force before teaching set it to 0.
        /// </summary>
        private double mTempOffset_mm, mTempZ2pos_mm, mTempCopperThickness_mm;

        /// <summary>
        /// Set while a stress series runs. A second Stress action clears it, which ends the loop's
        /// condition before the next iteration.
        /// </summary>
        private bool isStressTestRunning;
        #endregion

        #region properties

        /// <summary>
        /// Reports this controller to the base class as the TeachMillingWidthAdjuster step.
        /// </summary>
        public override SetUpSteps StepOfController
        {
            get { return SetUpSteps.TeachMillingWidthAdjuster; }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Entry used by the base class. It makes sure a sensor settings object exists before
        /// startStep, which checks the same thing again because it can also be called on its own.
        /// </summary>
        protected override void startStepCpro(Form theParentForm)
        {
            if (Pritalio.PritalioSettings.ToolDepthSensor == null)
                Pritalio.PritalioSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();
            // Any stress series left over from an earlier showing is treated as stopped.
            isStressTestRunning = false;
            startStep(theParentForm);
        }

        protected override void startStep(Form theParentForm)
        {
            // A closed form is disposed, so a new dialog is built when the old one has been shown
            // and closed.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {//first time dialog creation
                m_Dialog = new TeachToolSensorDialog();
                // Handlers are attached only when a dialog is created, so each dialog instance
                // gets them exactly once.
                m_Dialog.ActionCalled += new EventHandler<TeachToolSensorDialog.ActionEventArgs>(m_Dialog_ActionCalled);
                m_Dialog.FormClosed += new FormClosedEventHandler(m_Dialog_FormClosed);
            }

            // Without this, updateView and every action that reads ToolDepthSensor would meet a
            // null object.
            if (Pritalio.PritalioSettings.ToolDepthSensor == null)
                Pritalio.PritalioSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();

            isStressTestRunning = false;

            // The dialog is filled before the air cushion is switched on and the form is shown.
            updateView();
            Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
            Show(theParentForm);
        }

        /// <summary>
        /// Pushes the teaching options and the live sensor settings object into the dialog. It does
        /// nothing when no usable dialog exists.
        /// </summary>
        private void updateView()
        {
            if (m_Dialog == null || m_Dialog.IsDisposed)
                return;

            m_Dialog.TeachingOptions = m_Parameters;
            m_Dialog.SensorParameters = Pritalio.PritalioSettings.ToolDepthSensor;
        }
        #endregion
        #region event handler

        /// <summary>
        /// Handler for the end of any dialog, attached where the dialog is created.
        /// </summary>
        void m_Dialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Every way of closing the dialog puts the copper thickness back, switches the air
            // cushion off and saves the settings, not only the Close action. The thickness is
            // restored only when the saved value is non-zero: if teaching never ran, or the
            // stored thickness was already 0, the setting is left as it is.
            if (mTempCopperThickness_mm != 0)
                this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm = mTempCopperThickness_mm;
            // Runs after the thickness is restored, so the saved settings include the restored
            // value.
            Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
            Pritalio.PritalioSettings.SaveSettings();
        }


        /// <summary>
        /// Single dispatcher for every dialog button. Actions not listed here fall through to the
        /// default case and change nothing.
        /// </summary>
        private void m_Dialog_ActionCalled(object sender, TeachToolSensorDialog.ActionEventArgs e)
        {
            GALDELIO.Pritalio.Machines.UI.TeachToolSensorDialog.Actions theAction = e.Action;

            switch (theAction)
            {
                case TeachToolSensorDialog.Actions.MathTheOffset:
                    // On a result other than OK no message is shown. The settings may still be
                    // unsaved, because calculateOffset saves only at its end.
                    if (calculateOffset() != Result.OK)
                        break;

                    this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Offset calculated.");
                    break;
                // Folds the user offset for flat 90 degree tools into the calibrated offset and
                // then zeroes it. For example, calibrated 0.10 and user 0.02 become calibrated
                // 0.12 and user 0. The ramp offset of every flat 90 degree tool instance is reset
                // and the tool library is saved, while the sensor settings are saved only on close
                // or by calculateOffset.
                case TeachToolSensorDialog.Actions.AddUni:
                    this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedOffset_mm = this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedOffset_mm
                                                                                                               + this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm;
                    this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm = 0;
                    foreach (ToolInstance dataSet in this.Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByShapeAngle(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Flat_90))
                    {
                        dataSet.OffsetOnRamp = 0;
                        this.Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(dataSet, ToolInstanceParams.OffsetOnRamp);
                    }
                    this.Pritalio.ToolLibrary.ToolDataHandler.Save();
                    break;
                // Same folding as AddUni, but for the cylindrical Z2 offset and its user part. It
                // also resets the ramp offset of every cylindrical 90 degree tool instance.
                case TeachToolSensorDialog.Actions.AddCyl:
                    this.Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm = this.Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm
                                                                                             + this.Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm;
                    this.Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm = 0;
                    foreach (ToolInstance dataSet in this.Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByShapeAngle(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Cylindrical_90))
                    {
                        dataSet.OffsetOnRamp = 0;
                        this.Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(dataSet, ToolInstanceParams.OffsetOnRamp);
                    }
                    this.Pritalio.ToolLibrary.ToolDataHandler.Save();
                    break;
                // Same folding as AddUni, for the 60 degree calibrated values and all micromiller
                // tool instances.
                case TeachToolSensorDialog.Actions.AddMic:
                    this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedOffset_mm = this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedOffset_mm
                                                                                                               + this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm;
                    this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm = 0;
                    foreach (ToolInstance dataSet in this.Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByShapeAngle(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Micromiller))
                    {
                        dataSet.OffsetOnRamp = 0;
                        this.Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(dataSet, ToolInstanceParams.OffsetOnRamp);
                    }
                    this.Pritalio.ToolLibrary.ToolDataHandler.Save();
                    break;
                // Acts as a toggle. While a series is flagged as running, the action only clears
                // the flag and returns.
                case TeachToolSensorDialog.Actions.Stress:
                    if (isStressTestRunning)
                    {
                        isStressTestRunning = false;
                        break;
                    }
                    isStressTestRunning = true;
                    // The user picks the output file. If the dialog is cancelled, nothing is
                    // written and the flag is cleared below.
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    saveFileDialog.DefaultExt = "*.xls";
                    saveFileDialog.Filter = "Excel Documents (*.csv)|*.csv";
                    saveFileDialog.FilterIndex = 2;
                    saveFileDialog.RestoreDirectory = true;

                    if ((saveFileDialog.ShowDialog() == DialogResult.OK))
                    {
                        Stream myStream;
                        myStream = saveFileDialog.OpenFile();

                        StreamWriter sw = new StreamWriter(myStream);
                        try
                        {
                            // The file starts with the loaded tool's description and a start time
                            // line. After that comes one Z reading per iteration.
                            double tmpOffset = 0;
                            sw.WriteLine(this.Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Description + ";");
                            sw.WriteLine("Series start time: " + DateTime.Now + "");

                            // Runs NumberOfStessTest times unless the flag is cleared. Each pass
                            // repeats teaching with false passed to AdjustForTeaching on whichever
                            // of the three adjuster types is fitted.
                            for (int i = 0; i < m_Dialog.NumberOfStessTest && isStressTestRunning; i++)
                            {
                                if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_SX4)
                                    (this.Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjuster_SX4).AdjustForTeaching(false);

                                if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_H103)
                                    (this.Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjuster_H103).AdjustForTeaching(false);

                                if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_TT)
                                    (this.Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjuster_TT).AdjustForTeaching(false);

                                // A failed Z read writes an error line and ends the series early.
                                // The lines already written stay in the file.
                                if (this.Pritalio.ZAxis1.ReadMachinePosition(ref tmpOffset) != Result.OK)
                                {
                                    sw.WriteLine("Error reading z");
                                    break;
                                }
                                sw.WriteLine(tmpOffset.ToString());
                                // Flushing after every reading keeps finished measurements on disk
                                // even if a later iteration fails.
                                sw.Flush();
                            }
                        }
                        finally
                        {
                            // Disposing the writer ends its use of the stream in every case,
                            // including an exception inside the loop.
                            if (sw != null)
                                sw.Dispose();
                        }
                        myStream.Close();
                    }
                    // Cleared on every path, so the next Stress action starts a new series.
                    isStressTestRunning = false;
                    break;
                // Teaching is done only for the H103, SX4 and TT adjusters. The three branches
                // share the same order of steps, and any other adjuster leaves the state
                // unchanged.
                case TeachToolSensorDialog.Actions.MoveIntoSensor:
                    Result tmpResult1;
                    if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_H103)
                    {
                        // The teaching, close and offset buttons are disabled for the length of
                        // the teaching run. The air cushion is off during the move into the
                        // sensor.
                        m_Dialog.EnableTeachingButton(false);
                        m_Dialog.EnableCloseButton(false);
                        m_Dialog.EnableOffsetButton(false);
                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);

                        tmpResult1 = (this.Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjuster_H103).AdjustForTeaching();
                        if (tmpResult1 != Result.OK)
                            this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Error: " + tmpResult1.ToString());
                        else
                            this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Teaching done.");

                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
                        m_Dialog.EnableTeachingButton(true);
                        m_Dialog.EnableCloseButton(true);
                        m_Dialog.EnableOffsetButton(true);
                        // The reference read below writes into mTempOffset_mm, which is reset
                        // first. MathTheOffset later subtracts this value.
                        mTempOffset_mm = 0;
                        if (this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm != 0)
                            mTempCopperThickness_mm = this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
                        // After teaching, the surface thickness is set to 0 so the reference
                        // position is read without a copper layer. The previous value is kept in
                        // mTempCopperThickness_mm (a later run, which finds 0, keeps it), and closing the
                        // dialog puts it back.
                        this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm = 0;
                        // This reference position is taken after the thickness has been zeroed. It
                        // is the baseline that calculateOffset compares a later Z position
                        // against.
                        this.Pritalio.ZAxis1.ReadMachinePosition(ref mTempOffset_mm);
                    }
                    else if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_SX4)
                    {
                        // Same sequence as the H103 branch, for the SX4 adjuster.
                        m_Dialog.EnableTeachingButton(false);
                        m_Dialog.EnableCloseButton(false);
                        m_Dialog.EnableOffsetButton(false);
                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);

                        tmpResult1 = (this.Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjuster_SX4).AdjustForTeaching();
                        if (tmpResult1 != Result.OK)
                            this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Error: " + tmpResult1.ToString());
                        else
                            this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Teaching done.");

                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
                        m_Dialog.EnableTeachingButton(true);
                        m_Dialog.EnableCloseButton(true);
                        m_Dialog.EnableOffsetButton(true);
                        mTempOffset_mm = 0;
                        if (this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm != 0)
                            mTempCopperThickness_mm = this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
                        this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm = 0;
                        this.Pritalio.ZAxis1.ReadMachinePosition(ref mTempOffset_mm);
                    }
                    else if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_TT)
                    {
                        // Same sequence as the H103 branch, for the TT adjuster.
                        m_Dialog.EnableTeachingButton(false);
                        m_Dialog.EnableCloseButton(false);
                        m_Dialog.EnableOffsetButton(false);
                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);

                        tmpResult1 = (this.Pritalio.ToolController.MillingDepthAdjuster as MillingDepthAdjuster_TT).AdjustForTeaching();
                        if (tmpResult1 != Result.OK)
                            this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Error: " + tmpResult1.ToString());
                        else
                            this.Pritalio.EventsAndMessages.ShowInfo(this.Pritalio.MainApplicationForm, "Teaching done.");

                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
                        m_Dialog.EnableTeachingButton(true);
                        m_Dialog.EnableCloseButton(true);
                        m_Dialog.EnableOffsetButton(true);
                        mTempOffset_mm = 0;
                        if (this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm != 0)
                            mTempCopperThickness_mm = this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
                        this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm = 0;
                        this.Pritalio.ZAxis1.ReadMachinePosition(ref mTempOffset_mm);
                    }
                    break;

                case TeachToolSensorDialog.Actions.Abort:
                    // Aborting is passed to the adjuster only for H103 and SX4. It re-enables the
                    // teaching and close buttons and switches the cushion back on.
                    if (this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_H103
                        || this.Pritalio.ToolController.MillingDepthAdjuster is MillingDepthAdjuster_SX4)
                    {
                        this.Pritalio.ToolController.MillingDepthAdjuster.AbortAdjusting();

                        m_Dialog.EnableTeachingButton(true);
                        m_Dialog.EnableCloseButton(true);
                        this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.On);
                    }
                    break;

                case TeachToolSensorDialog.Actions.Close:
                    // The result is set to Succeeded before the dialog closes. Closing runs
                    // m_Dialog_FormClosed, which puts the copper thickness back, switches the
                    // cushion off and saves the settings, and fireStepDone then reports the step.
                    m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
                    // m_Dialog_FormClosed runs during Close, before the lines below.
                    m_Dialog.Close();
                    this.Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
                    fireStepDone();
                    break;

                default:

                    break;
            }

        }

        #endregion

        /// <summary>
        /// Reads the current Z position into mTempZ2pos_mm and stores the difference from the
        /// teaching reference as the offset for the loaded tool's shape. Other shapes store
        /// nothing, but the settings are saved in every case that reaches the end.
        /// </summary>
        private Result calculateOffset()
        {
            switch (Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.ShapeAngle)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Cylindrical_90:
                    mTempZ2pos_mm = 0;
                    this.Pritalio.ZAxis1.ReadMachinePosition(ref mTempZ2pos_mm);
                    // -(mTempOffset_mm - mTempZ2pos_mm) is Z now minus Z at teaching. For example,
                    // a teach reading of 12.40 and a current reading of 12.55 give an offset of
                    // 0.15.
                    this.Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm = -1 * (mTempOffset_mm - mTempZ2pos_mm);
                    break;
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Micromiller:
                    // Micromillers need a calibrated 60 degree milling width. Without one, a
                    // message is shown and the method returns before reading Z or saving.
                    if (Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedMillingWidth_mm == 0)
                    {
                        MessageBox.Show("No calibrated milling width available.");
                        return Result.OK;
                    }
                    mTempZ2pos_mm = 0;
                    this.Pritalio.ZAxis1.ReadMachinePosition(ref mTempZ2pos_mm);
                    this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedOffset_mm = -1 * (mTempOffset_mm - mTempZ2pos_mm);
                    break;
                case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Flat_90:
                    // Flat 90 degree tools need a calibrated 90 degree milling width. The guard
                    // works the same way as the micromiller case.
                    if (Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedMillingWidth_mm == 0)
                    {
                        MessageBox.Show("No calibrated milling width available.");
                        return Result.OK;
                    }
                    mTempZ2pos_mm = 0;
                    this.Pritalio.ZAxis1.ReadMachinePosition(ref mTempZ2pos_mm);
                    this.Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedOffset_mm = -1 * (mTempOffset_mm - mTempZ2pos_mm);
                    break;
                default:
                    break;
            }

            // Persists whichever offset was written above.
            Pritalio.PritalioSettings.SaveSettings();

            return Result.OK;
        }
        /// <summary>
        /// Prepares the dialog before the base class shows it. The execution result is reset to
        /// Unknown only when a new dialog is created, so a reused dialog keeps its earlier result.
        /// </summary>
        protected override void executePreShowSteps()
        {
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                //first time dialog creation
                m_Dialog = new TeachToolSensorDialog();
                m_Dialog.ActionCalled += new EventHandler<TeachToolSensorDialog.ActionEventArgs>(m_Dialog_ActionCalled);
                m_Dialog.FormClosed += new FormClosedEventHandler(m_Dialog_FormClosed);
                m_LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;
            }

            // The dialog is refreshed on every showing, so it reflects settings changed since it
            // was last visible.
            updateView();

        }

        /// <summary>
        /// Gives the base class the current dialog, which may be null before the first creation.
        /// </summary>
        protected override Form StepDialog
        {
            get
            {
                return m_Dialog;
            }
        }

        /// <summary>
        /// Always returns OK and does nothing else. It stops neither teaching nor a running stress
        /// series.
        /// </summary>
        internal override Result StopStep()
        {
            return Result.OK;
        }
    }

}
