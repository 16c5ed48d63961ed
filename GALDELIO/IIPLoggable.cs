using System;

/// <summary>
/// Logging interface with several severity-specific write methods.
/// </summary>
public interface IIPLoggable
{
    // Write text to log
    void log(String str);
    void logInfo(String str);
    void logError(String str);
    void logTrace(String str);

    // Set location of log file.
    void SetLogFile( String strLogFilePath);

    /// <summary>
    /// The meaning of level values is left to the implementer.
    /// </summary>
    void SetLogLevel ( int nLogLevel );
    int  GetLogLevel ();
}
