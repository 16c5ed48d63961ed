namespace ModuleInit;

internal partial class ModuleInitializer
  {
    /// <summary>
    /// Not read by any shown code.
    /// </summary>
    private static bool state;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ModuleInitializer()

    {
      rY3MZCABcNUlvIyNTcsx(this);
    }
  }
