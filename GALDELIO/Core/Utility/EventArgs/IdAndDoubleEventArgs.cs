/*
 * Event arguments that carry an integer id, which is passed to the IdEventArgs base, plus a double
 * value set once in the constructor and then only readable.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
    [ComVisible(false)]
    public class IdAndDoubleEventArgs : IdEventArgs
    {
        private double m_Value;

        public IdAndDoubleEventArgs(int theID, double theValue) : base(theID)
        {
            m_Value = theValue;
        }

        public double Value
        {
            get { return m_Value; }
        }

    }
}
