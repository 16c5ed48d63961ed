/*
 * Initialize has an empty body, so calling it has no effect, and the constructor only passes the
 * new instance to LDGNaukeV81mBvp3WiBA.
 */
namespace RuntimeSupport.Initialization
{

internal partial class RuntimeInitializer
{
    private static bool initialized;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public RuntimeInitializer()
    {
        LDGNaukeV81mBvp3WiBA(this);
    }
}

}
