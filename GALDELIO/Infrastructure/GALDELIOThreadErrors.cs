/*
 * Keeps a static registry of thread error codes, each taking the next integer from a shared
 * counter as its static field initializer runs and storing its text in a shared map. Static
 * initializers run in textual order, so the codes come out 0 through 6 in declaration order.
 * get_ErrCode wraps a registered code in a DeviceError.CErrCode tagged "GALDELIOThread", and
 * get_Description looks up its text.
 */
using System;
using System.Collections.Generic;

namespace Infrastructure
{
    public class GALDELIOThreadErrors
    {
        /// <summary>
        /// These two fields must stay above every AddDescription initializer, or the map would
        /// still be null when the first code registers.
        /// </summary>
        private static int m_NextValue = 0;
        private static Dictionary<int, String> m_mapDesc = new Dictionary<int, String>();

        static private int AddDescription(String descr)
        {
            m_mapDesc.Add(m_NextValue, descr);
            // Post-increment returns the code just stored; the first call stores 0 and leaves the
            // counter at 1.
            return m_NextValue++;
        }

        static public DeviceError.CErrCode get_ErrCode(int code)
        {
			// Codes never registered through AddDescription are rejected.
			if( ! GALDELIOThreadErrors.m_mapDesc.ContainsKey( code ) )
				throw new ArgumentException( );
			
            return new DeviceError.CErrCode(code, "GALDELIOThread");
        }

        static public string get_Description(int code)
        {
            try
            {
                // A missing key throws, which is swallowed so the caller gets an empty string.
                return m_mapDesc[code];
            }
            catch (Exception) { }

            return "";
        }

        static private int m_THREAD_NOERR = (AddDescription("No error"));
        static public int THREAD_NOERR
        {
            get { return m_THREAD_NOERR; }
        }

        static private int m_THREAD_JOIN_ITSELF = (AddDescription("Error: Thread cannot join itself"));
        static public int THREAD_JOIN_ITSELF
        {
            get { return m_THREAD_JOIN_ITSELF; }
        }

        static private int m_THREAD_WAIT_TIMEOUT = (AddDescription("Common thread timeout"));
        static public int THREAD_WAIT_TIMEOUT
        {
            get { return m_THREAD_WAIT_TIMEOUT; }
        }

        static private int m_THREAD_TIMEOUT_WAIT_FOR_PREVIOUS = (AddDescription("Timeout waiting for previous command execution"));
        static public int THREAD_TIMEOUT_WAIT_FOR_PREVIOUS
        {
            get { return m_THREAD_TIMEOUT_WAIT_FOR_PREVIOUS; }
        }

        static private int m_THREAD_TIMEOUT_WAIT_FOR_THREAD = (AddDescription("Timeout waiting for different thread execution"));
        static public int THREAD_TIMEOUT_WAIT_FOR_THREAD
        {
            get { return m_THREAD_TIMEOUT_WAIT_FOR_THREAD; }
        }

        static private int m_THREAD_ERROR_PREVIOUS_THREAD_RUNNING = (AddDescription("Cannot start thread because previous command still in progress"));
        static public int THREAD_ERROR_PREVIOUS_THREAD_RUNNING
        {
            get { return m_THREAD_ERROR_PREVIOUS_THREAD_RUNNING; }
        }

        /// <summary>
        /// Registered last, so this is code 6.
        /// </summary>
        static private int m_THREAD_ERROR_EXECUTION = (AddDescription("Error executing thread"));
        static public int THREAD_ERROR_EXECUTION
        {
            get { return m_THREAD_ERROR_EXECUTION; }
        }
    }
}
