// Stand-in for the obfuscator's marker attribute that keeps a class's names unobfuscated; it has no
// effect at run time.
using System;

namespace GALDELIO.Pritalio.Machines
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SkipObfuscationAttribute : Attribute
    {
    }
}
