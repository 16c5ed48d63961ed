/*
 * Initialize has an empty body and returns at once, and the constructor hands each new instance to
 * zKUeIHyFf2PA4Jj04hwA.
 */
using System.Windows.Forms;

namespace ModuleStartup
{
    internal partial class RuntimeInitializer
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        private static bool initialized;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RuntimeInitializer()
        {
            zKUeIHyFf2PA4Jj04hwA(this);
        }
    }
}
