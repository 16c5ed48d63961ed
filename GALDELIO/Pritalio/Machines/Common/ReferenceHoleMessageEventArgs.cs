/*
 * Carries one reference-hole status code as event data: the constructor stores it, and Message
 * reads or replaces it. The nested enum lists error, operator-instruction and result codes for the
 * drilling sequence.
 */
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Pritalio.Machines.Common
{
    /// <summary>
    /// Event data for reference hole drilling; the base EventArgs comes from
    /// GALDELIO.Core.IContracts.EventArgs, not System.
    /// </summary>
    public class ReferenceHoleMessageEventArgs : EventArgs
    {
        private ReferenceHoleMessage m_Message;

        public ReferenceHoleMessageEventArgs(ReferenceHoleMessage theMessage)
        {
            m_Message = theMessage;
        }

        public ReferenceHoleMessage Message
        {
            get { return m_Message; }
            // Code holding this same instance sees the replaced code, since the value lives on the
            // shared args object.
            set { m_Message = value; }
        }

        /// <summary>
        /// Member order fixes the underlying integers, with UnknownOperationCalled at 0 and
        /// R_ZeroPosistionDrilled at 17, so inserting a member shifts every later value.
        /// </summary>
        public enum ReferenceHoleMessage
        {
            UnknownOperationCalled,
            ErrorPickingUpTool,
            ErrorDrillingFirstHole,
            ErrorDrillingSecondHole,
            CleaningToolNeeded,
            WrongToolType,
            HoleDrilled,
            RemoveMaterialAndUnderlayPlate,
            RemoveMillingDepthLimiter,
            InsertRefPins,
            RemoveUnderlayPlate_NoStrip,
            FirstHoleOutOfRange,
            SecondHoleOutOfRange,
            // Messages the reference hole dialog of the Pritalio UI (034) shows.
            R_EndpositionReached,
            R_PositionIsHome,
            R_PositionIsAlreadyDrilled,
            R_DrillingAbortedByUser,
            R_ZeroPosistionDrilled,
            R_DepthTestFail,
            R_DrillReferenceHolesDoneSuccessfully,
            R_ZeroReferenceHolesDoneSuccessfully,
            R_ZeroReferenceHolesError,
            R_DrillReferenceHoleOnlyError
        }
    }
}
