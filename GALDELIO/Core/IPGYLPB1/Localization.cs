using System;

namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// The text of an exception as the laser shows it: source, stack trace and message.
    /// </summary>
    internal static class Localization
    {
        internal static string GetExceptionString(Exception e) => string.Format("{0}\n{1}\n{2}", e.Source, e.StackTrace, e.Message);
    }
}
