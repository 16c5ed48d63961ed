/*
 * Abstract base for moving a machine pen (Z axis) up and down and for working out the heights
 * those moves use. SetPenState sends the request to the dispenser when it is in dispense mode.
 * Otherwise it builds a transaction through createTransaction, checks the spindle, the cover and
 * the reference-hole strip area as the case requires, and hands over to abstract execute methods
 * that derived classes implement. The height methods build on each other: GetSurfaceHeight gives
 * the material surface, GetPenUpHeight_mm is derived from that surface, and GetPenDownHub_mm gives
 * the hub measured from the pen-up height. CurrentState and ExpectedState hold the pen state
 * reached and the pen state wanted.
 */
using System;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.PenController
{
    /// <summary>
    /// Derived classes supply the machine-specific moves, the setters and the machine reads. This
    /// base holds the tool type, both pen states and all the height arithmetic.
    /// </summary>
    public abstract class Pen
    {
        //////////////////////////////////////////////////////////////////////////////
        // Konstruktion/Destruktion
        //////////////////////////////////////////////////////////////////////////////
        #region KONSTRUKTION DESTRUKTION

        #region --- protected constructor ---
        // Create a new instance of the pen class
        // 'thePritalio'  Reference to the associated pritalio object
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Pen(PritalioController thePritalio)
        {
            // The controller reference is stored as given. The null checks below guard only some
            // members, and SetPenState and GetSurfaceHeight dereference it directly.
            m_Pritalio = thePritalio;
            // A new pen starts up, with the expected state equal to the current one, so no change
            // is pending at construction.
            m_CurrentState = PenState.PenUp;
            m_ExpectedState = m_CurrentState;
        }
        #endregion
        #endregion


        #region --- protected/public abstract members ---
        protected PritalioController m_Pritalio;
        /// <summary>
        /// Holds its enum default until assigned through CurrentToolType. It selects the branches
        /// in the surface, pen-up and hub calculations.
        /// </summary>
        protected PritalioToolType m_CurrentToolType;
        /// <summary>
        /// Set only through the internal CurrentState setter, so this base never changes it after
        /// construction.
        /// </summary>
        private PenState m_CurrentState;
        /// <summary>
        /// Written by GetExpectedPenState from the MotionIO reading and by derived classes through
        /// the protected setter.
        /// </summary>
        private PenState m_ExpectedState;

        /// <summary>
        /// Reached from SetPenState only for a pen-up with any flag other than NonForced. That path
        /// skips every other check in SetPenState.
        /// </summary>
        protected abstract Core.Client.IContracts.Enumerations.Result executeForcePenUp(TransactionData theTransaction);

        public abstract bool SupportsRemovingDepthLimiter { get; }

        protected abstract Core.Client.IContracts.Enumerations.Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, TransactionData theTransaction);

        protected abstract Core.Client.IContracts.Enumerations.Result executeSetPenState(PenState theState, ForceType theForceMoving, TransactionData theTransaction);

        protected abstract Core.Client.IContracts.Enumerations.Result ExecutePenUp(TransactionData theTransaction);

        protected abstract Core.Client.IContracts.Enumerations.Result ExecutePenDown(TransactionData theTransaction);

        protected abstract Core.Client.IContracts.Enumerations.Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction);

        public abstract Core.Client.IContracts.Enumerations.Result SetPenDownHub(double theValue);

        public abstract Core.Client.IContracts.Enumerations.Result SetPenDownVelocity(double theValue);

        public abstract Core.Client.IContracts.Enumerations.Result SetPenUpHeight(double theValue);

        public abstract Core.Client.IContracts.Enumerations.Result GetPenDownHubFromMachine(ref double theValue);

        public abstract Core.Client.IContracts.Enumerations.Result GetPenDownVelocityFromMachine(ref double theValue);

        public abstract Core.Client.IContracts.Enumerations.Result SynchronizeZValuesSoftFrame(PritalioController thePritalio, Settings theSettings, bool theForceUpdate);

        /// <summary>
        /// Returned as-is by GetPenUpHeight_mm for the reference-hole drilling tool, in place of
        /// the computed value.
        /// </summary>
        protected abstract double PenUpHeightForReferenceHole_mm { get; }

        /// <summary>
        /// Returned as-is by GetPenDownHub_mm for the reference-hole drilling tool, in place of the
        /// computed hub.
        /// </summary>
        protected abstract double PenDownHubForReferenceHole_mm { get; }

        /// <summary>
        /// PenDown(double) uses this as the base pen-down height before adding its Z offset.
        /// </summary>
        internal abstract Core.Client.IContracts.Enumerations.Result GetCurrentPenDownHeight(out double theCurrentHeight_mm);
        #endregion

        #region --- public/internal properties ---
        public PritalioToolType CurrentToolType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentToolType; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_CurrentToolType = value; }
        }

        public Core.Client.IContracts.Enumerations.State.TripleState IsDepthLimiterMounted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Without a controller or settings the state reads as Unknown, and the setter
                // below discards the value silently.
                if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                    return Core.Client.IContracts.Enumerations.State.TripleState.Unknown;
                return m_Pritalio.PritalioSettings.IsDepthLimiterMounted;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                    return;
                m_Pritalio.PritalioSettings.IsDepthLimiterMounted = value;
            }
        }
        #endregion

        #region --- public methods and functions ---
        #region --- SetPenState() ---

        #region --- SetPenState(PenState theState) ---
        /// <summary>
        /// This method chances the pen state (PenUp / PenDown).
        /// </summary>
        /// <param name="theState">Pen action (PenUp / PenDown)</param>
        /// <returns>See enumeration 'Result'.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Core.Client.IContracts.Enumerations.Result SetPenState(PenState theState)
        {
            // NonForced means a pen-down must pass the spindle and cover checks.
            return SetPenState(theState, ForceType.NonForced);
        }
        #endregion

        #region --- SetPenState(PenState theState, ForceType theForceMoving) ---
        // Method for setting the pen state (up / down)
        // 'theState' Pen action (PenUp / PenDown)
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Core.Client.IContracts.Enumerations.Result SetPenState(PenState theState, ForceType theForceMoving)
        {
            // Is the dispenser in use ?
            if (m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode)
            {
                // Dispense mode bypasses transaction creation and every check below.
                return m_Pritalio.Dispenser.ExecuteSetPenState(theState);
            }

            // The transaction is built before the checks, so it exists even when a check returns
            // an error.
            TransactionData aTransaction = createTransaction(theState);

            // Verify prerequisites to set the pen down
            if (theState == PenState.PenDown && theForceMoving == ForceType.NonForced)
            {
                // Verify the spindle motor is running or will run !!!
                if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 0)
                    return Core.Client.IContracts.Enumerations.Result.ERROR_PRITALIO_MT_SPINDLE_NOT_STARTED;

                // Verify the cover allows the operation.
                Core.Client.IContracts.Enumerations.Result aResult = m_Pritalio.Cover.IsOperatonAllowed(false);
                // Any result other than OK from the cover is returned unchanged to the caller.
                if (aResult != Core.Client.IContracts.Enumerations.Result.OK)
                {
                    return aResult;
                }
            }

            // Pen up with forced flag
            if (theState == PenState.PenUp && theForceMoving != ForceType.NonForced)
            {
                return executeForcePenUp(aTransaction);
            }

            // Only a forced pen-down with the reference-hole tool reaches this check, and a
            // non-forced one goes straight to executeSetPenState. The strip area applies only when
            // it exists and all its values are positive. It is tested against the expected
            // position, meaning the target of the movement.
            if (theState == PenState.PenDown && m_CurrentToolType == PritalioToolType.REFHOLEDRILLING && theForceMoving != ForceType.NonForced &&
                (m_Pritalio.PritalioSettings.RefHoleStripArea != null && m_Pritalio.PritalioSettings.RefHoleStripArea.AreAllValuesPositive()) && 
                !m_Pritalio.PritalioSettings.RefHoleStripArea.IsInside(m_Pritalio.Movement.GetExpectedPosition()))
            {
                // The user message is raised before the error code is returned, so callers see
                // both.
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, StateControlling.Messages.MessageEventType.NotInsideRefHoleStripArea, Core.Client.IContracts.Enumerations.Type.InfoType.RefHoleDrilling);
                return Core.Client.IContracts.Enumerations.Result.ERROR_PRITALIO_MT_REFHOLE_NOT_INSIDE_POSITION_AREA;
            }

            return executeSetPenState(theState, theForceMoving, aTransaction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TransactionData createTransaction(PenState theState)
        {
            bool aTransactionIdWasIncremented = false;
            // A result of 0 means no id has been reserved for later use, so a fresh unused id is
            // fetched instead.
            uint aTransactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();
            if (aTransactionId == 0)
            {
                aTransactionId = m_Pritalio.Transactions.GetUnusedTransactionId();
                aTransactionIdWasIncremented = true;
            }
            TransactionData aTransaction = new TransactionData(TransactionOperations.PenStateChanged, aTransactionId, theState);
            // The transaction event is forced only when a reserved id was used. A freshly fetched
            // id leaves ForceTransactionEvent false.
            aTransaction.ForceTransactionEvent = !aTransactionIdWasIncremented;
            return aTransaction;
        }
        #endregion

        #region --- SetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm) ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Core.Client.IContracts.Enumerations.Result SetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm)
        {
            // Unlike SetPenState, this strip-area check ignores the force flag and returns a
            // different error code. The dispenser, spindle and cover checks are not made on this
            // path.
            if (theState == PenState.PenDown && m_CurrentToolType == PritalioToolType.REFHOLEDRILLING &&
                (m_Pritalio.PritalioSettings.RefHoleStripArea != null && m_Pritalio.PritalioSettings.RefHoleStripArea.AreAllValuesPositive()) &&
                !m_Pritalio.PritalioSettings.RefHoleStripArea.IsInside(m_Pritalio.Movement.GetExpectedPosition()))
            {
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, StateControlling.Messages.MessageEventType.NotInsideRefHoleStripArea, Core.Client.IContracts.Enumerations.Type.InfoType.RefHoleDrilling);
                return Core.Client.IContracts.Enumerations.Result.ERROR_PRITALIO_REFHOLE_NOT_INSIDE_STRIP_AREA;
            }

            TransactionData aTransaction = createTransaction(theState);
            return executeSetPenState2_5D(theState, thePenUpHeight_mm, thePenDownHub_mm, aTransaction);
        }
        #endregion
        #endregion

        #region --- PenDown(double theOffsetZ_mm) ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Core.Client.IContracts.Enumerations.Result PenDown(double theOffsetZ_mm)
        {
            // Example: pen-up height 30, current pen-down height 42 and offset -0.5 give a down
            // height of 41.5, which is passed on as a hub of 11.5 below the pen-up height.
            double aPenUpHeight_mm = PenUpHeight_mm;
            double aPenDownHeight_mm;

            Core.Client.IContracts.Enumerations.Result aResult = GetCurrentPenDownHeight(out aPenDownHeight_mm);
            // A failing read of the current pen-down height stops the call before any move is
            // made.
            if (aResult != Core.Client.IContracts.Enumerations.Result.OK)
                return aResult;

            aPenDownHeight_mm += theOffsetZ_mm;

            // The absolute pen-down height becomes a hub relative to the pen-up height, which is
            // the form SetPenState2_5D expects.
            return SetPenState2_5D(PenState.PenDown, aPenUpHeight_mm, aPenDownHeight_mm - aPenUpHeight_mm);
        }
        #endregion

        #region --- CurrentState ---
        // Returns/sets the last pen state the machine has reached
        public PenState CurrentState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentState; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CurrentState = value; }
        }
        #endregion

        #region --- ExpectedState ---
        // Returns/sets the state which the pen has to reach
        public PenState ExpectedState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExpectedState; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { m_ExpectedState = value; }
        }
        #endregion

        #region --- ExecutePenUp() ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Core.Client.IContracts.Enumerations.Result ExecutePenUp()
        {
            TransactionData aTransaction = createTransaction(PenState.PenUp);
            // Builds its transaction the same way as SetPenState but makes no dispenser, spindle
            // or cover checks.
            return ExecutePenUp(aTransaction);
        }
        #endregion

        #region --- ExecutePenDown() ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Core.Client.IContracts.Enumerations.Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm)
        {
            // This transaction is created with PenState.PenDown, matching the pen-down move it
            // carries.
            TransactionData aTransaction = createTransaction(PenState.PenDown);
            return ExecutePenDown(thePenUpHeight_mm, thePenDownHeight_mm, aTransaction);
        }
        #endregion

        #region --- GetExpectedPenState(ref PenState theState) ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Core.Client.IContracts.Enumerations.Result GetExpectedPenState(ref PenState theState)
        {
            // Both preconditions are checked before MotionIO is queried, each with its own error
            // code.
            if (m_Pritalio.MotionIO == null)
                return Core.Client.IContracts.Enumerations.Result.ERROR_PRITALIO_IP_MOTIONIO_OBJECT_NOT_CREATED;

            if (!m_Pritalio.IsConnected)
                return Core.Client.IContracts.Enumerations.Result.ERROR_PRITALIO_NOT_CONNECTED;

            int anIOState = 0;
            // A negative return is a MotionIO error and is converted below. On success, 0 maps to
            // PenUp and any other value maps to PenDown.
            int aResult = m_Pritalio.MotionIO.GetPenState(ref anIOState);

            if (aResult >= 0)
            {
                if (anIOState == 0)
                    theState = PenState.PenUp;
                else
                    theState = PenState.PenDown;

                // Only the expected state is updated from the hardware reading, and CurrentState
                // is left unchanged.
                m_ExpectedState = theState;

                return Core.Client.IContracts.Enumerations.Result.OK;
            }

            return MotionIOConstants.ConvertMotionIOReturnValue(aResult);
        }
        #endregion

        #region --- protected void synchronizeWorkingMode() ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void synchronizeWorkingMode()
        {
            // The -2 start value and the aResult < 0 test both make a failed read lead to writing
            // mode 0 in the dispense and drilling branches.
            int aCurrentWorkingMode = -2;
            int aResult = m_Pritalio.MotionIO.GetWorkingMode(ref aCurrentWorkingMode);

            if (m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode)
            {
                // Dispense and drilling write mode 0 only when the read failed or returned another
                // mode. Milling always writes 0x01, and any other tool type leaves the working
                // mode untouched.
                if (aResult < 0 || aCurrentWorkingMode != 0)
                {
                    m_Pritalio.MotionIO.SetWorkingMode(0);
                }
            }
            else if (m_CurrentToolType.IsDrillingTool())
            {
                if (aResult < 0 || aCurrentWorkingMode != 0)
                {
                    m_Pritalio.MotionIO.SetWorkingMode(0);
                }
            }
            else if (m_CurrentToolType.IsMillingTool())
            {
                m_Pritalio.MotionIO.SetWorkingMode(0x01);
            }

        }
        #endregion

        #region --- PenDownHub_mm ---

        #region --- PenDownHub_mm ---
        public double PenDownHub_mm
        {
            // Passing true lets the ToolController's adjusted depth count and allows the machine
            // fallback for a non-positive hub.
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetPenDownHub_mm(m_CurrentToolType, true); }
        }
        #endregion

        #region --- GetPenDownHub_mm(Core.Client.IContracts.Enumerations.Type.ToolType theType) ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetPenDownHub_mm(Core.Client.IContracts.Enumerations.Type.ToolType theType)
        {
            // A non-Pritalio tool returns -1 and reference-hole drilling returns -2. These are
            // sentinels, not heights.
            if (!theType.IsPritalioTool())
                return -1;

            if (theType.ConvertToolType() == PritalioToolType.REFHOLEDRILLING)
                return -2;

            // Passing false ignores the ToolController's adjusted depth and never queries the
            // machine.
            return GetPenDownHub_mm(theType.ConvertToolType(), false);
        }
        #endregion

        #region --- GetPenDownHub_mm(PritalioToolType theType) ---
        // Method for calculating the pen down hub with respect to height, thickness, supports... [mm]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetPenDownHub_mm(PritalioToolType theType, bool isCurrentTool)
        {
            if (m_Pritalio == null)
                return -1;

            if (theType == PritalioToolType.REFHOLEDRILLING)
                return PenDownHubForReferenceHole_mm;

            // Extra depth the tool reaches below the surface, added to the pen-down height further
            // down.
            double aLengthOfLongTool = 0;

            // On Pritalio_SMCU4 the long-tool length stays 0 here, though the thickness clamp
            // below still applies.
            if (!(m_Pritalio is Pritalio_SMCU4))
            {
                // The current tool's adjusted depth wins when positive. Otherwise a long tool gets
                // a fixed 2 mm, and every other tool keeps 0.
                if (isCurrentTool && m_Pritalio.ToolController != null && m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
                    aLengthOfLongTool = m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
                else if (theType.IsLongTool())
                    aLengthOfLongTool = 2;
            }

            // A tool that is not long is capped at the material thickness. A long tool without a
            // vacuum table is capped at thickness plus underlay minus 0.5. Example: thickness 1.6
            // and underlay 2 give a cap of 3.1, so a depth of 2 stays 2.
            if (!theType.IsLongTool())
            {
                if (aLengthOfLongTool > m_Pritalio.PritalioSettings.MaterialThickness_mm)
                    aLengthOfLongTool = m_Pritalio.PritalioSettings.MaterialThickness_mm;
            }
            else
            {
                if (!m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                {
                    aLengthOfLongTool = Math.Min(aLengthOfLongTool, m_Pritalio.PritalioSettings.MaterialThickness_mm + m_Pritalio.PritalioSettings.UnderlayPlateThickness_mm - 0.5);
                }
            }
            double aPenUpHeight_mm = GetPenUpHeight_mm(theType, isCurrentTool);

            double aHeightForSoftFrame;

            // The hub is limited so that pen-up height plus hub stays 0.001 below the soft-frame
            // ZMax. Double.MaxValue means the soft frame sets no limit.
            if (m_Pritalio.PritalioSettings.SoftFrame_mm != null && m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax > 0)
            {
                aHeightForSoftFrame = m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax - aPenUpHeight_mm - 0.001;
            }
            else
            {
                aHeightForSoftFrame = Double.MaxValue;
            }

            // Without a vacuum table, a positive table height level adds the same kind of cap,
            // 0.001 below the table.
            if (!m_Pritalio.PritalioSettings.IsVacuumTableMounted && m_Pritalio.PritalioSettings.TableHeightLevel_mm > 0)
                aHeightForSoftFrame = Math.Min(aHeightForSoftFrame, m_Pritalio.PritalioSettings.TableHeightLevel_mm - aPenUpHeight_mm - 0.001);

            // Example: table 60, underlay 2, thickness 1.6 and no other plates give a surface of
            // 56.4. A free-drive height of 3 gives a pen-up height of 53.4. With a tool length of
            // 0 and a ZHub of 0.2, the hub is 3.2, below the table cap of 6.599.
            double aPenDownHeight_mm = Math.Min(m_Pritalio.PritalioSettings.SurfaceHeight_mm + aLengthOfLongTool + m_Pritalio.PritalioSettings.CurrentToolZHub_mm - aPenUpHeight_mm,
                aHeightForSoftFrame);

            // Get the values from machine if the value is not fix
            // Get the values from machine
            if (isCurrentTool && aPenDownHeight_mm <= 0 && m_Pritalio.IsConnected && !m_Pritalio.PritalioSettings.IsCurrentlySynchronizing)
            {
                double aHubFromMachine = 0;
                if (GetPenDownHubFromMachine(ref aHubFromMachine) == Core.Client.IContracts.Enumerations.Result.OK)
                    aPenDownHeight_mm = aHubFromMachine;
            }

            return aPenDownHeight_mm;
        }
        #endregion
        #endregion

        #region --- double GetPenUpHeight_mm(PritalioToolType theType) ---
        // Returns the z-coordinate for calculation of the maximal free moving in air (PenUp) in mm
        // 'theType' Current tool
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected double GetPenUpHeight_mm(PritalioToolType theType, bool isCurrentTool)
        {
            // -1 signals a missing controller, as in GetPenDownHub_mm.
            if (m_Pritalio == null)
                return -1;

            if (theType == PritalioToolType.REFHOLEDRILLING)
                return PenUpHeightForReferenceHole_mm;

            // The surface height uses m_CurrentToolType for its reference-hole exceptions,
            // whatever tool type is passed in.
            double aReferenceValue = SurfaceHeight_mm;

            // The same depth choice as in GetPenDownHub_mm: a positive adjusted depth for the
            // current tool, otherwise 2 mm for a long tool.
            if (isCurrentTool && m_Pritalio.ToolController != null && m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
                aReferenceValue -= m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
            else if (theType.IsLongTool())
                aReferenceValue -= 2;

            // The free-drive height is subtracted last, so the pen-up height sits that far from
            // the reference value.
            aReferenceValue -= m_Pritalio.PritalioSettings.FreeDriveHeight_mm;

            return aReferenceValue;
        }
        #endregion

        #region --- PenUpHeight_mm ---
        public double PenUpHeight_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return GetPenUpHeight_mm(m_CurrentToolType, true); }
        }
        #endregion

        #region --- SurfaceHeight_mm ---
        public double SurfaceHeight_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetSurfaceHeight(m_Pritalio.PritalioSettings.MaterialThickness_mm); }
        }
        #endregion

        #region --- GetSurfaceHeight(double theMaterialThickness_mm) ---
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetSurfaceHeight(double theMaterialThickness_mm)
        {
            // Starts at the table height level and subtracts each layer mounted under the
            // material, then the material itself. Example: table 60, no MKHP plate, no vacuum
            // table, underlay 2, not in 2.5D mode and thickness 1.6 give 56.4.
            double aReferenceValue = m_Pritalio.PritalioSettings.TableHeightLevel_mm;

            if (m_Pritalio.PritalioSettings.MaterialSettings.IsMKHPPlateMounted)
                aReferenceValue -= m_Pritalio.PritalioSettings.MaterialSettings.MKHPPlateHeight_mm;

            if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
                aReferenceValue -= m_Pritalio.PritalioSettings.VacuumTableHeight_mm;
            else if (m_CurrentToolType != PritalioToolType.REFHOLEDRILLING)
                aReferenceValue -= m_Pritalio.PritalioSettings.UnderlayPlateThickness_mm;

            if (m_Pritalio.PritalioSettings.MaterialSettings.IsPure25DMode)
                aReferenceValue -= Math.Max(0, m_Pritalio.PritalioSettings.MaterialSettings.Fixture25DPlateThickness_mm);

            // For reference-hole drilling the material thickness is left out as well.
            if (m_CurrentToolType != PritalioToolType.REFHOLEDRILLING)
                aReferenceValue -= theMaterialThickness_mm;

            return aReferenceValue;
        }
        #endregion
        #endregion

        #region --- ForceType ---
        /// <summary>
        /// NonForced turns on the pen-down prerequisite checks in SetPenState. Either other value
        /// sends a pen-up to executeForcePenUp.
        /// </summary>
        public enum ForceType
        {
            NonForced = 0,
            Forced = 1,
            ForceAndSwitchAirCushion = 2,
        }
        #endregion
    }
}
