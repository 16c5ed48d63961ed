/*
 * Assigns sequential integer codes to thread error descriptions when the type initializes, and
 * exposes them through read-only properties. Description maps a code back to its text, and ErrCode
 * wraps a registered code in a CErrCode tagged "GALDELIOThread".
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using System.ComponentModel;

using JallaNex;

public class GALDELIOThreadErrors
{
    /// <summary>
    /// These two fields must stay above the AddDescription initializers, because static fields
    /// initialize in textual order.
    /// </summary>
    static private int m_NextValue = 0;
    static private Dictionary<int, string>  m_mapDesc = new Dictionary<int, string>();
    /// <summary>
    /// Each call takes the next code, so THREAD_NOERR is 0 and THREAD_ERROR_EXECUTION is 6;
    /// reordering these lines renumbers them.
    /// </summary>
    static private int m_THREAD_NOERR = AddDescription("No error");
    static private int m_THREAD_JOIN_ITSELF = AddDescription("Error: Thread cannot join itself");
    static private int m_THREAD_WAIT_TIMEOUT = AddDescription("Common thread timeout");
    static private int m_THREAD_TIMEOUT_WAIT_FOR_PREVIOUS = AddDescription("Timeout waiting for previous command execution");
    static private int m_THREAD_TIMEOUT_WAIT_FOR_THREAD = AddDescription("Timeout waiting for different thread execution");
    static private int m_THREAD_ERROR_PREVIOUS_THREAD_RUNNING = AddDescription("Cannot start thread because previous command still in progress");
    static private int m_THREAD_ERROR_EXECUTION = AddDescription("Error executing thread");

    static public CErrCode ErrCode(int code)
    {
        // Only codes 0 to 6 are registered, so any other code, such as 7 or -1, throws.
        if (m_mapDesc.ContainsKey(code))
        {
            return new CErrCode(code, "GALDELIOThread");   
        }
        else
        {
            throw new System.ArgumentException();
        }
    }

    static public string Description(int code)
    {
        string description;
        try
        {
            // A missing key throws, and the catch below turns that into an empty string.
            description = m_mapDesc[code];
        }
        catch (Exception)
        {
            description = "";
        }

        return description;
    }

    static private int AddDescription(string descr)
    {
        m_mapDesc.Add(m_NextValue, descr);
        // The post-increment returns the code just stored, then advances the counter.
        return m_NextValue++;
    }

    static public int THREAD_NOERR { get { return m_THREAD_NOERR; } }
    static public int THREAD_JOIN_ITSELF { get { return m_THREAD_JOIN_ITSELF; } }
    static public int THREAD_WAIT_TIMEOUT { get { return m_THREAD_WAIT_TIMEOUT; } }
    static public int THREAD_TIMEOUT_WAIT_FOR_PREVIOUS { get { return m_THREAD_TIMEOUT_WAIT_FOR_PREVIOUS; } }
    static public int THREAD_TIMEOUT_WAIT_FOR_THREAD { get { return m_THREAD_TIMEOUT_WAIT_FOR_THREAD; } }
    static public int THREAD_ERROR_PREVIOUS_THREAD_RUNNING { get { return m_THREAD_ERROR_PREVIOUS_THREAD_RUNNING; } }
    static public int THREAD_ERROR_EXECUTION { get { return m_THREAD_ERROR_EXECUTION; } }
} // GALDELIOThreadErrors
