using System;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Facts about the running process.
    /// </summary>
    public static class SystemFunctions
    {
        /// <summary>
        /// Whether the program runs inside a test runner (a unit-test framework is loaded) rather than as the program.
        /// </summary>
        public static bool IsTestRunning
        {
            get
            {
                foreach (System.Reflection.Assembly anAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    string aName = anAssembly.GetName().Name;
                    if (aName.StartsWith("xunit", StringComparison.OrdinalIgnoreCase) || aName.StartsWith("nunit", StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                return false;
            }
        }
    }
}
