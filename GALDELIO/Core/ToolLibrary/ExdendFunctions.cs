/*
 * Extension and helper methods that turn a Boolean into 1 or 0, pass a standard tool to its class
 * ID lookup, and return constant true or false from calls kept out of line.
 */
using System;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.ToolLibrary
{
    #region Extend Functions

    public static class ExdendFunctions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 ToInt(this Boolean theBool)
        {
            // True gives 1 and false gives 0.
            return theBool ? 1 : 0;
        }

        /// <summary>
        /// The class ID of a standard tool.
        /// </summary>
        public static string ToolToClassID(this StandardTools theTool)
        {
            return StandardToolIDs.ToolToClassID(theTool);
        }

        /// <summary>
        /// NoInlining keeps the JIT from swapping these calls for their constant results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean AlwaysTrue() { return true; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean AlwaysFalse() { return false; }
    }

    #endregion
}
