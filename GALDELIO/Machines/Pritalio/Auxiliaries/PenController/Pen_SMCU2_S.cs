/*
 * Drives the pen of an SMCU2_S machine through the Pritalio controller's MotionIO, where pen
 * parameters are a simulated pen on an axis, written in µm and read back in mm. Moves that pass
 * heights first write the stroke and raise m_IsPenParamsSetBy2_5D. They then share
 * executeSetPenStateAfterPenParamsWereSet with the plain pen up and down calls, which use the
 * values already held by the controller. The ForceType overload re-sends the pen values from the
 * settings while that flag is set, then clears it. Pen up height and current pen down height
 * return an error code.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.PenController
{
    public class Pen_SMCU2_S : Pen
    {
        public Pen_SMCU2_S(PritalioController thePritalio) : base(thePritalio)
        {
            this.m_IsPenParamsSetBy2_5D = false;
        }

        public override Boolean SupportsRemovingDepthLimiter
        {
            get { return true; }
        }

        protected override Result executeSetPenState(PenState theState, ForceType theForceMoving, TransactionData theTransaction)
        {
            // When an earlier height-based move changed the stroke, the pen values from
            // PritalioSettings are sent again before the pen moves. If that fails, the flag stays
            // set, so the next call tries again.
            if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected)                                                    // Connected
            {
                if (this.m_IsPenParamsSetBy2_5D)
                {
                    Result theResult = SettingsManagement.SettingSynchronization.setPenValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                    if (theResult != Result.NoError) { return theResult; }
                    this.m_IsPenParamsSetBy2_5D = false;
                }

                return executeSetPenStateAfterPenParamsWereSet(theState, theTransaction);
            }

            return Result.MotionIOIsNull_Error;
        }

        protected override Result ExecutePenDown(Double thePenUpHeight_mm, Double thePenDownHeight_mm, TransactionData theTransaction)
        {
            // The stroke is the distance between the two heights, e.g. pen up 5 mm and pen down 8
            // mm give a stroke of 3 mm.
            return executeSetPenState(PenState.Down, thePenUpHeight_mm, thePenDownHeight_mm - thePenUpHeight_mm, false, theTransaction);
        }

        protected Result executeSetPenState(PenState theState, Double thePenUpHeight_mm, Double thePenDownHub_mm, Boolean is2_5D, TransactionData theTransaction)
        {
            if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected)                                                    // Connected
            {
                // The flag is raised for both callers of this overload, ExecutePenDown and
                // executeSetPenState2_5D. A later executeSetPenState with a force type therefore
                // restores the settings' values.
                Result theResult = this.SetPenDownHub(thePenDownHub_mm);
                if (theResult != Result.NoError) { return theResult; }

                this.m_IsPenParamsSetBy2_5D = true; // Hiermit wird dafür gesorgt, dass beim Setzen des Pen-Status zur Bewegung in 2.5D die Pendown-Height und die PenDown-Velocity auch wirklich gesetzt wurden.

                return executeSetPenStateAfterPenParamsWereSet(theState, theTransaction);
            }

            return Result.MotionIOIsNull_Error;
        }

        protected override Result executeSetPenState2_5D(PenState theState, Double thePenUpHeight_mm, Double thePenDownHub_mm, TransactionData theTransaction)
        {
            return this.executeSetPenState(theState, thePenUpHeight_mm, thePenDownHub_mm, true, theTransaction);
        }

        private Result executeSetPenStateAfterPenParamsWereSet(PenState theState, TransactionData theTransaction)
        {
            // Up sends the state directly. Down first synchronizes the working mode and returns at
            // once if a down move is already expected. Otherwise it moves Z to the configured pen
            // up height, failing with PenUpHeightInvalid when that height is outside the valid Z
            // range.
            Common.MotionIOConstants.PenState thePenState = Common.MotionIOConstants.PenState.UP;
            if (theState == PenState.Down)
            {
                thePenState = Common.MotionIOConstants.PenState.DOWN;
                this.synchronizeWorkingMode();

                if (ExpectedState == PenState.Down) { return Result.NoError; }

                if (!m_Pritalio.ZAxis.isZPositionValid(m_Pritalio.PritalioSettings.PenUpHeight_mm, false))
                {
                    return Result.PenUpHeightInvalid;
                }

                Result theResult = m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.PenUpHeight_mm);
                if (theResult != Result.NoError)
                {
                    return theResult;
                }
            }
            // The transaction is stored and its id passed to MotionIO before the pen command is
            // sent.
            m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
            m_Pritalio.Transactions.SetTransactionIdInMotionIO();
            if (m_Pritalio.MotionIO.SetPenState((int)thePenState) >= 0)
            {
                // ExpectedState follows every accepted command. CurrentState is set at once in
                // asynchronous mode, and only after execution has finished in synchronous mode. A
                // failed wait leaves CurrentState unchanged and returns MotionIO_Error.
                ExpectedState = theState;

                if(m_Pritalio.ProcessingMode == ProcessingMode.ASYNCHRONOUS || m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue) >= 0)
                {
                    CurrentState = theState;
                    return Result.NoError;
                }
            }

            return Result.MotionIO_Error;
        }

        protected Result SetPenParams(Double theHub, Double theSpeed)
        {
            if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected)                                                    // Connected
            {
                Double dSpeed = 0;
                Double dHub = 0;

                // A stroke rejected by isZPositionValid is replaced by the controller's current
                // stroke, read with the Z axis code as mode, in µm, and divided by 1000 to get mm.
                // SetPenDownVelocity passes -1 here as the stroke.
                if (!m_Pritalio.ZAxis.isZPositionValid(theHub, false))
                {
                    Int16 nMode = (Int16)m_Pritalio.ZAxis.ZAxisCode;
                    m_Pritalio.MotionIO.GetSimulatePenWithAxis(ref nMode, ref theHub, ref dSpeed);
                    theHub = theHub / 1000;
                }
                // A speed of zero or below, such as the -1 from SetPenDownHub, keeps the
                // controller's current speed, read with mode 2 and used unconverted.
                if (theSpeed <= 0)
                {
                    Int16 nMode = 2;
                    m_Pritalio.MotionIO.GetSimulatePenWithAxis(ref nMode, ref dHub, ref theSpeed);
                }

                // The stroke is sent in µm, e.g. 1.5 mm becomes 1500. An error is returned
                // whenever the set call reports failure.
                if (m_Pritalio.MotionIO.SetSimulatePenWithAxis((Int16)2, (Double)(theHub * 1000), theSpeed) < 0)
                {
                    m_Pritalio.MotionIO.WaitExecutionFinished(0);
                    return Result.MotionIO_Error;
                }




                GetPenParams(ref dHub, ref dSpeed);
            }

            // NoError is also returned when no MotionIO is present or the machine is disconnected,
            // unlike GetPenParams, which reports MotionIOIsNull_Error.
            return Result.NoError;
        }

        protected Result GetPenParams(ref Double theHub, ref Double theSpeed)
        {
            if (m_Pritalio.MotionIO != null && m_Pritalio.IsConnected)                                                    // Connected
            {
                Int16 nMode = (Int16)m_Pritalio.ZAxis.ZAxisCode;
                // Only the stroke is converted from µm to mm, e.g. 2500 becomes 2.5. The speed is
                // returned as the controller reports it.
                m_Pritalio.MotionIO.GetSimulatePenWithAxis(ref nMode, ref theHub, ref theSpeed);
                theHub = theHub / 1000; //umwandlung
                return Result.NoError;
            }

            return Result.MotionIOIsNull_Error;
        }

        public override Result SetPenDownHub(Double theValue)
        {
            return this.SetPenParams(theValue, -1);
        }

        public override Result SetPenDownVelocity(Double theValue)
        {
            return this.SetPenParams(-1, theValue);
        }

        public override Result SetPenUpHeight(Double theValue)
        {
            return Result.CouldNotSetToAsynchronous_Error; //gibt es bei SMCU2_S nicht. diese aufruf müssen an sich nicht funktionieren.
        }


        internal override Result GetCurrentPenDownHeight(out Double theCurrentHeight_mm)
        {
            theCurrentHeight_mm = -1;
            return Result.CouldNotSetToAsynchronous_Error; //gibt es bei SMCU2_S nicht. diese aufruf müssen an sich nicht funktionieren.
        }

        public override Result GetPenDownHubFromMachine(ref Double theValue)
        {
            Double temp = 0;
            return GetPenParams(ref theValue, ref temp);
        }

        public override Result GetPenDownVelocityFromMachine(ref Double theValue)
        {
            Double temp = 0;
            return GetPenParams(ref temp, ref theValue);
        }

        public override Result SynchronizeZValuesSoftFrame(PritalioController thePritalio, SettingsManagement.Settings theSettings, Boolean theForceUpdate)
        {
            // Soft frame Z limits are sent in µm, e.g. ZMin 0 mm and ZMax 50 mm become 0 and
            // 50000. Only the Z axis is updated.
            if (thePritalio.MotionIO.SetAxisLimits((Int16)m_Pritalio.ZAxis.ZAxisCode, theSettings.SoftFrame_mm.ZMin * 1000, theSettings.SoftFrame_mm.ZMax * 1000) < 0)
            {
                return Result.MotionIO_Error;
            }

            return Result.NoError;
        }

        #region PenUpHeightForReferenceHole
        protected override double PenUpHeightForReferenceHole_mm
        {
            get
            {
                // The result is the soft frame ZMax minus the reference hole stroke, minus the
                // vacuum table and MKHP plate heights when they are mounted, e.g. 50 - 4.5 - 10 -
                // 2 = 33.5 mm. A value of -1 signals missing settings or a stroke of zero or less.
                if(m_Pritalio != null && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.SoftFrame_mm != null)
                {
                    double penDownHubForReferenceHole_mm = PenDownHubForReferenceHole_mm;
                    if(penDownHubForReferenceHole_mm <= 0)
                    {
                        return -1; //error!
                    }

                    double penUpHeightForReferenceHole_mm = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax - penDownHubForReferenceHole_mm;

                    if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                    {
                        penUpHeightForReferenceHole_mm -= m_Pritalio.PritalioSettings.VacuumTableHeight_mm;
                    }
                    if(m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
                    {
                        penUpHeightForReferenceHole_mm -= m_Pritalio.PritalioSettings.MaterialSettings.MKHPPlateHeight_mm;
                    }

                    return penUpHeightForReferenceHole_mm;
                }

                return -1;
            }
        }

        protected override double PenDownHubForReferenceHole_mm
        {
            get
            {
                if (m_Pritalio != null)
                {
                    // Stroke = 2 mm + free-drive height + hole depth, e.g. 2 + 1.5 + 1.0 = 4.5 mm.
                    // PritalioSettings is not null-checked here.
                    double theHub = 2.0 + m_Pritalio.PritalioSettings.FreeDriveHeight_mm + m_Pritalio.ReferenceHoleDepth_mm;
                    return theHub;
                }

                return -1;
            }
        }
        #endregion

        #region executePen
        /// <summary>
        /// These overloads send only the pen state and use whatever stroke and speed the controller
        /// already holds.
        /// </summary>
        protected override Result ExecutePenDown(TransactionData theTransaction)
        {
            return this.executeSetPenStateAfterPenParamsWereSet(PenState.Down, theTransaction);
        }

        protected override Result ExecutePenUp(TransactionData theTransaction)
        {
            return this.executeSetPenStateAfterPenParamsWereSet(PenState.Up, theTransaction);
           
        }
        #endregion

        #region private methods
        protected override Result executeForcePenUp(TransactionData theTransaction)
        {
            // Going through the ForceType overload restores the settings' pen values first if a
            // height-based move changed them.
            return this.executeSetPenState(PenState.Up, Pen.ForceType.ForceAndSwitchAirCushion, theTransaction);
        }
        #endregion

        #region private membervariables
        private Boolean m_IsPenParamsSetBy2_5D;                                         // Flag um zu setzen, ob die Pendownheight und die Pendownvelocity aufgrun einer 2.5D Bewegung gesetzt wurden und im Anschluß der Stift runterfahren soll
        #endregion
    }
}
