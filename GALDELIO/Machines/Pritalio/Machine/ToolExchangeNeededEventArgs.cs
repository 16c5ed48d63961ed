/*
 * Event payload raised when a tool exchange is needed. It carries the target tool's id, its
 * ToolInstance and PritalioToolType, and flags for a manual change, a dispenser tool and a
 * following milling-width adjustment. ExchangeExecuted gives handlers a way to report a result
 * back through the same object.
 */
using System;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Machines.Pritalio.Machine
{
    public class ToolExchangeNeededEventArgs : EventArgs
    {
        private int m_ToolId;
        public int ToolId
        {
            get { return m_ToolId; }
            set { m_ToolId = value; }
        }

        private bool m_MakeMillingWidthAdjustment;
        public bool MakeMillingWidthAdjustment
        {
            get { return m_MakeMillingWidthAdjustment; }
            set { m_MakeMillingWidthAdjustment = value; }
        }

        private ToolInstance m_ToolObject;
        public ToolInstance ToolObject
        {
            get { return m_ToolObject; }
            set { m_ToolObject = value; }
        }

        private bool m_IsManualChangeEvent;
        public bool IsManualChangeEvent
        {
            get { return m_IsManualChangeEvent; }
            set { m_IsManualChangeEvent = value; }
        }

        private bool m_IsDispenserTool;
        public bool IsDispenserTool
        {
            get { return m_IsDispenserTool; }
            set { m_IsDispenserTool = value; }
        }

        /// <summary>
        /// This is the only property the constructor does not set, so it stays false unless a
        /// handler assigns it. Because every handler and the raiser share the same args instance,
        /// the raiser can read the handler's answer after the event returns.
        /// </summary>
        private bool m_ExchangeExecuted;
        public bool ExchangeExecuted
        {
            get { return m_ExchangeExecuted; }
            set { m_ExchangeExecuted = value; }
        }

        private PritalioToolType m_ToolType;
        public PritalioToolType ToolType
        {
            get { return m_ToolType; }
            set { m_ToolType = value; }
        }

        /// <summary>
        /// The parameter order differs from the assignment order, so callers must pass the tool
        /// type before the manual-change and dispenser flags.
        /// </summary>
        public ToolExchangeNeededEventArgs(int theToolId, bool theMakeMillingWidthAdjustment, ToolInstance theToolObject, PritalioToolType theToolType, bool theIsManualChangeEvent, bool theIsDispenserTool)
        {
            m_MakeMillingWidthAdjustment = theMakeMillingWidthAdjustment;
            m_ToolId = theToolId;
            m_ToolObject = theToolObject;
            m_IsManualChangeEvent = theIsManualChangeEvent;
            m_ToolType = theToolType;
            m_IsDispenserTool = theIsDispenserTool;
        }
    }
}
