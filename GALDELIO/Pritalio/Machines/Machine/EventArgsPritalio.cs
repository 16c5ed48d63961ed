/*
 * Defines four event-argument classes that machine code can pass with its events: the active tool
 * id, a transaction id, an error report and a tool exchange request. Each class is a plain data
 * holder. Its constructor copies the arguments into private fields, and read-write properties
 * expose them with no validation or other logic. Every property has a public setter. A handler
 * that receives one of these objects can therefore change values, and the code raising the event
 * sees those changes on the same instance.
 */
using System;                     
using System.IO;                  
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;


namespace GALDELIO.Pritalio.Machines.Machine
{
#region Machine Events
	public class ActiveToolInfoEventArgs : EventArgs
	{
        #region Private Member
		private int m_ActiveToolId;
		#endregion
        #region Public Member
		public int ActiveToolId
		{
			get { return m_ActiveToolId; }
			set { m_ActiveToolId = value; }
		}
		#endregion
        #region Constructor
		public ActiveToolInfoEventArgs( int theActiveToolId )
		{
			m_ActiveToolId = theActiveToolId;
		}
		#endregion
	}
	public class TransactionEventArgs : EventArgs
	{
        #region Private Member
		/// <summary>
		/// Unsigned, so the id cannot be negative; an unchecked cast of a negative int, such as -1,
		/// would wrap to 4294967295 here.
		/// </summary>
		private uint m_TransactionId;
		#endregion
        #region Public Member
		public uint TransactionId
		{
			get { return m_TransactionId; }
			set { m_TransactionId = value; }
		}
		#endregion
        #region Constructor
		public TransactionEventArgs( uint theTransactionId )
		{
			m_TransactionId = theTransactionId;
		}
		#endregion
	}
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Members take the default underlying values, Error = 0 and Warning = 1, so a zeroed
        /// ErrorTypes value reads as Error.
        /// </summary>
        public enum ErrorTypes
        {
			Error,
			Warning

        };
	    #region Private Member
        private int m_ErrorId;
        private int m_EventType;
        private int m_ShortErrorCode;
        private ErrorTypes m_ErrorType;
	    #endregion
	    #region Public Member
		public int ErrorId
		{
			get { return m_ErrorId; }
			set { m_ErrorId = value; }
		}
		public int EventType
		{
			get { return m_EventType; }
			set { m_EventType = value; }
		}
		public int ShortErrorCode
		{
			get { return m_ShortErrorCode; }
			set { m_ShortErrorCode = value; }
		}
        public ErrorTypes ErrorType
        {
			get { return m_ErrorType; }
			set { m_ErrorType = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Parameters run event type, error id, short code, then kind, which is not the order of
        /// the fields above. The first three are all int, so swapping them still compiles.
        /// </summary>
        public ErrorEventArgs( int theEventType, int theErrorId, int theShortErrorCode, ErrorTypes theType )
		{
			m_EventType = theEventType;
			m_ErrorId = theErrorId;
			m_ShortErrorCode = theShortErrorCode;
            m_ErrorType = theType;
        }
        #endregion
	}
    public class ToolExchangeNeededEventArgs : EventArgs
    {
        #region Private Member
		private int                          m_ToolId;
		private bool                         m_MakeMillingWidthAdjustment;
        private ToolInstance                 m_ToolObject;
        private bool                         m_IsManualChangeEvent;
        private bool                         m_IsDispenserTool;       
        /// <summary>
        /// The constructor never sets this, so it starts false until something assigns
        /// ExchangeExecuted.
        /// </summary>
        private bool                         m_ExchangeExecuted;        
        private PritalioToolType             m_ToolType;
		#endregion
		#region Public Member
		public int ToolId
		{
			get { return m_ToolId; }
			set { m_ToolId = value; }
		}
		public bool MakeMillingWidthAdjustment
		{
			get { return m_MakeMillingWidthAdjustment; }
			set { m_MakeMillingWidthAdjustment = value; }
		}
		public ToolInstance ToolObject
        {
			get { return m_ToolObject; }
			set { m_ToolObject = value; }
        }
        public bool IsManualChangeEvent
        {
			get { return m_IsManualChangeEvent; }
			set { m_IsManualChangeEvent = value; }
        }
        public bool IsDispenserTool
        {
            get { return m_IsDispenserTool; }
            set { m_IsDispenserTool = value; }
        }
        public bool ExchangeExecuted
        {
            get { return m_ExchangeExecuted; }
            set { m_ExchangeExecuted = value; }
        }

        public PritalioToolType ToolType
        {
            get { return m_ToolType; }
            set { m_ToolType = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The tool type comes before the two bool flags, and the manual-change flag precedes the
        /// dispenser flag. These adjacent bools are easy to swap without a compile error. The tool
        /// object is stored as passed, so a null argument leaves ToolObject null.
        /// </summary>
        public ToolExchangeNeededEventArgs(int theToolId, bool theMakeMillingWidthAdjustment, ToolInstance theToolObject, PritalioToolType theToolType, bool theIsManualChangeEvent, bool theIsDispenserTool)
        {	
            m_ToolId = theToolId;
			m_MakeMillingWidthAdjustment = theMakeMillingWidthAdjustment;	
            m_ToolObject = theToolObject;
            m_IsManualChangeEvent = theIsManualChangeEvent;
            m_IsDispenserTool = theIsDispenserTool;
            m_ToolType = theToolType;
        }
        #endregion
	}
#endregion
}
