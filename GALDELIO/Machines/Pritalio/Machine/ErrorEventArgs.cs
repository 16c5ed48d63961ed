/*
 * Event payload that describes a reported problem: an event type, an error id, a short code and a
 * severity from ErrorTypes. The constructor sets all four, and each stays writable afterwards.
 */
using System;

namespace GALDELIO.Machines.Pritalio.Machine
{
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// The explicit values 0 and 1 fix the integer that each severity converts to, so casting
        /// to or from int gives stable results.
        /// </summary>
        public enum ErrorTypes
        {
            Error = 0,
            Warning = 1
        }

        private int m_ErrorId;
        public int ErrorId
        {
            get { return m_ErrorId; }
            set { m_ErrorId = value; }
        }

        private int m_EventType;
        public int EventType
        {
            get { return m_EventType; }
            set { m_EventType = value; }
        }

        private int m_ShortErrorCode;
        public int ShortErrorCode
        {
            get { return m_ShortErrorCode; }
            set { m_ShortErrorCode = value; }
        }

        private ErrorTypes m_ErrorType;
        public ErrorTypes ErrorType
        {
            get { return m_ErrorType; }
            set { m_ErrorType = value; }
        }

        public ErrorEventArgs(int theEventType, int theErrorId, int theShortErrorCode, ErrorTypes theType)
        {
            m_EventType = theEventType;
            m_ErrorId = theErrorId;
            m_ShortErrorCode = theShortErrorCode;
            m_ErrorType = theType;
        }
    }
}
