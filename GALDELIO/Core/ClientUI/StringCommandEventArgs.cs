using System;

namespace GALDELIO.Core.ClientUI
{
    /// <summary>
    /// Carries the text of one command (e.g. a tool index) from the client UI to its handlers.
    /// </summary>
    public class StringCommandEventArgs : EventArgs
    {
        private readonly string m_Value;

        public StringCommandEventArgs(string theValue)
        {
            m_Value = theValue;
        }

        public string Value
        {
            get { return m_Value; }
        }
    }
}
