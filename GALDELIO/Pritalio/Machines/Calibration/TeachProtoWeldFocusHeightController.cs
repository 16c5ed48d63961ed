using System;

using System.Windows.Forms;
using System.Globalization;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;


namespace GALDELIO.Pritalio.Machines.Calibration
{
    class TeachProtoWeldFocusHeightController : SetUpStepController
    {
        //Enumeration TeachLaserFocusHeightSteps
        public enum TeachLaserFocusHeightSteps
        {
            ///Step PrepareMachine
            PrepareMachine = 0,
            ///Step LaserRoundOne
            LaserRoundOne,
            ///Step PrepareRoundTwo
            PrepareRoundTwo,
            ///Step LaserRoundTwo
            LaserRoundTwo,
            ///Step End
            End
        }


        private double m_Z2MinCutDefault;
        private double m_Z2MaxCutDefault;


        private TeachLaserFocusHeightForm m_Dialog;

        private double m_Z2MinCut;
        private double m_Z2MaxCut;

        private bool m_AbortRequested;


        /// <summary>
        /// Constructor for a normal TeachLaserFocusHeight
        /// </summary>
        /// <param name="thePritalio">The underlying machine object</param>
        public TeachProtoWeldFocusHeightController(PritalioController thePritalio)
            : this(thePritalio, SetUpSteps.TeachLaserFocusHeight)
        {
        }

        /// <summary>
        /// Constructor for a normal TeachLaserFocusHeight
        /// </summary>
        /// <param name="thePritalio">The underlying machine object</param>
        public TeachProtoWeldFocusHeightController(PritalioController thePritalio, SetUpSteps theStep)
            : base(thePritalio)
        {
        }



        /// <summary>
        /// Here, every SetUpStep can override the property StepOfController, in which case the proper SetUpStep can be
        /// connected to the holding object. If this property is not overridden, no SetUpStep can be connected to the holding structure.
        /// </summary>
        public override SetUpSteps StepOfController
        {
            get
            {
                return SetUpSteps.TeachLaserFocusHeight;
            }
        }


        /// <summary>
        /// This method stops the step if it is running at the moment
        /// </summary>
        /// <returns>
        /// Nok if something failed during stopping (device error f.e.)
        /// Ok if stopping worked flawlessly
        /// </returns>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
        {
            return Result.Ok;
        }


        #region Setup functions

        /// <summary>Diese Methode startet den Schritt wirklich in cPro.
        /// </summary>
        /// <param name="theParentForm">Ein form, das als Parent für evtl Dialoge etc. benutzt wird
        /// </param>
        /// <exception cref="System.OperationCanceledException">
        /// Thrown in cases where the user pressed cancel.</exception>
        /// <remarks>Will return after the Step has been initiated</remarks>
        protected override void startStepCpro(Form theParentForm)
        {
            this.startStep(theParentForm);
        }

        /// <summary>
        /// start the step
        /// base function
        /// you should write own functions for every step except using  m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted; somewhere
        /// And do not forget the fireStepDone()!!
        /// </summary>
        /// <param name="theParentForm">The parent form</param>
        protected override void startStep(Form theParentForm)
        {
            double aPWStepSize = 10;
            double aZDistance = 0.1;
            double aLength = 10;
            double aPWPower = 1000;

            double aRefinementStepSize = 0.1;
            double aRefinementDistance = 2;
            double aRefinementLength = 10;


            // The dialog is reused while it is still alive, so the event handlers are attached
            // only once. A disposed dialog is rebuilt and wired up again.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new TeachLaserFocusHeightForm();
                m_Dialog.ActionCalled += new EventHandler<TeachLaserFocusHeightForm.ActionEventArgs>(m_Dialog_ActionCalled);
                m_Dialog.FormClosed += new FormClosedEventHandler(m_Dialog_FormClosed);
            }

            updateView();

            m_Dialog.SetAdvancedTextBoxEnabled(false);
            m_Dialog.SetProtoWeldMode(true);

            // The calibration runs only with the welding head. Any other head aborts the step
            // before the dialog is shown.
            if (Pritalio.Head.ActiveHead != GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.ProtoWeld)
            {
                m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
                MessageBox.Show("The welding head is not active");
                fireStepDone();
                return;
            }

            //Initialisierungen
            m_Z2MinCutDefault = 0;
            // The first pass starts from Z 0 by default, and the upper default is the soft frame's
            // maximum Z.
            m_Z2MaxCutDefault = Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax;

            m_Dialog.SetInfoText("Prepare the machine for the first run");
            m_Dialog.SetTextBoxEnabled(true, true, false);

            m_Dialog.SetZAxisName(" Focus");
            m_Dialog.SetZMinText("Start:");
            m_Dialog.SetZMaxText("End:");
            
            // The bool argument selects the field set: false is the coarse first pass and true is
            // the fine refinement pass. Values are written in invariant culture so the later
            // invariant parses read them back.
            m_Dialog.SetLength(aLength.ToString(CultureInfo.InvariantCulture), false);
            
            m_Dialog.SetStepSize(aPWStepSize.ToString(CultureInfo.InvariantCulture), false);
            m_Dialog.SetDistance(aZDistance.ToString(CultureInfo.InvariantCulture), false);

            m_Dialog.SetDistance(aRefinementDistance.ToString(CultureInfo.InvariantCulture), true);
            m_Dialog.SetLength(aRefinementLength.ToString(CultureInfo.InvariantCulture), true);
            m_Dialog.SetStepSize(aRefinementStepSize.ToString(CultureInfo.InvariantCulture), true);

            //Pw Power setzen
            m_Dialog.SetPWPowerText(aPWPower.ToString());

            // A value of -1 marks that no fine range has been read yet. exSecondRound overwrites
            // both fields before they are used.
            m_Z2MinCut = -1;
            m_Z2MaxCut = -1;
            m_AbortRequested = false;


            Show(theParentForm);
        }


        /// <summary>
        /// Returns the form of the controller
        /// </summary>
        protected override System.Windows.Forms.Form StepDialog
        {
            get { return m_Dialog; }
        }

        /// <summary>
        /// The do-steps everyone should implement
        /// </summary>
        protected override void executePreShowSteps()
        {
        }



        #endregion

        #region Run functions

        /// <summary>
        /// Updates the view.
        /// </summary>
        private void updateView()
        {
            if (m_Dialog != null && !m_Dialog.IsDisposed)
            {
            }
        }

        /// <summary>
        /// Prüft den warmUp-Status des Lasers und wartet falls nötig bis die Laser Power abgeschlossen ist.
        /// </summary>
        /// <returns></returns>
        private Result exPrepareLaser()
        {
            if (Pritalio.PritalioLaser.WarmUpIsReady == false)
            {
                Pritalio.PritalioLaser.WaitUntilWarmUpReady();
            }
            // Checked again after the wait, because waiting does not guarantee warm-up finished.
            // If it is still not ready, the step returns Abort and does not go on.
            if (Pritalio.PritalioLaser.WarmUpIsReady == false)
            {
                return Result.Abort;
            }

            return Result.Ok;
        }
        /// <summary>
        /// Setzt die Laserleistung und sendet das Laserkommando
        /// </summary>
        /// <returns></returns>
        private Result exSetLaserPower()
        {
            Result aError;

            double thePower_W = 1000.0;
            double aCommandValue = 100.0;


            try
            {
                // An empty or unparsable power entry keeps the 1000 W default without telling the
                // operator. The target is passed in thousands of watts, so 1000 W becomes 1.0.
                thePower_W = double.Parse(m_Dialog.GetPWPowerText(), CultureInfo.InvariantCulture);
            }
            catch { }

            aError = SettingSynchronization.setLaserPowerTarget(Pritalio, thePower_W / 1000);
            if (aError != Result.Ok)
            {
                return aError;
            }

            // The command value stays at 100 no matter what power was entered. Only
            // setLaserPowerTarget carries the operator's power.
            aError = Pritalio.SendCommandString("Q1P:" + aCommandValue.ToString() + ",T:100");
            if (aError != Result.Ok)
            {
                return aError;
            }

            return Result.Ok;

        }

        /// <summary>
        /// Setzt die einzelnen Eigenschaften der Maschine für den ersten Laserdurchlauf
        /// - LaserPower
        /// - Vacuum an
        /// - XY Achse
        /// </summary>
        /// <returns></returns>
        private Result exFirstRound()
        {
            double aLength = 10;
            double aStepSize = 0.5;
            double aDistance = 2;
            double aStartZ = 0;
            double aEndZ = 12;
            Result aError;

            // The result is ignored here. A failed power setting does not stop the pass, because
            // the laser burns with whatever target it already has.
            exSetLaserPower();

            //Absaugung wird gestartet----------------------------------------------------------------------------
            Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

            // The head is moved to the default lower Z before the laser is turned on, and then to
            // the entered start height once the values are parsed.
            aError = Pritalio.ZAxis.MoveAbsZ(m_Z2MinCutDefault);
            if (aError != Result.Ok)
            {
                Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
                return aError;
            }

            // The laser is enabled before the dialog values are parsed and again after. If parsing
            // fails, the laser is disabled and the vacuum turned off before the method returns Fail.
            Pritalio.PritalioLaser.EnableLaser(true, 0);
            Pritalio.Pen.CurrentToolType = PritalioToolType.LASER;

            try
            {
                aLength = double.Parse(m_Dialog.GetLength(false), CultureInfo.InvariantCulture);
                aStepSize = double.Parse(m_Dialog.GetStepSize(false), CultureInfo.InvariantCulture);
                aDistance = double.Parse(m_Dialog.GetDistance(false), CultureInfo.InvariantCulture);
                aStartZ = double.Parse(m_Dialog.GetZMinText(), CultureInfo.InvariantCulture);
                aEndZ = double.Parse(m_Dialog.GetZMaxText(), CultureInfo.InvariantCulture);
            }
            catch
            {
                MessageBox.Show("Failure during formatation of values");
                Pritalio.PritalioLaser.EnableLaser(false, 0);
                Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
                return Result.Fail;
            }

            if (aStepSize <= 0)
            {
                Pritalio.PritalioLaser.EnableLaser(false, 0);
                Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
                return Result.Fail;
            }

            Pritalio.PritalioLaser.EnableLaser(true, 0);

            double aZPos = aStartZ;

            //Setting of zAxis
            aError = Pritalio.ZAxis.MoveAbsZ(aStartZ);
            // Syncs and pumps the message loop after each blocking move, so the dialog stays
            // responsive during a long pass. A button press can therefore run another action
            // handler while this pass is still running.
            Pritalio.SynchronizeMachine();
            Application.DoEvents();
            if (aError != Result.Ok)
            {
                Pritalio.PritalioLaser.EnableLaser(false, 0);
                Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
                return aError;
            }

            // Loops on the Z position the axis is expected to reach, not on aZPos. The upper bound
            // takes one extra step, so with start 0, end 12 and step 0.5 the last line is burned
            // at 12 before Z moves on to 12.5 and the test fails. A step of zero or less is
            // rejected above, so Z always rises.
            while (!m_AbortRequested && Pritalio.ZAxis.ExpectedZPosition_mm < aEndZ + aStepSize)
            {
                //Pen down
                aError = Pritalio.Pen.ExecutePenDown(aZPos, aZPos);
                if (aError != Result.Ok)
                {
                    break;
                }
                Pritalio.SynchronizeMachine();

                aError = Pritalio.Movement.MoveRel(aLength, 0);
                Pritalio.SynchronizeMachine();
                Application.DoEvents();
                if (aError != Result.Ok)
                {
                    break;
                }

                //Pen Home
                aError = Pritalio.Pen.ExecutePenUp();
                if (aError != Result.Ok)
                {
                    break;
                }

                aError = Pritalio.Movement.MoveRel(0, aDistance);
                Pritalio.SynchronizeMachine();
                Application.DoEvents();
                if (aError != Result.Ok)
                {
                    break;
                }

                aZPos += aStepSize;

                aError = Pritalio.ZAxis.MoveAbsZ(aZPos);
                Pritalio.SynchronizeMachine();
                Application.DoEvents();
                if (aError != Result.Ok)
                {
                    break;
                }

                // Flips the X direction so each line starts where the last one ended and the lines
                // zig-zag across the sample. The Y offset between lines is the distance value.
                aLength *= -1;
            }

            Pritalio.PritalioLaser.EnableLaser(false, 0);
            Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
            Pritalio.SynchronizeMachine();
            return aError;
        }

        /// <summary>
        /// Setzt die einzelnen Eigenschaften der Maschine für den zweiten Laserdurchlauf
        /// - LaserPower
        /// - Vacuum an
        /// - XY Achse
        /// </summary>
        /// <returns></returns>
        private Result exSecondRound()
        {
            Result aError;
            double aStepSize = 0.1;
            double aDistance = 2;
            double aLength = 10;

            exSetLaserPower();

            try
            {
                aLength = double.Parse(m_Dialog.GetLength(true), CultureInfo.InvariantCulture);
                aStepSize = double.Parse(m_Dialog.GetStepSize(true), CultureInfo.InvariantCulture);
                aDistance = double.Parse(m_Dialog.GetDistance(true), CultureInfo.InvariantCulture);
                // The fine range is stored in fields, unlike the first pass which keeps it in
                // locals. The Z text boxes now hold the range the operator picked from the coarse
                // lines, after LaserRoundOne cleared them.
                m_Z2MinCut = double.Parse(m_Dialog.GetZMinText(), CultureInfo.InvariantCulture);
                m_Z2MaxCut = double.Parse(m_Dialog.GetZMaxText(), CultureInfo.InvariantCulture);
            }
            catch
            {
                MessageBox.Show("Failure during formatation of values");
                return Result.Fail;
            }

            if (aStepSize <= 0)
            {
                return Result.Fail;
            }

            // The start and end heights may be typed in either order. Swapping them here keeps the
            // loop rising from the lower to the higher value, so a reversed pair still burns the
            // same range.
            if (m_Z2MinCut > m_Z2MaxCut)
            {
                double zPosFocus = m_Z2MaxCut;
                m_Z2MaxCut = m_Z2MinCut;
                m_Z2MinCut = zPosFocus;
            }

            Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

            //Parameter anpassen
            double aStartZ = m_Z2MinCut;

            aError = Pritalio.ZAxis.MoveAbsZ(aStartZ);
            if (aError != Result.Ok)
            {
                Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
                return aError;

            }

            Pritalio.PritalioLaser.EnableLaser(true, 0);
            Pritalio.Pen.CurrentToolType = PritalioToolType.LASER;

            // Uses the same bound as the first pass but over the range entered after it, widened
            // by one fine step. A fine step of zero or less is rejected after parsing.
            while (!m_AbortRequested && Pritalio.ZAxis.ExpectedZPosition_mm < m_Z2MaxCut + aStepSize)
            {
                //Pen down
                aError = Pritalio.Pen.ExecutePenDown(aStartZ, aStartZ);
                if (aError != Result.Ok)
                {
                    break;
                }
                Pritalio.SynchronizeMachine();

                aError = Pritalio.Movement.MoveRel(aLength, 0);
                Pritalio.SynchronizeMachine();
                Application.DoEvents();
                if (aError != Result.Ok)
                {
                    break;
                }

                aError = Pritalio.Pen.ExecutePenUp();
                if (aError != Result.Ok)
                {
                    break;
                }

                aError = Pritalio.Movement.MoveRel(0, aDistance);
                Pritalio.SynchronizeMachine();
                Application.DoEvents();
                if (aError != Result.Ok)
                {
                    break;
                }

                aStartZ += aStepSize;

                aError = Pritalio.ZAxis.MoveAbsZ(aStartZ);
                Pritalio.SynchronizeMachine();
                Application.DoEvents();
                if (aError != Result.Ok)
                {
                    break;
                }

                aLength *= -1;
            }

            Pritalio.PritalioLaser.EnableLaser(false, 0);
            Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
            Pritalio.SynchronizeMachine();


            return aError;
        }

        /// <summary>
        /// Übernahme der eingegebenen Fokushöhe in die Einstellungen der Maschine
        /// </summary>
        /// <returns></returns>
        private Result exFinalStep()
        {
            // An empty focus entry is rejected before parsing. A non-numeric entry is rejected
            // the same way.
            if (m_Dialog.GetZFocusText().Length == 0)
            {
                return Result.CoordinatesOutOfRange;
            }

            double aFocus;
            if (!double.TryParse(m_Dialog.GetZFocusText(), NumberStyles.Float, CultureInfo.InvariantCulture, out aFocus))
            {
                return Result.CoordinatesOutOfRange;
            }

            if (aFocus < 0)
            {
                return Result.CoordinatesOutOfRange;
            }

            //Überprüfung ob die neue Focus-Position-Eingabe unter dem Maximum liegt
            if (aFocus > (Pritalio.PritalioSettings.Dimensions.MaxZ2_mm))
            {
                return Result.CoordinatesOutOfRange;
            }

            // Only this assignment writes the focus height. The other SaveSettings calls in this
            // class only persist settings that are already in memory.
            Pritalio.PritalioSettings.Laser.FocusHeight_mm = aFocus;

            Pritalio.PritalioSettings.SaveSettings();

            return Result.Ok;
        }


        #endregion


        #region Support functions

        /// <summary>Führt den in der enum TeachLaserFocusHeight aufgeführten Step aus
        /// <param name="theStep">TeachLaserFocusHeightSteps</param>
        /// </summary>
        private void executeStep(TeachLaserFocusHeightSteps theStep)
        {
            Result aExecuteResult;


            switch (theStep)
            {
                case TeachLaserFocusHeightSteps.PrepareMachine:
                    aExecuteResult = exPrepareLaser();
                    if (aExecuteResult != Result.Ok)
                    {
                        MessageBox.Show("Failure code: " + aExecuteResult);
                        return;
                    }
                    Pritalio.SynchronizeMachine();

                    aExecuteResult = exSetLaserPower();
                    if (aExecuteResult != Result.Ok)
                    {
                        MessageBox.Show("Failure code: " + aExecuteResult);
                    }
                    Pritalio.SynchronizeMachine();

                    m_Dialog.SetCommandButtonAvailable();
                    m_Dialog.SetInfoText("Machine is prepared for the first run");
                    Pritalio.Movement.MoveAbs(70, 70);

                    break;
                case TeachLaserFocusHeightSteps.LaserRoundOne:
                    m_Dialog.SetInfoText("Initialization of the first system test");
                    Application.DoEvents();

                    m_Dialog.SetTextBoxEnabled(false, false, false);

                    aExecuteResult = exFirstRound();
                    if (aExecuteResult != Result.Ok)
                    {
                        MessageBox.Show("Failure code: " + aExecuteResult);
                    }

                    // After the coarse pass the Z range is cleared so the operator enters a new
                    // start and end for the fine pass. This runs even when the first round failed.
                    m_Dialog.SetCommandButtonAvailable();
                    m_Dialog.SetTextBoxEnabled(true, true, false);
                    m_Dialog.SetZMinText("");
                    m_Dialog.SetZMaxText("");
                    m_Dialog.SetInfoText("Sample is focused " + m_Dialog.GetStepSize(false) + " mm above guiding line");

                    Pritalio.Movement.MoveToPause();

                    break;

                case TeachLaserFocusHeightSteps.PrepareRoundTwo:
                    m_Dialog.SetCommandButtonAvailable();
                    Pritalio.Movement.MoveAbs(90, 70);
                    m_Dialog.SetInfoText("Ready for second run");

                    break;

                case TeachLaserFocusHeightSteps.LaserRoundTwo:
                    m_Dialog.SetTextBoxEnabled(false, false, false);
                    m_Dialog.SetInfoText("Initalization of optimizing setup");
                    Application.DoEvents();

                    aExecuteResult = exSecondRound();
                    if (aExecuteResult != Result.Ok)
                    {
                        MessageBox.Show("Failure code: " + aExecuteResult);
                        // Only a failed second pass turns the inputs back on and returns early.
                        // The operator can correct the range and run it again without the focus
                        // field being unlocked.
                        m_Dialog.SetTextBoxEnabled(true, true, false);
                        return;
                    }

                    m_Dialog.SetCommandButtonAvailable();
                    m_Dialog.SetTextBoxEnabled(false, false, true);
                    m_Dialog.SetInfoText("Sample is focused " + m_Dialog.GetStepSize(true) + " mm above guiding line");

                    Pritalio.Movement.MoveToPause();

                    break;
                case TeachLaserFocusHeightSteps.End:
                    aExecuteResult = exFinalStep();
                    if (aExecuteResult != Result.Ok)
                    {
                        // On an out-of-range focus height the dialog stays open with no message,
                        // so the operator can fix the entry and press close again.
                        return;
                    }
                    Pritalio.PritalioSettings.SaveSettings();

                    Pritalio.Movement.MoveToPause();
                    // Close raises FormClosed, which itself calls fireStepDone and SaveSettings.
                    // The result is therefore set before the close.
                    m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
                    m_Dialog.Close();

                    break;
                default: break;

            }
        }


        #endregion

        #region Event Handlers

        private void m_Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including after Abort and End have set their result. A
            // close through the window frame reaches only this handler, so no execution result is
            // set.
            fireStepDone();
            Pritalio.PritalioSettings.SaveSettings();
        }

        /// <summary>
        /// Aktionen der darunterliegenden Anwendung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Dialog_ActionCalled(object sender, TeachLaserFocusHeightForm.ActionEventArgs e)
        {
            switch (e.Action)
            {

                case TeachLaserFocusHeightForm.Actions.Abort:
                    m_AbortRequested = true;
                    Pritalio.Movement.MoveToPause();
                    m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
                    m_Dialog.Close();
                    return;

                case TeachLaserFocusHeightForm.Actions.FirstRun:
                    executeStep(TeachLaserFocusHeightSteps.LaserRoundOne);
                    break;

                case TeachLaserFocusHeightForm.Actions.PrepareMachine:
                    // Prepare für Machines (Laser Power überprüfen)
                    executeStep(TeachLaserFocusHeightSteps.PrepareMachine);
                    break;

                case TeachLaserFocusHeightForm.Actions.PrepareSecondRun:
                    executeStep(TeachLaserFocusHeightSteps.PrepareRoundTwo);
                    break;

                case TeachLaserFocusHeightForm.Actions.SecondRun:
                    executeStep(TeachLaserFocusHeightSteps.LaserRoundTwo);

                    break;

                case TeachLaserFocusHeightForm.Actions.Close:
                    executeStep(TeachLaserFocusHeightSteps.End);
                    break;

                default:
                    break;
            }
        }
        #endregion

    }
}
