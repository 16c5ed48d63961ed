using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;

using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.PenController 
{
    /// <summary>
    /// Stellt fuer einen Stift die grundlegenden Bewegungen
    /// nach oben und nach unten zur Verfuegung.
    /// </summary>
    public abstract class Pen
    {
        #region initialise
        #region private & protected fields
        /// <summary>
        /// Das machineobjekt
        /// </summary>
        protected PritalioController m_Pritalio = null;

        /// <summary>
        /// der aktuell geladene Stift.
        /// </summary>
        protected PritalioToolType m_CurrentToolType;

        /// <summary>
        /// Der aktuelle Status des Stiftes.
        /// </summary>
        private GALDELIO.Core.Client.IContracts.Enumerations.State.PenState m_CurrentState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up;

        /// <summary>
        /// Der erwartete Stiftzustand, wie er zuletzt vom Boardcontroller gelesen wurde.
        /// </summary>
        private GALDELIO.Core.Client.IContracts.Enumerations.State.PenState m_ExpectedState 
                = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up;
        #endregion private & protected fields

        #region public fields
        #endregion public fields

        #region virtual & abstract fields
        /// <summary>
        /// Fuehrt alle notwendigen Schritte aus um den Stift in
        /// den PenUp - Zustand zu bringen.
        /// </summary>
        /// <returns></returns>
        protected abstract Result executeForcePenUp(TransactionData theTransaction);

        /// <summary>
        /// Stellt fest, ob bei dem konfigurierten Stift das automatische Entfernen des 
        /// Tiefenrad-Anschlages vorgesehen ist. 
        /// </summary>
        public abstract bool SupportsRemovingDepthLimiter
        {
            get;
        }

        /// <summary>
        /// Fuehrt die 2.5D-Bewegung des Stiftes aus.
        /// </summary>
        protected abstract Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, TransactionData theTransaction);

        /// <summary>
        /// Fuehrt die Bewegung des Stiftes in den gewuenschten Zustand aus.
        /// </summary>
        protected abstract Result executeSetPenState(PenState theState, Pen.ForceType theForceMoving, TransactionData theTransaction);
        #endregion

        #region constructor and destructor
        /// <summary>
        /// Konstruktor des Stifts.
        /// </summary>
        /// <param name="thePritalio"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Pen(PritalioController thePritalio)
        {
            // A new pen always starts in the Up state, both as set and as expected.
            m_CurrentState = PenState.Up;
            m_ExpectedState = PenState.Up;
            m_Pritalio = thePritalio;
        }
        #endregion constructor and destructor
        #endregion initialise

        /// <summary>
        /// This property gets or sets the state of a possibly configured hardware switch which
        /// monitors the unplugging of a depth stop. 
        /// </summary>
        public TripleState IsDepthLimiterMounted
        {
            get
            {
                // Without a machine object or settings the mount state is Undefined, and the
                // setter then silently discards the value.
                if (m_Pritalio == null || m_Pritalio.PritalioSettings == null)
                {
                    return TripleState.Undefined;
                }
                else
                {
                    return m_Pritalio.PritalioSettings.IsDepthLimiterMounted;
                }
            }
            set
            {
                if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
                {
                    m_Pritalio.PritalioSettings.IsDepthLimiterMounted = value;
                }
            }
        }

        #region public functions
        #region PenUp/PenDown

        /// <summary>
        /// Bringt den Stift in den gewuenschten Zustand.
        /// </summary>
        /// <returns></returns>
        public Result SetPenState(PenState theState)
        {
            return this.SetPenState(theState, Pen.ForceType.NonForced);
        }

        /// <summary>
        /// Bringt den Stift in den gewuenschten Zustand.
        /// Befindet sich der Dispenser im Dispensmodus, uebernimmt dieser die Bewegung.
        /// Wird theForceMoving nicht als NonForced angegeben, wird beim PenUp die
        /// erzwungene Bewegung ausgefuehrt.
        /// </summary>
        /// <returns></returns>
        internal Result SetPenState(PenState theState, ForceType theForceMoving)
        {
            TransactionData theTransaction;

            // In dispense mode the dispenser performs the move, and the spindle, cover and
            // strip-area checks below are not applied.
            if (m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode)
            {
                return m_Pritalio.Dispenser.ExecuteSetPenState(theState);
            }

            theTransaction = createTransaction(theState);

            // The spindle and cover checks apply only to a non-forced lowering. A forced lowering
            // skips them.
            if ((theState == PenState.Down) && (theForceMoving == ForceType.NonForced))
            {
                //wenn die Bohrmaschine nicht laeuft, darf nur der Laser abgesenkt werden
                if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 0 &&
                    m_CurrentToolType != PritalioToolType.LASER)
                {
                    return Result.SpindleMotorIsNotRunning;
                }

                Result result = m_Pritalio.Cover.IsOperatonAllowed(false);

                if (result != Result.Ok)
                {
                    return result;
                }
            }

            // Any force type other than NonForced sends a pen-up through executeForcePenUp instead
            // of the normal move.
            if (theState == PenState.Up && theForceMoving != ForceType.NonForced)
            {
                return this.executeForcePenUp(theTransaction);
            }

            // The strip-area check runs only for a forced lowering of the reference-hole drill. An
            // area with any non-positive value counts as not configured, and the check is skipped.
            if (theState == PenState.Down &&
                m_CurrentToolType == PritalioToolType.REFHOLEDRILLING &&
                theForceMoving != ForceType.NonForced &&
                m_Pritalio.PritalioSettings.RefHoleStripArea != null &&
                m_Pritalio.PritalioSettings.RefHoleStripArea.AreAllValuesPositive() &&
                !m_Pritalio.PritalioSettings.RefHoleStripArea.IsInside(m_Pritalio.Movement.GetExpectedPosition()))
            {
                // A position outside the strip area yields Canceled here, but PositionOutOfRange
                // in SetPenState2_5D.
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.Error, InfoType.RefHoleOutsideStripArea);
                return Result.Canceled;
            }

            return this.executeSetPenState(theState, theForceMoving, theTransaction);
        }

        /// <summary>
        /// Erstellt eine <see cref="TransactionData"/>-Struktur abhaengig vom Zielzustand.
        /// </summary>
        /// <param name="theState">Zielposition des Stiftes</param>
        /// <remarks>Steht keine Transaktions-Id zur spaeteren Verwendung bereit, wird eine
        /// unbenutzte Id verwendet und das Transaktionsereignis nicht erzwungen.</remarks>
        /// <returns></returns>
        TransactionData createTransaction(PenState theState)
        {
            bool bForce = false;
            uint transactionId;

            transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();

            // An id of 0 means no id was reserved.
            if (transactionId == 0)
            {
                transactionId = m_Pritalio.Transactions.GetUnusedTransactionId();
                bForce = true;
            }

            // When a transaction id was reserved for later use, the transaction event is forced.
            // When a fresh unused id has to be taken, the event is not forced.
            TransactionData retVal = new TransactionData(GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling.TransactionOperations.PenUpDown,
                                                         transactionId, theState);
            retVal.ForceTransactionEvent = !bForce;

            return retVal;
        }

        /// <summary>
        /// Faehrt den Stift mit den angegebenen 2.5D Positionen in den gewuenschten Zustand.
        /// </summary>
        /// <param name="theState"></param>
        /// <param name="thePenUpHeight_mm"></param>
        /// <param name="thePenDownHub_mm"></param>
        /// <returns></returns>
        public Result SetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm)
        {
            TransactionData transaction; 

            // Unlike SetPenState, this check applies whatever the force type.
            if (theState == PenState.Down &&
                m_CurrentToolType == PritalioToolType.REFHOLEDRILLING &&
                m_Pritalio.PritalioSettings.RefHoleStripArea != null &&
                m_Pritalio.PritalioSettings.RefHoleStripArea.AreAllValuesPositive() &&
                !m_Pritalio.PritalioSettings.RefHoleStripArea.IsInside(m_Pritalio.Movement.GetExpectedPosition()))
            {
                m_Pritalio.EventsAndMessages.ExecuteMessageNeeded(this, MessageEventType.Error, InfoType.RefHoleOutsideStripArea);
                return Result.PositionOutOfRange;
            }

            transaction = createTransaction(theState);

            return this.executeSetPenState2_5D(theState, thePenUpHeight_mm, thePenDownHub_mm, transaction);
        }
        #endregion PenUp/PenDown

        #region access to state fields

        /// <summary>
        /// Gibt den aktuell gesetzten PenState zurueck.
        /// </summary>
        public PenState CurrentState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { m_CurrentState = value; }
        }

        /// <summary>
        /// Gibt den PenState zurueck, der aufgrund der asynchronen Fahrweise
        /// des Stiftaktors noch nicht eindeutig im Board-Controller abgelegt werden
        /// konnte.
        /// </summary>
        public PenState ExpectedState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExpectedState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { m_ExpectedState = value; }
        }

        #endregion

        #region abstract-/virtual functions

        /// <summary>
        /// Erstellt eine Transaktion und fuehrt damit den PenUp aus.
        /// </summary>
        /// <returns></returns>
        internal Result ExecutePenUp()
        {
            TransactionData theTransaction = this.createTransaction(PenState.Up);
            return ExecutePenUp(theTransaction);
        }

        /// <summary>
        /// Erstellt eine Transaktion und fuehrt damit den PenDown mit den angegebenen Hoehen aus.
        /// </summary>
        /// <returns></returns>
        internal Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm)
        {
            TransactionData theTransaction = this.createTransaction(PenState.Down);
            return ExecutePenDown(thePenUpHeight_mm, thePenDownHeight_mm, theTransaction);
        }

        /// <summary>
        /// Muss in den abgeleiteten Klassen implementiert werden, da diese geometriebehaftet ist.
        /// </summary>
        protected abstract Result ExecutePenUp(TransactionData theTransaction);

        /// <summary>
        /// Muss in den abgeleiteten Klassen implementiert werden, da diese geometriebehaftet ist.
        /// </summary>
        protected abstract Result ExecutePenDown(TransactionData theTransaction);

        /// <summary>
        /// Muss in den abgeleiteten Klassen implementiert werden, da diese geometriebehaftet ist.
        /// </summary>
        protected abstract Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction);

        /// <summary>
        /// Muss implementiert werden.
        /// Setzt den PenDown-Hub des aktuellen Stiftes neu.
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public abstract Result SetPenDownHub(double theValue);

        /// <summary>
        /// Muss implementiert werden.
        /// Setzt die Abwaertslaufgeschwindigkeit des aktuellen Stiftes.
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public abstract Result SetPenDownVelocity(double theValue);

        /// <summary>
        /// Muss implementiert werden.
        /// Setzt die Stifthoehe des aktuellen Stiftes oberhalb der Platte.
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public abstract Result SetPenUpHeight(double theValue);

        /// <summary>
        /// Muss implementiert werden.
        /// Liest den PenDown-Hub des aktuellen Stiftes von der Maschine.
        /// </summary>
        /// <returns></returns>
        public abstract Result GetPenDownHubFromMachine(ref double theValue);

        /// <summary>
        /// Muss implementiert werden.
        /// Liest die Abwaertslaufgeschwindigkeit des Stiftes in mm/s von der Maschine.
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public abstract Result GetPenDownVelocityFromMachine(ref double theValue);

        /// <summary>
        /// Muss implementiert werden.
        /// Gleicht die z-Werte des Stiftes mit dem Softframe ab.
        /// </summary>
        /// <returns></returns>
        public abstract Result SynchronizeZValuesSoftFrame(PritalioController thePritalio,
                                                           GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings, bool theForceUpdate);


        /// <summary>
        /// Muss implementiert werden.
        /// Gibt die Stifthoehe oberhalb der Platte zurueck, die nur beim Referenzlochbohrer greift.
        /// </summary>
        protected abstract double PenUpHeightForReferenceHole_mm
        {
            get;
        }

        /// <summary>
        /// Muss implementiert werden.
        /// Gibt die Arbeitshoehe des Stifts zurueck, die nur beim Referenzlochbohrer greift.
        /// </summary>
        protected abstract double PenDownHubForReferenceHole_mm
        {
            get;
        }

        /// <summary>
        /// Gibt an, ob der Stift bei einem Up-Bewegungsbefehl physikalisch nach oben gefahren wird.
        /// </summary>
        public abstract bool IsForcePhysicalPenUp
        {
            get;
            set;
        }

        internal abstract Result GetCurrentPenDownHeight(out double theCurrentHeight_mm);
        #endregion

        #endregion

        #region ToolType Properties

        /// <summary>
        /// Gibt den aktuellen Typ des verwendeten Stiftes zurueck.
        /// </summary>
        public PritalioToolType CurrentToolType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentToolType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_CurrentToolType = value; }
        }

        #endregion

        #region protected functions

        /// <summary>
        /// Ermittelt den Wert des Control Boards fuer das ExpectedState und
        /// speichert diesen im PenController
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result GetExpectedPenState(ref PenState theState)
        {
            if (m_Pritalio.MotionIO == null)
            {
                return Result.NotSupportedByMachine;
            }

            if (m_Pritalio.IsConnected)
            {
                // The value -1 is not a valid state, so nothing meaningful is left in it if the
                // read reports success without writing.
                MotionIOConstants.PenState thePenMotionState = (MotionIOConstants.PenState) (-1);
                Result ret = m_Pritalio.MotionIO.GetPenState(ref thePenMotionState);

                if (ret != Result.Ok)
                {
                    return ret;
                }

                // Every controller state other than PenUp is mapped to Down.
                if (thePenMotionState == MotionIOConstants.PenState.PenUp)
                {
                    theState = PenState.Up;
                }
                else
                {
                    theState = PenState.Down;
                }

                m_ExpectedState = theState;
                return Result.Ok;
            }

            // When the machine is not connected, neither theState nor the stored expected state is
            // changed.
            return Result.MachineIsNotConnected;
        }

        /// <summary>
        /// Synchronisiert den WorkingMode des Boards ueber eine Zuweisung.
        /// Die Zuweisung ist von boardinterner Bedeutung und hat nichts mit der Achsen-
        /// ansteuerung zu tun.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void synchronizeWorkingMode()
        {
            MotionIOConstants.WorkingMode workingMode = MotionIOConstants.WorkingMode.NormalMode;
            // The mode is read first so that NormalMode is not written again needlessly.
            Result result = m_Pritalio.MotionIO.GetWorkingMode(ref workingMode);

            // In dispense mode or with a drilling tool, NormalMode is written only when the read
            // failed or returned another mode. A milling tool always gets SpecialHead written. Any
            // other tool leaves the mode untouched.
            if ((m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode) || ToolTypeExtensions.IsDrillingTool(m_CurrentToolType))
            {
                if (result != Result.Ok || workingMode != MotionIOConstants.WorkingMode.NormalMode)
                {
                    m_Pritalio.MotionIO.SetWorkingMode(MotionIOConstants.WorkingMode.NormalMode);
                }
            }
            else if (ToolTypeExtensions.IsMillingTool(m_CurrentToolType))
            {
                m_Pritalio.MotionIO.SetWorkingMode(MotionIOConstants.WorkingMode.SpecialHead);
            }
        }
        #endregion

        #region 'Height()'-properties

        /// <summary>
        /// Liefert den PenDown-Hub des aktuellen Stifts zurueck.
        /// </summary>
        public double PenDownHub_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetPenDownHub_mm(m_CurrentToolType, true);
            }
        }

        /// <summary>
        /// Liefert den PenDown-Hub fuer den angegebenen Stifttyp zurueck.
        /// </summary>
        /// <param name="theType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetPenDownHub_mm(ToolType theType)
        {
            // Sonderstift hat keinen PenDownHub
            if (!ToolTypeExtensions.IsPritalioTool(theType))
            {
                // -1 marks a tool that is not a Pritalio tool. Callers must not treat it as a
                // depth.
                return -1;
            }

            if (ToolTypeExtensions.ConvertToolType(theType) == PritalioToolType.REFHOLEDRILLING)
            {
                // -2 marks the reference-hole drill, whose hub comes from
                // PenDownHubForReferenceHole_mm through the internal overload.
                return -2;
            }
            
            return GetPenDownHub_mm(ToolTypeExtensions.ConvertToolType(theType), false);
        }

        /// <summary>
        /// Liefert den PenDown-Hub fuer den angegebenen Stifttyp zurueck.
        /// </summary>
        /// <param name="theType"></param>
        /// <param name="isCurrentTool"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetPenDownHub_mm(PritalioToolType theType, bool isCurrentTool)
        {
            // -1 is returned when there is no machine object.
            if (m_Pritalio == null)
            {
                return -1;
            }

            if (theType == PritalioToolType.REFHOLEDRILLING)
            {
                return PenDownHubForReferenceHole_mm;
            }

            double toolZHub = 0;

            // On Pritalio_R3 systems toolZHub stays 0 here. Only the clamps below and
            // CurrentToolZHub_mm then affect the depth.
            if (m_Pritalio.SystemType != MotionIOConstants.SystemType.Pritalio_R3)
            {
                // The adjusted depth counts only for the loaded tool and only when it is positive.
                // Otherwise a long tool gets a fixed 2.0 mm.
                if (isCurrentTool &&
                    m_Pritalio.ToolController != null &&
                    m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
                {
                    toolZHub = m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
                }
                else if (ToolTypeExtensions.IsLongTool(theType))
                {
                    toolZHub = 2.0;
                }
            }

            // A tool that is not long never goes deeper into the material than its thickness.
            if (!ToolTypeExtensions.IsLongTool(theType) &&
                toolZHub > m_Pritalio.PritalioSettings.Material.MaterialThickness_mm)
            {
                toolZHub = m_Pritalio.PritalioSettings.Material.MaterialThickness_mm;
            }

            if (!m_Pritalio.PritalioSettings.IsVacuumTableMounted && ToolTypeExtensions.IsLongTool(theType))
            {
                // Without a vacuum table, a long tool may go at most through the material and
                // underlay, minus the additional drill-through depth. For example, 1.5 + 2.0 - 0.1
                // gives a limit of 3.4 mm.
                toolZHub = System.Math.Min(toolZHub,
                                           m_Pritalio.PritalioSettings.Material.MaterialThickness_mm +
                                           m_Pritalio.PritalioSettings.Dimensions.UnderlayPlateThickness_mm -
                                           m_Pritalio.PritalioSettings.AdditionalMillDrillThroughDepth_mm);
            }

            double penUpHeight = GetPenUpHeight_mm(theType, isCurrentTool);
            double toolMaxDepth;

            if (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm != null &&
                m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax > 0)
            {
                // The 0.001 margin keeps pen-up height plus hub strictly below ZMax. For example,
                // ZMax 40 and pen-up 28 allow a hub of at most 11.999 mm. A missing SoftFrame or a
                // ZMax of zero means no limit.
                toolMaxDepth = m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax - penUpHeight - 0.001;
            }
            else
            {
                toolMaxDepth = double.MaxValue;
            }

            if (!m_Pritalio.PritalioSettings.IsVacuumTableMounted && m_Pritalio.PritalioSettings.TableHeightLevel_mm > 0)
            {
                // Without a vacuum table, the hub is also capped so the pen stays 0.001 mm short
                // of the table level.
                toolMaxDepth = System.Math.Min(toolMaxDepth, m_Pritalio.PritalioSettings.TableHeightLevel_mm - penUpHeight - 0.001);
            }

            // The hub is the distance from the pen-up height down to the working depth, capped by
            // toolMaxDepth. For example, surface 30, toolZHub 0.5, CurrentToolZHub_mm 0.2 and
            // pen-up 28 give 30 + 0.5 + 0.2 - 28 = 2.7 mm, unless toolMaxDepth is smaller.
            double hub = System.Math.Min(m_Pritalio.PritalioSettings.SurfaceHeight_mm + toolZHub +
                                         m_Pritalio.PritalioSettings.CurrentToolZHub_mm - penUpHeight,
                                         toolMaxDepth);

            // kein gueltiger Hub: Wert von der Maschine lesen
            if (isCurrentTool && hub <= 0 && m_Pritalio.IsConnected && !m_Pritalio.PritalioSettings.IsCurrentlySynchronizing)
            {
                double hardwarePenDownHub = 0;
                if (GetPenDownHubFromMachine(ref hardwarePenDownHub) == Result.Ok)
                {
                    hub = hardwarePenDownHub;
                }
            }

            return hub;
        }

        /// <summary>
        /// Gibt die Hoehe oberhalb der Platte fuer den ausgewaehlten Stift in Millimetern zurueck.
        /// </summary>
        /// <param name="theType"></param>
        /// <param name="isCurrentTool">Ist der Wert TRUE, so wird die aktuell eingestellte Tiefe des Werkzeugs beruecksichtigt.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected double GetPenUpHeight_mm(PritalioToolType theType, bool isCurrentTool)
        {
            if (m_Pritalio == null)
            {
                return -1;
            }

            if (theType == PritalioToolType.REFHOLEDRILLING)
            {
                return PenUpHeightForReferenceHole_mm;
            }

            // Pen-up height is the surface height minus the tool depth and the free-drive height.
            // For example, 30 - 0.5 - 1.5 = 28 mm.
            double theHeight_mm = SurfaceHeight_mm;

            if (isCurrentTool &&
                m_Pritalio.ToolController != null &&
                m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm > 0)
            {
                theHeight_mm -= m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm;
            }
            else if (ToolTypeExtensions.IsLongTool(theType))
            {
                theHeight_mm -= 2.0;
            }

            theHeight_mm -= m_Pritalio.PritalioSettings.FreeDriveHeight_mm;

            // The cylinder free-drive offset is subtracted only when both Z axes are full axes and
            // a tool sensor is present. Only in that case is the result clamped at 0.
            if (m_Pritalio.ZAxis.IsFullAxis &&
                m_Pritalio.ZAxis1.IsFullAxis &&
                m_Pritalio.ToolController != null &&
                m_Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor &&
                m_Pritalio.PritalioSettings.ToolDepthSensor != null &&
                m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm > 0)
            {
                theHeight_mm -= m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm;

                if (theHeight_mm < 0)
                {
                    theHeight_mm = 0;
                }
            }

            return theHeight_mm;
        }

        /// <summary>
        /// Gibt die Hoehe oberhalb der Platte fuer den aktuellen Stift zurueck.
        /// </summary>
        public double PenUpHeight_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetPenUpHeight_mm(m_CurrentToolType, true);
            }
        }

        /// <summary>
        /// Gibt die Offsethoehe der Materialoberflaeche oberhalb des Referenzpunktes im Tisch-Koordinatensystem an.
        /// </summary>
        public double SurfaceHeight_mm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetSurfaceHeight(m_Pritalio.PritalioSettings.Material.MaterialThickness_mm);
            }
        }

        /// <summary>
        /// Gibt die Offsethoehe der Materialoberflaeche oberhalb des Referenzpunktes im Tisch-Koordinatensystem an.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double GetSurfaceHeight(double theMaterialThickness_mm)
        {
            // Heights are offsets measured from the table level downwards. For example, table 50
            // with a 10 mm vacuum table and 1.5 mm material gives 50 - 10 - 1.5 = 38.5.
            double theOffsetHoehe_mm = m_Pritalio.PritalioSettings.TableHeightLevel_mm;

            if (m_Pritalio.PritalioSettings.Material.IsMKHPPlateMounted)
            {
                theOffsetHoehe_mm -= m_Pritalio.PritalioSettings.Material.MKHPPlateHeight_mm;
            }

            if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
            {
                theOffsetHoehe_mm -= m_Pritalio.PritalioSettings.VacuumTableThickness_mm;
            }
            else if (m_CurrentToolType != PritalioToolType.REFHOLEDRILLING)
            {
                theOffsetHoehe_mm -= m_Pritalio.PritalioSettings.Dimensions.UnderlayPlateThickness_mm;
            }

            if (m_Pritalio.PritalioSettings.Material.IsPure25DMode)
            {
                // A negative fixture thickness is treated as 0, so it never raises the surface.
                theOffsetHoehe_mm -= System.Math.Max(0, m_Pritalio.PritalioSettings.Material.Fixture25DPlateThickness_mm);
            }

            if (m_CurrentToolType != PritalioToolType.REFHOLEDRILLING)
            {
                theOffsetHoehe_mm -= theMaterialThickness_mm;
            }

            return theOffsetHoehe_mm;
        }

        /// <summary>
        /// Bewegt den z-Antrieb um die in einem Wert angegebene Anzahl von Schritten nach unten (PenDown)..
        /// </summary>
        /// <param name="theOffsetZ_mm">Anzahl in mm, um welche der z-Antrieb verfahren 
        /// soll.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result PenDown(double theOffsetZ_mm)
        {
            // The hub passed on is relative to the pen-up height. For example, up 28, current down
            // 30 and offset 0.5 give a hub of 30.5 - 28 = 2.5.
            double theCurrentUp   = PenUpHeight_mm;
            double theCurrentDown;
            Result theReturn = GetCurrentPenDownHeight(out theCurrentDown);
            // If the current down height cannot be read, that result is returned and the pen is
            // not moved.
            if (theReturn == Result.Ok)
            {
                theCurrentDown += theOffsetZ_mm;
            }
            else
            {
                return theReturn;
            }

            return this.SetPenState2_5D(PenState.Down, theCurrentUp, theCurrentDown - theCurrentUp);
        }

        #endregion

        /// <summary>
        /// SetPenState treats Forced and ForceAndSwitchAirCushion alike. Only the derived
        /// implementations can tell them apart.
        /// </summary>
        public enum ForceType
        {
            NonForced,
            Forced,
            ForceAndSwitchAirCushion
        }

        #region Autofocus step

        /// <summary>
        /// Z distance of one autofocus step (10 um, the focus measurement's precision).
        /// </summary>
        public double DistancePerStep_mm
        {
            get { return 0.01; }
        }
        #endregion

        #region warm-up before cut
        /// <summary>
        /// Whether the spindle is to be warmed up before the pen goes down to cut.
        /// </summary>
        public bool WarmUpBeforeCut { get; set; } = true;

        /// <summary>
        /// Whether a warm-up is needed before the next cut: wanted for this pen and needed by the machine.
        /// </summary>
        public bool EvaluateWarmUpNeeded()
        {
            return WarmUpBeforeCut && m_Pritalio != null && m_Pritalio.NeedsSpindleWarmUp;
        }
        #endregion


        #region pen controller operating mode
        /// <summary>Operating mode of a pen controller; these machines have none.</summary>
        public TripleState OperatingMode { get { return TripleState.Not_available; } }
        #endregion
    }
}
