/*
 * Carries an exception to event subscribers together with a caption text and a numeric ID. All
 * three are set once in the constructor and are only exposed through read-only properties.
 */
using System;

namespace GALDELIO.Core.ParameterServer
{
    public class ExceptionEventArgs : EventArgs
    {
        private readonly String myCaption;
        private readonly Exception myException;
        /// <summary>
        /// Numeric code chosen by whoever raises the event; StatusInfoClient uses 1 for a failed
        /// client setup and 2 for a received object that could not be cast.
        /// </summary>
        private readonly int myExceptionID;

        public ExceptionEventArgs(String theCaption, Exception theException, int theExceptionID)
        {
            myException = theException;
            myCaption = theCaption;
            myExceptionID = theExceptionID;
        }

        public String Caption 
        { 
            get 
            {
                return myCaption;
            } 
        }
        public Exception Exception 
        { 
            get 
            {
                return myException;
            } 
        }
        public int ExceptionID 
        { 
            get 
            {
                return myExceptionID;
            } 
        }
    }
}
