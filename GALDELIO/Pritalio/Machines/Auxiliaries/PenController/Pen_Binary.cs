using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.PenController
{
    /// <summary>
    /// Pen-Settings for binary pens Pritalio i5 and Pritalio S (for BGA devices)
    /// </summary>
    public class Pen_Binary : Pen
    {
        #region Constructor

        /// <summary>
        ///Konstruktor der Klasse PenController_Binary.
        /// </summary>
        /// <param name="thePritalio">Das Pritalio-Geraet fuer das die Stifteinstellungen gelten sollen</param>
        public Pen_Binary(PritalioController thePritalio) : base(thePritalio) { }

        #endregion

        /// <summary>
        /// This pen-type doesn't support the pen offset feature
        /// </summary>
        public override bool SupportsRemovingDepthLimiter { get { return false; } }

        /// <summary>
        /// execute_Forcepen up
        /// </summary>
        /// <param name="theTransaction">Transaction Data</param>
        /// <returns>Result</returns>
        protected override Result executeForcePenUp(TransactionData theTransaction)
        {
            // This calls the same path as ExecutePenUp. Only the ForceType differs, and the
            // state-setting method does not act on it.
            return executeSetPenState(PenState.Up, ForceType.Forced, theTransaction);
        }

        /// <summary>
        /// executeSet pen state not 2.5d supported
        /// </summary>
        /// <param name="theState"></param>
        /// <param name="thePenUpHeight_mm"></param>
        /// <param name="thePenDownHub_mm"></param>
        /// <param name="theTransaction"></param>
        /// <returns></returns>
        protected override Result executeSetPenState2_5D(PenState theState, double thePenUpHeight_mm, double thePenDownHub_mm, TransactionData theTransaction)
        {
            // A binary pen has no height or stroke to set, so 2.5D pen moves always fail.
            return Result.FAILURE;
        }

        /// <summary>
        /// ExecuteSetPenState execution function of device specific error status
        /// </summary>
        /// <param name="theState">Stiftzustand, in den der Stift gefahren werden soll.</param>
        ///   <param name="theForceMoving">Flag, ob der Stift zwingend hoch- bzw. runtergefahren werden muss.</param>
        /// <param name="theTransaction">Die aktuelle Transaktion die abgearbeitet wird.</param>
        /// <returns>Ergebnis des Kommandos.</returns>
        protected override Result executeSetPenState(PenState theState, ForceType theForceMoving, TransactionData theTransaction)
        {
            // theForceMoving is never read below, so forced and non-forced moves go through the
            // same path.
            Result aTemp = Core.Client.IContracts.Enumerations.Result.SUCCESS;

            // The pen starts as Up, so any state other than PenState.Down sends the pen up.
            MotionIOConstants.PenState aTargetPenState = MotionIOConstants.PenState.Up;

            // The transaction has to be registered and its id passed to MotionIO before the pen
            // command is sent, so that the command is tied to this transaction.
            m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
            m_Pritalio.Transactions.SetTransactionIdInMotionIO();

            if (theState == PenState.Down)
            {
                // Der Stift soll runter 
                aTargetPenState = MotionIOConstants.PenState.Down;

            }


            // Stift bewegen....
          
             aTemp = m_Pritalio.MotionIO.SetPenState(aTargetPenState);
            // If MotionIO rejects the command, the method returns its result and leaves
            // ExpectedState and CurrentState unchanged.
            if (aTemp != Result.SUCCESS)
            {
                return aTemp;
            }

            ExpectedState = theState;

            // ExpectedState is set before the sync, and CurrentState only after it succeeds. If
            // the sync fails, the two stay different and show that the machine has not confirmed
            // the move.
            if (m_Pritalio.ProcessingMode == ProcessingMode.Immediate)
            {
                aTemp = m_Pritalio.SynchronizeMachine();
                if (aTemp != Result.SUCCESS)
                {
                    return aTemp;
                }
            }

            // CurrentState is updated only after the command was accepted and, in Immediate mode,
            // the machine was synchronized. In the other modes it is set as soon as the command is
            // queued.
            CurrentState = theState;

            return aTemp;
        }

        /// <summary>
        /// Fuehrt die Aktion Pen-Up auf dem Pritalio aus.
        /// </summary>
        /// <param name="theTransaction"> The Tranasction</param>
        /// <returns>Das Ergebnis des Kommnados.</returns>        
        protected override Result ExecutePenUp(TransactionData theTransaction)
        {
            return executeSetPenState(PenState.Up, ForceType.NonForced, theTransaction);
        }

        /// <summary>
        /// Fuehrt die Aktion Pen-Down auf dem Pritalio aus.
        /// </summary>
        /// <param name="theTransaction"></param>
        /// <returns>Das Ergebnis des Kommandos.</returns>
        protected override Result ExecutePenDown(TransactionData theTransaction)
        {
            return executeSetPenState(PenState.Down, ForceType.NonForced, theTransaction);
        }

        /// <summary>
        /// Pen Down
        /// </summary>
        /// <param name="thePenUpHeight_mm"></param>
        /// <param name="thePenDownHeight_mm"></param>
        /// <param name="theTransaction"></param>
        /// <returns></returns>
        protected override Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction)
        {
            // Both heights are ignored. The pen only goes to its single down position.
            return ExecutePenDown(theTransaction);
        }


        /// <summary>
        /// not needed and not supported
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public override Result SetPenDownHub(double theValue)
        {
            return Result.FAILURE;
        }

        /// <summary>
        /// not needed and not supported
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public override Result SetPenDownVelocity(double theValue)
        {
            return Result.FAILURE;
        }

        /// <summary>
        /// not needed and not supported
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public override Result SetPenUpHeight(double theValue)
        {
            return Result.FAILURE;
        }

        /// <summary>
        /// not needed and not supported
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public override Result GetPenDownHubFromMachine(ref double theValue)
        {
            return Result.FAILURE;
        }

        /// <summary>
        /// not needed and not supported
        /// </summary>
        /// <param name="theValue"></param>
        /// <returns></returns>
        public override Result GetPenDownVelocityFromMachine(ref double theValue)
        {
            return Result.FAILURE;
        }

        /// <summary>
        /// not needed and not supported
        /// </summary>
        /// <param name="thePritalio">The pritalio</param>
        /// <param name="theSettings">The settings</param>
        /// <param name="theForceUpdate">Is an forced update</param>
        /// <returns>succss</returns>        
        public override Result SynchronizeZValuesSoftFrame(PritalioController thePritalio, Settings theSettings, bool theForceUpdate)
        {
            // This returns SUCCESS without doing anything, so that callers which synchronize Z
            // values are not stopped by a pen that has none.
            return Result.SUCCESS;
        }

        /// <summary>
        /// Pen up height to use when executing machining at reference holes
        /// </summary>
        protected override double PenUpHeightForReferenceHole_mm
        {
            // This pen has no heights, so reference-hole machining gets a fixed 0 here.
            get { return 0; }
        }


        /// <summary>
        /// Pen down hub to use when executing machining at reference holes
        /// </summary>          
        protected override double PenDownHubForReferenceHole_mm
        {
            get { return 0; }
        }
        
        /// <summary>
        /// GetCurrentPenDownHeight
        /// </summary>
        /// <param name="theCurrentHeight_mm"></param>
        /// <returns></returns>
        internal override Result GetCurrentPenDownHeight(out double theCurrentHeight_mm)
        {
            // A binary pen has no measurable down height. It always reports 0 with SUCCESS rather
            // than failing like the other getters.
            theCurrentHeight_mm = 0;
            return Result.SUCCESS;
        }

        /// <summary>
        /// Flag whether the pen is physically forced to move up or not
        /// </summary>
        public override bool IsForcePhysicalPenUp
        {
            get
            {
                // Always false. Values given to the setter are thrown away.
                return false;
            }
            set
            {
            }
        }
    }
}
