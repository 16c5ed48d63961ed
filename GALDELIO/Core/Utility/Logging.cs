using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Writes trace lines about the running code.
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Writes the calling method to the trace, under the given tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LogCaller(LogTags theTag)
        {
            MethodBase aCaller = new StackFrame(1).GetMethod();
            IOUtilities.WriteTrace(aCaller.DeclaringType.FullName + "." + aCaller.Name, theTag.ToString());
        }
    }
}
